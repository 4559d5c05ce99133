/*
 * A modal input dialog with ten text boxes. OK and Cancel close it with a true or false result.
 * Each box selects all its content when it gains focus, so typing replaces the old value.
 */
using System.Windows;
using System.Windows.Controls;

namespace BridaVio
{
    /// <summary>
    /// Interaction logic for InputDlgBox.xaml
    /// </summary>
    public partial class InputDlgBox : System.Windows.Window
    {
        public InputDlgBox()
        {
            this.Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
            // This must run after InitializeComponent, because the text box fields are only
            // assigned there; the first box starts with all its text selected.
            this.TextBoxInput1.SelectAll();
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and returns this
            // value to the caller.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void TextBoxInput1_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput1.SelectAll();
        }
        /// <summary>
        /// Unlike the other focus handlers, this one marks the routed GotFocus event as handled, so
        /// parent handlers registered the usual way do not receive it from this box.
        /// </summary>
        private void TextBoxInput2_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput2.SelectAll();
            e.Handled = true;
        }
        private void TextBoxInput3_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput3.SelectAll();
        }
        private void TextBoxInput4_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput4.SelectAll();
        }
        private void TextBoxInput5_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput5.SelectAll();
        }
        private void TextBoxInput6_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput6.SelectAll();
        }
        private void TextBoxInput7_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput7.SelectAll();
        }
        private void TextBoxInput8_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput8.SelectAll();
        }
        private void TextBoxInput9_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput9.SelectAll();
        }
        private void TextBoxInput10_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBoxInput10.SelectAll();
        }

    }
}
