/*
 * Modal filter dialog owned by the main window that returns its choice through ComboBoxFilter.Text
 * and DialogResult. The quick buttons write a text from myMainWindow.gls into the combo box and
 * accept at once. ButtonSelected instead sets gl_FilterForSelectedShouldApply on the main window.
 * A one-shot timer moves focus after the window opens.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BridaVio
{
	/// <summary>
	/// Interaction logic for FilterDlgBox.xaml
	/// </summary>
	public partial class FilterDlgBox : Window
	{
		public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;
		private DispatcherTimer FocusTimer = new DispatcherTimer();
		private bool gl_FocusDone = false;


		public FilterDlgBox()
		{
			this.Owner = Application.Current.MainWindow;
			InitializeComponent();
			
			// The timer fires once after 500 ms and stops itself.
			FocusTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
			FocusTimer.Start();
			FocusTimer.Tick += new EventHandler(FocusTimer_tick);
		}

		private void FocusTimer_tick(object sender, EventArgs e)
		{
			// gl_FocusDone limits the focus moves to the first tick. Focusing ButtonAbbrechen
			// first and then ComboBoxFilter leaves the combo box holding focus.
			if (!gl_FocusDone)
			{
				ButtonAbbrechen.Focus();
				ComboBoxFilter.Focus();   // wegen scrollen mit 2. Button blau
			}
			gl_FocusDone = true;

			FocusTimer.Stop();
		}

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
        	this.DialogResult = true;
		}

		private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void ButtonResponding_Click(object sender, RoutedEventArgs e)
		{
			ComboBoxFilter.Text = myMainWindow.gls("antwortet");
			this.DialogResult = true;
		}
		
		private void ButtonTimeout_Click(object sender, RoutedEventArgs e)
		{
			ComboBoxFilter.Text = myMainWindow.gls("keine antwort");
			this.DialogResult = true;
		}
		
		private void ButtonDNSError_Click(object sender, RoutedEventArgs e)
		{
			ComboBoxFilter.Text = myMainWindow.gls("unknown");
			this.DialogResult = true;
		}

		private void ButtonSelected_Click(object sender, RoutedEventArgs e)
		{
			// The combo box text is left as it was, so the caller learns of this choice only
			// through the main-window flag.
			myMainWindow.gl_FilterForSelectedShouldApply = true;
			this.DialogResult = true;
		}
	}
}
