/*
 * Wake-on-LAN dialog. OK and Cancel only set DialogResult, so the caller reads the entered values.
 * Clicking the help text opens a German or a general web page, depending on the main window's
 * gl_language.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Diagnostics;
using System.Windows.Threading;


namespace BridaVio
{
    public partial class WolDlgBox : Window
    {
        public WolDlgBox()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            // Focus starts in the subnet mask box.
            TextBoxSubnetMask.Focus();
        }
  
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
      
        private void TextBlockMoreTools_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
            // Only the exact value "german" selects the German page, and every other language gets
            // the general one.
            if (myMainWindow.gl_language == "german")
            {
                Process.Start("http://www.toolhelp.example/wake-on-lan-anleitung.html");
                return;
            }
            Process.Start("http://www.toolhelp.example/wake-on-lan-windows-10.html");

        }

        private void TextBlockWakeOnLan_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shows a hand cursor over the help text, and MouseLeave restores the arrow.
            Cursor = Cursors.Hand;
        }

        private void TextBlockWakeOnLan_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }
        
    }
}
