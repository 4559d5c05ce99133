/*
 * Modal dialog owned by the main window that asks for a configuration file name. Save accepts at
 * once for a new name, but asks before replacing an existing .cfg file under localappdata\Configs.
 * A separate button opens the Snapshots folder in Explorer.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BridaVio
{
    /// <summary>
    /// Interaction logic for SaveDlgBox.xaml
    /// </summary>
    public partial class SaveDlgBox : Window
    {
		
		public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;


		public SaveDlgBox()
		{
			this.Owner = Application.Current.MainWindow;
			InitializeComponent();

			// The name box gets focus with all its text selected, so typing replaces whatever text
			// is already there.
			TextBoxFilename.Focus();
			TextBoxFilename.SelectAll();
		}

		

		private void ButtonSave_Click(object sender, RoutedEventArgs e)
		{
			// 1) guckt ob config existiert
			// 2) nachfragen überschreiben

			if (File.Exists(myMainWindow.localappdata + @"\Configs\" + TextBoxFilename.Text + ".cfg") )
            {
                // Yes is the default button. Any answer other than Yes leaves the dialog open so
                // that another name can be entered.
                if (System.Windows.MessageBox.Show(myMainWindow.gls("Konfigurationsdatei '") + TextBoxFilename.Text + myMainWindow.gls(".cfg' existiert bereits.") + Environment.NewLine + Environment.NewLine + myMainWindow.gls("Überschreiben?"), myMainWindow.gls("BridaVio"), System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
					return;
            }                

			this.DialogResult = true;
		}


		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		

		private void RichTextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
		}
		
		private void RichTextBox_MouseEnter(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		

		private void ButtonSnapshotFolder_Click(object sender, RoutedEventArgs e)
		{
			myMainWindow.StartProcess("explorer.exe", myMainWindow.localappdata + "\\Snapshots", false);
		}
	}
}
