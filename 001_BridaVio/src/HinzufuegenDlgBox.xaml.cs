/*
 * Dialog for adding objects, either one named object or a range of addresses. Radio buttons pick
 * the mode, and GotFocus handlers switch it to match whichever box the user enters. The Checked
 * handlers then move focus to that mode's main box. OK runs only the checks of the selected mode
 * and sets DialogResult true when they pass. A gateway icon fills the first address with the first
 * default gateway found and switches to range mode.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Data;
using System.Globalization;
using System.Windows.Threading;


namespace BridaVio
{
    public partial class HinzufuegenDlgBox : Window
    {

        public HinzufuegenDlgBox()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            TextBoxObjektname.Focus();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The main window supplies gls, which is used for every message text.
            MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
            if (RadioButtonSingle.IsChecked == true)
            {
                string strTempText = TextBoxObjektname.Text.Trim();

                // Whitespace-only names are rejected like empty ones, by marking the box and
                // leaving the dialog open.
                if (TextBoxObjektname.Text.Trim() == "")
                {
                    TextBoxObjektname.Background = Brushes.LightYellow;
                    TextBoxObjektname.Focus();
                    return;
                }

                // These are the characters Windows forbids in file names, plus the space. A name
                // such as "PC 01" is refused with a message.
                if (strTempText.Contains('<') ||
                    strTempText.Contains('>') ||
                    strTempText.Contains('?') ||
                    strTempText.Contains('"') ||
                    strTempText.Contains(':') ||
                    strTempText.Contains('|') ||
                    strTempText.Contains('\\') ||
                    strTempText.Contains('/') ||
                    strTempText.Contains('*') ||
                    strTempText.Contains(' ')
                    )
                {
                    MessageBox.Show(myMainWindow.gls("Folgende Zeichen sind im Objektnamen nicht erlaubt: < > ? \" : | \\ / * (Leerzeichen)"));
                    return;
                }
            }
            
            // Range mode checks the first address for emptiness and for a number after its last
            // dot, which the caller counts up.
            if (RadioButtonRange.IsChecked == true)
            {
                int intFirst;
                if (ComboBoxFirst.Text.Trim() == "" || Int32.TryParse(ComboBoxFirst.Text.Substring(ComboBoxFirst.Text.LastIndexOf('.') + 1), out intFirst) == false)
                {
                    ComboBoxFirst.Background = Brushes.LightYellow;
                    ComboBoxFirst.Focus();
                    return;
                }
                // NumberStyles.Integer allows no decimal point, so "2.5" is refused here.
                if (isNumeric(TextBoxCount.Text, NumberStyles.Integer) == false)
                {
                    MessageBox.Show(myMainWindow.gls("Bitte Anzahl im Bereich 1-255 angeben."));
                    return;
                }
                int intCount;
                // This catches what isNumeric lets through: values beyond Int32 and counts outside
                // 1–255, such as 0 or 300.
                if (Int32.TryParse(TextBoxCount.Text, out intCount) == false || intCount > 255 || intCount < 1)
                {
                    MessageBox.Show(myMainWindow.gls("Bitte Anzahl im Bereich 1-255 angeben."));
                    return;
                }

            }
            DialogResult = true;
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Entering a range box selects range mode.
        /// </summary>
        private void ComboBoxFirst_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonRange.IsChecked = true;
        }

        public bool isNumeric(string val, NumberStyles NumberStyle)
        {
            Double result;
            return Double.TryParse(val, NumberStyle,
                System.Globalization.CultureInfo.CurrentCulture, out result);
        }

        private void TextBoxCount_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonRange.IsChecked = true;
        }

        /// <summary>
        /// Entering a single-mode box selects single mode.
        /// </summary>
        private void TextBoxObjektname_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonSingle.IsChecked = true;
        }

        private void TextBoxBeschreibung_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonSingle.IsChecked = true;
        }

        /// <summary>
        /// Checked fires again when a GotFocus handler sets IsChecked; focus then stays in the box
        /// the user clicked.
        /// </summary>
        private void RadioButtonSingle_Checked(object sender, RoutedEventArgs e)
        {
            if (!TextBoxBeschreibung.IsFocused) TextBoxObjektname.Focus();
        }

        private void RadioButtonRange_Checked(object sender, RoutedEventArgs e)
        {
            // Same as the single-mode handler: focus stays in the count box when the user clicked
            // there.
            if (!TextBoxCount.IsFocused) ComboBoxFirst.Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }



        /* Retrieves the default gateway address for this computer. Note that 
         * it is possible for there to be multiple default gateway addresses, 
         * but this method will only return the first one.
         */
        public static System.Net.IPAddress GetDefaultGateway()
        {
            // Returns null when no interface is up or none has a gateway, because FirstOrDefault
            // gives null and ?. passes it on.
            return
                System.Net.NetworkInformation.NetworkInterface
                .GetAllNetworkInterfaces()
                .Where(e => e.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                .SelectMany(e => e.GetIPProperties().GatewayAddresses)
                .FirstOrDefault()?.Address;
        }

        private void ImageDefaultGateway_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With no gateway, ToString on null throws, and the catch leaves the box
                // unchanged.
                ComboBoxFirst.Text = GetDefaultGateway().ToString();
            }
            catch (Exception)
            {
            }
            // Range mode is selected whether or not an address was filled in.
            RadioButtonRange.IsChecked = true;
        }

        private void ImageDefaultGateway_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hand cursor marks the icon as clickable, and MouseLeave restores the arrow.
            Cursor = Cursors.Hand;
        }

        private void ImageDefaultGateway_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }
    }
}
