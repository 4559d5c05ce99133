using System;
using System.IO;
using System.Windows;

namespace BridaVio
{
    public partial class ReceiveConfigDlgBox : Window
    {
        // Instanz anlegen, da das MainWindow bei interaktiven Dialogboxen schon geladen ist 
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
        /// <summary>
        /// Holds "user" or "computer"; any other value leaves the transfer subfolder name empty, so
        /// copy and cleanup then act on the transfer folder itself.
        /// </summary>
        public string gl_Request = "";

        public ReceiveConfigDlgBox(string request)
        {
            Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
            gl_Request = request;
        }


        private void TextBlockSendConfig_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Wird historie immer anlegen, da es immer zu einer Änderung kommen wird
            myMainWindow.SnapshotErstellen("History");
            ReplaceConfig();
            DialogResult = true;
        }


        /// <summary>
        /// Replace: every local object file is deleted first, then the received files are copied
        /// in. If the copy fails, the local objects are already gone and only the history snapshot
        /// keeps them; the transfer data then stays for another try.
        /// </summary>
        private void ReplaceConfig()
        {
            string MyDir = "";
            if (gl_Request == "user") MyDir = myMainWindow.own_username;
            if (gl_Request == "computer") MyDir = myMainWindow.own_hostname;
            try
            {
                // A missing Objects folder or a locked file ends the loop with a message, so a
                // replace can leave old files beside the received ones.
                foreach (string MyFile in Directory.GetFiles(myMainWindow.BridaVioPath + "\\Objects"))
                    File.Delete(MyFile);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            // Cleanup runs only when the copy succeeded, so a failed receive can be retried from
            // the same transfer data.
            if (CopyTransferFiles(MyDir)) DeleteEverything(MyDir);
        }


        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            string MyDir = "";
            if (gl_Request == "user") MyDir = myMainWindow.own_username;
            if (gl_Request == "computer") MyDir = myMainWindow.own_hostname;
            // Cancel still removes the transfer data, so a declined configuration is discarded and
            // not offered again.
            DeleteEverything(MyDir);
            DialogResult = false;
        }


        /// <summary>
        /// Merge differs from OK only in skipping the delete step: same-named files are
        /// overwritten, others are kept.
        /// </summary>
        private void ButtonMerge_Click(object sender, RoutedEventArgs e)
        {
            string MyDir = "";
            if (gl_Request == "user") MyDir = myMainWindow.own_username;
            if (gl_Request == "computer") MyDir = myMainWindow.own_hostname;
            myMainWindow.SnapshotErstellen("History");
            if (CopyTransferFiles(MyDir)) DeleteEverything(MyDir);
            DialogResult = false;
        }


        /// <summary>
        /// Copies with overwrite; any exception stops the loop and is shown, and false is returned,
        /// so a partial copy is reported.
        /// </summary>
        private bool CopyTransferFiles(string MyDir)
        {
            try
            {
                foreach (string MyFile in Directory.GetFiles(myMainWindow.gl_RepositoryPath + "\\transfer\\" + MyDir))
                    File.Copy(MyFile, Path.Combine(myMainWindow.BridaVioPath + "\\Objects", Path.GetFileName(MyFile)), true);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); return false; }
            return true;
        }


        /// <summary>
        /// Removes both the request marker file (folder name + ".txt") and the folder, each in its
        /// own try so a failure on one does not skip the other.
        /// </summary>
        private void DeleteEverything(string MyDir)
        {
            // Temp-Ordner wieder entfernen
            try
            {
                File.Delete(myMainWindow.gl_RepositoryPath + "\\transfer\\" + MyDir + ".txt");
            }
            catch (Exception) { }
            try
            {
                Directory.Delete(myMainWindow.gl_RepositoryPath + "\\transfer\\" + MyDir, true);
            }
            catch (Exception) { }
        }


    }
}
