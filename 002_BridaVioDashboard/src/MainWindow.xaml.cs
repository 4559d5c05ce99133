/*
 * Runs a dashboard window that shows which monitored hosts are responding and which have timed
 * out. A two-second DispatcherTimer reads the file names in the StatusGreen and StatusRed folders
 * under the LOCALAPPDATA BridaVio temp folder and turns them into display names. It shows the
 * first line of each green file as that host's response time, and compares each list with the
 * previous tick so that newly appearing entries are logged to the list box and the log file. The
 * same tick resizes the fonts to the window width unless a size was set by hand, and every sixth
 * tick checks for the monitor process and its pause flag. Keyboard shortcuts and the context menu
 * change the font size, the full-screen state and the height of the log area, whose current mode
 * is kept in gl_LogBoxMode.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Reflection;
using System.Text;
using System.Diagnostics;

namespace BridaVioDashboard
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// global variables
        /// </summary>
        /// 

        public bool gl_CtrlIsPressedInEditor = false;
        /// <summary>
        /// When true, CheckForSizeChange returns early and the fonts keep their size. Ctrl plus
        /// mouse wheel sets it; Ctrl+0, the autosize menu item and the narrow-window rule in
        /// CheckForSizeChange clear it.
        /// </summary>
        public bool gl_FontSizeWasSetManually = false;
        private double gl_SizeWidthOld = 0;
        private double gl_SizeHeightOld = 0;
        /// <summary>
        /// The window state at the end of the previous size check. CheckForSizeChange compares
        /// against it so the jump to the maximized font size happens only on the tick where Normal
        /// turns into Maximized.
        /// </summary>
        private WindowState gl_WindowStateOld = WindowState.Normal;
        /// <summary>
        /// Counts timer ticks. Only the value 2 is acted on, which hides the startup hint after
        /// about four seconds.
        /// </summary>
        private double gl_Counter = 0;
        public bool gl_OffsetDifferedOnce = false;
        /// <summary>
        /// Counts ticks toward the next process and pause-flag check. It is reset to 0 each time
        /// the check runs.
        /// </summary>
        public int BridaVioCheckCounter = 0;
        /// <summary>
        /// Root folder shared with the monitor. Status folders, the pause flag and the log file are
        /// all built from this path.
        /// </summary>
        public string BridaVioPath = "";
        /// <summary>
        /// Log area mode. It takes one of "small", "big", "superbig" or "hidden", and F12 advances
        /// it through that cycle.
        /// </summary>
        public string gl_LogBoxMode = "small";

	// for shortcuts
        RoutedCommand cmndSettingsCTRL0 = new RoutedCommand();
        RoutedCommand cmndSettingsF11 = new RoutedCommand();
        RoutedCommand cmndSettingsF12 = new RoutedCommand();

	// for contextmenu
        RoutedCommand cmndSettingsAltPeriod = new RoutedCommand();

	// for command line options
        public bool gl_Commandline_DarkMode = false;

        /// <summary>
        /// Builds the window, wires the timer and shortcuts, applies the command-line options and
        /// writes the first log entry. The timer is started before the constructor returns, but its
        /// first tick only comes after the two-second interval.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // get environment variables
            BridaVioPath = System.Environment.GetEnvironmentVariable("LOCALAPPDATA") + "\\BridaVio";

            // get command line options
            gl_Commandline_DarkMode = App.DarkMode;
            // gl_language must be set before the gls calls below, because every visible label text
            // is passed through it.
            gl_language = App.Language;

            // set texts
            LabelAngehalten.Visibility = Visibility.Hidden;
            // The paused label starts hidden. CheckForBridaVioRunning shows it later if the pause
            // flag file exists.
            LabelAngehalten.Content = gls("- paused -");
            TextBoxHeadlineGreen.Text = gls("Responding");
            MenuItemShowLog.Header = gls("Show log");
            MenuItemOnTop.Header = gls("Always on top");
            MenuItemFontAutoSize.Header = gls("Font autosize");
            MenuItemChangeLogWindowSize.Header = gls("Change log window size (F12)");
            MenuItemHelp.Header = gls("BridaVio Help");      
            TextBoxInfo.Text = gls("F11: Full Screen   F12: Log Window size");
            ImagePoints.ToolTip = gls("More (Alt-.)");

            // own dir
            owndir = Assembly.GetEntryAssembly().Location;
            // Cuts the executable path at its last backslash to get its folder, which
            // ShowLogWithDisplayTool uses to find DisplayTool.exe. A path without a backslash is
            // kept unchanged.
            int p = owndir.LastIndexOf("\\");
            if (p > -1) { owndir = owndir.Substring(0, p); }

            // start timer
            DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            // Sets a two-second interval. A DispatcherTimer raises Tick on the UI thread, so the
            // handler can change controls directly.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 2);
            dispatcherTimer.Start();

            // shortcuts
            cmndSettingsCTRL0.InputGestures.Add(new KeyGesture(Key.D0, ModifierKeys.Control));
            // Each RoutedCommand gets one key gesture and a window-level binding, so the shortcut
            // works wherever focus is inside the window.
            CommandBindings.Add(new CommandBinding(cmndSettingsCTRL0, Shortcut_ClickCTRL0));
            cmndSettingsF11.InputGestures.Add(new KeyGesture(Key.F11, ModifierKeys.None));
            CommandBindings.Add(new CommandBinding(cmndSettingsF11, Shortcut_ClickF11));
            cmndSettingsF12.InputGestures.Add(new KeyGesture(Key.F12, ModifierKeys.None));
            CommandBindings.Add(new CommandBinding(cmndSettingsF12, Shortcut_ClickF12));

	    // keyboard shortcut for contextmenus
            cmndSettingsAltPeriod.InputGestures.Add(new KeyGesture(Key.OemPeriod, ModifierKeys.Alt));
            CommandBindings.Add(new CommandBinding(cmndSettingsAltPeriod, Shortcut_ClickAltPeriod));

            // set size
            TextBoxGreenResponseTime.Width =  10 + 3 * TextBoxGreen.FontSize; // + 3 fontsize, minimum 10

            // Puts the first line at the top of ListBoxLog and appends it to the dashboard log
            // file.
            logg_to_listbox("BridaVio Dashboard starting");

            // Dark mode is only ever switched on here, from the command-line flag. Without the
            // flag the colours from the XAML stay.
            if (gl_Commandline_DarkMode)
            {
                SwitchToDarkMode();
            }

            // Runs last so a position passed on the command line overrides the position set from
            // the XAML.
            MoveWindow();
        }

        /// <summary>
        /// The green and red name lists as they were after the previous tick. MakeLogEntries
        /// compares the new lists against them to find entries that just appeared.
        /// </summary>
        public string MyGreenTextOld = "";
        public string MyRedTextOld = "";
        public string gl_language = "german";
        public string owndir = "";

        /// <summary>
        /// Runs every two seconds and reads both status folders. It refreshes the text boxes only
        /// where content differs, logs new entries, adapts the font size, keeps the two green
        /// columns in step and periodically checks the monitor process.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            gl_Counter = gl_Counter + 1;

            // Hides the startup shortcut hint on the second tick. CheckForBridaVioRunning may show
            // the box again later with its own text.
            if (gl_Counter == 2)
            {
                TextBoxInfo.Visibility = Visibility.Hidden;
            }

            // read green directory
            String mydir = BridaVioPath + "\\temp\\StatusGreen";
            String mytext = "";
            String myresponsetimes = "";
            int mycount = 0;
            bool greenchanged = false;
            DirectoryInfo mydirinfo = new DirectoryInfo(mydir);
            // A missing folder is treated as empty, so the list shows nothing and the count
            // becomes 0 instead of throwing.
            foreach (FileInfo file in mydirinfo.Exists ? mydirinfo.GetFiles() : new FileInfo[0])
            {
                String myfilename = file.Name;

                // The response time is the trimmed first line of the status file. An empty or
                // unreadable file gives an empty line, so the two columns keep the same number of
                // rows.
                String myresponsetime = GetResponseTime(BridaVioPath + "\\temp\\StatusGreen\\" + file.Name);

                myfilename = MakeFriendlyName(myfilename);

                mytext = mytext + myfilename + Environment.NewLine;
                myresponsetimes = myresponsetimes + myresponsetime + Environment.NewLine;
                mycount += 1;
            }

            // Assigns the text and count only when the list differs from what is shown, so an
            // unchanged list leaves the box as it is between ticks.
            if (mytext != TextBoxGreen.Text)
            {
                TextBoxGreen.Text = "";
                TextBoxGreen.Text = mytext;
                TextBoxCountGreen.Text = mycount.ToString() + gls(" object(s)");
            }

            if (myresponsetimes != TextBoxGreenResponseTime.Text)
            {
                TextBoxGreenResponseTime.Text = "";
                TextBoxGreenResponseTime.Text = myresponsetimes;
            }

            // logging new items in green files
            String gmynewtext = "";
            // Compares with the previous tick's list rather than with the text box. On the very
            // first tick the old list is empty, so every responding host counts as a change.
            if (mytext != MyGreenTextOld)
            {
                greenchanged = true;
                // Writes only a timestamp with a fixed label into TextBoxLog. The actual per-host
                // entries are produced by MakeLogEntries.
                gmynewtext = GetLogtext(mytext, MyGreenTextOld);
                TextBoxLog.Text = gmynewtext;
            }


            // red directory

            String mydir2 = BridaVioPath + "\\temp\\StatusRed";
            String myredtext = "";
            int mycount2 = 0;
            bool redchanged = false;
            DirectoryInfo mydirinfo2 = new DirectoryInfo(mydir2);
            // Same as the green pass but without response times. Red entries only get a display
            // name and a count.
            foreach (FileInfo file2 in mydirinfo2.Exists ? mydirinfo2.GetFiles() : new FileInfo[0])
            {
                String myfilename = file2.Name;
                myfilename = MakeFriendlyName(myfilename);

                myredtext = myredtext + myfilename + Environment.NewLine;
                mycount2 += 1;
            }
            // For red, a change is detected against the text box content, which holds the previous
            // tick's list once it has been set.
            if (myredtext != TextBoxRed.Text)
            {
                redchanged = true;
                TextBoxRed.Text = "";
                TextBoxRed.Text = myredtext;
                TextBoxCountRed.Text = mycount2.ToString() + gls(" object(s)");
            }

            // logging new items in green AND red files
            if (greenchanged || redchanged) { MakeLogEntries(mytext, MyGreenTextOld, myredtext, MyRedTextOld); };

            // adapt font size, if window size changes
            CheckForSizeChange();

            // The old lists are replaced only after MakeLogEntries has used them. Updating them
            // earlier would make every entry look already known, and nothing would be logged.
            MyGreenTextOld = mytext;
            MyRedTextOld = myredtext;

            // Clears any selection in the response-time column after each refresh.
            TextBoxGreenResponseTime.SelectionLength = 0;

            // When the name column and the time column have scrolled apart while text is selected
            // in the name column, both columns are sent back to the top so the rows line up again.
            if (TextBoxGreen.VerticalOffset != TextBoxGreenResponseTime.VerticalOffset)
            {
                gl_OffsetDifferedOnce = true;
                if (gl_OffsetDifferedOnce && TextBoxGreen.SelectionLength > 0)
                {
                    TextBoxGreen.ScrollToHome();
                    TextBoxGreenResponseTime.ScrollToHome();
                    gl_OffsetDifferedOnce = false;
                }
            }

            // check for BridaVio running
            BridaVioCheckCounter = BridaVioCheckCounter + 1;
            // Runs the check on every sixth tick: the counter goes 1 through 6, and at 6 it
            // resets. With two-second ticks the process and pause state are refreshed about every
            // twelve seconds.
            if (BridaVioCheckCounter > 5) { 
                BridaVioCheckCounter = 0;
                CheckForBridaVioRunning();
            }
        }


        /// <summary>
        /// Shows a notice when no process named "BridaVio" exists. Shows the paused label while the
        /// monitor's _paused.flag file exists in its temp directory.
        /// </summary>
        void CheckForBridaVioRunning()
        {
            if (Process.GetProcessesByName("BridaVio").Length < 1)
            {
                TextBoxInfo.Visibility = Visibility.Visible;
                TextBoxInfo.Text = "BridaVio not running";
            }
            else
            {
                TextBoxInfo.Visibility = Visibility.Hidden;
            }

            if (System.IO.File.Exists(BridaVioPath + "\\temp\\_paused.flag"))
            {
                LabelAngehalten.Visibility = Visibility.Visible;
            }
            else
            {
                LabelAngehalten.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// Turns a status file name into a host label. Example: "srv-443-tcpport.txt" loses ".txt",
        /// then the 8-character "-tcpport", giving "srv-443", and the last hyphen becomes a colon,
        /// giving "srv:443". A name such as "my-host-80-tcpport.txt" becomes "my-host:80" because
        /// only the last hyphen is replaced.
        /// </summary>
        string MakeFriendlyName(string MyHostname)
        {
            // remove .txt
            if (MyHostname.EndsWith(".txt")) { MyHostname = MyHostname.Substring(0, MyHostname.Length - 4); }

            // remove port endings
            if (MyHostname.EndsWith("-tcpport"))
            {
                // Any remaining hyphen splits host from port. Without a hyphen the name is
                // returned with only the suffix removed.
                MyHostname = MyHostname.Substring(0, MyHostname.Length - 8);
                int p = MyHostname.LastIndexOf("-");
                if (p > -1)
                {
                    string firstpart = MyHostname.Substring(0, p);
                    string secondpart = MyHostname.Substring(p + 1);
                    MyHostname = firstpart + ":" + secondpart;
                }
            }
            return (MyHostname);
        }

        /// <summary>
        /// Window-level preview handler: it sees the wheel before the text boxes do. With Ctrl held
        /// it changes the font one step per notch and marks the event handled, so the boxes' own
        /// wheel handlers do not also scroll.
        /// </summary>
        void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (this.gl_CtrlIsPressedInEditor == true)
            {
                e.Handled = true;
                if (e.Delta > 0) { IncreaseFontSize(); }
                if (e.Delta < 0) { DecreaseFontSize(); }
            }
        }

        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                this.gl_CtrlIsPressedInEditor = true;
            }
        }

        /// <summary>
        /// Releasing any key clears the Ctrl flag, not just releasing Ctrl itself.
        /// </summary>
        void Window_KeyUp(object sender, KeyEventArgs e)
        {
            this.gl_CtrlIsPressedInEditor = false;
        }

        public void msg(string text)
        {
            MessageBox.Show(text);
        }

        private void IncreaseFontSize()
        {
            // Steps up one rung of the ladder 1…8, 10, 12, 14, 17, 22, 32, 48, 64, 100, 148. The
            // checks run from largest to smallest so a size just raised is not matched again
            // further down; in ascending order, 1 would climb straight to 148. A size not on the
            // ladder (for example 11) and the top size 148 stay unchanged.
            if (TextBoxGreen.FontSize == 100) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 148; }
            if (TextBoxGreen.FontSize == 64) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 100; }
            if (TextBoxGreen.FontSize == 48) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 64; }
            if (TextBoxGreen.FontSize == 32) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 48; }
            if (TextBoxGreen.FontSize == 22) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 32; }
            if (TextBoxGreen.FontSize == 17) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 22; }
            if (TextBoxGreen.FontSize == 14) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 17; }
            if (TextBoxGreen.FontSize == 12) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 14; }
            if (TextBoxGreen.FontSize == 10) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 12; }
            if (TextBoxGreen.FontSize == 8) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 10; }
            if (TextBoxGreen.FontSize == 7) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 8; }
            if (TextBoxGreen.FontSize == 6) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 7; }
            if (TextBoxGreen.FontSize == 5) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 6; }
            if (TextBoxGreen.FontSize == 4) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 5; }
            if (TextBoxGreen.FontSize == 3) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 4; }
            if (TextBoxGreen.FontSize == 2) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 3; }
            if (TextBoxGreen.FontSize == 1) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 2; }

            // The response-time column grows with the font. At size 14 it is 10 + 3 × 14 = 52
            // units wide.
            TextBoxGreenResponseTime.Width = 10 + 3 * TextBoxGreen.FontSize;

            // Any manual step turns off automatic sizing until Ctrl+0, the menu item or the
            // narrow-window rule turns it back on.
            gl_FontSizeWasSetManually = true;
            MenuItemFontAutoSize.IsChecked = false;
        }

        private void DecreaseFontSize()
        {
            // Steps down the same ladder. The checks run in ascending order so each call lowers
            // the size only one rung; size 1 and sizes off the ladder stay unchanged.
            if (TextBoxGreen.FontSize == 2) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 1; }
            if (TextBoxGreen.FontSize == 3) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 2; }
            if (TextBoxGreen.FontSize == 4) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 3; }
            if (TextBoxGreen.FontSize == 5) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 4; }
            if (TextBoxGreen.FontSize == 6) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 5; }
            if (TextBoxGreen.FontSize == 7) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 6; }
            if (TextBoxGreen.FontSize == 8) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 7; }
            if (TextBoxGreen.FontSize == 10) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 8; }
            if (TextBoxGreen.FontSize == 12) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 10; }
            if (TextBoxGreen.FontSize == 14) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 12; }
            if (TextBoxGreen.FontSize == 17) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 14; }
            if (TextBoxGreen.FontSize == 22) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 17; }
            if (TextBoxGreen.FontSize == 32) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 22; }
            if (TextBoxGreen.FontSize == 48) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 32; }
            if (TextBoxGreen.FontSize == 64) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 48; }
            if (TextBoxGreen.FontSize == 100) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 64; }
            if (TextBoxGreen.FontSize == 148) { TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 100; }

            TextBoxGreenResponseTime.Width = 10 + 3 * TextBoxGreen.FontSize;

            gl_FontSizeWasSetManually = true;
            MenuItemFontAutoSize.IsChecked = false;
        }

        /// <summary>
        /// Restores automatic sizing. The size 14 set first is overwritten by the width-based size
        /// on the next line, so the final size depends on the current window width.
        /// </summary>
        private void Shortcut_ClickCTRL0(object sender, RoutedEventArgs e)
        {
            TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = 14;
            gl_FontSizeWasSetManually = false;
            MenuItemFontAutoSize.IsChecked = true;
            SetFontSize(GetAdequateFontsize());
        }

        /// <summary>
        /// Toggles between maximized and normal. When leaving maximized, an enlarged log area is
        /// shrunk back to "small" so it still fits the smaller window.
        /// </summary>
        private void Shortcut_ClickF11(object sender, RoutedEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                WindowState = System.Windows.WindowState.Normal;
                if (gl_LogBoxMode == "big" || gl_LogBoxMode == "superbig") { ReduceLog(); }
            }
            else
            {
                WindowState = System.Windows.WindowState.Maximized;
            }
        }


        /// <summary>
        /// Returns the trimmed first line of the given file. ReadFirstLine already turns read
        /// errors into an empty string.
        /// </summary>
        string GetResponseTime(string MyFilenameWithPath)
        {
            string mytext = "";
            try
            {
                mytext = ReadFirstLine(MyFilenameWithPath);
                mytext = mytext.Trim();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return (mytext);
        }

        private string ReadFirstLine(String MyFile)
        {
            string mytext = "";
            try
            {
                // Reads with the system's default ANSI code page, which is also the encoding used
                // for the dashboard log file.
                StreamReader mystreamreader = new System.IO.StreamReader(@MyFile, System.Text.Encoding.Default);
                // An empty file makes ReadLine return null, and that is turned into an empty
                // string. Any exception leaves the result empty as well.
                mytext = mystreamreader.ReadLine() ?? "";
                mystreamreader.Close();
            }
            catch (Exception)
            {
            }
            return (mytext);
        }

        /// <summary>
        /// Chooses the font size from the window on each tick while autosize is on. In the normal
        /// state it uses the width-based size and the small count rows; on the tick where the
        /// window becomes maximized it uses 32 and taller count rows. While minimized, or while
        /// staying maximized, the sizes are left as they are.
        /// </summary>
        void CheckForSizeChange()
        {
            // Default used when neither branch below applies.
            double mysizeN = 14; // default fontsize

            // if font is small and window is small: don't set fontsize. This prevents recalculation if too small.
            if (this.Width < 150 & TextBoxGreen.FontSize > 7)
            {
                // A window narrower than 150 with a font larger than 7 switches autosize back on,
                // even after a manual change, so the text shrinks to fit.
                gl_FontSizeWasSetManually = false;
                MenuItemFontAutoSize.IsChecked = true;
            }

            // Manual mode stops here, so the stored width and window state are also not updated
            // while the size is set by hand.
            if (gl_FontSizeWasSetManually == true) { return; }

            // normal window size
            if (WindowState != System.Windows.WindowState.Maximized & WindowState != System.Windows.WindowState.Minimized)
            {
                // In the normal window state the count rows are set to 25 and the counts to size
                // 12 on every tick, which undoes the maximized layout after the window is
                // restored.
                RowDefinitionCountLeft.Height = new System.Windows.GridLength(25);
                RowDefinitionCountRight.Height = new System.Windows.GridLength(25);

                mysizeN = GetAdequateFontsize();
                TextBoxCountGreen.FontSize = 12;
                TextBoxCountRed.FontSize = 12;
                SetFontSize(mysizeN);

            }

            // window goes from normal to maximized
            if (gl_WindowStateOld == WindowState.Normal & WindowState == WindowState.Maximized)
            {
                RowDefinitionCountLeft.Height = new System.Windows.GridLength(30);
                RowDefinitionCountRight.Height = new System.Windows.GridLength(30);
                // Assigns 32 to mysizeN and passes it on in the same step.
                SetFontSize(mysizeN = 32);
                TextBoxCountGreen.FontSize = 16;
                TextBoxCountRed.FontSize = 16;
            }

            // Remembers the current state, so the maximized branch runs only on the first tick
            // after the switch.
            gl_SizeWidthOld = this.Width;
            gl_WindowStateOld = this.WindowState;

        }

        /// <summary>
        /// Sets all three list boxes to one size and widens the time column to match, using the
        /// same formula as the manual steps.
        /// </summary>
        private void SetFontSize(double MySize)
        {
            TextBoxGreen.FontSize = TextBoxRed.FontSize = TextBoxGreenResponseTime.FontSize = MySize;
            TextBoxGreenResponseTime.Width = 10 + 3 * TextBoxGreen.FontSize;
        }

        /// <summary>
        /// A left click on the dots image opens its context menu anchored to the image, which
        /// otherwise opens only on right click.
        /// </summary>
        private void ImagePoints_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Assumes the handler is attached to an Image that has a ContextMenu set in XAML.
                Image impb = sender as Image;
                ContextMenu cmenu = impb.ContextMenu;
                cmenu.PlacementTarget = impb;
                cmenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Handles the wheel itself so both green columns scroll together instead of only the one
        /// under the mouse.
        /// </summary>
        private void TextBoxGreen_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollBothTextBoxes(e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Scrolls 44 units down for a negative delta and 30 units up otherwise. The time column is
        /// placed relative to the name column's offset so the rows stay aligned.
        /// </summary>
        void ScrollBothTextBoxes(double MyDelta)
        {
            if (MyDelta < 0)
            {
                TextBoxGreen.ScrollToVerticalOffset(TextBoxGreen.VerticalOffset + 44);
                TextBoxGreenResponseTime.ScrollToVerticalOffset(TextBoxGreen.VerticalOffset + 44);
            }
            else 
            {
                TextBoxGreen.ScrollToVerticalOffset(TextBoxGreen.VerticalOffset - 30);
                TextBoxGreenResponseTime.ScrollToVerticalOffset(TextBoxGreen.VerticalOffset - 30);
            }
        }

        private void TextBoxGreenResponseTime_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollBothTextBoxes(e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// Returns the current time with a fixed label. The two text arguments do not affect the
        /// result.
        /// </summary>
        string GetLogtext(string MyText, string MyTextOld)
        {
            return (DateTime.Now.ToString() + "   Log entry");
        }

        /// <summary>
        /// The newest entry goes to the top of the list and is appended to the log file under
        /// BridaVioPath\Log. If the file cannot be written, the error is ignored, so the list still
        /// updates.
        /// </summary>
        public void logg_to_listbox(String logtext)
        {
            // One timestamp is taken for both outputs, so the list line and the file line carry
            // the same time.
            DateTime mynow = DateTime.Now;
            // Inserting at index 0 keeps the newest entry at the top; the list is never trimmed.
            ListBoxLog.Items.Insert(0, mynow.ToString() + " " + logtext);

            try
            {
                // Opens the file in append mode with the default code page. A missing Log folder
                // makes the write fail, and the empty catch skips the file line.
                StreamWriter mywriter = new StreamWriter(BridaVioPath + "\\Log\\BridaVioDashboard.log", true, Encoding.Default);
                mywriter.WriteLine(mynow.ToString() + "   " + logtext);
                mywriter.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps the window width to a font size. Each later check overrides the earlier one, so the
        /// last matching threshold wins. Example: width 800 gives 17 (below 1000 but not below
        /// 500), width 300 gives 12, and width 200 gives 8.
        /// </summary>
        double GetAdequateFontsize()
        {
            double mysize = 14; // default fontsize
            if (this.Width >= 1500) { mysize = 32; }
            if (this.Width < 1500) { mysize = 22; }
            if (this.Width < 1000) { mysize = 17; }
            if (this.Width < 500) { mysize = 14; }
            if (this.Width < 350) { mysize = 12; }
            if (this.Width < 280) { mysize = 10; }
            if (this.Width < 220) { mysize = 8; }

            // When maximized the width is ignored and 32 is used.
            if (WindowState == System.Windows.WindowState.Maximized) { mysize = 32; }

            return mysize;
        }



        /// <summary>
        /// Logs each display name present now but absent from the previous list, once per tick.
        /// Green entries get a "+ Responding" line and red ones a "- Timeout" line. Names that
        /// disappear are not logged.
        /// </summary>
        void MakeLogEntries(string MyGreenText, string MyGreenTextOld, string MyRedText, string MyRedTextOld)
        {
            bool gwasfound = false;

            // -------------------
            // green (responding)
            // -------------------
            String[] myuniquelines = (MyGreenText).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            // Both lists end with a line break, so the split yields an empty last element; the
            // length test below skips it.
            String[] myuniquelinesold = (MyGreenTextOld).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            foreach (String line in myuniquelines)
            {
                // Lines shorter than two characters are skipped, which also drops the trailing
                // empty element.
                if (line.Length >= 2)  // line is sometimes sure empty
                {
                    gwasfound = false;
                    foreach (String item in myuniquelinesold)
                    {
                        if (line == item)
                        {
                            gwasfound = true;
                            break;
                        }
                    }

                    // Only an exact string match counts as known. A host renamed by a different
                    // port suffix is logged as new.
                    if (!gwasfound)
                    {
                        logg_to_listbox("+ Responding: " + line);
                    }
                }
            }

            // -------------------
            // red (timeout)
            // -------------------
            string[] myuniquelinesr = (MyRedText).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            string[] myuniquelinesroldr = (MyRedTextOld).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            foreach (String line in myuniquelinesr)
            {
                if (line.Length >= 2)  // line is sometimes sure empty
                {
                    // gwasfound is reused from the green pass and is reset before each red line.
                    gwasfound = false;
                    foreach (String item in myuniquelinesroldr)
                    {
                        if (line == item)
                        {
                            gwasfound = true;
                            break;
                        }
                    }

                    if (!gwasfound)
                    {
                        logg_to_listbox("- Timeout: " + line);
                    }
                }
            }

        }

        /// <summary>
        /// Cycles the log area small → big → superbig → hidden → small. Each branch returns at
        /// once, so one press moves exactly one step. An unknown mode does nothing.
        /// </summary>
        private void Shortcut_ClickF12(object sender, RoutedEventArgs e)
        {
            if (gl_LogBoxMode == "small") { ExpandLog(); return; }
            if (gl_LogBoxMode == "big") { MaximizeLog(); return; }
            if (gl_LogBoxMode == "superbig") { HideLog(); return; }
            if (gl_LogBoxMode == "hidden") { ReduceLog(); return; }
        }

        /// <summary>
        /// The largest layout: 360-unit status rows, a splitter 5 units above them and a 354-unit
        /// list with larger text.
        /// </summary>
        private void MaximizeLog()
        {
            GridLength myGridheight = new System.Windows.GridLength(360);
            RowDefinitionLeft.Height = myGridheight;
            RowDefinitionRight.Height = myGridheight;
            GridSplitter1.Margin = new Thickness(0, 0, 0, 365);
            ListBoxLog.Height = 354;
            ListBoxLog.FontSize = 17;
            ListBoxLog.Visibility = Visibility.Visible;
            gl_LogBoxMode = "superbig";
        }

        /// <summary>
        /// The medium layout: rows of 180 with a 174-unit list at size 14.
        /// </summary>
        private void ExpandLog()
        {
            GridLength myGridheight = new System.Windows.GridLength(180);
            RowDefinitionLeft.Height = myGridheight;
            RowDefinitionRight.Height = myGridheight;
            GridSplitter1.Margin = new Thickness(0, 0, 0, 185);
            ListBoxLog.Height = 174;
            ListBoxLog.FontSize = 14;
            ListBoxLog.Visibility = Visibility.Visible;
            gl_LogBoxMode = "big";
        }

        /// <summary>
        /// The default layout: rows of 56 with a 48-unit list at size 11. F11 also calls this when
        /// leaving full screen.
        /// </summary>
        private void ReduceLog()
        {
            GridLength myGridheight = new System.Windows.GridLength(56);
            RowDefinitionLeft.Height = myGridheight;
            RowDefinitionRight.Height = myGridheight;
            GridSplitter1.Margin = new Thickness(0, 0, 0, 60);
            ListBoxLog.Height = 48;
            ListBoxLog.FontSize = 11;
            ListBoxLog.Visibility = Visibility.Visible;
            gl_LogBoxMode = "small";
        }

        /// <summary>
        /// Collapses the rows to zero and hides the list but leaves its height and font as they
        /// were, so the next F12 step, ReduceLog, sets them again.
        /// </summary>
        private void HideLog()
        {
            GridLength myGridheight = new System.Windows.GridLength(0);
            RowDefinitionLeft.Height = myGridheight;
            RowDefinitionRight.Height = myGridheight;
            GridSplitter1.Margin = new Thickness(0, 0, 0, 5);
            ListBoxLog.Visibility = Visibility.Hidden;
            gl_LogBoxMode = "hidden";
        }

        private void TextBoxGreen_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the German help page when the language is "german" and the English page for any
        /// other language, through the shell's default handler for the link.
        /// </summary>
        private void MoreHelp_Click(object sender, RoutedEventArgs e)
        {
            if (gl_language == "german")
            {
                Process.Start("http://www.vendor-docs.example/help-de.html");
            }
            else
            {
                Process.Start("http://www.vendor-docs.example/help-en.html");
            }
        }

        private void MoreAbout_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The menu item changes its check state on click before this runs, and Topmost is set to
        /// match it.
        /// </summary>
        private void MoreOnTop_Click(object sender, RoutedEventArgs e)
        {
            if (MenuItemOnTop.IsChecked == false)
            {
                this.Topmost = false;
                MenuItemOnTop.IsChecked = false;
            }
            else
            {
                this.Topmost = true;
                MenuItemOnTop.IsChecked = true;
            }
        }

        /// <summary>
        /// Turning autosize back on does not resize at once; the next timer tick applies the
        /// width-based size.
        /// </summary>
        private void MoreFontAutoSize_Click(object sender, RoutedEventArgs e)
        {
            if (MenuItemFontAutoSize.IsChecked == true)
            {
                gl_FontSizeWasSetManually = false;
                MenuItemFontAutoSize.IsChecked = true;
            }
            else
            {
                gl_FontSizeWasSetManually = true;
                MenuItemFontAutoSize.IsChecked = false;
            }
        }

        private void MoreChangeLogWindowSize_Click(object sender, RoutedEventArgs e)
        {
            // Passes null sender and arguments, which the F12 handler does not use.
            Shortcut_ClickF12(null,null);
        }

        /// <summary>
        /// Returns replacement text for any language value other than "english", so an unknown
        /// language name also gets the German labels. Strings not in the table come back unchanged.
        /// </summary>
        public string gls(String ToTranslate)
        {
            /// <summary>
            /// for translating
            /// </summary>

            String mytranslated = ToTranslate;

            if (gl_language != "english")
            {
                if (ToTranslate == "- paused -") { mytranslated = "- angehalten -"; return (mytranslated); }
                if (ToTranslate == "Responding") { mytranslated = "Antwort"; return (mytranslated); }
                if (ToTranslate == " object(s)") { mytranslated = " Objekt(e)"; return (mytranslated); }
                if (ToTranslate == "Show log") { mytranslated = "Log anzeigen"; return (mytranslated); }
                if (ToTranslate == "Always on top") { mytranslated = "Immer im Vordergrund"; return (mytranslated); }
                if (ToTranslate == "Font autosize") { mytranslated = "Automatische Schriftgröße"; return (mytranslated); }
                if (ToTranslate == "Change log window size (F12)") { mytranslated = "Logbereich vergrößern (F12)"; return (mytranslated); }
                if (ToTranslate == "BridaVio Help") { mytranslated = "BridaVio-Hilfe"; return (mytranslated); }
                if (ToTranslate == "About BridaVio...") { mytranslated = "Über BridaVio..."; return (mytranslated); }
                if (ToTranslate == "F11: Full Screen   F12: Log Window size") { mytranslated = "F11: Vollbild   F12: Logbereich vergrößern"; return (mytranslated); }
                if (ToTranslate == "More (Alt-.)") { mytranslated = "Mehr (Alt-.)"; return (mytranslated); }
                if (ToTranslate == "") { mytranslated = ""; return (mytranslated); }
                if (ToTranslate == "") { mytranslated = ""; return (mytranslated); }
            }

            // return untranslated value, if no replacement needed
            return (mytranslated);
        }

        /// <summary>
        /// Opens the log file in the external viewer on a double click in the list, except when the
        /// click lands on scrollbar or header parts. The type of the element under the mouse is
        /// compared by its full type name.
        /// </summary>
        private void ListBoxLog_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            String mytype = e.MouseDevice.DirectlyOver.GetType().ToString();

            // don't react on button clicks
            if (mytype == "System.Windows.Controls.Primitives.Thumb") { return; }
            if (mytype == "System.Windows.Controls.Primitives.RepeatButton") { return; }
            if (mytype == "System.Windows.Controls.GridViewColumnHeader") { return; }
            if (mytype == "System.Windows.Controls.ScrollViewer") { return; }

            ShowLogWithDisplayTool();
        }

        private void ShowLogWithDisplayTool()
        {
            try
            {
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                process.StartInfo = startInfo;
                startInfo.CreateNoWindow = false;
                // UseShellExecute is off, so FileName must point at the executable itself; owndir
                // supplies the program's own folder.
                startInfo.UseShellExecute = false;
                startInfo.FileName = owndir + "\\DisplayTool.exe";
                startInfo.WindowStyle = ProcessWindowStyle.Normal;
                // Passes the log file path in quotes, followed by three empty quoted arguments and
                // a final option, in the order the viewer expects.
                startInfo.Arguments = "/m \"" + BridaVioPath + "\\Log\\BridaVioDashboard.log\" \"\" \"\" \"\" lastline:no";
                process.Start();
                // Close only releases this process object; the started viewer keeps running.
                process.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private void MoreShowLog_Click(object sender, RoutedEventArgs e)
        {
            ShowLogWithDisplayTool();
        }

        /// <summary>
        /// Same as clicking the dots image: opens its context menu, here from the Alt+. shortcut.
        /// </summary>
        private void Shortcut_ClickAltPeriod(object sender, RoutedEventArgs e)
        {
            Image impb = ImagePoints;
            ContextMenu cmenu = impb.ContextMenu;
            cmenu.PlacementTarget = impb;
            cmenu.IsOpen = true;
        }

        /// <summary>
        /// The hand cursor is set on the whole window while the mouse is over the image and
        /// restored on leave.
        /// </summary>
        private void ImagePoints_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImagePoints_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Sets the light colour scheme on the window background, the headers, the count labels,
        /// the image style and the log list.
        /// </summary>
        private void SwitchToLightMode()
        {
            this.Background = Brushes.White;
            TextBoxHeadlineGreen.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF444446");
            TextBoxHeadlineRed.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF444446");
            TextBoxCountGreen.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF4C82FF");
            TextBoxCountRed.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF4C82FF");
            ImagePoints.Style = this.Resources["ImagePointsStyleWhite"] as Style;
            ListBoxLog.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFE7E7E7");
            ListBoxLog.Foreground = Brushes.Black;
        }

        /// <summary>
        /// Dark counterpart of SwitchToLightMode for the same controls. It relies on the
        /// ImagePointsStyleBlack resource in the window's resources.
        /// </summary>
        private void SwitchToDarkMode()
        {
            this.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3E3E42");
            TextBoxHeadlineGreen.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF666666");
            TextBoxHeadlineRed.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF666666");
            TextBoxCountGreen.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFB2C8FC");
            TextBoxCountRed.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFB2C8FC");
            ImagePoints.Style = this.Resources["ImagePointsStyleBlack"] as Style;
            ListBoxLog.Background = Brushes.Gray;
            ListBoxLog.Foreground = Brushes.White;
        }

        /// <summary>
        /// Places the window at the x and y values from the command line. Each coordinate is
        /// applied on its own, so giving only one moves the window along that axis.
        /// </summary>
        private void MoveWindow()
        {
            int posx = -1;
            int posy = -1;

            try
            {
                // A missing or non-numeric value leaves posx at -1, and the window's left position
                // is then not changed.
                posx = int.Parse(App.xpos);
            }
            catch (Exception)
            {

            }
            try
            {
                posy = int.Parse(App.ypos);
            }
            catch (Exception)
            {

            }
            // -1 means "no value", so an explicit -1 on the command line is also ignored.
            if (posx != -1)
            {
                this.Left = posx;
            }

            if (posy != -1)
            {
                this.Top = posy;
            }
        }

    }
}
