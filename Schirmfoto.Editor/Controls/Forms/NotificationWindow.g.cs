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

namespace Schirmfoto.Controls.Forms
{
    /// <summary>
    ///     NotificationWindow
    /// </summary>
    public partial class NotificationWindow : Window, IComponentConnector
    {
        #region Fields



        internal NotificationWindow NotificationDialogWindow;

        internal Button CloseButton;

        internal TextBlock NotificationHintTextBlock;

        internal TextBlock NotificationUriTextBlock;

        internal Button CopyUrlButton;

        private bool _contentLoaded;

        #endregion Fields

        #region Methods

        /// <summary>
        ///     InitializeComponent
        /// </summary>
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded) return;

            this._contentLoaded = true;
            var resourceLocater = new Uri("/Schirmfoto;component/controls/forms/notificationwindow.xaml", UriKind.Relative);
#line 1 "..\..\..\Controls\Forms\NotificationWindow.xaml"

            Application.LoadComponent(this, resourceLocater);
#line default
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
#line 20 "..\..\..\Controls\Forms\NotificationWindow.xaml"
                    this.NotificationDialogWindow = ((NotificationWindow)(target));
                    return;

                case 2:
#line 45 "..\..\..\Controls\Forms\NotificationWindow.xaml"
                    this.CloseButton = ((Button)(target));
#line 45 "..\..\..\Controls\Forms\NotificationWindow.xaml"
                    this.CloseButton.Click += new RoutedEventHandler(this.OnCloseNotificationWindow);
                    return;

                case 3:
                    this.NotificationHintTextBlock = ((TextBlock)(target));
                    return;

                case 4:
#line 64 "..\..\..\Controls\Forms\NotificationWindow.xaml"
                    this.NotificationUriTextBlock = ((TextBlock)(target));
#line 64 "..\..\..\Controls\Forms\NotificationWindow.xaml"
                    this.NotificationUriTextBlock.MouseDown += new MouseButtonEventHandler(this.OnOpenUrl_MouseDown);
                    return;

                case 5:
#line 72 "..\..\..\Controls\Forms\NotificationWindow.xaml"
                    this.CopyUrlButton = ((Button)(target));
#line 72 "..\..\..\Controls\Forms\NotificationWindow.xaml"
                    this.CopyUrlButton.Click += new RoutedEventHandler(this.CopyUrl_OnClick);
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion Methods
    }
}
