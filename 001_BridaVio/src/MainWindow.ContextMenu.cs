using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace BridaVio
{
    public partial class MainWindow : System.Windows.Window
    {


        /// <summary>
        /// Counts every file directly in the Snapshots folder, whatever its extension; subfolders
        /// are not counted.
        /// </summary>
        private void SnapshotButtonAktualisieren()
        {
            int anzahl = System.IO.Directory.GetFiles(pfad + "\\Snapshots", "*.*", SearchOption.TopDirectoryOnly).Length;
            ButtonSnapshots.Content = "Snapshots (" + anzahl.ToString() + ")";
        }


        delegate IPHostEntry GetHostEntryHandler( string hostNameOrAddress );

        /// <summary>
        /// Resolves a device name to an address text. A literal IP comes back unchanged. The other
        /// results are a cached answer from the unknownIP folder, the next "unbekannt" marker for a
        /// device already known, or a DNS lookup limited to 800 ms.
        /// </summary>
        public string GetDNS( string ip, int timeout )
        {
            if ( IsValidIPAddress( ip ) )
            {
                return ip;
            }

            // A cache file for this name wins over everything else. If its first line is an IP
            // address, the file is consumed and deleted, so the next call resolves afresh. Any
            // other first line, such as the "unknown" placeholder, is returned and the file is
            // kept.
            if ( File.Exists( localappdata + "\\temp\\unknownIP\\" + ip + ".txt" ) )
            {
                string ergebnis = ReadFirstLine( localappdata + "\\temp\\unknownIP\\" + ip + ".txt" );
                if ( IsIpAddress( ergebnis ) )
                {
                    DateiLoeschen( localappdata + "\\temp\\unknownIP\\" + ip + ".txt" );
                }
                return ergebnis;
            }

            // For a device still marked unknown, each call moves the marker one step: "unbekannt"
            // becomes "unbekannt.", then "unbekannt..", then "unbekannt...". These are the
            // localized texts from gls, so the comparisons only match within the same language.
            foreach ( Teilnehmer teiln in ListViewObjects.Items )
            {
                if ( teiln.Name == ip )
                {
                    if ( teiln.IP == gls( "unbekannt" ) )
                    {
                        return gls( "unbekannt." );
                    }
                    if ( teiln.IP == gls( "unbekannt." ) )
                    {
                        return gls( "unbekannt.." );
                    }
                    if ( teiln.IP == gls( "unbekannt.." ) )
                    {
                        return gls( "unbekannt..." );
                    }

                    // After the last dot step, the file-based handoff is used. The first time, a
                    // placeholder file containing "unknown" is created. Later, if something has
                    // written a real value into that file, the value is returned and the file is
                    // removed. Otherwise the marker goes back to plain "unbekannt" and the cycle
                    // repeats.
                    if ( teiln.IP == gls( "unbekannt..." ) )
                    {
                        if ( !File.Exists( localappdata + "\\temp\\unknownIP\\" + teiln.Name + ".txt" ) )
                        {
                            WriteFile( localappdata + "\\temp\\unknownIP\\" + teiln.Name + ".txt", "unknown" );
                        }
                        else
                        {
                            string ergebnis = ReadFirstLine( localappdata + "\\temp\\unknownIP\\" + teiln.Name + ".txt" );
                            if ( ergebnis != "unknown" )
                            {
                                DateiLoeschen( localappdata + "\\temp\\unknownIP\\" + teiln.Name + ".txt" );
                                return ergebnis;
                            }
                        }

                        return gls( "unbekannt" );
                    }

                }
            }

            try
            {
                // Dns.GetHostEntry is run through a delegate so the wait can be capped at 800 ms.
                // A lookup that takes longer is abandoned, not cancelled.
                GetHostEntryHandler entry = new GetHostEntryHandler( Dns.GetHostEntry );
                IAsyncResult result = entry.BeginInvoke( ip, null, null );

                if ( result.AsyncWaitHandle.WaitOne( 800, false ) )
                {
                    // Only the first address of the result is used. An empty AddressList throws
                    // here and ends up as "unbekannt" through the catch below.
                    return entry.EndInvoke( result ).AddressList[0].ToString();
                }
                else
                {
                    return gls( "unbekannt" );
                }
            }
            catch ( Exception )
            {
            }

            return gls( "unbekannt" );

        }


        public bool IsValidIPAddress( string addr )
        {
            IPAddress ip;
            bool result = IPAddress.TryParse( addr, out ip );
            return result;
        }

        private void CheckBoxSnapshot_Checked( object sender, RoutedEventArgs e )
        {
            Neue_Snapshot_Werte();
        }

        /// <summary>
        /// Validates the interval text and stores it in snapshot_alle_x_sekunden, then takes one
        /// snapshot right away. Non-numeric text and values below 1 uncheck the checkbox. Blank text only
        /// shows the message.
        /// </summary>
        private void Neue_Snapshot_Werte()
        {
            string Intervall = TextBoxSnapshotIntervall.Text;

            if ( Intervall.Trim() == "" )
            {
                MessageBox.Show( gls( "Bitte gültigen Wert eingeben (Snapshot)." ) );
                return;
            }

            if ( isNumeric( Intervall, System.Globalization.NumberStyles.Integer ) == false )
            {
                CheckBoxSnapshot.IsChecked = false;
                MessageBox.Show( gls( "Bitte gültigen Wert eingeben (Snapshot)." ) );
                return;
            }

            // isNumeric caps the length at 9 characters, so int.Parse stays inside the Int32
            // range: 999999999 is below 2147483647.
            snapshot_alle_x_sekunden = int.Parse( Intervall );
            if ( snapshot_alle_x_sekunden <= 0 )
            {
                MessageBox.Show( gls( "Bitte Wert größer 0 eingeben (Snapshot)." ) );
                CheckBoxSnapshot.IsChecked = false;
                return;
            }
            SnapshotErstellen();
        }

        private void TextBoxSnapshotIntervall_SelectionChanged( object sender, RoutedEventArgs e )
        {
        }

        private void TextBoxSnapshotIntervall_LostFocus( object sender, RoutedEventArgs e )
        {
            if ( CheckBoxSnapshot.IsChecked == true ) 
            { Neue_Snapshot_Werte(); };
        }

        /// <summary>
        /// Inputs longer than 9 characters are rejected before parsing. Parsing uses the current
        /// culture and the given NumberStyles, so a leading sign or surrounding whitespace can pass
        /// when the style allows it.
        /// </summary>
        public bool isNumeric( string val, System.Globalization.NumberStyles NumberStyle )
        {
            if ( val.Length > 9 ) { return false; }
            Double result;
            return Double.TryParse( val, NumberStyle,
                  System.Globalization.CultureInfo.CurrentCulture, out result );
        }

        private void ButtonSnapshots_Click( object sender, RoutedEventArgs e )
        {
            System.Diagnostics.Process.Start( "explorer.exe", pfad + "\\Snapshots" );
        }

        /// <summary>
        /// Removes the characters &amp; | &lt; &gt; ^ " % so that a device name cannot chain or
        /// redirect commands once it is placed on a cmd.exe command line. For example, "host&amp;x"
        /// becomes "hostx". A null input is returned as null.
        /// </summary>
        private string OhneCmdSonderzeichen( string wert )
        {
            if ( wert == null ) { return wert; }
            StringBuilder sb = new StringBuilder();
            foreach ( char c in wert )
            {
                if ( "&|<>^\"%".IndexOf( c ) < 0 ) { sb.Append( c ); }
            }
            return sb.ToString();
        }

        private void PingKommandozeile_ContextMenu( object sender, RoutedEventArgs e )
        {
            // The array holds 1000 entries, but the guard below allows at most 200 selected items,
            // so the index never leaves the array. The same pattern repeats in the handlers that
            // follow.
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                Process1.StartInfo = startInfo;
                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = false;
                startInfo.FileName = "ping.exe";
                startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                // ping.exe is started directly, not through cmd, so the name goes in without
                // stripping cmd characters.
                startInfo.Arguments = "-t " + Objektname[i];
                Process1.Start();
                Process1.Close();
            }
            gl_DialogBoxIsOpened = false;
        }


        private void PingTraceroute_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            int zaehler = 0;
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            gl_DialogBoxIsOpened = true;
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                Process1.StartInfo = startInfo;
                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = false;
                startInfo.FileName = "cmd.exe";
                startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                // Runs through cmd so that "& pause" keeps the window open after tracert ends.
                // That is why the name is stripped of cmd characters.
                startInfo.Arguments = "/c tracert.exe " + OhneCmdSonderzeichen( Objektname[i] ) + " & pause";
                Process1.Start();
                Process1.Close();
            }
            gl_DialogBoxIsOpened = false;
        }

        private void Rdp_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                // A WaitForRdp.cmd placed next to the program takes precedence over starting mstsc
                // directly. Because the name then passes through cmd, it is stripped of cmd
                // characters.
                if ( File.Exists( owndir + "\\WaitForRdp.cmd" ) )
                {
                    System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    Process1.StartInfo = startInfo;
                    startInfo.CreateNoWindow = false;
                    startInfo.UseShellExecute = false;
                    startInfo.FileName = "cmd.exe";
                    startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    startInfo.Arguments = "/c \"" + owndir + "\\WaitForRdp.cmd\" " + OhneCmdSonderzeichen( Objektname[i] );
                    Process1.Start();
                    Process1.Close();
                }
                else
                {
                    System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    Process1.StartInfo = startInfo;
                    startInfo.CreateNoWindow = false;
                    startInfo.UseShellExecute = false;
                    startInfo.FileName = "mstsc.exe";
                    startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    // Opens the remote desktop session in a fixed 1280×1024 window.
                    startInfo.Arguments = "-w:1280 -h:1024 -v:" + Objektname[i];
                    Process1.Start();
                    Process1.Close();
                }
            }
            gl_DialogBoxIsOpened = false;
        }

        private void Http_ContextMenu( object sender, RoutedEventArgs e )
        {
            try
            {
                string[] Objektname = new string[1000];
                if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

                int zaehler = 0;
                foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
                {
                    Objektname[zaehler] = teiln.Name;
                    zaehler = zaehler + 1;
                }

                for ( int i = 0; i < zaehler; i++ )
                {
                    // Opens the URL through the shell with the default browser. Any failure,
                    // including one for a single device, is swallowed by the catch, and the
                    // remaining devices are not opened.
                    System.Diagnostics.Process.Start( "http://" + Objektname[i] );
                }
                gl_DialogBoxIsOpened = false;
            }
            catch ( Exception )
            {
            }
        }

        private void Https_ContextMenu( object sender, RoutedEventArgs e )
        {
            try
            {
                string[] Objektname = new string[1000];
                if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

                int zaehler = 0;
                foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
                {
                    Objektname[zaehler] = teiln.Name;
                    zaehler = zaehler + 1;
                }

                for ( int i = 0; i < zaehler; i++ )
                {
                    System.Diagnostics.Process.Start( "https://" + Objektname[i] );
                }
                gl_DialogBoxIsOpened = false;
            }
            catch ( Exception )
            {
            }
        }

        private void PuttySsh_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            string puttypfad = "";
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            // The checks run in this order, and each later hit overwrites the earlier one. The
            // priority is therefore: the program's own folder, then Program Files, then Program
            // Files (x86).
            if ( File.Exists( @"C:\Program Files (x86)\putty\putty.exe" ) ) { puttypfad = @"C:\Program Files (x86)\putty\putty.exe"; }
            if ( File.Exists( @"C:\Program Files\putty\putty.exe" ) ) { puttypfad = @"C:\Program Files\putty\putty.exe"; }
            if ( File.Exists( owndir + "\\putty.exe" ) ) { puttypfad = owndir + "\\putty.exe"; }

            if ( puttypfad == "" )
            {
                msg( gls( "Putty.exe kann in " ) + owndir + gls( " nicht gefunden werden." ) );
                return;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                System.Diagnostics.Process.Start( puttypfad, " " + Objektname[i] );
            }
            gl_DialogBoxIsOpened = false;
        }

        private void PuttyTelnet_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            string puttypfad = "";
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            if ( File.Exists( @"C:\Program Files (x86)\putty\putty.exe" ) ) { puttypfad = @"C:\Program Files (x86)\putty\putty.exe"; }
            if ( File.Exists( @"C:\Program Files\putty\putty.exe" ) ) { puttypfad = @"C:\Program Files\putty\putty.exe"; }
            if ( File.Exists( owndir + "\\putty.exe" ) ) { puttypfad = owndir + "\\putty.exe"; }

            if ( puttypfad == "" )
            {
                msg( "Putty.exe kann in " + owndir + " nicht gefunden werden." );
                return;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                System.Diagnostics.Process.Start( puttypfad, " -telnet " + Objektname[i] );
            }
            gl_DialogBoxIsOpened = false;
        }

        /// <summary>
        /// The three alert kinds are mutually exclusive. Each device has at most one marker file,
        /// named after the device, in MonitorIfExists, MonitorIfNotExists or MonitorIfStatusChange.
        /// Setting one kind deletes the other two files. After the change, the in-memory lists are
        /// reloaded.
        /// </summary>
        private void PingMonitorBeiAntwort_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                DateiLoeschen( pfad + "\\MonitorIfNotExists\\" + Objektname[i] );
                DateiLoeschen( pfad + "\\MonitorIfStatusChange\\" + Objektname[i] );
                StreamWriter file1;
                // Creates or empties the marker file. Only its name matters, never its content.
                file1 = new StreamWriter( pfad + "\\MonitorIfExists\\" + Objektname[i], false, Encoding.Default );
                file1.Close();
            }
            PingMonitoreEinlesen();
            gl_DialogBoxIsOpened = false;
        }

        private void PingMonitorBeiAusfall_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                DateiLoeschen( pfad + "\\MonitorIfExists\\" + Objektname[i] );
                DateiLoeschen( pfad + "\\MonitorIfStatusChange\\" + Objektname[i] );
                StreamWriter file1;
                file1 = new StreamWriter( pfad + "\\MonitorIfNotExists\\" + Objektname[i], false, Encoding.Default );
                file1.Close();
            }
            PingMonitoreEinlesen();
            gl_DialogBoxIsOpened = false;
        }

        private void PingMonitorBeiStatuswechsel_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                DateiLoeschen( pfad + "\\MonitorIfExists\\" + Objektname[i] );
                DateiLoeschen( pfad + "\\MonitorIfNotExists\\" + Objektname[i] );
                StreamWriter file1;
                file1 = new StreamWriter( pfad + "\\MonitorIfStatusChange\\" + Objektname[i], false, Encoding.Default );
                file1.Close();
            }
            PingMonitoreEinlesen();
            gl_DialogBoxIsOpened = false;
        }

        private void PingMonitorLoeschen_ContextMenu( object sender, RoutedEventArgs e )
        {
            string[] Objektname = new string[1000];
            if ( ListViewObjects.SelectedItems.Count > 200 ) { msg( "Maximum allowed: 200 objects" ); return; }

            int zaehler = 0;
            foreach ( Teilnehmer teiln in ListViewObjects.SelectedItems )
            {
                Objektname[zaehler] = teiln.Name;
                zaehler = zaehler + 1;
            }

            for ( int i = 0; i < zaehler; i++ )
            {
                DateiLoeschen( pfad + "\\MonitorIfExists\\" + Objektname[i] );
                DateiLoeschen( pfad + "\\MonitorIfNotExists\\" + Objektname[i] );
                DateiLoeschen( pfad + "\\MonitorIfStatusChange\\" + Objektname[i] );
            }
            PingMonitoreEinlesen();
            gl_DialogBoxIsOpened = false;
        }

        private void PingEigenschaften_ContextMenu( object sender, RoutedEventArgs e )
        {
            Eigenschaften();
        }

        /// <summary>
        /// Edits only the first selected device. The device file is named after the device: line 1
        /// holds the description, line 2 holds "Mac|Vendor". The IP field is shown but never
        /// written.
        /// </summary>
        private void Eigenschaften()
        {
            if ( ListViewObjects.SelectedItems.Count > 0 )
            {
                Teilnehmer teiln = (Teilnehmer)ListViewObjects.SelectedItems[0];

                EditObjectDlgBox dlg = new EditObjectDlgBox();
                dlg.TextBoxObjektname.Text = teiln.Name;
                dlg.TextBoxBeschreibung.Text = teiln.Beschreibung;
                dlg.TextBoxIP.Text = teiln.IP;
                dlg.TextBoxMac.Text = teiln.Mac;
                dlg.TextBoxVendor.Text = teiln.Vendor;

                dlg.Title = gls( "Eigenschaften" );
                dlg.LabelObjektname.Content = gls( "Objektname:" );
                dlg.LabelAll.Content = gls( "Objekteigenschaften" );
                dlg.LabelBeschreibung.Content = gls( "Beschreibung:" );
                dlg.LabelIp.Content = gls( "IP-Adresse:" );
                dlg.LabelMac.Content = gls( "Mac-Adresse:" );
                dlg.LabelVendor.Content = gls( "Hersteller:" );
                dlg.ButtonAbbrechen.Content = gls( "Abbrechen" );

                gl_DialogBoxIsOpened = true;
                dlg.ShowDialog();
                if ( dlg.DialogResult.HasValue )
                {
                    if ( dlg.DialogResult.Value )
                    {
                        string Objektname = dlg.TextBoxObjektname.Text;
                        try
                        {
                            // On a rename the old file is removed. The comparison ignores case, so
                            // a change in case alone keeps the file and rewrites it in place.
                            if ( Objektname.ToLower() != teiln.Name.ToLower() )
                            {
                                DateiLoeschen( pfad + "\\" + teiln.Name );
                            }

                            StreamWriter file1;
                            file1 = new StreamWriter( pfad + "\\" + Objektname, false, Encoding.Default );
                            file1.WriteLine( dlg.TextBoxBeschreibung.Text );
                            file1.WriteLine( dlg.TextBoxMac.Text + "|" + dlg.TextBoxVendor.Text );
                            file1.Close();
                        }
                        catch ( Exception ex )
                        {
                            MessageBox.Show( ex.Message );
                        }
                    }
                }
                gl_DialogBoxIsOpened = false;
            }
        }

        /// <summary>
        /// Rebuilds the three alert lists from the marker file names and sets their counts. The
        /// fixed arrays must be large enough for the number of files in each folder.
        /// </summary>
        private void PingMonitoreEinlesen()
        {
            Int32 zaehler = 0;
            foreach ( string datei in System.IO.Directory.GetFiles( pfad + "\\MonitorIfExists" ) )
            {
                PingMonitore_IfExists[zaehler] = pfad_entfernen( datei );
                zaehler = zaehler + 1;
            }
            anzahl_PingMonitore_IfExists = zaehler;

            Int32 zaehler2 = 0;
            foreach ( string datei in System.IO.Directory.GetFiles( pfad + "\\MonitorIfNotExists" ) )
            {
                PingMonitore_IfNotExists[zaehler2] = pfad_entfernen( datei );
                zaehler2 = zaehler2 + 1;
            }
            anzahl_PingMonitore_IfNotExists = zaehler2;

            Int32 zaehler3 = 0;
            foreach ( string datei in System.IO.Directory.GetFiles( pfad + "\\MonitorIfStatusChange" ) )
            {
                PingMonitore_IfStatusChange[zaehler3] = pfad_entfernen( datei );
                zaehler3 = zaehler3 + 1;
            }
            anzahl_PingMonitore_IfStatusChange = zaehler3;
        }

        /// <summary>
        /// Returns the text after the last backslash. If there is no backslash, LastIndexOf gives
        /// -1 and the whole string is returned.
        /// </summary>
        private string pfad_entfernen( string datei )
        {
            Int32 a = datei.LastIndexOf( '\\' );
            return datei.Substring( ( a + 1 ) );
        }

        /// <summary>
        /// Fires at most once per marker. A matching list entry is overwritten with
        /// "&lt;geloescht&gt;", so later pings no longer match it. Names are compared without
        /// regard to case.
        /// </summary>
        private void PingNotifier( string antwort, string Name, string Beschreibung )
        {
            string Beschreibung2 = Beschreibung;
            // A blank description becomes "-empty-", so the quoted argument handed to PingNotifier
            // is never empty.
            if ( Beschreibung.Trim() == "" )
            {
                Beschreibung2 = "-empty-";
            }



            if ( antwort == "antwort" || antwort == "antwort_statuswechsel" )
            {
                bool TeilnehmerGeloescht = false;
                for ( int i = 0; i < anzahl_PingMonitore_IfExists; i++ )
                {
                    if ( PingMonitore_IfExists[i].ToLower() == Name.ToLower() )
                    {
                        TeilnehmerGeloescht = true;
                        PingMonitore_IfExists[i] = "<geloescht>";
                    }
                }

                for ( int i = 0; i < anzahl_PingMonitore_IfStatusChange; i++ )
                {
                    if ( PingMonitore_IfStatusChange[i].ToLower() == Name.ToLower() )
                    {
                        TeilnehmerGeloescht = true;
                        PingMonitore_IfStatusChange[i] = "<geloescht>";
                    }
                }

                if ( TeilnehmerGeloescht == true )
                {
                    // Only the MonitorIfExists file is deleted here. A MonitorIfStatusChange file
                    // stays on disk, so the status-change alert comes back the next time
                    // PingMonitoreEinlesen runs.
                    DateiLoeschen( pfad + "\\MonitorIfExists\\" + Name );
                    try
                    {
                        System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                        Process1.StartInfo = startInfo;
                        startInfo.CreateNoWindow = false;
                        startInfo.UseShellExecute = false;
                        startInfo.FileName = owndir + "\\PingNotifier.exe";
                        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                        // Argument order for PingNotifier.exe: event, name, quoted description,
                        // quoted data path, language.
                        startInfo.Arguments = antwort + " " + Name + " \"" + Beschreibung2 + "\" \"" + pfad.TrimStart() + "\" " + gl_language;
                        Process1.Start();
                        Process1.Close();
                    }
                    catch ( Exception ex )
                    {
                        System.Windows.MessageBox.Show( ex.Message + " --> PingNotifier.exe" );
                    }
                }
            }

            if ( antwort == "keineantwort" || antwort == "keineantwort_statuswechsel" )
            {
                bool TeilnehmerGeloescht = false;
                for ( int i = 0; i < anzahl_PingMonitore_IfNotExists; i++ )
                {
                    if ( PingMonitore_IfNotExists[i].ToLower() == Name.ToLower() )
                    {
                        TeilnehmerGeloescht = true;
                        PingMonitore_IfNotExists[i] = "<geloescht>";
                    }
                }

                for ( int i = 0; i < anzahl_PingMonitore_IfStatusChange; i++ )
                {
                    if ( PingMonitore_IfStatusChange[i].ToLower() == Name.ToLower() )
                    {
                        TeilnehmerGeloescht = true;
                        PingMonitore_IfStatusChange[i] = "<geloescht>";
                    }
                }

                if ( TeilnehmerGeloescht == true )
                {
                    // Only the MonitorIfNotExists file is deleted here. A status-change marker
                    // file stays on disk, for the same reason as in the answer branch.
                    DateiLoeschen( pfad + "\\MonitorIfNotExists\\" + Name );
                    try
                    {
                        System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
                        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                        Process1.StartInfo = startInfo;
                        startInfo.CreateNoWindow = false;
                        startInfo.UseShellExecute = false;
                        startInfo.FileName = owndir + "\\PingNotifier.exe";
                        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                        startInfo.Arguments = antwort + " " + Name + " \"" + Beschreibung2 + "\" \"" + pfad.TrimStart() + "\" " + gl_language;
                        Process1.Start();
                        Process1.Close();
                    }
                    catch ( Exception ex )
                    {
                        System.Windows.MessageBox.Show( ex.Message + " --> PingNotifier.exe" );
                    }
                }
            }
        }


        /// <summary>
        /// Deletes the file if possible. Any error, such as a missing folder or a locked file, is
        /// ignored.
        /// </summary>
        public void DateiLoeschen( string datei )
        {
            try
            {
                File.Delete( datei );
            }
            catch ( Exception )
            {
            }
        }

        /// <summary>
        /// Sorting by the same column again toggles the direction, but only when it is currently
        /// ascending. Any new column always starts ascending. The column header's Tag must hold the
        /// name of the property to sort by.
        /// </summary>
        void SortClickListViewObjects( object sender, RoutedEventArgs e )
        {
            GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
            string field = headerClicked.Tag as string;

            if ( _CurSortCol != null )
            {
                AdornerLayer.GetAdornerLayer( _CurSortCol ).Remove( _CurAdorner );
                ListViewObjects.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            if ( _CurSortCol == headerClicked && _CurAdorner.Direction == newDir )
                newDir = ListSortDirection.Descending;

            _CurSortCol = headerClicked;
            _CurAdorner = new SortAdorner( _CurSortCol, newDir );
            AdornerLayer.GetAdornerLayer( _CurSortCol ).Add( _CurAdorner );
            ListViewObjects.Items.SortDescriptions.Add( new SortDescription( field, newDir ) );
        }

        /// <summary>
        /// Pausing and resuming are signalled through two flag files in temp. After each switch,
        /// exactly one of _paused.flag and _running.flag should exist. File errors are ignored, so
        /// the window can show a state that the flags do not.
        /// </summary>
        private void ButtonPause_Click( object sender, RoutedEventArgs e )
        {
            if ( pause == false )
            {
                try
                {
                    if ( File.Exists( pfad + "\\temp\\_paused.flag" ) == false )
                    {
                        File.Create( pfad + "\\temp\\_paused.flag" ).Close();
                    }
                    if ( File.Exists( pfad + "\\temp\\_running.flag" ) == true )
                    {
                        File.Delete( pfad + "\\temp\\_running.flag" );
                    }
                }
                catch ( Exception )
                {
                }

                ListViewObjects.IsEnabled = false;
                ImageNeuesGeraet.IsEnabled = false;
                ImageMinusAuswahl.IsEnabled = false;
                ImageUnmark.IsEnabled = false;
                ImageSnapshotNow.IsEnabled = false;
                pause = true;
                ButtonPause.Content = gls( "Fortsetzen" );
                Netzwerkstatus.Title = gls( "BridaVio (pausiert)" );
                LabelAngehalten.Visibility = Visibility.Visible;
                logg( gls( "BridaVio wird angehalten..." ) );
            }
            else
            {
                try
                {
                    if ( File.Exists( pfad + "\\temp\\_running.flag" ) == false )
                    {
                        File.Create( pfad + "\\temp\\_running.flag" ).Close();
                    }
                    if ( File.Exists( pfad + "\\temp\\_paused.flag" ) == true )
                    {
                        File.Delete( pfad + "\\temp\\_paused.flag" );
                    }
                }
                catch ( Exception )
                {
                }

                ListViewObjects.IsEnabled = true;
                ImageNeuesGeraet.IsEnabled = true;
                ImageMinusAuswahl.IsEnabled = true;
                ImageUnmark.IsEnabled = true;
                ImageSnapshotNow.IsEnabled = true;
                pause = false;
                ButtonPause.Content = "Pause";
                Netzwerkstatus.Title = "BridaVio";
                LabelAngehalten.Visibility = Visibility.Hidden;
                logg( gls( "...BridaVio wird fortgesetzt" ) );
            }
        }

        /// <summary>
        /// Appends one timestamped line to the log. Any failure to write is silently dropped.
        /// </summary>
        public void logg( string logtext )
        {
            DateTime jetzt = DateTime.Now;

            try
            {
                StreamWriter file1 = new StreamWriter( pfad + "\\Log\\BridaVio.log", true, Encoding.Default );
                file1.WriteLine( jetzt + "   " + logtext );
                file1.Close();
            }
            catch ( Exception )
            {
            }
        }

        private void ButtonLogFile_Click( object sender, RoutedEventArgs e )
        {
            try
            {
                System.Diagnostics.Process.Start( "notepad.exe", pfad + "\\Log\\BridaVio.log" );
            }
            catch ( Exception ex )
            {
                System.Windows.MessageBox.Show( ex.Message );
            }
        }

        private void ListViewObjects_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if ( ListViewObjects.SelectedItems.Count == 1 )
            {
                ImageObjektBearbeitenInaktiv.Visibility = Visibility.Hidden;
            }
            else
            {
                ImageObjektBearbeitenInaktiv.Visibility = Visibility.Visible;
            }


            if ( ListViewObjects.SelectedItems.Count > 0 )
            {
                LabelMarked.Visibility = Visibility.Visible;
                ButtonSelected.Visibility = Visibility.Visible;
            }
            else
            {
                LabelMarked.Visibility = Visibility.Hidden;
                ButtonSelected.Visibility = Visibility.Hidden;
            }



            LabelMarked.Content = ListViewObjects.SelectedItems.Count.ToString();
        }

        private void Netzwerkstatus_MouseUp( object sender, MouseButtonEventArgs e )
        {


        }

        /// <summary>
        /// Double clicks on scrollbar parts, column headers or the empty list area must not open
        /// the properties dialog.
        /// </summary>
        private void ListViewObjects_MouseDoubleClick( object sender, MouseButtonEventArgs e )
        {
            if ( e.MouseDevice.DirectlyOver.GetType().ToString() == "System.Windows.Controls.Primitives.Thumb" ) { return; }
            if ( e.MouseDevice.DirectlyOver.GetType().ToString() == "System.Windows.Controls.Primitives.RepeatButton" ) { return; }
            if ( e.MouseDevice.DirectlyOver.GetType().ToString() == "System.Windows.Controls.GridViewColumnHeader" ) { return; }
            if ( e.MouseDevice.DirectlyOver.GetType().ToString() == "System.Windows.Controls.ScrollViewer" ) { return; }

            Eigenschaften();
        }

        private void ListViewObjects_MouseUp( object sender, MouseButtonEventArgs e )
        {
            try
            {
                // A click on the empty list area clears the selection.
                if ( e.MouseDevice.DirectlyOver.GetType().ToString() == "System.Windows.Controls.ScrollViewer" )
                {
                    ListViewObjects.SelectedItem = null;
                }
            }
            catch ( Exception )
            {
            }
        }

        private void ImageSound_Click( object sender, MouseButtonEventArgs e )
        {
            if ( sound == true )
            {
                sound = false;
                ImageSound.Visibility = Visibility.Hidden;
                ImageNoSound.Visibility = Visibility.Visible;
            }
            else
            {
                sound = true;
                ImageSound.Visibility = Visibility.Visible;
                ImageNoSound.Visibility = Visibility.Hidden;
                // Two short beeps confirm that sound is switched back on.
                Console.Beep( 500, 200 );
                Console.Beep( 1500, 300 );

            }
        }

        private void ListViewObjects_KeyUp( object sender, KeyEventArgs e )
        {
            if ( e.Key == System.Windows.Input.Key.Delete ) { MarkierteObjekteLoeschen(); }
        }

        /// <summary>
        /// Briefly setting Topmost brings the window in front of other applications. Resetting it
        /// keeps the window from staying on top.
        /// </summary>
        private void BridaVio_temporaer_in_Vordergrund()
        {
            if ( Application.Current.MainWindow.WindowState == WindowState.Minimized )
            {
                Application.Current.MainWindow.WindowState = WindowState.Normal;
            }

            Application.Current.MainWindow.Activate();
            Application.Current.MainWindow.Topmost = true;
            Application.Current.MainWindow.Focus();
            Application.Current.MainWindow.Topmost = false;
        }

        private void ButtonPlus_Click( object sender, RoutedEventArgs e )
        {
            IncreaseFontSize();
        }

        private void ButtonMinus_Click( object sender, RoutedEventArgs e )
        {
            DecreaseFontSize();
        }

        /// <summary>
        /// The checks run from small to large sizes. After one step, the new value matches only an
        /// earlier check, so each call reduces the size by exactly one step. For example, 12
        /// becomes 10, not 8. If the order were reversed, the size would drop all the way to 1 in a
        /// single call. A size that is not in the list, and size 1, stay unchanged.
        /// </summary>
        private void DecreaseFontSize()
        {
            if ( ListViewObjects.FontSize == 2 ) { ListViewObjects.FontSize = 1; }
            if ( ListViewObjects.FontSize == 3 ) { ListViewObjects.FontSize = 2; }
            if ( ListViewObjects.FontSize == 4 ) { ListViewObjects.FontSize = 3; }
            if ( ListViewObjects.FontSize == 5 ) { ListViewObjects.FontSize = 4; }
            if ( ListViewObjects.FontSize == 6 ) { ListViewObjects.FontSize = 5; }
            if ( ListViewObjects.FontSize == 7 ) { ListViewObjects.FontSize = 6; }
            if ( ListViewObjects.FontSize == 8 ) { ListViewObjects.FontSize = 7; }
            if ( ListViewObjects.FontSize == 10 ) { ListViewObjects.FontSize = 8; }
            if ( ListViewObjects.FontSize == 12 ) { ListViewObjects.FontSize = 10; }
            if ( ListViewObjects.FontSize == 14 ) { ListViewObjects.FontSize = 12; }
            if ( ListViewObjects.FontSize == 18 ) { ListViewObjects.FontSize = 14; }
            if ( ListViewObjects.FontSize == 24 ) { ListViewObjects.FontSize = 18; }
            if ( ListViewObjects.FontSize == 36 ) { ListViewObjects.FontSize = 24; }
            if ( ListViewObjects.FontSize == 56 ) { ListViewObjects.FontSize = 36; }
            if ( ListViewObjects.FontSize == 100 ) { ListViewObjects.FontSize = 56; }
        }
    }
}
