/*
 * Backs up or restores the program configuration as a zip file. A button picks the file with a
 * save or open dialog, records the path and a flag in fields, and starts a one-second
 * DispatcherTimer. The shared tick handler reads the flags, runs the main window's zip routine and
 * reports the outcome in a BackupRestoreResultDlgBox. It then closes this dialog with true.
 * Deferring the zip call to a tick lets the "running" notice be shown before the blocking work
 * starts. After a restore, the main window reloads Options.ini and rebuilds its command menu and
 * user-defined actions.
 */
using System;
using System.Windows;

namespace BridaVio {
    public partial class BackupRestoreDlgBox : Window {
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
        /// <summary>
        /// Full path of the zip chosen in the save dialog, used both as the backup target and to
        /// check afterwards whether the backup produced a file.
        /// </summary>
        string gl_backup_file = "";
        string gl_restore_file = "";
        /// <summary>
        /// Names the staging folder Backup-&lt;timestamp&gt; created under the backup directory,
        /// and is passed to BackupNowZip.
        /// </summary>
        string gl_timestamp = "";
        /// <summary>
        /// Together with gl_RestoreNow, tells the shared tick handler which operation started the
        /// timer.
        /// </summary>
        bool gl_BackupNow;
        bool gl_RestoreNow;
        /// <summary>
        /// Number of ticks to wait before backing up; it is set to 1, so the first tick decrements
        /// it to 0 and runs the backup.
        /// </summary>
        int gl_BackupDelay;

        public BackupRestoreDlgBox() {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }

