/*
 * Lets the user pick an import source and a column mapping, then confirm or cancel. The config
 * file and snapshot sources fill the five column combo boxes with a fixed mapping and lock them.
 * The Excel and text file sources unlock the boxes. The import button sets a true result only when
 * the PuTTY source is chosen or the clipboard holds text.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace BridaVio
{
    /// <summary>
    /// Interaction logic for ImportDlgBox.xaml
    /// </summary>
    public partial class ImportDlgBox : Window
    {
        /// <summary>
        /// This is set before the constructor body runs, and the cast throws if the application's
        /// main window is not a MainWindow.
        /// </summary>
        public MainWindow myMainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;

        public ImportDlgBox()
        {
            this.Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
        }

        private void ButtonImport_Click(object sender, RoutedEventArgs e)
        {
            // The clipboard is read for every source, though only the non-PuTTY branches use the
            // result; null means no text was available.
            string mytext = System.Windows.Clipboard.GetData(System.Windows.DataFormats.Text) as string;
            if (RadioButtonPutty.IsChecked == true)
            {
                this.DialogResult = true;
            }
            else if (mytext == null)
            {
                // DialogResult stays unset here, so the window remains open and the user can copy
                // text and try again.
                System.Windows.MessageBox.Show(myMainWindow.gls("No suitable text in clipboard."));
            }
            else
            {
                this.DialogResult = true;
            }
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        public void SetImportComboBoxesToDisabled()
        {
            // Any exception, such as one from a combo box field not yet assigned, is discarded,
            // which can leave some boxes changed and others not.
            try
            {
                ComboBoxHostname.IsEnabled = false;
                ComboBoxDescription.IsEnabled = false;
                ComboBoxTcpPort.IsEnabled = false;
                ComboBoxMacAddress.IsEnabled = false;
                ComboBoxVendor.IsEnabled = false;
            }
            catch (Exception) { }
        }
        public void SetImportComboBoxesToEnabled()
        {
            try
            {
                ComboBoxHostname.IsEnabled = true;
                ComboBoxDescription.IsEnabled = true;
                ComboBoxTcpPort.IsEnabled = true;
                ComboBoxMacAddress.IsEnabled = true;
                ComboBoxVendor.IsEnabled = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The boxes are unlocked without changing their current text, so an earlier fixed mapping
        /// stays visible until edited.
        /// </summary>
        private void RadioButtonExcel_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetImportComboBoxesToEnabled();
        }

        private void RadioButtonTextfile_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            SetImportComboBoxesToEnabled();
        }

        private void RadioButtonConfigFile_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // In this fixed mapping, Column 3 is not assigned to any field. These assignments are
            // not inside a try block, unlike the enable and disable helpers.
            ComboBoxHostname.Text = myMainWindow.gls("Column 1");
            ComboBoxDescription.Text = myMainWindow.gls("Column 2");
            ComboBoxTcpPort.Text = myMainWindow.gls("Column 4");
            ComboBoxMacAddress.Text = myMainWindow.gls("Column 5");
            ComboBoxVendor.Text = myMainWindow.gls("Column 6");
            SetImportComboBoxesToDisabled();
        }

        private void RadioButtonSnapshot_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBoxHostname.Text = myMainWindow.gls("Column 1");
            ComboBoxDescription.Text = myMainWindow.gls("Column 2");
            ComboBoxTcpPort.Text = myMainWindow.gls("Column 4");
            ComboBoxMacAddress.Text = myMainWindow.gls("Column 5");
            ComboBoxVendor.Text = myMainWindow.gls("Column 6");
            SetImportComboBoxesToDisabled();
        }

        /// <summary>
        /// This changes the cursor of the whole window, not only of the element that raised the
        /// event.
        /// </summary>
        private void ShowHand(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        private void ShowArrow(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        private void TextBlockLearnMoreImporting_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the exact value "german" selects the first page; any other language value opens
            // the second.
            if (myMainWindow.gl_language == "german")
            {
                System.Diagnostics.Process.Start("http://www.monitor-docs.example/objekte-importieren.html");
            }
            else
            {
                System.Diagnostics.Process.Start("http://www.monitor-help.example/importing-objects.html");
            }
        }
    }
}
