/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
 
 

namespace Schirmfoto.Resources
{
	public partial class RoundButtonHelp : UserControl
	{
		public RoundButtonHelp()
		{
			this.InitializeComponent();

		}
	}
}
