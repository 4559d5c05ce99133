/*
 * Settings dialog that, when a repository path is set, uses a one-second timer to check once
 * whether the repository and its transfer folder exist and whether the transfer folder can be
 * written, then shows a check or error image for each. OK accepts only a PingMonitor threshold
 * that is an integer from 1 to 999. Choosing a double-click action shows that action's
 * description, taken from the main window.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Threading;

namespace BridaVio
{
    public partial class SettingsDlgBox : Window
    {
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow; // Instanz anlegen, da das MainWindow bei interaktiven Dialogboxen schon geladen ist 
        /// <summary>
        /// Timer used as a one-shot delay: its handler stops it after the first tick.
        /// </summary>
        DispatcherTimer taktgeber = new DispatcherTimer();
        public SettingsDlgBox()
        {
            Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();

            // With an empty repository path the timer never starts, so no image is shown and the
            // transfer path text keeps its initial value.
            if (myMainWindow.gl_RepositoryPath != "")
            {
                taktgeber.Interval = new System.TimeSpan(0, 0, 1); // 1 Segunde
                taktgeber.Start();
                // Subscribing after Start still catches the first tick, which comes only one
                // second later.
                taktgeber.Tick += taktgeber_tick;
            }

        }


        private void taktgeber_tick(object sender, EventArgs e)
        {

            // Each check only switches an image on; since the handler runs once, exactly one image
            // of the repository pair is made visible.
            if (Directory.Exists(myMainWindow.gl_RepositoryPath))
            {
                // Repositoryordner vorhanden -> Checkmark einblenden
                ImageOKRepository.Visibility = Visibility.Visible;
            }
            else
            {
                // Repositoryordner NICHT vorhanden -> Error einblenden
                ImageErrorRepository.Visibility = Visibility.Visible;
            }

            if (Directory.Exists(myMainWindow.gl_RepositoryPath + "\\transfer"))
            {
                // Prüfung ob Schreibzugriff vorhanden ist
                if (CheckWriteAccess(myMainWindow.gl_RepositoryPath + "\\transfer"))
                {
                    // Transferordner beschreibbar -> Checkmark einblenden
                    ImageOKTransfer.Visibility = Visibility.Visible;
                }
                else
                {
                    // Kein Schreibzugriff auf Transferordner -> Error einblenden
                    ImageErrorTransfer.Visibility = Visibility.Visible;
                    ImageErrorTransfer.ToolTip = myMainWindow.gls("WRITE permission is missing");
                }
            }
            else
            {
                // A missing transfer folder is reported in the path text box instead of with an
                // image.
                TextBoxTransferPath.Text = myMainWindow.gls("<not configured>");
            }

            // Stopping here turns the timer into a single check; without it the write test would
            // create and delete the test file every second.
            taktgeber.Stop();
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The numeric test comes first, so the int.Parse calls below get a string that
            // isNumeric has accepted; for example, "abc" stops here, while "0" and "1000" pass it
            // but fail the range check.
            if (myMainWindow.isNumeric(TextBoxPingMonitorThreshold.Text, NumberStyles.Integer) == false)
            {
                System.Windows.MessageBox.Show(myMainWindow.gls("PingMonitor threshold: Please specify value from 1 to 999."));
                return;
            }
            if (int.Parse(TextBoxPingMonitorThreshold.Text) < 1 || int.Parse(TextBoxPingMonitorThreshold.Text) > 999)
            {
                System.Windows.MessageBox.Show(myMainWindow.gls("PingMonitor threshold: Please specify value from 1 to 999."));
                return;
            }

            DialogResult = true;
        }


        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
        }


        private void ImageOnOff_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }


        private void ImageOnOff_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }


        private void ShowHand(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }


        private void ShowArrow(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }


        private void TextBlockLearnMoreUserdefined_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (myMainWindow.gl_language == "german")
            {
                System.Diagnostics.Process.Start("http://www.help-de.example/benutzerdefinierte-aktionen.html");
            }
            else
            {
                System.Diagnostics.Process.Start("http://www.help.example/userdefined-actions.html");
            }
        }
        private void ComboBoxDoubleClickAction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            TextBoxDoubleClickActionDescription.Text = myMainWindow.GetUserDefinedText(ComboBoxDoubleClickAction.SelectedValue.ToString());
        }


        /// <summary>
        /// Same write test as in the send dialog: create or truncate a test file, delete it
        /// regardless, and return true only if the create worked.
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


    }
}
