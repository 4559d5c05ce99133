/*
 * A modal dialog, owned by the main window, collects objects to add in one of three modes chosen
 * by radio buttons: a single named object, a range given by a first entry and a count, or a
 * hostname pattern with a # placeholder and a from/to counter. Focusing an input that belongs to a
 * mode checks that mode's radio button, so the checked mode follows the field the user is working
 * in. ButtonOK_Click validates only the checked mode's fields and sets DialogResult to true on
 * success; the caller then reads the controls. The port buttons go through Insert, which appends a
 * port, or "icmp", to the current mode's port box.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BridaVio
{
    /// <summary>
    /// Interaction logic for AddHostDlgBox.xaml
    /// </summary>
    public partial class AddHostDlgBox : Window
    {
        /// <summary>
        /// Cast when the dialog is constructed; it gives access to gls for message text and to
        /// gl_RadioButtonAdd_old and gl_language. If the application's main window is not a
        /// MainWindow, the cast throws and the dialog cannot be created.
        /// </summary>
        public MainWindow myMainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;

        public AddHostDlgBox()
        {
            // Setting the owner ties the dialog to the main window, so it stays in front of it
            // while open.
            this.Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
        }


        /// <summary>
        /// The editable text box exists only after the combo box template is applied, so it is
        /// looked up by its template part name and may be null. The mode used last time is then
        /// restored: 2 selects range, 3 selects variable, and any other value leaves the mode
        /// checked in markup.
        /// </summary>
        private void ComboBoxSingleObject_Loaded(object sender, RoutedEventArgs e)
        {
            var combobox = (ComboBox)sender;
            var textebox = combobox.Template.FindName("PART_EditableTextBox", combobox) as TextBox; if (textebox != null)
            {
                textebox.Focus();
                // SelectAll overrides the caret placed just before, so the whole text ends up
                // selected and typing replaces it.
                textebox.SelectionStart = textebox.Text.Length;
                textebox.SelectAll();
            }

            if (myMainWindow.gl_RadioButtonAdd_old == 2)
            { RadioButtonRange.IsChecked = true; }

            if (myMainWindow.gl_RadioButtonAdd_old == 3)
            {
                RadioButtonVariable.IsChecked = true; 
                TextBoxVariableHostname.Focus();
                TextBoxVariableHostname.SelectAll();
            }

        }

        /// <summary>
        /// Each mode block returns on its first failure, which leaves the dialog open. Fields of
        /// modes that are not checked are never validated.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (RadioButtonSingle.IsChecked == true)
            {
                string temp_text = ComboBoxSingleObject.Text.Trim();

                // An empty name is flagged by highlighting and focusing the box rather than by a
                // message.
                if (ComboBoxSingleObject.Text.Trim() == "")
                {
                    ComboBoxSingleObject.Background = Brushes.LightYellow;
                    ComboBoxSingleObject.Focus();
                    return;
                }

                // These characters and the blank are rejected in the object name.
                if (temp_text.Contains("<") ||
                    temp_text.Contains(">") ||
                    temp_text.Contains("?") ||
                    temp_text.Contains('"') ||
                    temp_text.Contains("|") ||
                    temp_text.Contains("\\") ||
                    temp_text.Contains("/") ||
                    temp_text.Contains("*") ||
                    temp_text.Contains(" "))
                {
                    System.Windows.MessageBox.Show(myMainWindow.gls("Object name - not allowed characters: < > ? \" | \\ / * (blank)"));
                    return;
                }

            }
            // The first entry is only checked for being non-blank; its format is not validated
            // here.
            if (RadioButtonRange.IsChecked == true)
            {
                // Validierung der Eingabe
                if (ComboBoxFirst.Text.Trim() == "")
                {
                    ComboBoxFirst.Background = Brushes.LightYellow;
                    ComboBoxFirst.Focus();
                    return;
                }
                // isNumeric parses as Int32 under the current culture. The Int32.Parse calls below
                // rely on this check coming first.
                if (!isNumeric(TextBoxCount.Text, System.Globalization.NumberStyles.Integer))
                {
                    System.Windows.MessageBox.Show(myMainWindow.gls("Please enter value in the range 1-255."));
                    return;
                }
                // Values below 1 or above 255 are rejected, for example "0" or "256", while " 12 "
                // passes. Int32.Parse uses the current culture, the same format isNumeric
                // accepted.
                if (Int32.Parse(TextBoxCount.Text) > 255 || Int32.Parse(TextBoxCount.Text) < 1)
                {
                    System.Windows.MessageBox.Show(myMainWindow.gls("Please enter value in the range 1-255."));
                    return;
                }

            }
            // Both bounds must be integers, and from must be strictly less than to, so 5 to 5 is
            // rejected.
            if (RadioButtonVariable.IsChecked == true)
            {
                // Validierung der Eingabe
                if (TextBoxVariableCountsFrom.Text.Trim() == "" ||
                    !isNumeric(TextBoxVariableCountsFrom.Text.Trim(), System.Globalization.NumberStyles.Integer))
                {
                    TextBoxVariableCountsFrom.Background = Brushes.Yellow;
                    TextBoxVariableCountsFrom.Focus();
                    return;
                }
                if (TextBoxVariableCountsTo.Text.Trim() == "" ||
                    !isNumeric(TextBoxVariableCountsTo.Text.Trim(), System.Globalization.NumberStyles.Integer))
                {
                    TextBoxVariableCountsTo.Background = Brushes.Yellow;
                    TextBoxVariableCountsTo.Focus();
                    return;
                }

                if (Int32.Parse(TextBoxVariableCountsFrom.Text.Trim()) >= Int32.Parse(TextBoxVariableCountsTo.Text.Trim()))
                {
                    MessageBox.Show(myMainWindow.gls("'from' must be less than 'to'."));
                    return;
                }

                // The label holds the placeholder found by TextBoxVariableHostname_TextChanged,
                // and is empty when the hostname has no '#'. It is refreshed only while the
                // variable mode is checked.
                if (LabelMyVariable.Content.ToString() == "")
                {
                    System.Windows.MessageBox.Show(myMainWindow.gls("Placeholder # missing in Hostname."));
                    return;
                }
            }

            // For a window shown with ShowDialog, setting DialogResult closes it and returns this
            // value to the caller.
            DialogResult = true;


        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// This is one of several focus handlers that keep the checked mode in step with the field
        /// being edited.
        /// </summary>
        private void ComboBoxFirst_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonRange.IsChecked = true;
        }

        /// <summary>
        /// Returns true when the text parses as an Int32 with the given style and the current
        /// culture's number format. With NumberStyles.Integer, decimals and group separators are
        /// rejected.
        /// </summary>
        public bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            Int32 result;
            return Int32.TryParse(val, NumberStyle,
                System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                out result);
        }

        private void TextBoxCount_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonRange.IsChecked = true;
        }



        private void ActivateVariableRadioButton(object sender, RoutedEventArgs e)
        {
            RadioButtonVariable.IsChecked = true;
        }

        private void TextBoxObjektname_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonSingle.IsChecked = true;
        }



        private void TextBoxBeschreibung_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonSingle.IsChecked = true;
        }



        private void RadioButtonSingle_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Checked fires only when the state changes, so focusing ComboBoxFirst here does not loop
        /// back through ComboBoxFirst_GotFocus.
        /// </summary>
        private void RadioButtonRange_Checked(object sender, RoutedEventArgs e)
        {
            ComboBoxFirst.Focus();
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Takes the first gateway address of the first interface that is up, in enumeration order,
        /// and that address may be IPv4 or IPv6. Returns null when no interface that is up has a
        /// gateway.
        /// </summary>
        public static IPAddress GetDefaultGateway()
        {
            var Result = NetworkInterface.GetAllNetworkInterfaces()
                .Where(e => e.OperationalStatus == OperationalStatus.Up)
                .SelectMany(e => e.GetIPProperties().GatewayAddresses)
                .FirstOrDefault();

            if (Result == null)
            {
                return null;
            }
            else
            {
                return Result.Address;
            }
        }

        private void ImageDefaultGateway_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // When no gateway is found, ToString on null throws, the catch swallows it and the
                // text stays unchanged. The range mode is checked either way.
                ComboBoxFirst.Text = GetDefaultGateway().ToString();
            }
            catch (Exception) { }

            RadioButtonRange.IsChecked = true;
        }


        private void ImageDefaultGateway_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void ImageDefaultGateway_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Each check looks for a longer run of '#' and overwrites the result, so the longest run
        /// present, up to eight, wins. For example, "srv##-#" gives "##", and nine or more hashes
        /// still give eight. Outside the variable mode the label is left as it was.
        /// </summary>
        private void TextBoxVariableHostname_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                String MyVariable;
                if (RadioButtonVariable.IsChecked == false) return;
                MyVariable = "";
                string MyText = TextBoxVariableHostname.Text;
                if (MyText.LastIndexOf("#") > -1) { MyVariable = "#"; }
                if (MyText.LastIndexOf("##") > -1) { MyVariable = "##"; }
                if (MyText.LastIndexOf("###") > -1) { MyVariable = "###"; }
                if (MyText.LastIndexOf("####") > -1) { MyVariable = "####"; }
                if (MyText.LastIndexOf("#####") > -1) { MyVariable = "#####"; }
                if (MyText.LastIndexOf("######") > -1) { MyVariable = "######"; }
                if (MyText.LastIndexOf("#######") > -1) { MyVariable = "#######"; }
                if (MyText.LastIndexOf("########") > -1) { MyVariable = "########"; }
                LabelMyVariable.Content = MyVariable;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void ButtonFTP_Click(object sender, RoutedEventArgs e)
        {
            Insert("21");
        }

        /// <summary>
        /// "other" only moves focus to the current mode's port box and changes no text. Any other
        /// value is appended to that box with a comma. When no mode is checked, mode stays 1 and
        /// the first port box is written.
        /// </summary>
        private void Insert(string MyPort)
        {
            int mode = 1;
            string Inhalt = "";

            if (MyPort == "other")
            {
                if (RadioButtonSingle.IsChecked == true)
                {
                    TextBoxTcpPort1.Focus();
                }
                if (RadioButtonRange.IsChecked == true)
                {
                    TextBoxTcpPort2.Focus();
                }
                if (RadioButtonVariable.IsChecked == true)
                {
                    TextBoxTcpPort3.Focus();
                }
                return;
            }

            if (RadioButtonSingle.IsChecked == true)
            {
                mode = 1;
                Inhalt = TextBoxTcpPort1.Text;
            }
            if (RadioButtonRange.IsChecked == true)
            {
                mode = 2;
                Inhalt = TextBoxTcpPort2.Text;
            }
            if (RadioButtonVariable.IsChecked == true)
            {
                mode = 3;
                Inhalt = TextBoxTcpPort3.Text;
            }



            string Ausgabe;
            string MySeperator;

            Ausgabe = "";
            MySeperator = ",";
            // One trailing blank, then one trailing comma, is removed, so "21, " becomes "21" and
            // adding 22 gives "21,22". Other trailing text is kept, and ports already in the list
            // are appended again.
            if (Inhalt.EndsWith(" ")) { Inhalt = Inhalt.Substring(0, Inhalt.Length - 1); }
            if (Inhalt.EndsWith(",")) { Inhalt = Inhalt.Substring(0, Inhalt.Length - 1); }
            if (Inhalt.Trim() == "")
            {
                // A blank field drops the separator as well, so the result is just the port.
                Inhalt = MySeperator = "";
            }
            Ausgabe = Inhalt + MySeperator + MyPort;

            // The text is written back to the box it was read from, as chosen by mode.
            if (mode == 1) { TextBoxTcpPort1.Text = Ausgabe; }
            if (mode == 2) { TextBoxTcpPort2.Text = Ausgabe; }
            if (mode == 3) { TextBoxTcpPort3.Text = Ausgabe; }
        }



        private void ButtonSSH_Click(object sender, RoutedEventArgs e)
        {
            Insert("22");
        }

        private void ButtonTelnet_Click(object sender, RoutedEventArgs e)
        {
            Insert("23");
        }

        private void ButtonSMTP_Click(object sender, RoutedEventArgs e)
        {
            Insert("25");
        }

        private void ButtonPing_Click(object sender, RoutedEventArgs e)
        {
            // "icmp" is placed in the same comma list as the numeric ports.
            Insert("icmp");
        }

        private void ButtonHTTP_Click(object sender, RoutedEventArgs e)
        {
            Insert("80");
        }

        private void ButtonPOP3_Click(object sender, RoutedEventArgs e)
        {
            Insert("110");
        }

        private void ButtonDCE_Click(object sender, RoutedEventArgs e)
        {
            Insert("135");
        }

        private void ButtonNetBIOS_Click(object sender, RoutedEventArgs e)
        {
            Insert("139");
        }

        private void ButtonIMAP4_Click(object sender, RoutedEventArgs e)
        {
            Insert("143");
        }

        private void ButtonHTTPS_Click(object sender, RoutedEventArgs e)
        {
            Insert("443");
        }

        private void ButtonSMB_Click(object sender, RoutedEventArgs e)
        {
            Insert("445");
        }

        private void ButtonMSSQL_Click(object sender, RoutedEventArgs e)
        {
            Insert("1433");
        }

        private void ButtonICA_Click(object sender, RoutedEventArgs e)
        {
            Insert("1494");
        }

        private void ButtonOracle_Click(object sender, RoutedEventArgs e)
        {
            Insert("1521");
        }

        private void ButtonRDP_Click(object sender, RoutedEventArgs e)
        {
            Insert("3389");
        }

        private void ButtonSIP_Click(object sender, RoutedEventArgs e)
        {
            Insert("5060");
        }

        private void ButtonOther_Click(object sender, RoutedEventArgs e)
        {
            // Passes the "other" marker, which Insert treats as a request for focus and not as a
            // port.
            Insert("other");
        }

        private void ComboBoxSingleObject_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonSingle.IsChecked = true;
        }

        private void TextBoxTcpPort2_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonRange.IsChecked = true;
        }

        private void TextBoxTcpPort3_GotFocus(object sender, RoutedEventArgs e)
        {
            RadioButtonVariable.IsChecked = true;
        }

        /// <summary>
        /// Opens the German help page when gl_language is "german", and the English page for any
        /// other value.
        /// </summary>
        private void TextBlockLinkAddObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (myMainWindow.gl_language == "german")
            {
                System.Diagnostics.Process.Start("http://de.vendor-site.example/objekte-hinzufuegen.html");
            }
            else
            {
                System.Diagnostics.Process.Start("http://www.vendor-site.example/add-objects.html");
            }
        }

        /// <summary>
        /// The cursor is set on the whole window and reset to the arrow when the pointer leaves.
        /// </summary>
        private void TextBlockLink_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void TextBlockLink_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }


    }
}
