/*
 * Dialog for a snapshot interval: OK closes with true only when the text box holds an integer of
 * at least 1; otherwise a message is shown and the dialog stays open. Cancel closes with false.
 */
using System.Globalization;
using System.Windows;

namespace BridaVio
{
    public partial class SnapshotDlgBox : Window
    {
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow; // Instanz anlegen, da das MainWindow bei interaktiven Dialogboxen schon geladen ist 

        public SnapshotDlgBox()
        {
            Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
        }


        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (myMainWindow.isNumeric(TextBoxSnapshotIntervall.Text, NumberStyles.Integer) == false)
            {
                System.Windows.MessageBox.Show(myMainWindow.gls("Please enter integer value greater than 0."));
                return;
            }
            // After the format check, values such as "0" or "-5" are rejected here, so an accepted
            // interval is always 1 or more.
            if (int.Parse(TextBoxSnapshotIntervall.Text) < 1)
            {
                System.Windows.MessageBox.Show(myMainWindow.gls("Please enter integer value greater than 0."));
                return;
            }
            DialogResult = true;
        }


    }
}
