/*
 * Send dialog whose constructor checks that the repository's transfer folder exists and can be
 * written, showing a message and disabling OK when either check fails. The count label is kept up
 * to date from the main window's list view when the only-selected box is toggled. OK closes with
 * true only when that count is not zero and a user or computer name is entered; the caller then
 * reads the choices from the controls.
 */
using System;
using System.Windows;
using System.IO;
using System.Text;

namespace BridaVio
{
    public partial class SendConfigDlgBox : Window
    {
        // Instanz anlegen, da das MainWindow bei interaktiven Dialogboxen schon geladen ist 
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;

        public SendConfigDlgBox()
        {
            Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
            // Textbox-Transferordner nicht vorhanden ausblenden - wird später noch gefüllt und/oder angezeigt
            TextBoxNoTransferFolder.Visibility = Visibility.Hidden;
            // Prüfung auf vorhandensein Transfer-Order (wird bei der Repository-Einrichtung angelegt)
            if (Directory.Exists(myMainWindow.gl_RepositoryPath + "\\transfer") == false)
            {
                TextBoxNoTransferFolder.Text = myMainWindow.gls("Transfer folder '") + myMainWindow.gl_RepositoryPath + "\\transfer" + myMainWindow.gls("' not available.");
                TextBoxNoTransferFolder.Visibility = Visibility.Visible;
                ButtonOK.IsEnabled = false;
                // With the folder missing, the write test is skipped, so only the first message is
                // shown.
                return;
            }
            // Prüfung ob Schreibzugriff vorhanden
            if (CheckWriteAccess(myMainWindow.gl_RepositoryPath + "\\transfer") == false)
            {
                TextBoxNoTransferFolder.Text = myMainWindow.gls("No write access to transfer folder '") + myMainWindow.gl_RepositoryPath + "\\transfer'";
                TextBoxNoTransferFolder.Visibility = Visibility.Visible;
                ButtonOK.IsEnabled = false;
            }
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The check reads the label text set by the two checkbox handlers, where the count is
            // appended last: "Objects to send: 0" is rejected, while "Objects to send: 10" passes
            // because it ends in "10", not " 0".
            if (LabelObjectsToSend.Content.ToString().EndsWith(" 0"))
            {
                MessageBox.Show(myMainWindow.gls("Please specify at least 1 object."));
                return;
            }

            // Trim makes a name of only spaces count as empty.
            if (ComboBoxUsernames.Text.Trim() == "")
            {
                MessageBox.Show(myMainWindow.gls("Please specify user or computer."));
                return;
            }

            DialogResult = true;
        }


        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        private void TextBlockSendConfig_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (myMainWindow.gl_language == "german")
            {
                System.Diagnostics.Process.Start("https://www.help-de.example/konfiguration-senden.html");
            }
            else
            {
                System.Diagnostics.Process.Start("https://www.help.example/send-configuration.html");
            }
        }


        private void CheckBoxOnlySelected_Checked(object sender, RoutedEventArgs e)
        {
            // Counts the items selected in the main window's list; for example, 3 of 12 selected
            // gives "Objects to send: 3".
            string MyNumber = myMainWindow.ListViewObjects.SelectedItems.Count.ToString();
            LabelObjectsToSend.Content = myMainWindow.gls("Objects to send: ") + MyNumber;
        }
        private void CheckBoxOnlySelected_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking switches back to every item in the list, for example 12.
            string MyNumber = myMainWindow.ListViewObjects.Items.Count.ToString();
            LabelObjectsToSend.Content = myMainWindow.gls("Objects to send: ") + MyNumber;
        }


        /// <summary>
        /// Write test: creates or truncates a fixed test file in the folder, then tries to delete
        /// it whatever happened; only a successful create returns true, and a failed delete is
        /// ignored.
        /// </summary>
        private bool CheckWriteAccess(string MyFolder)
        {
            bool OK = false;
            try
            {
                StreamWriter writer = new StreamWriter(MyFolder + "\\BridaVio-Testfile.txt", false, Encoding.Default);
                writer.Close();
                // Schreibtest ausgeführt -> klappt
                OK = true;
            }
            catch (Exception)
            {
                OK = false;
            }
            try
            {
                File.Delete(MyFolder + "\\BridaVio-Testfile.txt");
            }
            catch (Exception) { }

            return OK;
        }


        private void TextBlockSendConfig_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }


        private void TextBlockSendConfig_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }


    }
}
