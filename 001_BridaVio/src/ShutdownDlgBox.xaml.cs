/*
 * Confirms a timed shutdown of the counted computers. OK requires the wait to be a whole number
 * from 30 to 999 seconds. The message explains that the shutdown can be cancelled during that
 * time. When LabelCount shows more than nine computers, a Yes/No prompt must also be answered Yes
 * before DialogResult becomes true.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Globalization;


namespace BridaVio
{
    public partial class ShutdownDlgBox : Window
    {
        /// <summary>
        /// Captured when the dialog is constructed and used for isNumeric and gls.
        /// </summary>
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;

        public ShutdownDlgBox()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The integer-format test comes before Int32.Parse so text such as "abc" shows the
            // message instead of throwing.
            if (myMainWindow.isNumeric(TextBoxWait.Text, NumberStyles.Integer) == false)
            {
                MessageBox.Show(myMainWindow.gls("Bitte Wert im Bereich 30 - 999 eingeben.") + Environment.NewLine + Environment.NewLine + myMainWindow.gls("Während dieser Zeit haben Sie die Möglichkeit, den Shutdown-Vorgang über 'Herunterfahren abbrechen' rückgängig zu machen."));
                return;
            }
            int intCount;
            int intSeconds = Int32.Parse(TextBoxWait.Text);
            // Values such as 10 or 1200 are refused with the same message as non-numbers.
            if (intSeconds < 30 || intSeconds > 999)
            {
                MessageBox.Show(myMainWindow.gls("Bitte Wert im Bereich 30 - 999 eingeben.") + Environment.NewLine + Environment.NewLine + myMainWindow.gls("Während dieser Zeit haben Sie die Möglichkeit, den Shutdown-Vorgang über 'Herunterfahren abbrechen' rückgängig zu machen."));
                return;
            }

            // ask again when many computers are affected
            intCount = Int32.Parse(LabelCount.Content.ToString());
            // Ten or more computers trigger the extra question, with Yes as the default button.
            // Answering No leaves the dialog open.
            if (intCount > 9)
            {
                if (MessageBox.Show(myMainWindow.gls("Wirklich ") + intCount.ToString() + myMainWindow.gls(" Computer herunterfahren?"), "Shutdown", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No)
                {
                    return;
                }
            }
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
