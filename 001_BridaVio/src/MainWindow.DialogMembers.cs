using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace BridaVio
{
    /// <summary>
    /// What the dialogs for repository, backup, user commands and user actions use of the main
    /// window.
    /// </summary>
    public partial class MainWindow : Window
    {
        public string BridaVioPath { get { return localappdata; } }
        public string own_username = Environment.UserName;
        public string own_hostname = Environment.MachineName;
        public string gl_RepositoryPath = "";
        public string gl_ExportFileName = "";
        public bool gl_RestoreSuccess = false;
        // 1 single object, 2 IP range, 3 host pattern
        public int gl_RadioButtonAdd_old = 1;
        // Nothing in this program sets another licence level.
        public readonly string gl_License = "normal";

        // user commands (this computer) and user actions (selected objects), 12 each, from Options.ini
        public string[] gl_CommandText = new string[12];
        public string[] gl_Command = new string[12];
        public string[] gl_CommandActive = new string[12];
        public string[] gl_CommandBold = new string[12];
        public string[] gl_CommandWindow = new string[12];
        public string[] gl_CommandAdmin = new string[12];
        public string[] gl_ActionText = new string[12];
        public string[] gl_Action = new string[12];
        public string[] gl_ActionActive = new string[12];
        public string[] gl_ActionBold = new string[12];
        private List<MenuItem> gl_CommandMenuItems = new List<MenuItem>();
        private List<MenuItem> gl_ActionMenuItems = new List<MenuItem>();


        public string ReplaceSlashByMinus(string text)
        {
            return text.Replace('/', '-');
        }


        public void put_in_clipboard(string text)
        {
            try
            {
                Clipboard.SetText(text);
            }
            catch (Exception ex)
            {
                msg(ex.Message);
            }
        }


        /// <summary>
        /// Reads Options\IniName as key=value lines, like ReadIni; the language stays ReadIni's.
        /// </summary>
        public void ReadOptionsIni(string IniName)
        {
            try
            {
                StreamReader file = new StreamReader(localappdata + "\\Options\\" + IniName, Encoding.Default);
                while (file.Peek() != -1)
                {
                    string sLine = file.ReadLine();
                    if (sLine.Trim() == "") continue;

                    gl_RepositoryPath = GetLine(sLine, "RepositoryPath", gl_RepositoryPath);
                    for (int i = 0; i < 12; i++)
                    {
                        string n = (i + 1).ToString();
                        gl_CommandText[i] = GetLine(sLine, "CommandText" + n, gl_CommandText[i]);
                        gl_Command[i] = GetLine(sLine, "Command" + n, gl_Command[i]);
                        gl_CommandActive[i] = GetLine(sLine, "CommandActive" + n, gl_CommandActive[i]);
                        gl_CommandBold[i] = GetLine(sLine, "CommandBold" + n, gl_CommandBold[i]);
                        gl_CommandWindow[i] = GetLine(sLine, "CommandWindow" + n, gl_CommandWindow[i]);
                        gl_CommandAdmin[i] = GetLine(sLine, "CommandAdmin" + n, gl_CommandAdmin[i]);
                        gl_ActionText[i] = GetLine(sLine, "ActionText" + n, gl_ActionText[i]);
                        gl_Action[i] = GetLine(sLine, "Action" + n, gl_Action[i]);
                        gl_ActionActive[i] = GetLine(sLine, "ActionActive" + n, gl_ActionActive[i]);
                        gl_ActionBold[i] = GetLine(sLine, "ActionBold" + n, gl_ActionBold[i]);
                    }
                }
                file.Close();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// The active user commands on the "Mehr" menu; they act on this computer.
        /// </summary>
        public void CreateCommandContextMenuCommands()
        {
            foreach (MenuItem item in gl_CommandMenuItems) ImagePoints.ContextMenu.Items.Remove(item);
            gl_CommandMenuItems.Clear();
            for (int i = 0; i < 12; i++)
            {
                if (gl_CommandActive[i] != "True" || string.IsNullOrEmpty(gl_Command[i])) continue;
                MenuItem item = NewUserMenuItem(gl_CommandText[i], gl_CommandBold[i]);
                string command = gl_Command[i];
                bool admin = gl_CommandAdmin[i] == "True";
                bool window = admin || gl_CommandWindow[i] == "True";
                item.Click += (s, e) => RunUserCommand(ReplacePlaceholders(command, "", ""), window, admin);
                ImagePoints.ContextMenu.Items.Add(item);
                gl_CommandMenuItems.Add(item);
            }
        }


        /// <summary>
        /// The active user actions on the list's context menu; each runs for the selected objects.
        /// </summary>
        public void SetUserDefinedActions()
        {
            foreach (MenuItem item in gl_ActionMenuItems) ListViewObjects.ContextMenu.Items.Remove(item);
            gl_ActionMenuItems.Clear();
            for (int i = 0; i < 12; i++)
            {
                if (gl_ActionActive[i] != "True" || string.IsNullOrEmpty(gl_Action[i])) continue;
                MenuItem item = NewUserMenuItem(gl_ActionText[i], gl_ActionBold[i]);
                string action = gl_Action[i];
                item.Click += (s, e) =>
                {
                    if (ListViewObjects.SelectedItems.Count > 200)
                    {
                        msg("Maximum allowed: 200 objects");
                        return;
                    }
                    gl_DialogBoxIsOpened = true;
                    foreach (Teilnehmer tln in ListViewObjects.SelectedItems)
                    {
                        RunUserCommand(ReplacePlaceholders(action, CleanCommandArgument(tln.Name), CleanCommandArgument(tln.IP)), true, false);
                    }
                    gl_DialogBoxIsOpened = false;
                };
                ListViewObjects.ContextMenu.Items.Add(item);
                gl_ActionMenuItems.Add(item);
            }
        }


        private MenuItem NewUserMenuItem(string text, string bold)
        {
            MenuItem item = new MenuItem();
            item.Header = text;
            if (bold == "True") item.FontWeight = FontWeights.Bold;
            return item;
        }


        private string ReplacePlaceholders(string command, string hostname, string ipaddress)
        {
            command = Regex.Replace(command, "%hostname%", m => hostname, RegexOptions.IgnoreCase);
            command = Regex.Replace(command, "%ipaddress%", m => ipaddress, RegexOptions.IgnoreCase);
            command = Regex.Replace(command, "%ownpath%", m => owndir, RegexOptions.IgnoreCase);
            return Regex.Replace(command, "%bridaviopath%", m => localappdata, RegexOptions.IgnoreCase);
        }


        private void RunUserCommand(string command, bool window, bool admin)
        {
            try
            {
                Process fensterprozess = new Process();
                ProcessStartInfo appstart = new ProcessStartInfo();
                fensterprozess.StartInfo = appstart;
                appstart.FileName = "cmd.exe";
                appstart.Arguments = "/c " + command;
                // an admin command asks for elevation through the shell
                appstart.UseShellExecute = admin;
                if (admin) appstart.Verb = "runas";
                appstart.CreateNoWindow = !window;
                appstart.WindowStyle = window ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden;
                fensterprozess.Start();
                fensterprozess.Close();
            }
            catch (Exception ex)
            {
                msg(ex.Message + " --> " + command);
            }
        }


        /// <summary>
        /// The command of the user action whose text is item, else "".
        /// </summary>
        public string GetUserDefinedText(string item)
        {
            for (int i = 0; i < 12; i++)
            {
                if (gl_ActionText[i] != null && gl_ActionText[i] == item) return gl_Action[i] ?? "";
            }
            return "";
        }


        /// <summary>
        /// When the command names a file in %bridaviopath%\User, its name goes to gl_ExportFileName
        /// and its text is returned; else both are "".
        /// </summary>
        public string GetFileStringForExport(string command)
        {
            gl_ExportFileName = "";
            Match match = Regex.Match(command, @"%bridaviopath%\\User\\([^\s""\\]+)", RegexOptions.IgnoreCase);
            if (match.Success && File.Exists(localappdata + "\\User\\" + match.Groups[1].Value))
            {
                try
                {
                    string text = File.ReadAllText(localappdata + "\\User\\" + match.Groups[1].Value, Encoding.Default);
                    gl_ExportFileName = match.Groups[1].Value;
                    return text;
                }
                catch (Exception)
                {
                }
            }
            return "";
        }


        public void CreateFileFromImport(string name, string text)
        {
            try
            {
                File.WriteAllText(localappdata + "\\User\\" + Path.GetFileName(name), text, Encoding.Default);
            }
            catch (Exception ex)
            {
                msg(ex.Message);
            }
        }


        /// <summary>
        /// Zips the configuration (object files, Options, Configs) through the folder
        /// BridaVio-Backup\Backup-timestamp.
        /// </summary>
        public void BackupNowZip(string timestamp, string zipFile)
        {
            string work = localappdata + "\\BridaVio-Backup\\Backup-" + timestamp;
            try
            {
                CopyConfiguration(localappdata, work);
                if (File.Exists(zipFile)) File.Delete(zipFile);
                ZipFile.CreateFromDirectory(work, zipFile);
            }
            catch (Exception ex)
            {
                msg(ex.Message);
            }
        }


        /// <summary>
        /// Extracts into BridaVio-Backup\Restore and copies the configuration back.
        /// </summary>
        public void RestoreNowZip(string zipFile)
        {
            string work = localappdata + "\\BridaVio-Backup\\Restore";
            try
            {
                ZipFile.ExtractToDirectory(zipFile, work);
                CopyConfiguration(work, localappdata);
                gl_RestoreSuccess = true;
            }
            catch (Exception ex)
            {
                msg(ex.Message);
            }
        }


        private void CopyConfiguration(string from, string to)
        {
            foreach (string sub in new string[] { "", "\\Options", "\\Configs" })
            {
                Directory.CreateDirectory(to + sub);
                if (!Directory.Exists(from + sub)) continue;
                foreach (string file in Directory.GetFiles(from + sub))
                {
                    File.Copy(file, to + sub + "\\" + Path.GetFileName(file), true);
                }
            }
        }
    }
}
