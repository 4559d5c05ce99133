/*
 * A dialog for editing twelve slots of user-defined actions. Each slot has a name text box, a
 * command text box, a bold check box and an on/off image pair, and the slot's active flag is held
 * only in the visibility of its ImageOnN image. Import and Export move a single slot to and from a
 * tagged text format: Export builds the text, writes it to export.txt, copies it to the clipboard
 * and opens it in Notepad, while Import reads the clipboard and parses the tags with
 * DeliverString. The predefined-action dialog fills a chosen slot with a fixed command template,
 * and the number labels are shown only while that dialog is open. OK only sets DialogResult to
 * true; nothing in this class writes the slots anywhere else.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using Microsoft.Win32;
using System.Diagnostics;

namespace BridaVio
{
    /// <summary>
    /// Interaktionslogik für UserDefinedActionsDlgBox.xaml
    /// </summary>
    public partial class UserDefinedActionsDlgBox : Window
    {

        /// <summary>
        /// Cast from Application.Current.MainWindow in a field initializer, so it runs before the
        /// constructor body and throws InvalidCastException if the main window is of another type.
        /// It supplies localization (gls), the language and license settings, the paths, and the
        /// clipboard, file and process helpers used throughout.
        /// </summary>
        public MainWindow myMainWindow = (MainWindow)Application.Current.MainWindow;

        public UserDefinedActionsDlgBox()
        {
            // Setting Owner keeps this dialog above the main window and lets it minimize and close
            // together with that window.
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            // Must come after InitializeComponent, because the Label1..Label12 fields are only
            // assigned there. The slot number labels stay hidden until ButtonAddPrefefined_Click
            // shows them.
            HideNumbers();
        }

        // Cancel button
        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
        }

        // Ok button
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Return to main window
            DialogResult = true;
        }
        
        // Mouse over image
        private void ImageOnOff_MouseEnter(object sender, MouseEventArgs e)
        {
            // Changes the cursor of the whole window, not just the image. MouseLeave must set it
            // back or the hand stays over every control.
            this.Cursor = Cursors.Hand;
        }
        
        /// <summary>
        /// Resets the cursor to the arrow when the pointer leaves an image, undoing the hand set on
        /// enter.
        /// </summary>
        private void ImageOnOff_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Each slot's on/off state lives only in ImageOnN.Visibility. A click on the visible On
        /// image hides it, and the matching Off handler shows it again. Hidden keeps the layout
        /// space, so the Off image behind it stays clickable.
        /// </summary>
        private void ImageOn1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn1.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Turns slot 1 on again. Export later reads this state through ImageOn1.IsVisible.
        /// </summary>
        private void ImageOff1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn1.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Slots 2 to 12 repeat the same On/Off pair. Only the image number changes, and each
        /// handler touches nothing but its own ImageOnN.
        /// </summary>
        private void ImageOff2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn2.Visibility = Visibility.Visible;
        }
        private void ImageOn2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn2.Visibility = Visibility.Hidden;
        }

        private void ImageOn3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn3.Visibility = Visibility.Hidden;
        }
        private void ImageOff3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn3.Visibility = Visibility.Visible;
        }

        private void ImageOff4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn4.Visibility = Visibility.Visible;
        }
        private void ImageOn4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn4.Visibility = Visibility.Hidden;
        }

        private void ImageOn5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn5.Visibility = Visibility.Hidden;
        }
        private void ImageOff5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn5.Visibility = Visibility.Visible;
        }

        private void ImageOn6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn6.Visibility = Visibility.Hidden;
        }
        private void ImageOff6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn6.Visibility = Visibility.Visible;
        }

        private void ImageOn7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn7.Visibility = Visibility.Hidden;
        }
        private void ImageOff7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn7.Visibility = Visibility.Visible;
        }

        private void ImageOn8_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn8.Visibility = Visibility.Hidden;
        }
        private void ImageOff8_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn8.Visibility = Visibility.Visible;
        }

        private void ImageOn9_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn9.Visibility = Visibility.Hidden;
        }
        private void ImageOff9_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn9.Visibility = Visibility.Visible;
        }

        private void ImageOn10_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn10.Visibility = Visibility.Hidden;
        }
        private void ImageOff10_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn10.Visibility = Visibility.Visible;
        }


        private void ImageOn11_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn11.Visibility = Visibility.Hidden;
        }
        private void ImageOff11_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn11.Visibility = Visibility.Visible;
        }


        private void ImageOn12_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn12.Visibility = Visibility.Hidden;
        }
        private void ImageOff12_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageOn12.Visibility = Visibility.Visible;
        }

        // Mouse over text
        private void ShowHand(object sender, MouseEventArgs e)
        {
            // Same cursor switch as the image handlers, used for text elements; ShowArrow is its
            // counterpart on mouse leave.
            this.Cursor = Cursors.Hand;
        }
        private void ShowArrow(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        // Link to online help
        private void TextBlockLearnMoreUserdefined_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the exact value "german" selects the German help page; any other language
            // value, including null, opens the English one. Process.Start with a web address hands
            // it to the system's default handler.
            if (myMainWindow.gl_language == "german")
                Process.Start("http://www.help-de.example/benutzerdefinierte-aktionen.html");
            else
                Process.Start("http://www.help-en.example/userdefined-actions.html");
        }

        // Import
        private void Import(int MyPosition)
        {
            // All fields start empty, so any tag that DeliverString cannot find leaves its field
            // as an empty string.
            string tmpActionName = "";
            string tmpActionCommand = "";
            string tmpActionActive = "";
            string tmpActionBold = "";
            string tmpActionDescription = "";
            string tmpActionFilename = "";
            string mystr;
            // Reads the clipboard as plain text; the as-cast yields null when the data is not a
            // string.
            mystr = Clipboard.GetData(DataFormats.Text) as string;


            // Shows a localized message and stops when the clipboard holds no text at all.
            if (!Clipboard.ContainsData(DataFormats.Text))
            {
                MessageBox.Show(myMainWindow.gls("No valid data in clipboard."));
                return;
            }
            // The text PtActionName is the only marker required. The other tags may be missing,
            // and then they come back empty and set the slot to inactive and not bold.
            if (!mystr.Contains("PtActionName"))
            {
                MessageBox.Show(myMainWindow.gls("No valid data in clipboard."));
                return;
            }

            // Each tag is looked up on its own in the whole text, so their order does not matter,
            // and only the first occurrence of each tag is used.
            tmpActionName = DeliverString(mystr, "PtActionName");
            tmpActionCommand = DeliverString(mystr, "PtActionCommand");
            tmpActionActive = DeliverString(mystr, "PtActionActive");
            tmpActionBold = DeliverString(mystr, "PtActionBold");
            tmpActionFilename = DeliverString(mystr, "PtActionFile");
            int myPos;
            // The PtActionFile payload written by Export has the form "description|||content". For
            // "a.ps1|||Write-Host hi", myPos is 5, the description becomes "a.ps1" and the
            // remainder becomes "Write-Host hi". Only the first "|||" splits, so later ones stay
            // part of the remainder.
            myPos = tmpActionFilename.IndexOf("|||");
            if (myPos > -1)
            {
                tmpActionDescription = tmpActionFilename.Substring(0, myPos);
                tmpActionFilename = tmpActionFilename.Substring(myPos + 3);
            }

            // The description and the remainder go to the main window's CreateFileFromImport only
            // when a description was split off. A payload without "|||" or with an empty part
            // before it creates nothing.
            if (tmpActionDescription != "")
            { myMainWindow.CreateFileFromImport(tmpActionDescription, tmpActionFilename); };
            
            
            // MyPosition selects the slot. A value outside 1..12 changes no controls, though the
            // file step above has already run. Active and bold become true only for the exact
            // string "True", which is what bool.ToString writes in Export; anything else,
            // including an empty string, turns them off.
            if (MyPosition == 1)
            {
                TextBoxUserDefinedActionText1.Text = tmpActionName;
                TextBoxUserDefinedActionCommand1.Text = tmpActionCommand;
                ImageOn1.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn1.Visibility = Visibility.Visible;
                CheckBoxBold1.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold1.IsChecked = true;
            };

            if (MyPosition == 2)
            {
                TextBoxUserDefinedActionText2.Text = tmpActionName;
                TextBoxUserDefinedActionCommand2.Text = tmpActionCommand;
                ImageOn2.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn2.Visibility = Visibility.Visible;
                CheckBoxBold2.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold2.IsChecked = true;
            };

            if (MyPosition == 3)
            {
                TextBoxUserDefinedActionText3.Text = tmpActionName;
                TextBoxUserDefinedActionCommand3.Text = tmpActionCommand;
                ImageOn3.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn3.Visibility = Visibility.Visible;
                CheckBoxBold3.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold3.IsChecked = true;
            };

            if (MyPosition == 4)
            {
                TextBoxUserDefinedActionText4.Text = tmpActionName;
                TextBoxUserDefinedActionCommand4.Text = tmpActionCommand;
                ImageOn4.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn4.Visibility = Visibility.Visible;
                CheckBoxBold4.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold4.IsChecked = true;
            };

            if (MyPosition == 5)
            {
                TextBoxUserDefinedActionText5.Text = tmpActionName;
                TextBoxUserDefinedActionCommand5.Text = tmpActionCommand;
                ImageOn5.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn5.Visibility = Visibility.Visible;
                CheckBoxBold5.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold5.IsChecked = true;
            };

            if (MyPosition == 6)
            {
                TextBoxUserDefinedActionText6.Text = tmpActionName;
                TextBoxUserDefinedActionCommand6.Text = tmpActionCommand;
                ImageOn6.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn6.Visibility = Visibility.Visible;
                CheckBoxBold6.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold6.IsChecked = true;
            };

            if (MyPosition == 7)
            {
                TextBoxUserDefinedActionText7.Text = tmpActionName;
                TextBoxUserDefinedActionCommand7.Text = tmpActionCommand;
                ImageOn7.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn7.Visibility = Visibility.Visible;
                CheckBoxBold7.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold7.IsChecked = true;
            };

            if (MyPosition == 8)
            {
                TextBoxUserDefinedActionText8.Text = tmpActionName;
                TextBoxUserDefinedActionCommand8.Text = tmpActionCommand;
                ImageOn8.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn8.Visibility = Visibility.Visible;
                CheckBoxBold8.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold8.IsChecked = true;
            };

            if (MyPosition == 9)
            {
                TextBoxUserDefinedActionText9.Text = tmpActionName;
                TextBoxUserDefinedActionCommand9.Text = tmpActionCommand;
                ImageOn9.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn9.Visibility = Visibility.Visible;
                CheckBoxBold9.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold9.IsChecked = true;
            };

            if (MyPosition == 10)
            {
                TextBoxUserDefinedActionText10.Text = tmpActionName;
                TextBoxUserDefinedActionCommand10.Text = tmpActionCommand;
                ImageOn10.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn10.Visibility = Visibility.Visible;
                CheckBoxBold10.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold10.IsChecked = true;
            };

            if (MyPosition == 11)
            {
                TextBoxUserDefinedActionText11.Text = tmpActionName;
                TextBoxUserDefinedActionCommand11.Text = tmpActionCommand;
                ImageOn11.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn11.Visibility = Visibility.Visible;
                CheckBoxBold11.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold11.IsChecked = true;
            };

            if (MyPosition == 12)
            {
                TextBoxUserDefinedActionText12.Text = tmpActionName;
                TextBoxUserDefinedActionCommand12.Text = tmpActionCommand;
                ImageOn12.Visibility = Visibility.Hidden;
                if (tmpActionActive == "True") ImageOn12.Visibility = Visibility.Visible;
                CheckBoxBold12.IsChecked = false;
                if (tmpActionBold == "True") CheckBoxBold12.IsChecked = true;
            };
        }

        // Export
        private void Export(int MyPosition)
        {
            // Defaults for a MyPosition outside 1..12. Such a call exports an empty name and
            // command, inactive and not bold.
            bool tmpActionActive = false;
            string tmpActionName = "";
            string tmpActionCommand = "";
            bool tmpActionBold = false;
            string tmpActionFilename = "";

            if (MyPosition == 1)
            {
                // IsVisible is true only when ImageOn1 and all of its ancestors are visible.
                // Because the dialog is open while export runs, it mirrors the on/off state set by
                // the image handlers.
                tmpActionActive = ImageOn1.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText1.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand1.Text;
                if (CheckBoxBold1.IsChecked == true) tmpActionBold = true;
                // The command text is passed to the main window's GetFileStringForExport. An empty
                // result later drops the whole PtActionFile block.
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand1.Text);
            };
            if (MyPosition == 2)
            {
                tmpActionActive = ImageOn2.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText2.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand2.Text;
                if (CheckBoxBold2.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand2.Text);
            };
            if (MyPosition == 3)
            {
                tmpActionActive = ImageOn3.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText3.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand3.Text;
                if (CheckBoxBold3.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand3.Text);
            };
            if (MyPosition == 4)
            {
                tmpActionActive = ImageOn4.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText4.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand4.Text;
                if (CheckBoxBold4.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand4.Text);
            };
            if (MyPosition == 5)
            {
                tmpActionActive = ImageOn5.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText5.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand5.Text;
                if (CheckBoxBold5.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand5.Text);
            };
            if (MyPosition == 6)
            {
                tmpActionActive = ImageOn6.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText6.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand6.Text;
                if (CheckBoxBold6.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand6.Text);
            };
            if (MyPosition == 7)
            {
                tmpActionActive = ImageOn7.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText7.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand7.Text;
                if (CheckBoxBold7.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand7.Text);
            };
            if (MyPosition == 8)
            {
                tmpActionActive = ImageOn8.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText8.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand8.Text;
                if (CheckBoxBold8.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand8.Text);
            };
            if (MyPosition == 9)
            {
                tmpActionActive = ImageOn9.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText9.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand9.Text;
                if (CheckBoxBold9.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand9.Text);
            };
            if (MyPosition == 10)
            {
                tmpActionActive = ImageOn10.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText10.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand10.Text;
                if (CheckBoxBold10.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand10.Text);
            };
            if (MyPosition == 11)
            {
                tmpActionActive = ImageOn11.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText11.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand11.Text;
                if (CheckBoxBold11.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand11.Text);
            };
            if (MyPosition == 12)
            {
                tmpActionActive = ImageOn12.IsVisible;
                tmpActionName = TextBoxUserDefinedActionText12.Text;
                tmpActionCommand = TextBoxUserDefinedActionCommand12.Text;
                if (CheckBoxBold12.IsChecked == true) tmpActionBold = true;
                tmpActionFilename = myMainWindow.GetFileStringForExport(TextBoxUserDefinedActionCommand12.Text);
            };

            string tmpActionFile;
            // Builds the file block in the "description|||content" form that Import splits.
            // gl_ExportFileName is read after GetFileStringForExport has run for this slot.
            tmpActionFile = "[PtActionFile]" + myMainWindow.gl_ExportFileName + "|||" + tmpActionFilename + "[/PtActionFile]";
            // With no file content, the block is omitted entirely. Import then finds no
            // PtActionFile tag and creates no file.
            if (tmpActionFilename == "")
            {
                tmpActionFile = "";
            }

            string tmpActionCollector;
            // For name "Ping", command "ping %hostname%", active and not bold, the result is
            // [PtActionName]Ping[/PtActionName][PtActionCommand]ping
            // %hostname%[/PtActionCommand][PtActionActive]True[/PtActionActive][PtActionBold]False[/PtActionBold].
            // Values are inserted as they are, and DeliverString ends each field at the first
            // matching end tag.
            tmpActionCollector = "[PtActionName]" + tmpActionName + "[/PtActionName][PtActionCommand]" + tmpActionCommand + "[/PtActionCommand][PtActionActive]" + tmpActionActive.ToString() + "[/PtActionActive][PtActionBold]" + tmpActionBold.ToString() + "[/PtActionBold]" + tmpActionFile;

            // Overwrites export.txt in the User subfolder of BridaVioPath (append is false) using
            // the system default encoding. The writer must be closed before Notepad opens the file
            // so the content is flushed.
            StreamWriter writer = new System.IO.StreamWriter(myMainWindow.BridaVioPath + @"\User\export.txt", false, Encoding.Default);
            // A localized instruction line and a blank line come before the data. Import still
            // accepts the whole file text, since DeliverString searches anywhere for the tags.
            writer.WriteLine(myMainWindow.gls("To import the action, copy the following text to the clipboard --> User-defined actions --> Import:"));
            writer.WriteLine("");
            writer.WriteLine(tmpActionCollector);
            writer.Close();

            // Only the tagged line goes to the clipboard, so it can be pasted straight into Import
            // in another slot or on another machine.
            myMainWindow.put_in_clipboard(tmpActionCollector);
            myMainWindow.StartProcess("notepad.exe", myMainWindow.BridaVioPath + @"\User\export.txt", false);
        }

        /// <summary>
        /// Returns the text between [trenner] and [/trenner]. For trenner "PtActionName" and text
        /// "[PtActionName]Ping[/PtActionName]", the start tag is at 0, rest begins at 0 + 12 + 2 =
        /// 14 with "Ping[/PtActionName]", the end tag is at 4, and the result is "Ping". A missing
        /// start or end tag gives an empty string.
        /// </summary>
        private string DeliverString(string text, string trenner)
        {
            string rest = "";
            int tagStartPos;
            int tagEndPos;
            // The brackets are part of both tags, so searching for [PtActionName] cannot match a
            // longer tag name that merely begins with the same letters.
            string tagStart = "[" + trenner + "]";
            string tagEnd = "[/" + trenner + "]";

            tagStartPos = text.IndexOf(tagStart);
            if (tagStartPos == -1)
                return "";
            // Skips the start tag itself, whose length is the tag name plus the two brackets.
            rest = text.Substring(tagStartPos + trenner.Length + 2);
            // The end tag is searched only after the start tag, so an end tag placed earlier in
            // the text is ignored.
            tagEndPos = rest.IndexOf(tagEnd);
            if (tagEndPos == -1)
                return "";

            return rest.Substring(0, tagEndPos);
        }

        /// <summary>
        /// Each Import image passes its slot number to Import, which overwrites only that slot.
        /// </summary>
        private void ImageImport1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(1);
        }

        private void ImageImport2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(2);
        }

        private void ImageImport3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(3);
        }

        private void ImageImport4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(4);
        }

        private void ImageImport5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(5);
        }

        private void ImageImport6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(6);
        }

        private void ImageImport7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(7);
        }

        private void ImageImport8_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(8);
        }

        private void ImageImport9_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(9);
        }

        private void ImageImport10_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(10);
        }

        private void ImageImport11_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(11);
        }

        private void ImageImport12_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Import(12);
        }

        /// <summary>
        /// Each Export image passes its slot number to Export, which reads only that slot and
        /// rewrites export.txt.
        /// </summary>
        private void ImageExport1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(1);
        }

        private void ImageExport2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(2);
        }

        private void ImageExport3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(3);
        }

        private void ImageExport4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(4);
        }

        private void ImageExport5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(5);
        }

        private void ImageExport6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(6);
        }

        private void ImageExport7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(7);
        }

        private void ImageExport8_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(8);
        }

        private void ImageExport9_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(9);
        }

        private void ImageExport10_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(10);
        }

        private void ImageExport11_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(11);
        }

        private void ImageExport12_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Export(12);
        }

        // Add button predefined action
        private void ButtonAddPrefefined_Click(object sender, RoutedEventArgs e)
        {
            // The dialog's texts and lists are filled here before it is shown, since they are
            // translated through gls.
            AddPredefinedActionDlgBox myDialog = new AddPredefinedActionDlgBox("action");

            // Change texts to selected language
            myDialog.ButtonOK.Content = myMainWindow.gls("OK");
            myDialog.ButtonCancel.Content = myMainWindow.gls("Cancel");
            myDialog.ComboBoxAction.Focus();
            // The item texts go through gls. The checks after the dialog closes must use the same
            // gls keys to recognize the selection.
            myDialog.ComboBoxAction.Items.Add(myMainWindow.gls("Jumbo Ping 5000 bytes"));
            myDialog.ComboBoxAction.Items.Add(myMainWindow.gls("Extended logging (Ping)"));
            myDialog.ComboBoxAction.Items.Add(myMainWindow.gls("Extended logging (TCP port check)"));
            myDialog.ComboBoxAction.Items.Add(myMainWindow.gls("DNS lookup for IP address"));

            // The chosen position is later compared with the plain strings "1" to "12", so these
            // entries only match while gls returns the digits unchanged.
            myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("1"));
            myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("2"));
            myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("3"));
            myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("4"));
            myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("5"));
            // Any license value other than "normal" offers all twelve positions; "normal" offers
            // only 1 to 5, matching the labels shown by ShowNumbers.
            if (myMainWindow.gl_License != "normal")
            {
                myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("6"));
                myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("7"));
                myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("8"));
                myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("9"));
                myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("10"));
                myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("11"));
                myDialog.ComboBoxPosition.Items.Add(myMainWindow.gls("12"));
            }

            myDialog.Title = myMainWindow.gls("Add");
            myDialog.LabelAction.Content = myMainWindow.gls("Action");
            myDialog.LabelHeadline.Content = myMainWindow.gls("Add predefined action");

            // Default for action
            myDialog.ComboBoxAction.SelectedIndex = 0;

            // Default for position
            myDialog.ComboBoxPosition.SelectedIndex = 0;

            // Shows the slot numbers so the user can match a position to a row while the modal
            // dialog is open. HideNumbers runs after ShowDialog returns, whatever the result.
            ShowNumbers();
            // Display dialog
            myDialog.ShowDialog();
            // A closed dialog with a null or false DialogResult changes no slot.
            if (myDialog.DialogResult.HasValue)
            {
                if (myDialog.DialogResult.Value == true)
                {
                    string tmpActionName = "";
                    string tmpActionCommand = "";

                    // The displayed item text is compared with the same gls key used to add it,
                    // and the localized text becomes the action name.
                    if (myDialog.ComboBoxAction.Text == myMainWindow.gls("Jumbo Ping 5000 bytes"))
                    {
                        // Stores the localized item text as the slot's display name, so it matches
                        // the language in use when the action was added.
                        tmpActionName = myMainWindow.gls("Jumbo Ping 5000 bytes");
                        // Placeholders such as %hostname%, %ipaddress%, %ownpath%, %bridaviopath%
                        // and %input1% are stored as written. This dialog does not expand them.
                        tmpActionCommand = "cmd /c ping.exe -l 5000 -t %hostname%";
                    }
                    if (myDialog.ComboBoxAction.Text == myMainWindow.gls("Extended logging (Ping)"))
                    {
                        tmpActionName = myMainWindow.gls("Extended logging (Ping)");
                        // A PowerShell one-liner that prefixes each ping line with the current
                        // date and time and appends it to a log named after the host in the User
                        // folder. The doubled backslashes are C# escapes for single ones.
                        tmpActionCommand = "PowerShell.exe \"ping.exe -t %hostname% | Foreach{'{0} - {1}' -f (Get-Date),$_} | Tee-Object -append -file %BridaVioPath%\\User\\%hostname%.log\"";
                    }
                    if (myDialog.ComboBoxAction.Text == myMainWindow.gls("Extended logging (TCP port check)"))
                    {
                        tmpActionName = myMainWindow.gls("Extended logging (TCP port check)");
                        // Stored verbatim, including the %input1% form with its quoted label and
                        // default value and the log path under %bridaviopath%\User.
                        tmpActionCommand = "cmd /c \"%ownpath%\\PortCheck.exe\" -t -st %hostname% %input1%=(\"TCP Port:\",\"443\") 1000 %bridaviopath%\\User\\%hostname%.log";
                    }
                    if (myDialog.ComboBoxAction.Text == myMainWindow.gls("DNS lookup for IP address"))
                    {
                        tmpActionName = myMainWindow.gls("DNS lookup for IP address");
                        // cmd /k keeps the console window open after nslookup finishes, while the
                        // templates above use /c, which closes it when the command ends.
                        tmpActionCommand = "cmd /k nslookup %ipaddress%";
                    }
                    // The chosen slot gets the name and command and is switched on by showing
                    // ImageOn1. Its bold check box is left as it was.
                    if (myDialog.ComboBoxPosition.Text == "1")
                    {
                        TextBoxUserDefinedActionText1.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand1.Text = tmpActionCommand;
                        ImageOn1.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "2")
                    {
                        TextBoxUserDefinedActionText2.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand2.Text = tmpActionCommand;
                        ImageOn2.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "3")
                    {
                        TextBoxUserDefinedActionText3.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand3.Text = tmpActionCommand;
                        ImageOn3.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "4")
                    {
                        TextBoxUserDefinedActionText4.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand4.Text = tmpActionCommand;
                        ImageOn4.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "5")
                    {
                        TextBoxUserDefinedActionText5.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand5.Text = tmpActionCommand;
                        ImageOn5.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "6")
                    {
                        TextBoxUserDefinedActionText6.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand6.Text = tmpActionCommand;
                        ImageOn6.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "7")
                    {
                        TextBoxUserDefinedActionText7.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand7.Text = tmpActionCommand;
                        ImageOn7.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "8")
                    {
                        TextBoxUserDefinedActionText8.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand8.Text = tmpActionCommand;
                        ImageOn8.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "9")
                    {
                        TextBoxUserDefinedActionText9.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand9.Text = tmpActionCommand;
                        ImageOn9.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "10")
                    {
                        TextBoxUserDefinedActionText10.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand10.Text = tmpActionCommand;
                        ImageOn10.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "11")
                    {
                        TextBoxUserDefinedActionText11.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand11.Text = tmpActionCommand;
                        ImageOn11.Visibility = Visibility.Visible;
                    }
                    if (myDialog.ComboBoxPosition.Text == "12")
                    {
                        TextBoxUserDefinedActionText12.Text = tmpActionName;
                        TextBoxUserDefinedActionCommand12.Text = tmpActionCommand;
                        ImageOn12.Visibility = Visibility.Visible;
                    }
                }
            } 

            HideNumbers();

        }

        /// <summary>
        /// Labels 6 to 12 appear only when the license is not "normal", matching the position list
        /// offered in the dialog.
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
        /// Hides all twelve labels whatever the license, so a later ShowNumbers starts from a known
        /// state.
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
