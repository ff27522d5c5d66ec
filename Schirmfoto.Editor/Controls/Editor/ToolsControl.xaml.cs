/*
 * Code-behind for the tools panel; its constructor only loads the XAML-defined layout via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using Schirmfoto.Resources;
using Schirmfoto.Tools;

namespace Schirmfoto.Controls.Editor 
{
    public partial class ToolsControl : UserControl
    {
        public ToolsControl()
        {
            InitializeComponent();
        }
    }
}
