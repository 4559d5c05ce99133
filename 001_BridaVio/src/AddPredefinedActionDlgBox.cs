/*
 * Shows a localized explanation for the entry picked in the action combo box. Which set of texts
 * applies depends on the kind passed to the constructor, either "action" or "command". OK closes
 * the dialog with true and Cancel closes it with false.
 */
using System.Windows;
using System.Windows.Controls;

namespace BridaVio {
    public partial class AddPredefinedActionDlgBox : Window {
        /// <summary>
        /// Taken from the application's main window when the dialog is constructed, before the
        /// constructor body runs; the cast requires that window to be a MainWindow, whose gls
        /// method produces the displayed texts.
        /// </summary>
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
        /// <summary>
        /// Compared exactly and case-sensitively against "action" and "command"; any other value
        /// leaves the explanation text unchanged whatever is selected.
        /// </summary>
        string gl_PredefinedType = "";
        public AddPredefinedActionDlgBox(string MyType) {
            Owner = Application.Current.MainWindow;
            // Stored before InitializeComponent so that any SelectionChanged raised while the XAML
            // loads already sees the right kind.
            gl_PredefinedType = MyType;
            InitializeComponent();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e) {
            // On a window opened with ShowDialog, assigning DialogResult closes it and makes
            // ShowDialog return this value.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }
        /// <summary>
        /// Each selected index maps to one explanation, e.g. kind "command" with index 3 shows the
        /// DHCP text. Indexes not listed, such as 4 for "action" or -1 when the selection is
        /// cleared, keep whatever text was shown before.
        /// </summary>
        private void ComboBoxAction_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (gl_PredefinedType == "action") {
                if (ComboBoxAction.SelectedIndex == 0) {                    
                    TextBoxExplanation.Text = myMainWindow.gls("This action performs a Ping command with 5000 bytes instead of 32 bytes. If you want to check whether the packets are transmitted unfragmented, add the -f option.");
                }
                if (ComboBoxAction.SelectedIndex == 1) {
                    TextBoxExplanation.Text = myMainWindow.gls("This action allows you to run a detailed ping with timestamp and logging on one or more devices. The log file can be found in %localappdata%\\BridaVio\\User.");
                }
                if (ComboBoxAction.SelectedIndex == 2) {
                    TextBoxExplanation.Text = myMainWindow.gls("This action allows you to run a detailed TCP port check with timestamp and logging on one or more devices. The log file can be found in %localappdata%\\BridaVio\\User.");
                }
                if (ComboBoxAction.SelectedIndex == 3) {
                    TextBoxExplanation.Text = myMainWindow.gls("This action performs a DNS reverse lookup for the IP address and displays the result.");
                }
            }
            if (gl_PredefinedType == "command") {
                if (ComboBoxAction.SelectedIndex == 0) {
                    TextBoxExplanation.Text = myMainWindow.gls("This command deletes the DNS cache of this computer.");
                }
                if (ComboBoxAction.SelectedIndex == 1) {
                    TextBoxExplanation.Text = myMainWindow.gls("This command opens the hosts file as administrator. If necessary, the credentials are queried via the UAC.");
                }
                if (ComboBoxAction.SelectedIndex == 2) {
                    TextBoxExplanation.Text = myMainWindow.gls("You can use this command to set a different IP address for this computer.");
                }
                if (ComboBoxAction.SelectedIndex == 3) {
                    TextBoxExplanation.Text = myMainWindow.gls("This command sets the IP address to DHCP. The adapter name is queried.");
                }
                if (ComboBoxAction.SelectedIndex == 4) {
                    TextBoxExplanation.Text = myMainWindow.gls("Displays the network connections (settings) of this computer.");
                }
            }
        }
    }
}
