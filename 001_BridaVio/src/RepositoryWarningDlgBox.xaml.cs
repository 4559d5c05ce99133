/*
 * Modal warning window whose OK and Cancel buttons reach the caller through DialogResult, plus a
 * repository help text that acts like a link: it shows a hand cursor on hover and opens a help
 * page in the user's language when clicked.
 */
using System.Windows;
using System.Windows.Input;

namespace BridaVio
{
    public partial class RepositoryWarningDlgBox : Window
    {
        public RepositoryWarningDlgBox()
        {
            // Owner is the application's main window, so the dialog belongs to it and stays in
            // front of it.
            Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }


        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        private void TextBlockRepository_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }


        private void TextBlockRepository_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }


        private void TextBlockRepository_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the exact value "german" selects the German page; any other language setting
            // falls back to the English one.
            if (((MainWindow)Application.Current.MainWindow).gl_language == "german")
            {
                System.Diagnostics.Process.Start("http://www.help-de.example/repositories-deutsch.html");
            }
            else
            {
                System.Diagnostics.Process.Start("http://www.help.example/repositories-english.html");
            }
        }


    }
}
