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

using AbGui;

namespace Schirmfoto.Controls.Forms
{
    /// <summary>
    ///     SplashScreen
    /// </summary>
    public partial class SplashScreen : Window, IComponentConnector
    {
        #region Fields



        internal SplashScreen Splash;

        internal Grid MainGrid;

        internal Image SFLogo;

        internal Image ImageLoader;

        internal TextBlock Copyright;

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
            var resourceLocater = new Uri("/Schirmfoto;component/controls/forms/splashscreen.xaml", UriKind.Relative);
#line 1 "..\..\..\Controls\Forms\SplashScreen.xaml"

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
#line 17 "..\..\..\Controls\Forms\SplashScreen.xaml"
                    this.Splash = ((SplashScreen)(target));
                    return;

                case 2:
#line 27 "..\..\..\Controls\Forms\SplashScreen.xaml"
                    this.MainGrid = ((Grid)(target));
                    return;

                case 3:
#line 35 "..\..\..\Controls\Forms\SplashScreen.xaml"
                    this.SFLogo = ((Image)(target));
                    return;

                case 4:
#line 44 "..\..\..\Controls\Forms\SplashScreen.xaml"
                    this.ImageLoader = ((Image)(target));
                    return;

                case 5:
#line 55 "..\..\..\Controls\Forms\SplashScreen.xaml"
                    this.Copyright = ((TextBlock)(target));
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion Methods
    }
}
