using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;

namespace Schirmfoto.Controls.Forms
{
    /// <summary>
    ///     SendEmailWindow
    /// </summary>
    public partial class SendEmailWindow : Window, IComponentConnector
    {
        #region Fields



        internal SendEmailWindow EmailWindow;

        internal Border MainBorder;

        internal Grid MainContainer;

        internal DockPanel MainDockPanel;

        internal Grid Header;

        internal Image SFLogo;

        internal Button CloseButton;

        internal Grid ContentGrid;

        internal Grid OverlayGrid;

        internal Image ImageLoader;

        internal StackPanel ContentPanel;

        internal StackPanel EmailClientPanel;

        internal ComboBox EmailClientsComboBox;

        internal StackPanel EmailSenderPanel;

        internal TextBox SenderNameBox;

        internal StackPanel PasswordPanel;

        internal PasswordBox SenderPasswordBox;

        internal StackPanel RecipientPanel;

        internal TextBox RecipientBox;

        internal StackPanel SubjectPanel;

        internal TextBox SubjectBox;

        internal StackPanel MessagePanel;

        internal TextBox MessageBox;

        internal StackPanel AttachPanel;

        internal Image AttachThumbImage;

        internal Button SendEmailButton;

        private bool _contentLoaded;

        #endregion Fields

        #region Methods

        /// <summary>
        ///     InitializeComponent
        /// </summary>
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded) return;

            this._contentLoaded = true;
            var resourceLocater = new Uri("/Schirmfoto;component/controls/forms/sendemailwindow.xaml", UriKind.Relative);
#line 1 "..\..\..\Controls\Forms\SendEmailWindow.xaml"

            Application.LoadComponent(this, resourceLocater);
#line default
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
#line 25 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.EmailWindow = ((SendEmailWindow)(target));
                    return;

                case 2:
                    this.MainBorder = ((Border)(target));
                    return;

                case 3:
#line 38 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.MainContainer = ((Grid)(target));
                    return;

                case 4:
#line 40 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.MainDockPanel = ((DockPanel)(target));
                    return;

                case 5:
#line 47 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.Header = ((Grid)(target));
                    return;

                case 6:
#line 53 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.SFLogo = ((Image)(target));
                    return;

                case 7:
#line 61 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.CloseButton = ((Button)(target));
                    return;

                case 8:
#line 68 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.ContentGrid = ((Grid)(target));
                    return;

                case 9:
#line 76 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.OverlayGrid = ((Grid)(target));
                    return;

                case 10:
#line 77 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.ImageLoader = ((Image)(target));
                    return;

                case 11:
#line 84 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.ContentPanel = ((StackPanel)(target));
                    return;

                case 12:
#line 90 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.EmailClientPanel = ((StackPanel)(target));
                    return;

                case 13:
#line 95 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.EmailClientsComboBox = ((ComboBox)(target));
                    return;

                case 14:
#line 100 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.EmailSenderPanel = ((StackPanel)(target));
                    return;

                case 15:
#line 106 "..\..\..\Controls\Forms\SendEmailWindow.xaml"
                    this.SenderNameBox = ((TextBox)(target));
                    return;

                case 16:
                    this.PasswordPanel = ((StackPanel)(target));
                    return;

                case 17:
                    this.SenderPasswordBox = ((PasswordBox)(target));
                    return;

                case 18:
                    this.RecipientPanel = ((StackPanel)(target));
                    return;

                case 19:
                    this.RecipientBox = ((TextBox)(target));
                    return;

                case 20:
                    this.SubjectPanel = ((StackPanel)(target));
                    return;

                case 21:
                    this.SubjectBox = ((TextBox)(target));
                    return;

                case 22:
                    this.MessagePanel = ((StackPanel)(target));
                    return;

                case 23:
                    this.MessageBox = ((TextBox)(target));
                    return;

                case 24:
                    this.AttachPanel = ((StackPanel)(target));
                    return;

                case 25:
                    this.AttachThumbImage = ((Image)(target));
                    return;

                case 26:
                    this.SendEmailButton = ((Button)(target));
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion Methods
    }
}
