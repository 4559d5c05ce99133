/*
 * Modal about box owned by the main window. OK accepts and Escape cancels. Clicking the license
 * text swaps the about content for license text. The more-tools text opens a web page chosen by
 * the main window's gl_language.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace BridaVio
{
	/// <summary>
	/// Interaction logic for AboutDlgBox.xaml
	/// </summary>
	public partial class AboutDlgBox : Window
	{
		public AboutDlgBox()
		{
			// Owner is set before InitializeComponent, so the dialog is tied to the main window
			// from the start and stays above it.
			this.Owner = Application.Current.MainWindow;
			InitializeComponent();
		}
		

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		
		private void TextBlockLicense_MouseEnter(object sender, MouseEventArgs e)
		{
			// The cursor is set on the whole window, not on the text block, so the MouseLeave
			// handler has to set the arrow back.
			this.Cursor = Cursors.Hand;
		}

		private void TextBlockLicense_MouseLeave(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}

		private void TextBlockMoreTools_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only the exact value "german" picks the first page; any other language value gets
			// the second.
			if (((MainWindow)Application.Current.MainWindow).gl_language == "german")
				System.Diagnostics.Process.Start("http://www.moreutilities-de.example");
			else
				System.Diagnostics.Process.Start("http://www.moreutilities.example");	 
		}

		private void TextBlockLicense_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Hides the about content and shows the four license controls, moving them up to fixed
			// margins in the space the hidden controls used.
			TextBlockMoreTools.Visibility = Visibility.Hidden;
			TextBlockLicense.Visibility   = Visibility.Hidden;
			TextBoxMessage1.Visibility    = Visibility.Hidden;
			ImageboxIcon.Visibility       = Visibility.Hidden;
			LabelCopyright.Visibility     = Visibility.Hidden;

			LabelLic1.Visibility          = Visibility.Visible;
			TextBoxLic1.Visibility        = Visibility.Visible;
			TextBoxLic2.Visibility        = Visibility.Visible;
			TextBoxLic3.Visibility        = Visibility.Visible;

			LabelLic1.Margin              = new Thickness(25, 22, 0, 0);
			TextBoxLic1.Margin            = new Thickness(28, 51, 0, 0);
            TextBoxLic2.Margin            = new Thickness(28, 105, 0, 0);
            TextBoxLic3.Margin            = new Thickness(28, 127, 0, 0);
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// Setting DialogResult closes the modal dialog; other keys are ignored.
			if (e.Key == Key.Escape)
				this.DialogResult = false;
		}	
	}
}
