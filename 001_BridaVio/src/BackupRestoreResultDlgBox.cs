/*
 * Shows the outcome of a backup or restore. The caller sets the title, texts and link visibility
 * before calling ShowDialog, and OK closes the dialog with true. One link opens a help page and
 * the other opens Explorer with the backup file selected.
 */
using System.Windows;

namespace BridaVio {
    public partial class BackupRestoreResultDlgBox : Window {
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
        public string gl_MyFile = "";

        public BackupRestoreResultDlgBox(string MyFile) {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            // Empty for restores, where the Explorer link is hidden.
            gl_MyFile = MyFile;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
        }

        private void TextBlockManualBackup_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (myMainWindow.gl_language == "german") {
                System.Diagnostics.Process.Start("http://www.support-de.example/manuelle-backups.html");
            }
            else {
                System.Diagnostics.Process.Start("http://www.support-en.example/manual-backups.html");
            }
        }

        private void TextBlockOpenExplorer_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // "/select," makes Explorer open the containing folder with the file highlighted, and
            // the quotes keep paths that contain spaces in one argument.
            System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + gl_MyFile + "\"");
        }

        private void TextBlockOpenExplorer_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void TextBlockOpenExplorer_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
    }
}
