/*
 * Edits twelve command rows in a modal WPF dialog. Each row holds a name, a command line, an
 * on/off image pair and Bold, Window and Admin check boxes. Rows move in and out as tagged text:
 * Export reads one row and adds an optional file section obtained from the main window, then
 * writes the text to User\export.txt, copies it to the clipboard and hands the file to Notepad.
 * Import parses clipboard text with DeliverString and writes the values back into a row. The
 * add-predefined button fills a chosen row with one of five preset commands through a second
 * dialog, and the row number labels are shown only while that dialog is open. All shared state
 * (BridaVioPath, gl_language, gl_License, gl_ExportFileName and the gls text calls) comes from the
 * MainWindow held in myMainWindow, while OK and Cancel only set DialogResult.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.IO;

namespace BridaVio
{
    public partial class CommandsDlgBox : Window
    {
        /// <summary>
        /// The cast runs as a field initializer, before the constructor body. So this dialog can
        /// only be created once Application.Current.MainWindow is a MainWindow; otherwise the cast
        /// throws InvalidCastException. Every method below reaches paths, language, license and
        /// text lookups through this one reference.
        /// </summary>
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;

        /// <summary>
        /// The order matters: the Label1 to Label12 fields are assigned only while
        /// InitializeComponent loads the XAML, so HideNumbers must run after it or it would
        /// dereference null fields.
        /// </summary>
        public CommandsDlgBox()
        {
            // With the main window as owner, WPF keeps this dialog above it and minimizes and
            // closes it together with its owner.
            this.Owner = Application.Current.MainWindow;
            InitializeComponent();

            // The number labels start hidden. ButtonAddPrefefined_Click shows them only for as
            // long as its own dialog is open.
            HideNumbers();
        }


        /// <summary>
        /// The cursor is set on the whole window, not on the image, so the hand shape stays until a
        /// MouseLeave handler such as the one below sets the arrow back.
        /// </summary>
        private void ImageOnOff_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void ImageOnOff_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        /// <summary>
        /// ImageOnN visibility is the row's active flag. Clicking the shown "on" image hides it,
        /// and Export later reads ImageOnN.IsVisible as PtCommandActive. Hidden, unlike Collapsed,
        /// keeps the element's layout space, so the row does not shift when the flag changes.
        /// </summary>
        private void ImageOn1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn1.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Rows 2 to 12 repeat the row 1 handler, each hiding only its own ImageOnN.
        /// </summary>
        private void ImageOn2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn2.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn3_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn3.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn4_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn4.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn5_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn5.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn6_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn6.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn7_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn7.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn8_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn8.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn9_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn9.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn10_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn10.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn11_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn11.Visibility = System.Windows.Visibility.Hidden;
        }
        private void ImageOn12_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn12.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Clicking the "off" image of a row makes that row's ImageOnN visible again. Together with
        /// the handler above, this turns the image pair into a single toggle. These handlers never
        /// change the off image itself.
        /// </summary>
        private void ImageOff1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn1.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn2.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff3_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn3.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// ShowHand and ShowArrow do exactly what ImageOnOff_MouseEnter and ImageOnOff_MouseLeave
        /// do. They can be attached to any element that should show a clickable cursor.
        /// </summary>
        private void ShowHand(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void ShowArrow(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
        /// <summary>
        /// Rows 4 to 12 follow the same pattern as rows 1 to 3: each click shows only that row's
        /// ImageOnN.
        /// </summary>
        private void ImageOff4_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn4.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff5_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn5.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff6_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn6.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff7_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn7.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff8_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn8.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff9_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn9.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff10_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn10.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff11_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn11.Visibility = System.Windows.Visibility.Visible;
        }
        private void ImageOff12_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ImageOn12.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// On a window opened with ShowDialog, setting DialogResult closes it and makes ShowDialog
        /// return this value. Nothing is saved here; the row values stay in this dialog's controls
        /// for the code that opened it.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        
        /// <summary>
        /// False also closes the dialog. Edits made to the rows before Cancel are not reset by this
        /// handler.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Only the exact, case-sensitive value "german" selects the first help address. Any other
        /// value, including an empty string, selects the second. The chosen address string is
        /// passed straight to Process.Start.
        /// </summary>
        private void TextBlockLearnMoreCommands_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (myMainWindow.gl_language == "german")
            {
                System.Diagnostics.Process.Start("http://de.net-helper.example/befehle.html");
            }
            else
            {
                System.Diagnostics.Process.Start("http://www.net-helper.example/commands.html");
            }
        }

        /// <summary>
        /// Checking Admin forces the row's Window box to checked and then disables it. As a result,
        /// a row marked as admin is always also marked to run in its own window.
        /// </summary>
        private void CheckBoxAdmin1_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow1.IsChecked = true;
            CheckBoxWindow1.IsEnabled = false;
        }

        
        /// <summary>
        /// Unchecking Admin only unlocks the Window box and leaves its IsChecked value as it is.
        /// The user has to clear Window by hand.
        /// </summary>
        private void CheckBoxAdmin1_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow1.IsEnabled = true;
        }

        /// <summary>
        /// Rows 2 to 12 repeat the row 1 unlock. Each handler re-enables only the Window box of its
        /// own row.
        /// </summary>
        private void CheckBoxAdmin2_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow2.IsEnabled = true;
        }

        private void CheckBoxAdmin3_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow3.IsEnabled = true;
        }

        private void CheckBoxAdmin4_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow4.IsEnabled = true;
        }

        private void CheckBoxAdmin5_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow5.IsEnabled = true;
        }

        private void CheckBoxAdmin6_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow6.IsEnabled = true;
        }

        private void CheckBoxAdmin7_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow7.IsEnabled = true;
        }

        private void CheckBoxAdmin8_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow8.IsEnabled = true;
        }

        private void CheckBoxAdmin9_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow9.IsEnabled = true;
        }

        private void CheckBoxAdmin10_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow10.IsEnabled = true;
        }

        private void CheckBoxAdmin11_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow11.IsEnabled = true;
        }

        private void CheckBoxAdmin12_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow12.IsEnabled = true;
        }

        /// <summary>
        /// Rows 2 to 12 mirror CheckBoxAdmin1_Checked. IsChecked is set before the box is disabled.
        /// Code can still change IsChecked on a disabled box, which is why Import and the
        /// predefined code can overwrite a locked Window box.
        /// </summary>
        private void CheckBoxAdmin2_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow2.IsChecked = true;
            CheckBoxWindow2.IsEnabled = false;
        }

        private void CheckBoxAdmin3_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow3.IsChecked = true;
            CheckBoxWindow3.IsEnabled = false;
        }

        private void CheckBoxAdmin4_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow4.IsChecked = true;
            CheckBoxWindow4.IsEnabled = false;
        }

        private void CheckBoxAdmin5_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow5.IsChecked = true;
            CheckBoxWindow5.IsEnabled = false;
        }

        private void CheckBoxAdmin6_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow6.IsChecked = true;
            CheckBoxWindow6.IsEnabled = false;
        }

        private void CheckBoxAdmin7_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow7.IsChecked = true;
            CheckBoxWindow7.IsEnabled = false;
        }

        private void CheckBoxAdmin8_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow8.IsChecked = true;
            CheckBoxWindow8.IsEnabled = false;
        }

        private void CheckBoxAdmin9_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow9.IsChecked = true;
            CheckBoxWindow9.IsEnabled = false;
        }

        private void CheckBoxAdmin10_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow10.IsChecked = true;
            CheckBoxWindow10.IsEnabled = false;
        }

        private void CheckBoxAdmin11_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow11.IsChecked = true;
            CheckBoxWindow11.IsEnabled = false;
        }

        private void CheckBoxAdmin12_Checked(object sender, RoutedEventArgs e)
        {
            CheckBoxWindow12.IsChecked = true;
            CheckBoxWindow12.IsEnabled = false;
        }

        private void CheckBoxBold5_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Collects one row's values into locals, picked by MyPosition, then builds one tagged line
        /// from them. It writes that line to a file, puts it on the clipboard and opens the file. A
        /// MyPosition outside 1 to 12 leaves every default in place. That produces an entry with an
        /// empty name and command, all flags False and no file section.
        /// </summary>
        private void Export(int MyPosition)
        {
            // These defaults are what the tagged line carries for any value the matched row block
            // does not overwrite.
            bool IsChecked = false;
            string TextBoxName = "";
            string TextBoxCommand = "";
            bool BoldChecked = false;
            bool WindowChecked = false;
            bool AdminChecked = false;

            string FileString = "";


            if (MyPosition == 1)
            {
                // IsVisible is read rather than Visibility. It is true only when ImageOn1 is
                // Visible and part of a displayed tree, which holds while this dialog is open.
                IsChecked = ImageOn1.IsVisible;
                TextBoxName = TextBoxCommandText1.Text;
                TextBoxCommand = TextBoxCommandCommand1.Text;
                // IsChecked is a bool?, so comparing it with true turns both false and null
                // (indeterminate) into false.
                if (CheckBoxBold1.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow1.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin1.IsChecked == true) { AdminChecked = true; }
                // The command text of the row goes to GetFileStringForExport. An empty result
                // means the row gets no PtCommandFile section further down.
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand1.Text);

            }

            // Rows 2 to 12 repeat the row 1 block with their own controls. Since MyPosition equals
            // exactly one value, at most one block runs.
            if (MyPosition == 2)
            {
                IsChecked = ImageOn2.IsVisible;
                TextBoxName = TextBoxCommandText2.Text;
                TextBoxCommand = TextBoxCommandCommand2.Text;
                if (CheckBoxBold2.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow2.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin2.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand2.Text);
            }

            if (MyPosition == 3)
            {
                IsChecked = ImageOn3.IsVisible;
                TextBoxName = TextBoxCommandText3.Text;
                TextBoxCommand = TextBoxCommandCommand3.Text;
                if (CheckBoxBold3.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow3.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin3.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand3.Text);
            }

            if (MyPosition == 4)
            {
                IsChecked = ImageOn4.IsVisible;
                TextBoxName = TextBoxCommandText4.Text;
                TextBoxCommand = TextBoxCommandCommand4.Text;
                if (CheckBoxBold4.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow4.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin4.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand4.Text);
            }

            if (MyPosition == 5)
            {
                IsChecked = ImageOn5.IsVisible;
                TextBoxName = TextBoxCommandText5.Text;
                TextBoxCommand = TextBoxCommandCommand5.Text;
                if (CheckBoxBold5.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow5.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin5.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand5.Text);
            }

            if (MyPosition == 6)
            {
                IsChecked = ImageOn6.IsVisible;
                TextBoxName = TextBoxCommandText6.Text;
                TextBoxCommand = TextBoxCommandCommand6.Text;
                if (CheckBoxBold6.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow6.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin6.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand6.Text);
            }

            if (MyPosition == 7)
            {
                IsChecked = ImageOn7.IsVisible;
                TextBoxName = TextBoxCommandText7.Text;
                TextBoxCommand = TextBoxCommandCommand7.Text;
                if (CheckBoxBold7.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow7.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin7.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand7.Text);

            }


            if (MyPosition == 8)
            {
                IsChecked = ImageOn8.IsVisible;
                TextBoxName = TextBoxCommandText8.Text;
                TextBoxCommand = TextBoxCommandCommand8.Text;
                if (CheckBoxBold8.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow8.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin8.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand8.Text);

            }


            if (MyPosition == 9)
            {
                IsChecked = ImageOn9.IsVisible;
                TextBoxName = TextBoxCommandText9.Text;
                TextBoxCommand = TextBoxCommandCommand9.Text;
                if (CheckBoxBold9.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow9.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin9.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand9.Text);

            }

            if (MyPosition == 10)
            {
                IsChecked = ImageOn10.IsVisible;
                TextBoxName = TextBoxCommandText10.Text;
                TextBoxCommand = TextBoxCommandCommand10.Text;
                if (CheckBoxBold10.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow10.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin10.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand10.Text);

            }

            if (MyPosition == 11)
            {
                IsChecked = ImageOn11.IsVisible;
                TextBoxName = TextBoxCommandText11.Text;
                TextBoxCommand = TextBoxCommandCommand11.Text;
                if (CheckBoxBold11.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow11.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin11.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand11.Text);

            }


            if (MyPosition == 12)
            {
                IsChecked = ImageOn12.IsVisible;
                TextBoxName = TextBoxCommandText12.Text;
                TextBoxCommand = TextBoxCommandCommand12.Text;
                if (CheckBoxBold12.IsChecked == true) { BoldChecked = true; }
                if (CheckBoxWindow12.IsChecked == true) { WindowChecked = true; }
                if (CheckBoxAdmin12.IsChecked == true) { AdminChecked = true; }
                FileString = myMainWindow.GetFileStringForExport(TextBoxCommandCommand12.Text);

            }

            
            // The file section has the form "[PtCommandFile]name|||content[/PtCommandFile]".
            // Import later splits it at the first "|||". gl_ExportFileName is read here, after
            // GetFileStringForExport has already run for the row.
            string ExternalCommand = "[PtCommandFile]" + myMainWindow.gl_ExportFileName + "|||" + FileString + "[/PtCommandFile]";
            // An empty file string drops the whole section. DeliverString in Import then returns
            // "" for PtCommandFile, and no file is created.
            if (FileString == "") { ExternalCommand = ""; }

            // The booleans are concatenated through ToString as "True" or "False", the exact
            // strings Import compares against. Example: an active row "Ping" with command "ping
            // localhost" and only Window checked yields
            // [PtCommandName]Ping[/PtCommandName][PtCommand]ping
            // localhost[/PtCommand][PtCommandActive]True[/PtCommandActive][PtCommandBold]False[/PtCommandBold][PtCommandWindow]True[/PtCommandWindow][PtCommandAdmin]False[/PtCommandAdmin].
            string BridaVioData = "[PtCommandName]" + TextBoxName + "[/PtCommandName][PtCommand]" + TextBoxCommand + "[/PtCommand][PtCommandActive]" + IsChecked + "[/PtCommandActive][PtCommandBold]" + BoldChecked + "[/PtCommandBold][PtCommandWindow]" + WindowChecked + "[/PtCommandWindow][PtCommandAdmin]" + AdminChecked + "[/PtCommandAdmin]" + ExternalCommand;


            // Passing false for append overwrites export.txt on every export. The text is written
            // in Encoding.Default. The User folder under BridaVioPath must already exist,
            // otherwise the constructor throws and nothing reaches the clipboard.
            StreamWriter sw = new StreamWriter(myMainWindow.BridaVioPath + "\\User\\export.txt", false, Encoding.Default);



            // The file has three lines: an instruction line from gls, a blank line and the tagged
            // data line.
            sw.WriteLine(myMainWindow.gls("To import the command, copy the following text to the clipboard --> Commands --> Import:"));
            sw.WriteLine("");
            sw.WriteLine(BridaVioData);

            // Close flushes the buffered text and releases the file before Notepad opens it.
            // Without it, the editor could show an empty or partial file.
            sw.Close();

            // Only the data line, without the instruction text, goes to the clipboard, so Import
            // can read it back as it is.
            myMainWindow.put_in_clipboard(BridaVioData);
            // The file path is passed as the argument for notepad.exe, so the user sees the same
            // text that was put on the clipboard.
            myMainWindow.StartProcess("notepad.exe", myMainWindow.BridaVioPath + "\\User\\export.txt", false);



        }

        /// <summary>
        /// Returns the text between the first "[trenner]" and the first "[/trenner]" that follows
        /// it. It returns "" when either tag is missing, and also when the value between the tags
        /// really is empty.
        /// </summary>
        private string DeliverString(string text, string trenner)
        {
            string ret_string = "";
            int x = 0;
            int y = 0;
            string text1 = "[" + trenner + "]";
            string text2 = "[/" + trenner + "]";

            // The opening tag includes its brackets, so a search for "[PtCommand]" cannot match
            // inside "[PtCommandName]". There the character after "PtCommand" is "N", not "]".
            x = text.IndexOf(text1);
            if (x == -1)
            {
                return "";
            }

            // The +2 skips the two brackets around the tag name. Example: in
            // "[PtCommandName]Ping[/PtCommandName]", x is 0 and the name has 13 characters, so the
            // cut starts at index 15 and leaves "Ping[/PtCommandName]".
            ret_string = text.Substring(x + trenner.Length + 2);


            // The closing tag is searched only in the rest after the opening tag, so a closing tag
            // that appears earlier in the text is ignored. In the example, y is 4 and the result
            // is "Ping".
            y = ret_string.IndexOf(text2);

            if (y == -1)
            {
                return "";
            }

            return ret_string.Substring(0, y);
        }


        /// <summary>
        /// Each export button passes its fixed row number; the twelve handlers below differ only in
        /// that number.
        /// </summary>
        private void Export1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(1);
        }

        private void Export2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(2);
        }

        private void Export3_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(3);
        }

        private void Export4_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(4);
        }
        private void Export5_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(5);
        }

        private void Export6_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(6);
        }
        private void Export7_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(7);
        }
        private void Export8_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(8);
        }
        private void Export9_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(9);
        }
        private void Export10_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(10);
        }
        private void Export11_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(11);
        }
        private void Export12_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Export(12);
        }

        /// <summary>
        /// Reads text from the clipboard and checks it for the name tag. It then extracts seven
        /// fields, creates the attached file if one is named and overwrites row MyPosition. Each
        /// rejection shows a message and returns before any row control is touched.
        /// </summary>
        private void Import(int MyPosition)
        {
            string TextBoxName = "";
            string TextBoxCommand = "";
            string IsChecked = "";
            string BoldChecked = "";
            string WindowChecked = "";
            string AdminChecked = "";
            string FileName = "";
            string ExternalCommand = "";

            // The "as string" cast yields null instead of throwing when the clipboard data is not
            // a string.
            string BridaVioData = Clipboard.GetData(DataFormats.Text) as string;


            // The test is made only after GetData has run, and it ends the import when no text
            // format is present.
            if (Clipboard.ContainsData(System.Windows.DataFormats.Text) == false)
            {
                // no valid data is in clipboard
                MessageBox.Show(myMainWindow.gls("No valid data in clipboard."));
                return;
            }


            // The test is a plain substring search for the tag name. Text that only mentions it
            // passes, and fields that are really missing then come back as "" and fall to off or
            // empty below.
            if (BridaVioData.Contains("PtCommandName") == false)
            {
                // no valid data is in clipboard
                MessageBox.Show(myMainWindow.gls("No valid data in clipboard."));
                return;
            }

            // Each field is searched from the start of the whole text, so the order of the tags in
            // the clipboard does not matter.
            TextBoxName = DeliverString(BridaVioData, "PtCommandName");

            // "PtCommand" finds only the command field, because DeliverString searches for the
            // bracketed "[PtCommand]".
            TextBoxCommand = DeliverString(BridaVioData, "PtCommand");

            IsChecked = DeliverString(BridaVioData, "PtCommandActive");

            BoldChecked = DeliverString(BridaVioData, "PtCommandBold");

            WindowChecked = DeliverString(BridaVioData, "PtCommandWindow");

            AdminChecked = DeliverString(BridaVioData, "PtCommandAdmin");

            // The file section is optional; when it is absent, ExternalCommand is "" and no file
            // is created.
            ExternalCommand = DeliverString(BridaVioData, "PtCommandFile");

            // The split happens at the first "|||". Example: "a.bat|||echo hi" gives FileName
            // "a.bat" and content "echo hi". A later "|||" stays inside the content. With no
            // "|||", FileName stays "".
            int pos = ExternalCommand.IndexOf("|||");
            if (pos > -1)
            {
                FileName = ExternalCommand.Substring(0, pos);
                ExternalCommand = ExternalCommand.Substring(pos + 3);
            }

            if (FileName != "")
            {
                // This test runs before CreateFileFromImport and before any row control changes,
                // so a rejected entry leaves both disk and dialog untouched. "." and ".." need
                // their own test because they contain no invalid file name character.
                if (FileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || FileName == "." || FileName == "..")
                {
                    // file name must not contain a path
                    MessageBox.Show(myMainWindow.gls("No valid data in clipboard."));
                    return;
                }
                // The file is written first; the row fields are filled only afterwards.
                myMainWindow.CreateFileFromImport(FileName, ExternalCommand);
            }

            // Each flag is reset to off first and turned on only for the exact, case-sensitive
            // text "True". A missing field, "False" or "true" all leave it off.
            if (MyPosition == 1)
            {
                TextBoxCommandText1.Text = TextBoxName;
                TextBoxCommandCommand1.Text = TextBoxCommand;

                ImageOn1.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn1.Visibility = Visibility.Visible; }
                CheckBoxBold1.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold1.IsChecked = true; }
                CheckBoxWindow1.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow1.IsChecked = true; }
                // Admin is assigned after Window, so the admin handlers decide last. A "True"
                // admin forces Window checked and locked, whatever the imported Window value was.
                // Clearing a previously checked admin unlocks Window again.
                CheckBoxAdmin1.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin1.IsChecked = true; }
            }

            // Rows 2 to 12 repeat the row 1 block with their own controls; only the block matching
            // MyPosition runs.
            if (MyPosition == 2)
            {
                TextBoxCommandText2.Text = TextBoxName;
                TextBoxCommandCommand2.Text = TextBoxCommand;

                ImageOn2.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn2.Visibility = Visibility.Visible; }
                CheckBoxBold2.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold2.IsChecked = true; }
                CheckBoxWindow2.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow2.IsChecked = true; }
                CheckBoxAdmin2.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin2.IsChecked = true; }
            }


            if (MyPosition == 3)
            {
                TextBoxCommandText3.Text = TextBoxName;
                TextBoxCommandCommand3.Text = TextBoxCommand;

                ImageOn3.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn3.Visibility = Visibility.Visible; }
                CheckBoxBold3.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold3.IsChecked = true; }
                CheckBoxWindow3.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow3.IsChecked = true; }
                CheckBoxAdmin3.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin3.IsChecked = true; }
            }

            if (MyPosition == 4)
            {
                TextBoxCommandText4.Text = TextBoxName;
                TextBoxCommandCommand4.Text = TextBoxCommand;

                ImageOn4.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn4.Visibility = Visibility.Visible; }
                CheckBoxBold4.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold4.IsChecked = true; }
                CheckBoxWindow4.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow4.IsChecked = true; }
                CheckBoxAdmin4.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin4.IsChecked = true; }
            }


            if (MyPosition == 5)
            {
                TextBoxCommandText5.Text = TextBoxName;
                TextBoxCommandCommand5.Text = TextBoxCommand;

                ImageOn5.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn5.Visibility = Visibility.Visible; }
                CheckBoxBold5.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold5.IsChecked = true; }
                CheckBoxWindow5.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow5.IsChecked = true; }
                CheckBoxAdmin5.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin5.IsChecked = true; }

            }

            if (MyPosition == 6)
            {
                TextBoxCommandText6.Text = TextBoxName;
                TextBoxCommandCommand6.Text = TextBoxCommand;

                ImageOn6.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn6.Visibility = Visibility.Visible; }
                CheckBoxBold6.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold6.IsChecked = true; }
                CheckBoxWindow6.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow6.IsChecked = true; }
                CheckBoxAdmin6.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin6.IsChecked = true; }

            }


            if (MyPosition == 7)
            {
                TextBoxCommandText7.Text = TextBoxName;
                TextBoxCommandCommand7.Text = TextBoxCommand;

                ImageOn7.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn7.Visibility = Visibility.Visible; }
                CheckBoxBold7.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold7.IsChecked = true; }
                CheckBoxWindow7.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow7.IsChecked = true; }
                CheckBoxAdmin7.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin7.IsChecked = true; }

            }


            if (MyPosition == 8)
            {
                TextBoxCommandText8.Text = TextBoxName;
                TextBoxCommandCommand8.Text = TextBoxCommand;

                ImageOn8.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn8.Visibility = Visibility.Visible; }
                CheckBoxBold8.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold8.IsChecked = true; }
                CheckBoxWindow8.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow8.IsChecked = true; }
                CheckBoxAdmin8.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin8.IsChecked = true; }

            }

            if (MyPosition == 9)
            {
                TextBoxCommandText9.Text = TextBoxName;
                TextBoxCommandCommand9.Text = TextBoxCommand;

                ImageOn9.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn9.Visibility = Visibility.Visible; }
                CheckBoxBold9.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold9.IsChecked = true; }
                CheckBoxWindow9.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow9.IsChecked = true; }
                CheckBoxAdmin9.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin9.IsChecked = true; }

            }

            if (MyPosition == 10)
            {
                TextBoxCommandText10.Text = TextBoxName;
                TextBoxCommandCommand10.Text = TextBoxCommand;

                ImageOn10.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn10.Visibility = Visibility.Visible; }
                CheckBoxBold10.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold10.IsChecked = true; }
                CheckBoxWindow10.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow10.IsChecked = true; }
                CheckBoxAdmin10.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin10.IsChecked = true; }

            }

            if (MyPosition == 11)
            {
                TextBoxCommandText11.Text = TextBoxName;
                TextBoxCommandCommand11.Text = TextBoxCommand;

                ImageOn11.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn11.Visibility = Visibility.Visible; }
                CheckBoxBold11.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold11.IsChecked = true; }
                CheckBoxWindow11.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow11.IsChecked = true; }
                CheckBoxAdmin11.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin11.IsChecked = true; }

            }

            if (MyPosition == 12)
            {
                TextBoxCommandText12.Text = TextBoxName;
                TextBoxCommandCommand12.Text = TextBoxCommand;

                ImageOn12.Visibility = Visibility.Hidden;
                if (IsChecked == "True") { ImageOn12.Visibility = Visibility.Visible; }
                CheckBoxBold12.IsChecked = false;
                if (BoldChecked == "True") { CheckBoxBold12.IsChecked = true; }
                CheckBoxWindow12.IsChecked = false;
                if (WindowChecked == "True") { CheckBoxWindow12.IsChecked = true; }
                CheckBoxAdmin12.IsChecked = false;
                if (AdminChecked == "True") { CheckBoxAdmin12.IsChecked = true; }

            }





        }

        /// <summary>
        /// Each import button passes its fixed row number; the twelve handlers below differ only in
        /// that number.
        /// </summary>
        private void Import1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(1);
        }

        private void Import2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(2);
        }

        private void Import3_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(3);
        }

        private void Import4_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(4);
        }
        private void Import5_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(5);
        }
        private void Import6_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(6);
        }

        private void Import7_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(7);
        }

        private void Import8_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(8);
        }
        private void Import9_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(9);
        }
        private void Import10_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(10);
        }
        private void Import11_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(11);
        }
        private void Import12_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Import(12);
        }

        /// <summary>
        /// Opens AddPredefinedActionDlgBox with "command", fills its two combo boxes and shows it
        /// modally. On OK, it writes the chosen preset into the chosen row.
        /// </summary>
        private void ButtonAddPrefefined_Click(object sender, RoutedEventArgs e)
        {
            // The button texts are set after construction, so they replace whatever the
            // constructor assigned.
            AddPredefinedActionDlgBox myDlgBox = new AddPredefinedActionDlgBox("command");
            myDlgBox.ButtonOK.Content = myMainWindow.gls("OK");
            myDlgBox.ButtonCancel.Content = myMainWindow.gls("Cancel");
            myDlgBox.ComboBoxAction.Focus();
            // These five gls strings are compared again after OK to find out which preset was
            // chosen. The list and the comparisons below must change together.
            myDlgBox.ComboBoxAction.Items.Add(myMainWindow.gls("Delete DNS cache"));
            myDlgBox.ComboBoxAction.Items.Add(myMainWindow.gls("Open Hosts file (as Admin)"));
            myDlgBox.ComboBoxAction.Items.Add(myMainWindow.gls("Change IP address"));
            myDlgBox.ComboBoxAction.Items.Add(myMainWindow.gls("Change IP address to DHCP"));
            myDlgBox.ComboBoxAction.Items.Add(myMainWindow.gls("Show network connections"));





            // Positions 1 to 5 are always offered.
            myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("1"));
            myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("2"));
            myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("3"));
            myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("4"));
            myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("5"));

            // Positions 6 to 12 are added only when gl_License is not exactly "normal".
            // ShowNumbers uses the same test, so the offered positions match the visible row
            // labels.
            if (myMainWindow.gl_License != "normal")
            {
                myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("6"));
                myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("7"));
                myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("8"));
                myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("9"));
                myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("10"));
                myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("11"));
                myDlgBox.ComboBoxPosition.Items.Add(myMainWindow.gls("12"));
            }


            // These texts replace the second dialog's captions for the command case.
            myDlgBox.Title = myMainWindow.gls("Add");
            myDlgBox.LabelAction.Content = myMainWindow.gls("Command");
            myDlgBox.LabelHeadline.Content = myMainWindow.gls("Add predefined command");
            // Both combo boxes start on their first entry, so pressing OK without changes applies
            // the first preset to the first position.
            myDlgBox.ComboBoxAction.SelectedIndex = 0;
            myDlgBox.ComboBoxPosition.SelectedIndex = 0;


            // The row number labels are visible only while the modal dialog runs. HideNumbers at
            // the end runs after OK, after Cancel and after closing the window.
            ShowNumbers();
            myDlgBox.ShowDialog();
            // DialogResult stays null when the dialog is closed without setting it, and then no
            // row is changed.
            if (myDlgBox.DialogResult != null)
            {
                if (myDlgBox.DialogResult == true)
                {
                    // "OK" is pressed
                    string ActionText = "";
                    string Text = "";
                    bool AdminChecked = false;
                    bool WindowChecked = false;


                    // The chosen preset is found by its text. If no branch matches, ActionText and
                    // Text stay "", and the chosen row still receives empty texts and is made
                    // active.
                    if (myDlgBox.ComboBoxAction.Text == myMainWindow.gls("Delete DNS cache"))
                    {
                        ActionText = myMainWindow.gls("Delete DNS cache");
                        // cmd /c runs ipconfig /flushdns and then waits three seconds with timeout
                        // before the window closes. WindowChecked marks the command to run in its
                        // own window.
                        Text = "cmd.exe /c ipconfig /flushdns & timeout /t 3";
                        WindowChecked = true;
                    }
                    if (myDlgBox.ComboBoxAction.Text == myMainWindow.gls("Open Hosts file (as Admin)"))
                    {
                        ActionText = myMainWindow.gls("Open Hosts file (as Admin)");
                        // Only AdminChecked is set here; WindowChecked is raised from it after the
                        // branches.
                        Text = "notepad.exe C:\\Windows\\System32\\drivers\\etc\\hosts";
                        AdminChecked = true;
                    }
                    if (myDlgBox.ComboBoxAction.Text == myMainWindow.gls("Change IP address"))
                    {
                        ActionText = myMainWindow.gls("Change IP address");
                        // The %input1% to %input4% placeholders are stored verbatim. This dialog
                        // does not expand them, and the sample values are only part of the text.
                        Text = "netsh interface ip set address %input1%=(\"Adapter:\",\"Ethernet\") static %input2%=(\"IP address\",\"10.5.1.10\") %input3%=(\"Subnet mask\",\"255.255.255.0\") %input4%=(\"Default gateway:\",\"10.5.1.1\")";
                        AdminChecked = true;
                    }
                    if (myDlgBox.ComboBoxAction.Text == myMainWindow.gls("Change IP address to DHCP"))
                    {
                        ActionText = myMainWindow.gls("Change IP address to DHCP");
                        // "& pause" makes cmd wait for a key after netsh, so the output stays
                        // readable.
                        Text = "netsh interface ip set address %input1%=(\"Adapter:\",\"Ethernet\") dhcp & pause";
                        AdminChecked = true;
                    }
                    if (myDlgBox.ComboBoxAction.Text == myMainWindow.gls("Show network connections"))
                    {
                        ActionText = myMainWindow.gls("Show network connections");
                        // This preset sets neither Window nor Admin.
                        Text = "ncpa.cpl";
                    }




                    // An admin command always runs in its own window, also when the row's admin
                    // box is already checked and its Checked handler does not fire again.
                    if (AdminChecked) { WindowChecked = true; }

                    // The position is compared with the plain digits "1" to "12", while the items
                    // were added through gls. A row is filled only when the selected text equals
                    // one of these digits. Window is assigned before Admin so the admin handlers
                    // decide last. The Bold box is not touched, and the active image is always
                    // shown.
                    if (myDlgBox.ComboBoxPosition.Text == "1")
                    {
                        TextBoxCommandText1.Text = ActionText;
                        TextBoxCommandCommand1.Text = Text;
                        ImageOn1.Visibility = Visibility.Visible;
                        CheckBoxWindow1.IsChecked = WindowChecked;
                        CheckBoxAdmin1.IsChecked = AdminChecked;
                    }

                    // Rows 2 to 12 repeat the row 1 block with their own controls.
                    if (myDlgBox.ComboBoxPosition.Text == "2")
                    {
                        TextBoxCommandText2.Text = ActionText;
                        TextBoxCommandCommand2.Text = Text;
                        ImageOn2.Visibility = Visibility.Visible;
                        CheckBoxWindow2.IsChecked = WindowChecked;
                        CheckBoxAdmin2.IsChecked = AdminChecked;

                    }

                    if (myDlgBox.ComboBoxPosition.Text == "3")
                    {
                        TextBoxCommandText3.Text = ActionText;
                        TextBoxCommandCommand3.Text = Text;
                        ImageOn3.Visibility = Visibility.Visible;
                        CheckBoxWindow3.IsChecked = WindowChecked;
                        CheckBoxAdmin3.IsChecked = AdminChecked;

                    }

                    if (myDlgBox.ComboBoxPosition.Text == "4")
                    {
                        TextBoxCommandText4.Text = ActionText;
                        TextBoxCommandCommand4.Text = Text;
                        ImageOn4.Visibility = Visibility.Visible;
                        CheckBoxWindow4.IsChecked = WindowChecked;
                        CheckBoxAdmin4.IsChecked = AdminChecked;

                    }

                    if (myDlgBox.ComboBoxPosition.Text == "5")
                    {
                        TextBoxCommandText5.Text = ActionText;
                        TextBoxCommandCommand5.Text = Text;
                        ImageOn5.Visibility = Visibility.Visible;
                        CheckBoxWindow5.IsChecked = WindowChecked;
                        CheckBoxAdmin5.IsChecked = AdminChecked;

                    }

                    // Rows 6 to 12 can only be reached when gl_License allowed those positions to
                    // be offered.
                    if (myDlgBox.ComboBoxPosition.Text == "6")
                    {
                        TextBoxCommandText6.Text = ActionText;
                        TextBoxCommandCommand6.Text = Text;
                        ImageOn6.Visibility = Visibility.Visible;
                        CheckBoxWindow6.IsChecked = WindowChecked;
                        CheckBoxAdmin6.IsChecked = AdminChecked;

                    }
                    if (myDlgBox.ComboBoxPosition.Text == "7")
                    {
                        TextBoxCommandText7.Text = ActionText;
                        TextBoxCommandCommand7.Text = Text;
                        ImageOn7.Visibility = Visibility.Visible;
                        CheckBoxWindow7.IsChecked = WindowChecked;
                        CheckBoxAdmin7.IsChecked = AdminChecked;
                    }
                    if (myDlgBox.ComboBoxPosition.Text == "8")
                    {
                        TextBoxCommandText8.Text = ActionText;
                        TextBoxCommandCommand8.Text = Text;
                        ImageOn8.Visibility = Visibility.Visible;
                        CheckBoxWindow8.IsChecked = WindowChecked;
                        CheckBoxAdmin8.IsChecked = AdminChecked;

                    }
                    if (myDlgBox.ComboBoxPosition.Text == "9")
                    {
                        TextBoxCommandText9.Text = ActionText;
                        TextBoxCommandCommand9.Text = Text;
                        ImageOn9.Visibility = Visibility.Visible;
                        CheckBoxWindow9.IsChecked = WindowChecked;
                        CheckBoxAdmin9.IsChecked = AdminChecked;

                    }
                    if (myDlgBox.ComboBoxPosition.Text == "10")
                    {
                        TextBoxCommandText10.Text = ActionText;
                        TextBoxCommandCommand10.Text = Text;
                        ImageOn10.Visibility = Visibility.Visible;
                        CheckBoxWindow10.IsChecked = WindowChecked;
                        CheckBoxAdmin10.IsChecked = AdminChecked;
                    }
                    if (myDlgBox.ComboBoxPosition.Text == "11")
                    {
                        TextBoxCommandText11.Text = ActionText;
                        TextBoxCommandCommand11.Text = Text;
                        ImageOn11.Visibility = Visibility.Visible;
                        CheckBoxWindow11.IsChecked = WindowChecked;
                        CheckBoxAdmin11.IsChecked = AdminChecked;

                    }
                    if (myDlgBox.ComboBoxPosition.Text == "12")
                    {
                        TextBoxCommandText12.Text = ActionText;
                        TextBoxCommandCommand12.Text = Text;
                        ImageOn12.Visibility = Visibility.Visible;
                        CheckBoxWindow12.IsChecked = WindowChecked;
                        CheckBoxAdmin12.IsChecked = AdminChecked;

                    }




                }
            }

            // This runs on every path, whatever the second dialog returned.
            HideNumbers();
        }

        /// <summary>
        /// Labels 1 to 5 are always shown; labels 6 to 12 are shown under the same gl_License test
        /// used for the position list. This method never hides a label; HideNumbers does that.
        /// </summary>
        private void ShowNumbers()
        {
            Label1.Visibility = Visibility.Visible;
            Label2.Visibility = Visibility.Visible;
            Label3.Visibility = Visibility.Visible;
            Label4.Visibility = Visibility.Visible;
            Label5.Visibility = Visibility.Visible;


            if (myMainWindow.gl_License != "normal")
            {
                Label6.Visibility = Visibility.Visible;
                Label7.Visibility = Visibility.Visible;
                Label8.Visibility = Visibility.Visible;
                Label9.Visibility = Visibility.Visible;
                Label10.Visibility = Visibility.Visible;
                Label11.Visibility = Visibility.Visible;
                Label12.Visibility = Visibility.Visible;
            }



        }
        /// <summary>
        /// All twelve labels are hidden regardless of the license, so this undoes any earlier
        /// ShowNumbers call.
        /// </summary>
        private void HideNumbers()
        {
            Label1.Visibility = Visibility.Hidden;
            Label2.Visibility = Visibility.Hidden;
            Label3.Visibility = Visibility.Hidden;
            Label4.Visibility = Visibility.Hidden;
            Label5.Visibility = Visibility.Hidden;
            Label6.Visibility = Visibility.Hidden;
            Label7.Visibility = Visibility.Hidden;
            Label8.Visibility = Visibility.Hidden;
            Label9.Visibility = Visibility.Hidden;
            Label10.Visibility = Visibility.Hidden;
            Label11.Visibility = Visibility.Hidden;
            Label12.Visibility = Visibility.Hidden;




        }
    }
}