        /// <summary>
        /// The suggested name is built from the current local date and time, with slashes and
        /// colons removed so it is a valid file name, e.g. 12/03/2024 14:05:09 gives
        /// "BridaVio-Backup-12-03-2024-140509.zip" under a US-style culture.
        /// </summary>
        private void ButtonBackup_Click(object sender, RoutedEventArgs e) {
            Microsoft.Win32.SaveFileDialog dlgx = new Microsoft.Win32.SaveFileDialog();
            DateTime t = DateTime.Now;
            string date = t.ToShortDateString();
            date = myMainWindow.ReplaceSlashByMinus(date);
            string time = t.ToLongTimeString();
            // Removing colons keeps the name valid, but a culture with AM/PM leaves a space, e.g.
            // "2:05:09 PM" becomes "20509 PM".
            time = time.Replace(":", "");
            time = myMainWindow.ReplaceSlashByMinus(time);
            string timestamp = date + "-" + time;
            string backupfilebase = "BridaVio-Backup-" + date + "-" + time + ".zip";
            backupfilebase = myMainWindow.ReplaceSlashByMinus(backupfilebase);
            try {
                // A failure here is ignored, and the save dialog still opens with this
                // InitialDirectory.
                System.IO.Directory.CreateDirectory(myMainWindow.localappdata + "\\BridaVio-Backup");
            } catch (Exception) {
            }
            dlgx.InitialDirectory = myMainWindow.localappdata + "\\BridaVio-Backup";
            dlgx.FileName = backupfilebase;
            dlgx.Filter = "zip Archive|*.zip";
            Nullable<bool> result = dlgx.ShowDialog();
            if (result == true) {
                try {
                    // The staging folder always uses the timestamp of the suggested name, even if
                    // the user typed a different file name.
                    System.IO.Directory.CreateDirectory(myMainWindow.localappdata + "\\BridaVio-Backup\\Backup-" + timestamp);
                } catch (Exception) {
                }
                System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
                gl_backup_file = dlgx.FileName;
                gl_timestamp = timestamp;
                gl_BackupDelay = 1;
                gl_BackupNow = true;
                dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                dispatcherTimer.Start();
                // The handler is attached after Start; this still works because the first tick
                // fires only after the one-second interval. The tick that runs the backup stops
                // the timer.
                dispatcherTimer.Tick += taktgeber_tick;
                // The notice becomes visible before the first tick and is hidden again by the tick
                // that performs the backup.
                TextBoxBackupRunning.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs a program without a console window and passes the given arguments. With wait true,
        /// it blocks the calling thread until the program exits. Close releases the Process
        /// object's handle and does not end the process.
        /// </summary>
        public void StartProcess(string befehl, string argumente, bool wait) {
            System.Diagnostics.Process proc;
            System.Diagnostics.ProcessStartInfo info;
            proc = new System.Diagnostics.Process();
            info = new System.Diagnostics.ProcessStartInfo();
            proc.StartInfo = info;
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            info.FileName = befehl;
            info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            info.Arguments = argumente;
            proc.Start();
            if (wait) proc.WaitForExit();
            proc.Close();
        }

        private void ButtonRestore_Click(object sender, RoutedEventArgs e) {
            RestoreNow();
        }

        private void RestoreNow() {
            // Deletes the Restore folder and its contents without prompting, before the open
            // dialog is shown, so this happens even if the user cancels. Waiting ensures the
            // deletion has finished before the tick recreates the folder.
            StartProcess("cmd.exe", "/c rmdir /S /Q \"" + myMainWindow.localappdata + "\\BridaVio-Backup\\Restore\"", true);
            Microsoft.Win32.OpenFileDialog dlgx = new Microsoft.Win32.OpenFileDialog();
            dlgx.InitialDirectory = myMainWindow.localappdata + "\\BridaVio-Backup";
            dlgx.Filter = "zip Archive|*.zip";
            Nullable<bool> result = dlgx.ShowDialog();
            if (result == true) {
                gl_restore_file = dlgx.FileName;
                gl_RestoreNow = true;
                TextBoxRestoreRunning.Visibility = Visibility.Visible;
                System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                dispatcherTimer.Start();
                dispatcherTimer.Tick += taktgeber_tick;
            }
        }


        /// <summary>
        /// Shared by backup and restore timers; the flags are cleared on entry to each branch and
        /// the timer is stopped, so each operation runs once.
        /// </summary>
        private void taktgeber_tick(Object sender, EventArgs e) {
            if (gl_BackupNow == true) {
                gl_BackupDelay = gl_BackupDelay - 1;
                if (gl_BackupDelay <= 0) {
                    // Clearing the flag and stopping the timer must happen before the zip call and
                    // the modal result dialog, because ShowDialog keeps pumping the dispatcher and
                    // a still-running timer would tick again and repeat the work.
                    gl_BackupNow = false;
                    ((System.Windows.Threading.DispatcherTimer)sender).Stop();
                    // Runs synchronously on the UI thread. Success is judged below only by whether
                    // the zip file exists afterwards.
                    myMainWindow.BackupNowZip(gl_timestamp, gl_backup_file);
                    TextBoxBackupRunning.Visibility = Visibility.Hidden;
                    // Receives the backup path so that its Explorer link can select the new file.
                    var resultDlgBox = new BackupRestoreResultDlgBox(gl_backup_file);
                    resultDlgBox.Title = myMainWindow.gls("Backup successful");
                    resultDlgBox.LabelHeadline.Content = myMainWindow.gls("Backup successful");
                    resultDlgBox.TextBoxResult.Text = myMainWindow.gls("The backup of the BridaVio configuration was successful.");
                    resultDlgBox.TextBlockOpenExplorer.Text = myMainWindow.gls("Show backup in Explorer");
                    resultDlgBox.TextBlockManualBackup.Text = myMainWindow.gls("Performing manual backups and restores");
                    resultDlgBox.TextBlockManualBackup.Visibility = Visibility.Hidden;
                    if(!System.IO.File.Exists(gl_backup_file)) {
                        resultDlgBox.Title = myMainWindow.gls("Backup failed");
                        resultDlgBox.LabelHeadline.Content = myMainWindow.gls("Backup failed");
                        resultDlgBox.TextBoxResult.Text = myMainWindow.gls("The backup failed. You have the option of performing a manual backup.");
                        resultDlgBox.TextBlockManualBackup.Visibility = Visibility.Visible;
                        resultDlgBox.TextBlockOpenExplorer.Visibility = Visibility.Hidden;
                    }
                    resultDlgBox.ShowDialog();
                    // Reached only after the result dialog is closed, and closes this dialog as
                    // well.
                    DialogResult = true;
                }
            }
            if (gl_RestoreNow == true) {
                gl_RestoreNow = false;
                ((System.Windows.Threading.DispatcherTimer)sender).Stop();
                try {
                    System.IO.Directory.CreateDirectory(myMainWindow.localappdata + "\\BridaVio-Backup");
                    // Recreates the Restore folder that RestoreNow removed, so extraction has a
                    // target directory.
                    System.IO.Directory.CreateDirectory(myMainWindow.localappdata + "\\BridaVio-Backup\\Restore");
                } catch (Exception) {
                }
                // Success is read from this flag after the call, so resetting it first prevents a
                // true left over from an earlier restore from being reported as success.
                myMainWindow.gl_RestoreSuccess = false;
                myMainWindow.RestoreNowZip(gl_restore_file);
                
                // No file is passed because the Explorer link is hidden for restores.
                var resultDlgBox = new BackupRestoreResultDlgBox("");
                resultDlgBox.Title = myMainWindow.gls("Restore successful");
                resultDlgBox.LabelHeadline.Content = myMainWindow.gls("Restore successful");
                resultDlgBox.TextBoxResult.Text = myMainWindow.gls("Configuration files and settings have been successfully restored.");
                resultDlgBox.TextBlockManualBackup.Visibility = Visibility.Hidden;
                resultDlgBox.TextBlockOpenExplorer.Visibility = Visibility.Hidden;
                if (!myMainWindow.gl_RestoreSuccess) {
                    resultDlgBox.Title = myMainWindow.gls("Restore failed");
                    resultDlgBox.LabelHeadline.Content = myMainWindow.gls("Restore failed");
                    resultDlgBox.TextBoxResult.Text = myMainWindow.gls("The restore failed. Please choose another file or perform a manual restore.");
                    resultDlgBox.TextBlockManualBackup.Visibility = Visibility.Visible;
                    resultDlgBox.TextBlockOpenExplorer.Visibility = Visibility.Hidden;
                }
                TextBoxBackupRunning.Visibility = Visibility.Hidden;
                TextBoxRestoreRunning.Visibility = Visibility.Hidden;
                resultDlgBox.ShowDialog();

                // Runs after the result dialog closes, so the restored settings, command menu and
                // user-defined actions take effect without restarting the program.
                myMainWindow.ReadOptionsIni("Options.ini");
                myMainWindow.CreateCommandContextMenuCommands();
                myMainWindow.SetUserDefinedActions();
                DialogResult = true;
            }
        }

        private void TextBlockMoreManualBackups_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }

        /// <summary>
        /// Opens a help page through the shell's default handler. Only the exact value "german"
        /// selects the German page, and every other language gets the English one.
        /// </summary>
        private void TextBlockLinkManualBackups_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (myMainWindow.gl_language == "german") {
                System.Diagnostics.Process.Start("http://www.support-de.example/ManuelleBackups.html");
            }
            else {
                System.Diagnostics.Process.Start("http://www.support-en.example/ManualBackups.html");
            }
        }

        private void TextBlockLinkManualBackups_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            // The hand cursor is set on the whole window while the pointer is over the link, and
            // MouseLeave restores the arrow.
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void TextBlockLinkManualBackups_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
    }
}
