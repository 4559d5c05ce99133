/*
 * Modal port-check settings dialog owned by the main window. Entering a port box selects its radio
 * button. ButtonOK_Click checks only the chosen port mode, then always the timeout and pause, and
 * accepts only if every check passes. CheckNumber, built on isNumeric, does the length and range
 * checks. Other handlers start PortCheck.exe in a console and toggle TextBoxImportant between
 * viewing and editing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;

using System.Windows.Threading;

namespace BridaVio
{
    /// <summary>
    /// Interaction logic for PortCheckDlgBox.xaml
    /// </summary>
    public partial class PortCheckDlgBox : Window
    {

		public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
		public int gl_marked;


		public PortCheckDlgBox(int marked)
		{
			this.Owner = Application.Current.MainWindow;
			InitializeComponent();
			gl_marked = marked;
			TextBoxPort.Focus();
		}


		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			// a) check port #
			// b) check port range from/to
			// c) check timerange 

			if (RadioButtonSingle.IsChecked == true && !CheckNumber(TextBoxPort.Text.Trim(), 1, 65535, 5))
			{
				System.Windows.MessageBox.Show(myMainWindow.gls("Bitte gültige Portnummer (1-65535) eingeben."));
				return;
			}

			if (RadioButtonMultiple.IsChecked == true)
			{
				String newText = TextBoxPortMultiple.Text;
				// Commas and spaces are removed before the digit check, so "80, 443" passes; each
				// port between the commas must then be in the range 1-65535.
				newText = newText.Replace(",", "");
				newText = newText.Replace(" ", "");
				// Example: "80,,443" leaves only digits, but the empty piece between the commas
				// fails CheckNumber, so the list is rejected; an empty box also splits into one
				// empty piece and fails.
				if (!isOnlyNumbers(newText) || !Array.TrueForAll(TextBoxPortMultiple.Text.Split(','), port => CheckNumber(port.Trim(), 1, 65535, 5)))
				{
					System.Windows.MessageBox.Show(myMainWindow.gls("Bitte Portnummern (1-65535) - durch Komma getrennt - eingeben."));
					return;
				}
			}

			// Both ends must be in the range 1-65535, and from must not be above to.
			if (RadioButtonRange.IsChecked == true && (!CheckNumber(TextBoxPortRangeFrom.Text.Trim(), 1, 65535, 5) || !CheckNumber(TextBoxPortRangeTo.Text.Trim(), 1, 65535, 5)
				|| int.Parse(TextBoxPortRangeFrom.Text) > int.Parse(TextBoxPortRangeTo.Text)))
			{
				System.Windows.MessageBox.Show(myMainWindow.gls("Bitte gültige Portnummer (1-65535) eingeben."));
				return;
			}

			// Timeout and pause are checked whatever port mode is selected. "1000" passes, while
			// "01000" fails the four-character limit even though its value is in range.
			if (!CheckNumber(TextBoxTimeout.Text, 300, 1000, 4))
			{
				System.Windows.MessageBox.Show(myMainWindow.gls("Bitte Timeout im Bereich 300 - 1000 eingeben."));
				return;
			}
			
			if (!CheckNumber(TextBoxPause.Text, 0, 3600, 4))
			{
				System.Windows.MessageBox.Show(myMainWindow.gls("Bitte Pause im Bereich 0 - 3600 eingeben."));
				return;
			}

			

			this.DialogResult = true;

		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		/// <summary>
		/// Rejects texts longer than nine characters, then reports whether the rest parses as a
		/// Double in the current culture with the given NumberStyles.
		/// </summary>
		public bool isNumeric(string val, NumberStyles NumberStyle)
		{
			if (val.Length > 9)
				return false;

			Double result;
			return Double.TryParse(val, NumberStyle,
				System.Globalization.CultureInfo.CurrentCulture, out result);
		}

		/// <summary>
		/// Removes every digit 0-9 and returns true only if nothing is left: "8080" gives true,
		/// "80a" gives false, and an empty string gives true.
		/// </summary>
		public bool isOnlyNumbers(string val)
		{
			Boolean result=false;
			
			val = val.Replace("0",""); 
			val = val.Replace("1",""); 
			val = val.Replace("2",""); 
			val = val.Replace("3",""); 
			val = val.Replace("4",""); 
			val = val.Replace("5",""); 
			val = val.Replace("6",""); 
			val = val.Replace("7",""); 
			val = val.Replace("8",""); 
			val = val.Replace("9",""); 

			if (val == "")
				result = true;

			return result;
		}

		/// <summary>
		/// Each GotFocus handler selects the radio button of its own box, so the mode that
		/// ButtonOK_Click checks follows the box the user last entered.
		/// </summary>
		private void TextBoxPort_GotFocus(object sender, RoutedEventArgs e)
		{
			RadioButtonSingle.IsChecked = true;
		}

		private void TextBoxPortMultiple_GotFocus(object sender, RoutedEventArgs e)
		{
			RadioButtonMultiple.IsChecked = true;
		}

		private void TextBoxPortRangeFrom_GotFocus(object sender, RoutedEventArgs e)
		{
			RadioButtonRange.IsChecked = true;
		}

		private void TextBoxPortRangeTo_GotFocus(object sender, RoutedEventArgs e)
		{
			RadioButtonRange.IsChecked = true;
		}

		
		/// <summary>
		/// True only when the text passes isNumeric, has at most maxlen characters and lies within
		/// lowest..highest inclusive. "65536" passes the length check but fails the upper limit.
		/// The &amp;&amp; order keeps int.Parse off text that isNumeric rejected.
		/// </summary>
		private bool CheckNumber(string number, int lowest, int highest, int maxlen )
		{
			if ( isNumeric(number, NumberStyles.Integer) && number.Length <= maxlen && int.Parse(number) <= highest && int.Parse(number) >= lowest)
				return true;
			
			return false;
		}

		private void TextBox_MouseDown(object sender, MouseButtonEventArgs e)
		{
			RadioButtonImportant.IsChecked = true;
		}

		private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The preview handler runs while the event tunnels down, before the text box handles
			// the left click itself.
			RadioButtonImportant.IsChecked = true;
		}

		private void TextBlockPortCheck_MouseEnter(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void TextBlockPortCheck_MouseLeave(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}
		

		private void TextBlockPortCheck_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (myMainWindow.gl_language == "german")
				System.Diagnostics.Process.Start("http://www.sockettester-de.example");
			else
				System.Diagnostics.Process.Start("http://www.sockettester.example");	 
		}

		private void ButtonComandline_Click(object sender, RoutedEventArgs e)
		{

            // /k keeps the console open after PortCheck.exe from owndir runs with -i. The quotes
            // keep a path that contains spaces as one argument.
            System.Diagnostics.Process.Start("cmd.exe", "/k \"" + myMainWindow.owndir + @"\PortCheck.exe"+ "\" -i");
		}

		private void ButtonEditPorts_Click(object sender, RoutedEventArgs e)
		{
			// IsReadOnly is the toggle's only state: when it is set, the click starts editing;
			// otherwise the click writes the text to Options\ImportantTcpPorts.txt and locks the
			// box again.
			if (TextBoxImportant.IsReadOnly)
			{
				ButtonEditPorts.Content = myMainWindow.gls("Speichern");
				TextBoxImportant.IsReadOnly = false;
				TextBoxImportant.BorderThickness = new Thickness(1, 1, 1, 1);
				TextBoxImportant.Focus() ;
				TextBoxImportant.SelectAll();
			}
			else
			{
				myMainWindow.WriteFile(myMainWindow.localappdata + @"\Options\ImportantTcpPorts.txt", TextBoxImportant.Text);
				ButtonEditPorts.Content = myMainWindow.gls("Ändern");
				TextBoxImportant.IsReadOnly = true;
				TextBoxImportant.BorderThickness = new Thickness(0, 0, 0, 0);
			}
		}

		
    }
}
