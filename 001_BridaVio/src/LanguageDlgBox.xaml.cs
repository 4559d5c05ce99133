/*
 * Modal language picker owned by the main window. OK, the other button and a double-click on a
 * list entry close it with DialogResult true; Cancel closes it with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BridaVio
{
    /// <summary>
    /// Interaction logic for LanguageDlgBox.xaml
    /// </summary>
    public partial class LanguageDlgBox : Window
    {
        public LanguageDlgBox()
        {
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();
            
        }

        private void ListBoxLanguage_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // doppelklick innerhalb listbox   (also nicht auf scrollbalken)
            if (e.MouseDevice.DirectlyOver.GetType().ToString() == "System.Windows.Controls.ScrollViewer")
                return; 
                
            // Accepts only when an entry is selected and its text is not empty; otherwise the
            // dialog stays open.
            if (ListBoxLanguage.SelectedItem != null && ListBoxLanguage.SelectedItem.ToString() != "")
            {
                this.DialogResult = true;
                return;
            }
        }


        /// <summary>
        /// Behaves the same as ButtonOK_Click: it accepts without checking whether anything is
        /// selected.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {           
            this.DialogResult = false;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

    }
}
