/*
 * Dialog for editing one object's name. OK closes with true only when the name box holds something
 * other than whitespace. Cancel closes with false. isNumeric tests numbers in the current
 * culture's format.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Globalization;
using System.Windows.Threading;


namespace BridaVio
{
    public partial class EditObjectDlgBox : Window
    {
        public EditObjectDlgBox()
        {
            // Owner is set before the window is shown so the dialog stays tied to the main window.
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            TextBoxObjektname.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // A whitespace-only name is treated as empty: the box turns light yellow and the
            // dialog stays open.
            if (TextBoxObjektname.Text.Trim() == "")
            {
                TextBoxObjektname.Background = Brushes.LightYellow;
                TextBoxObjektname.Focus();
                return;
            }
            DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Double.TryParse is used only as a yes/no test, and the parsed value is discarded.
        /// </summary>
        public bool isNumeric(string val, NumberStyles NumberStyle)
        {
            Double result;
            return Double.TryParse(val, NumberStyle,
                System.Globalization.CultureInfo.CurrentCulture, out result);
        }
    }
}
