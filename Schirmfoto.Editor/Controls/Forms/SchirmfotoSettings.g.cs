using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;

using AbGui;

namespace Schirmfoto.Controls.Forms
{
    /// <summary>
    ///     SchirmfotoSettings
    /// </summary>
    public partial class SchirmfotoSettings : Window, IComponentConnector
    {
        #region Fields



        internal SchirmfotoSettings SchirmfotoSettingsWindow;

        internal Border MainBorder;

        internal Grid MainContainer;

        internal DockPanel MainDockPanel;

        internal Grid Header;

        internal Image SFLogo;

        internal Button CloseButton;

        internal Grid ContentGrid;

        internal StackPanel ContentPanel;

        internal StackPanel VersionPanel;

        internal TextBlock VersionHint;

        internal TextBlock VersionNr;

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
            var resourceLocater = new Uri("/Schirmfoto;component/controls/forms/schirmfotosettings.xaml", UriKind.Relative);
#line 1 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"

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
#line 25 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.SchirmfotoSettingsWindow = ((SchirmfotoSettings)(target));
                    return;

                case 2:
                    this.MainBorder = ((Border)(target));
                    return;

                case 3:
#line 38 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.MainContainer = ((Grid)(target));
                    return;

                case 4:
#line 44 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.MainDockPanel = ((DockPanel)(target));
                    return;

                case 5:
#line 51 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.Header = ((Grid)(target));
                    return;

                case 6:
#line 57 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.SFLogo = ((Image)(target));
                    return;

                case 7:
#line 66 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.CloseButton = ((Button)(target));
#line 66 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.CloseButton.Click += new RoutedEventHandler(this.OnCloseWindow);
                    return;

                case 8:
#line 73 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.ContentGrid = ((Grid)(target));
                    return;

                case 9:
#line 79 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.ContentPanel = ((StackPanel)(target));
                    return;

                case 10:
#line 82 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.VersionPanel = ((StackPanel)(target));
                    return;

                case 11:
#line 85 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.VersionHint = ((TextBlock)(target));
                    return;

                case 12:
#line 87 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    this.VersionNr = ((TextBlock)(target));
                    return;

                case 13:
#line 123 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    ((Link)(target)).MouseDown += new MouseButtonEventHandler(this.Update_Click);
                    return;

                case 14:
#line 136 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    ((Link)(target)).MouseDown += new MouseButtonEventHandler(this.Logs_Click);
                    return;

                case 15:
#line 150 "..\..\..\Controls\Forms\SchirmfotoSettings.xaml"
                    ((Link)(target)).MouseDown += new MouseButtonEventHandler(this.Click_Language_Missing);
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion Methods
    }
}
