/*
 * A modal dialog with OK and Cancel results. It also offers two shortcuts: a help page chosen by
 * the main window's language setting, and an Explorer window on the User folder under the program
 * path.
 */
using System.Windows;
using System.Windows.Input;

namespace BridaVio
{
    /// <summary>
    /// Interaction logic for MailDlgBox.xaml
    /// </summary>
    public partial class MailDlgBox : Window
    {
        /// <summary>
        /// This is set before the constructor body runs, and the cast throws if the main window is
        /// not a MainWindow.
        /// </summary>
        public MainWindow myMainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;

        public MailDlgBox()
        {
            this.Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
        }
        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        private void TextBlockLearnMoreSendingEmails_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the exact value "german" selects the first page; any other setting opens the
            // second.
            if (myMainWindow.gl_language == "german")
            {
                System.Diagnostics.Process.Start("http://www.monitor-docs.example/mailversand.html");
            }
            else
            {
                System.Diagnostics.Process.Start("http://www.monitor-help.example/sending-emails.html");
            }
        }
        private void ShowHand(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        private void ShowArrow(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void ButtonUserDir_Click(object sender, RoutedEventArgs e)
        {
            // The folder path is built by appending a backslash and User to BridaVioPath, then
            // passed as Explorer's argument.
            System.Diagnostics.Process.Start("explorer.exe", (myMainWindow.BridaVioPath + "\\User"));
        }
    }
}
