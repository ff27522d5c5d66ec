/*
 * Code-behind for the Intro control; its constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Schirmfoto.Controls.Forms
{
    using System.Timers;

    using Microsoft.Win32;

    using Schirmfoto.ViewModel;

    public partial class Intro
    {
        public Intro()
        {
            InitializeComponent();
        }
    }
}
