#pragma warning disable 1591

namespace Schirmfoto.Controls.Forms {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// Intro
    /// </summary>
    public partial class Intro : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 20 "..\..\..\Controls\Forms\Intro.xaml"
        internal Schirmfoto.Controls.Forms.Intro IntroWindow;
        
        #line default
        #line hidden
        
        
        #line 41 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.Grid MainContainer;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.DockPanel MainDockPanel;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.Grid Header;
        
        #line default
        #line hidden
        
        
        #line 59 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.Image SFLogo;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.Grid ContentGrid;
        
        #line default
        #line hidden
        
        
        #line 82 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.StackPanel ContentPanel;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.Image TrayImage;
        
        #line default
        #line hidden
        
        
        #line 137 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.Image CameraImage;
        
        #line default
        #line hidden
        
        
        #line 140 "..\..\..\Controls\Forms\Intro.xaml"
        internal System.Windows.Controls.Image PrintkeyImage;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Schirmfoto;component/controls/forms/intro.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Controls\Forms\Intro.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.IntroWindow = ((Schirmfoto.Controls.Forms.Intro)(target));
            return;
            case 2:
            this.MainContainer = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.MainDockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 4:
            this.Header = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.SFLogo = ((System.Windows.Controls.Image)(target));
            return;
            case 6:
            this.ContentGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 7:
            this.ContentPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 8:
            this.TrayImage = ((System.Windows.Controls.Image)(target));
            return;
            case 9:
            this.CameraImage = ((System.Windows.Controls.Image)(target));
            return;
            case 10:
            this.PrintkeyImage = ((System.Windows.Controls.Image)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
