using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Threading;
using System.Net.NetworkInformation;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace BridaVio
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Looks up a German UI text and returns its English form. The German text is the key, so
        /// callers must pass the exact string including spaces, punctuation and trailing blanks,
        /// e.g. "Objekte: " and "Objekte:" are separate entries.
        /// </summary>
        public string gls(string ToTranslate)
        {
            string strTemp = ToTranslate;
            // When the language is "german" the key is already the display text. Every other value
            // of gl_language, including "default" from ReadIni, gets English.
            if (gl_language == "german")
            {
                return ToTranslate;
            }

            // Checks run top to bottom and the first match returns, so a duplicated key further
            // down never takes effect; to change a translation, edit the first occurrence.
            if (ToTranslate == "Snapshot erstellen alle                Sekunden") { strTemp = "Create snapshot every                seconds"; return strTemp; }
            if (ToTranslate == "Objekt") { strTemp = "Object"; return strTemp; }
            if (ToTranslate == "Beschreibung") { strTemp = "Description"; return strTemp; }
            if (ToTranslate == "IP-Adresse") { strTemp = "IP address"; return strTemp; }
            if (ToTranslate == "Mac-Adresse") { strTemp = "Mac address"; return strTemp; }
            if (ToTranslate == "Hersteller") { strTemp = "Vendor"; return strTemp; }
            if (ToTranslate == "Antwortzeit") { strTemp = "Response time"; return strTemp; }
            if (ToTranslate == "Status") { strTemp = "State"; return strTemp; }
            if (ToTranslate == "Objekte:") { strTemp = "Objects:"; return strTemp; }
            if (ToTranslate == "Erreichbar:") { strTemp = "Response:"; return strTemp; }
            if (ToTranslate == "Nicht erreichbar:") { strTemp = "No response:"; return strTemp; }
            if (ToTranslate == "Logdatei") { strTemp = "Logfile"; return strTemp; }
            if (ToTranslate == "Pause") { strTemp = "Pause"; return strTemp; }
            if (ToTranslate == "Fortsetzen") { strTemp = "Resume"; return strTemp; }
            if (ToTranslate == "BridaVio (pausiert)") { strTemp = "BridaVio (paused)"; return strTemp; }
            if (ToTranslate == "BridaVio wird angehalten...") { strTemp = "BridaVio is stopped..."; return strTemp; }
            if (ToTranslate == "- angehalten -") { strTemp = "- paused -"; return strTemp; }
            if (ToTranslate == "Objekte hinzufügen") { strTemp = "Add objects"; return strTemp; }
            if (ToTranslate == "Hinzufügen") { strTemp = "Add"; return strTemp; }
            if (ToTranslate == "Einzelnes Objekt hinzufügen") { strTemp = "Add single object"; return strTemp; }
            if (ToTranslate == "Objektname:") { strTemp = "Object name:"; return strTemp; }
            if (ToTranslate == "Beschreibung:") { strTemp = "Description:"; return strTemp; }
            if (ToTranslate == "Bereich scannen") { strTemp = "Scan IP range"; return strTemp; }
            if (ToTranslate == "Erste IP-Adresse:") { strTemp = "First IP address:"; return strTemp; }
            if (ToTranslate == "Anzahl:") { strTemp = "Count:"; return strTemp; }
            if (ToTranslate == "Nur Objekte hinzufügen, die antworten") { strTemp = "Only add responding devices"; return strTemp; }
            if (ToTranslate == "Hostnamen ermitteln, wenn möglich") { strTemp = "Discover hostnames if possible"; return strTemp; }
            if (ToTranslate == "Abbrechen") { strTemp = "Cancel"; return strTemp; }
            if (ToTranslate == "Adresse des Routers (Default Gateway) einfügen") { strTemp = "Insert router address (default gateway)"; return strTemp; }
            if (ToTranslate == "Markierte Objekte entfernen") { strTemp = "Delete selected objects"; return strTemp; }
            if (ToTranslate == "Alle Objekte entfernen") { strTemp = "Delete all objects"; return strTemp; }
            if (ToTranslate == "Objekt bearbeiten") { strTemp = "Edit object"; return strTemp; }
            if (ToTranslate == "Mac-Adressen ermitteln (nur im eigenen Subnetz)") { strTemp = "Discover MAC addresses (only same subnet)"; return strTemp; }
            if (ToTranslate == "Alle roten Objekte entfernen") { strTemp = "Delete red objects"; return strTemp; }
            if (ToTranslate == "Alle grünen Objekte entfernen") { strTemp = "Delete green objects"; return strTemp; }
            if (ToTranslate == "Bitte die zu löschenden Objekte markieren.") { strTemp = "Please select objects to delete."; return strTemp; }
            if (ToTranslate == "Löschen") { strTemp = "Delete"; return strTemp; }
            if (ToTranslate == "Eigenschaften") { strTemp = "Properties"; return strTemp; }
            if (ToTranslate == "Objekteigenschaften") { strTemp = "Object properties"; return strTemp; }
            if (ToTranslate == "Beschreibung:") { strTemp = "Description:"; return strTemp; }
            if (ToTranslate == "IP-Adresse:") { strTemp = "IP address:"; return strTemp; }
            if (ToTranslate == "Mac-Adresse:") { strTemp = "Mac address:"; return strTemp; }
            if (ToTranslate == "Hersteller:") { strTemp = "Vendor:"; return strTemp; }
            if (ToTranslate == "Mac-Adressen werden ermittelt...") { strTemp = "Discovering MAC addresses..."; return strTemp; }
            if (ToTranslate == "Ping ausführen (Kommandozeile)") { strTemp = "Ping (command line)"; return strTemp; }
            if (ToTranslate == "Traceroute ausführen (Kommandozeile)") { strTemp = "Traceroute (command line)"; return strTemp; }
            if (ToTranslate == "PingMonitor erstellen (Nachricht bei Statusänderung)") { strTemp = "Establish PingMonitor (notification on status change)"; return strTemp; }
            if (ToTranslate == "PingMonitor erstellen (Nachricht bei Antwort)") { strTemp = "Establish PingMonitor (notification on response)"; return strTemp; }
            if (ToTranslate == "PingMonitor erstellen (Nachricht bei Ausfall)") { strTemp = "Establish PingMonitor (notification on fail)"; return strTemp; }
            if (ToTranslate == "PingMonitor löschen") { strTemp = "Delete PingMonitor"; return strTemp; }
            if (ToTranslate == "PortCheck auf Objekt(e)...") { strTemp = "PortCheck on object(s)..."; return strTemp; }
            if (ToTranslate == "PortCheck auf Objekt(e) - wichtige Ports") { strTemp = "PortCheck on object(s) - important ports"; return strTemp; }
            if (ToTranslate == "RDP auf Objekt(e)") { strTemp = "RDP on object(s)"; return strTemp; }
            if (ToTranslate == "HTTP auf Objekt(e)") { strTemp = "HTTP on object(s)"; return strTemp; }
            if (ToTranslate == "HTTPS auf Objekt(e)") { strTemp = "HTTPS on object(s)"; return strTemp; }
            if (ToTranslate == "PuTTY (SSH) auf Objekt(e)") { strTemp = "PuTTY (SSH) on object(s)"; return strTemp; }
            if (ToTranslate == "PuTTY (Telnet) auf Objekt(e)") { strTemp = "PuTTY (Telnet) on object(s)"; return strTemp; }
            if (ToTranslate == "Computer aufwecken (Wake-On-LAN)...") { strTemp = "Wake up computer(s) (Wake-on-LAN)..."; return strTemp; }
            if (ToTranslate == "Eigenschaften") { strTemp = "Properties"; return strTemp; }
            if (ToTranslate == "Welche TCP-Ports sollen überprüft werden?") { strTemp = "Which TCP ports should be checked?"; return strTemp; }
            if (ToTranslate == "Einzelner Port:") { strTemp = "Single port:"; return strTemp; }
            if (ToTranslate == "Mehrere Ports:") { strTemp = "Multiple Ports:"; return strTemp; }
            if (ToTranslate == "Port-Bereich:") { strTemp = "Port range:"; return strTemp; }
            if (ToTranslate == "Wichtige Ports:") { strTemp = "Important ports:"; return strTemp; }
            if (ToTranslate == "Bekannte Ports (ca. 1000)") { strTemp = "Known ports (about 1000)"; return strTemp; }
            if (ToTranslate == "Sek. (0-3600)") { strTemp = "sec (0-3600)"; return strTemp; }
            if (ToTranslate == "Datum und Uhrzeit einblenden") { strTemp = "Display date and time"; return strTemp; }
            // This entry and the next form one sentence split around a version number; the English
            // word order puts all wording in the first part, so the second reduces to the closing
            // dashes.
            if (ToTranslate == "---------- BridaVio Version ") { strTemp = "---------- Starting BridaVio version "; return strTemp; }
            if (ToTranslate == " wird gestartet ----------") { strTemp = " ----------"; return strTemp; }
            if (ToTranslate == "Der angegebene Dateipfad existiert nicht!") { strTemp = "Path does not exist!"; return strTemp; }
            if (ToTranslate == "unbekannt") { strTemp = "unknown"; return strTemp; }
            if (ToTranslate == "keine Antwort") { strTemp = "not responding"; return strTemp; }
            if (ToTranslate == "antwortet") { strTemp = "response"; return strTemp; }
            if (ToTranslate == "wird ermittelt...") { strTemp = "detecting..."; return strTemp; }
            if (ToTranslate == "antwortet seit ") { strTemp = "response since "; return strTemp; }
            if (ToTranslate == " (immer)") { strTemp = " (always)"; return strTemp; }
            // Both the "antwortet" and "antwortet jetzt" forms map to the same English text, so
            // status change messages read alike in English.
            if (ToTranslate == "] antwortet (") { strTemp = "] responding ("; return strTemp; }
            if (ToTranslate == "] antwortet jetzt (") { strTemp = "] responding ("; return strTemp; }
            if (ToTranslate == "keine antwort") { strTemp = "not responding"; return strTemp; }
            if (ToTranslate == "keine Antwort seit ") { strTemp = "not responding since "; return strTemp; }
            if (ToTranslate == " (nie)") { strTemp = " (never)"; return strTemp; }
            if (ToTranslate == "] keine Antwort") { strTemp = "] not responding"; return strTemp; }
            if (ToTranslate == "] keine Antwort mehr") { strTemp = "] not responding"; return strTemp; }
            if (ToTranslate == "nicht lesbar") { strTemp = "not readable"; return strTemp; }
            if (ToTranslate == "Zeitüberschreitung (>") { strTemp = "Timeout (>"; return strTemp; }
            if (ToTranslate == "Bereich wird gescannt...") { strTemp = "Scanning IP range..."; return strTemp; }
            if (ToTranslate == "Möchten Sie dieses Objekt wirklich löschen?") { strTemp = "Delete this object?"; return strTemp; }
            if (ToTranslate == "Möchten Sie diese ") { strTemp = "Delete these "; return strTemp; }
            if (ToTranslate == " Objekte wirklich löschen?") { strTemp = " objects?"; return strTemp; }
            if (ToTranslate == "Objekte löschen") { strTemp = "Delete objects"; return strTemp; }
            if (ToTranslate == "Ein Fehler ist aufgetreten. ") { strTemp = "Error has occured. "; return strTemp; }
            if (ToTranslate == "Objekte: ") { strTemp = "Objects: "; return strTemp; }
            if (ToTranslate == "Erreichbar: ") { strTemp = "Response: "; return strTemp; }
            if (ToTranslate == "Nicht erreichbar: ") { strTemp = "No response: "; return strTemp; }
            if (ToTranslate == "unbekannt") { strTemp = "unknown"; return strTemp; }
            if (ToTranslate == "unbekannt.") { strTemp = "unknown."; return strTemp; }
            if (ToTranslate == "unbekannt..") { strTemp = "unknown.."; return strTemp; }
            // One entry per dot count; the string passed in must match one of these counts
            // exactly, from 0 to 20 dots, or it is returned untranslated.
            if (ToTranslate == "unbekannt...") { strTemp = "unknown..."; return strTemp; }
            if (ToTranslate == "unbekannt....") { strTemp = "unknown...."; return strTemp; }
            if (ToTranslate == "unbekannt.....") { strTemp = "unknown....."; return strTemp; }
            if (ToTranslate == "unbekannt......") { strTemp = "unknown......"; return strTemp; }
            if (ToTranslate == "unbekannt.......") { strTemp = "unknown......."; return strTemp; }
            if (ToTranslate == "unbekannt........") { strTemp = "unknown........"; return strTemp; }
            if (ToTranslate == "unbekannt.........") { strTemp = "unknown........."; return strTemp; }
            if (ToTranslate == "unbekannt..........") { strTemp = "unknown.........."; return strTemp; }
            if (ToTranslate == "unbekannt...........") { strTemp = "unknown..........."; return strTemp; }
            if (ToTranslate == "unbekannt............") { strTemp = "unknown............"; return strTemp; }
            if (ToTranslate == "unbekannt.............") { strTemp = "unknown............."; return strTemp; }
            if (ToTranslate == "unbekannt..............") { strTemp = "unknown.............."; return strTemp; }
            if (ToTranslate == "unbekannt...............") { strTemp = "unknown..............."; return strTemp; }
            if (ToTranslate == "unbekannt................") { strTemp = "unknown................"; return strTemp; }
            if (ToTranslate == "unbekannt.................") { strTemp = "unknown................."; return strTemp; }
            if (ToTranslate == "unbekannt..................") { strTemp = "unknown.................."; return strTemp; }
            if (ToTranslate == "unbekannt...................") { strTemp = "unknown..................."; return strTemp; }
            if (ToTranslate == "unbekannt....................") { strTemp = "unknown...................."; return strTemp; }
            if (ToTranslate == "Bitte gültigen Wert eingeben (Snapshot).") { strTemp = "Please enter valid value (snapshot)."; return strTemp; }
            if (ToTranslate == "Bitte Wert größer 0 eingeben (Snapshot).") { strTemp = "Please enter value > 0 (snapshot)."; return strTemp; }
            // Split message around a path; the English suffix is just "." because the sentence
            // ends after the path.
            if (ToTranslate == "Putty.exe kann in ") { strTemp = "Putty.exe could not be found in "; return strTemp; }
            if (ToTranslate == " nicht gefunden werden.") { strTemp = "."; return strTemp; }
            if (ToTranslate == "...BridaVio wird fortgesetzt") { strTemp = "Resuming..."; return strTemp; }
            if (ToTranslate == "Inaktive Objekte werden entfernt...") { strTemp = "Removing inactive objects..."; return strTemp; }
            if (ToTranslate == "Zeitüberschreitung") { strTemp = "Timeout"; return strTemp; }
            if (ToTranslate == "Hostnamen werden ermittelt...") { strTemp = "Determining hostnames..."; return strTemp; }
            if (ToTranslate == "Alle roten Objekte entfernen?") { strTemp = "Remove all red objects?"; return strTemp; }
            if (ToTranslate == "Alle grünen Objekte entfernen?") { strTemp = "Remove all green objects?"; return strTemp; }
            if (ToTranslate == "Objekte löschen") { strTemp = "Delete objects"; return strTemp; }
            if (ToTranslate == "Alle Objekte entfernen?") { strTemp = "Remove all objects?"; return strTemp; }
            if (ToTranslate == "Scan wird beendet...") { strTemp = "Finishing scan..."; return strTemp; }
            if (ToTranslate == " Objekt(e) ausgewählt") { strTemp = " object(s) selected"; return strTemp; }
            if (ToTranslate == "Objekte, die geweckt werden können: ") { strTemp = "Objects that can be woken up: "; return strTemp; }
            if (ToTranslate == "Objekte ohne gültige Mac-Adresse: ") { strTemp = "Objects without valid MAC address: "; return strTemp; }
            if (ToTranslate == "Antwort ") { strTemp = "Response "; return strTemp; }
            if (ToTranslate == "Ping auf Objekte ausführen") { strTemp = "Ping objects"; return strTemp; }
            if (ToTranslate == "Aufwecken") { strTemp = "Wake up"; return strTemp; }

            if (ToTranslate == "Sprache ändern...") { strTemp = "Select language..."; return strTemp; }
            if (ToTranslate == "Sprache ändern") { strTemp = "Select language"; return strTemp; }
            if (ToTranslate == "Deutsch") { strTemp = "German"; return strTemp; }
            if (ToTranslate == "Englisch") { strTemp = "English"; return strTemp; }
            if (ToTranslate == "Wählen Sie eine Sprache aus:") { strTemp = "Select language:"; return strTemp; }
            if (ToTranslate == "Als Standard speichern") { strTemp = "Save as default"; return strTemp; }
            if (ToTranslate == "Englisch") { strTemp = "English"; return strTemp; }
            if (ToTranslate == "Deutsch") { strTemp = "German"; return strTemp; }

            if (ToTranslate == "Scan beenden") { strTemp = "Finish scan"; return strTemp; }
            if (ToTranslate == "Snapshot jetzt erstellen") { strTemp = "Create snapshot now"; return strTemp; }
            if (ToTranslate == "Ton ist an") { strTemp = "Sound is ON"; return strTemp; }
            if (ToTranslate == "Ton ist ausgeschaltet") { strTemp = "Sound is OFF"; return strTemp; }
            if (ToTranslate == "Schrift größer") { strTemp = "Increase font size"; return strTemp; }
            if (ToTranslate == "Schrift kleiner") { strTemp = "Decrease font size"; return strTemp; }

            if (ToTranslate == "Beep bei Alarm") { strTemp = "Beep on alarm"; return strTemp; }
            if (ToTranslate == "Alarm und OK tauschen (Timeout = OK)") { strTemp = "Toggle Alarm and OK (Timeout = OK)"; return strTemp; }
            if (ToTranslate == "Mehr") { strTemp = "More"; return strTemp; }
            if (ToTranslate == "Markierung entfernen") { strTemp = "Unselect"; return strTemp; }
            
            if (ToTranslate == "Über BridaVio") { strTemp = "About BridaVio"; return strTemp; }
            if (ToTranslate == "Lizenzbestimmungen") { strTemp = "Licensing"; return strTemp; }
            if (ToTranslate == "_Über BridaVio...") { strTemp = "_About BridaVio..."; return strTemp; }
            if (ToTranslate == "_Weitere Tools...") { strTemp = "_More tools..."; return strTemp; }
            if (ToTranslate == "Weitere Tools...") { strTemp = "More tools..."; return strTemp; }
            if (ToTranslate == "1. BridaVio darf kostenlos verwendet werden. Sowohl privat als auch kommerziell - ohne jegliche Ansprüche gegenüber dem Hersteller der Software.") { strTemp = "1. BridaVio is free software. You are allowed to use it free of charge for private and commercial purposes - without any claims against the manufacturer."; return strTemp; }
            if (ToTranslate == "2. BridaVio darf NICHT modifiziert werden.") { strTemp = "2. You are NOT allowed to modify BridaVio."; return strTemp; }
            if (ToTranslate == "3. BridaVio darf NICHT ohne schriftliche Genehmigung der Garnelor Software GmbH innerhalb anderer Software weitergegeben werden.") { strTemp = "3. You are NOT allowed to redistribute BridaVio or to include it in your own software package."; return strTemp; }
            if (ToTranslate == "Erfahren Sie, wie Sie Ihre Clients und das Netzwerk für Wake-On-Lan fit machen") { strTemp = "Learn more about how to configure your clients and network for Wake-on-Lan"; return strTemp; }
            if (ToTranslate == "Erfahren Sie mehr über das weltweit bewährte TCP Portcheck-Tool") { strTemp = "Learn more about the globally used TCP port check tool"; return strTemp; }
            if (ToTranslate == "Filter anwenden. | für Oder-Verknüpfung") { strTemp = "Apply filter. | for Or operation"; return strTemp; }
            if (ToTranslate == "TCP PortCheck Kommandozeile") { strTemp = "TCP port check command line"; return strTemp; }
            if (ToTranslate == "Folgende Zeichen sind im Objektnamen nicht erlaubt: < > ? \" : | \\ / * (Leerzeichen)") { strTemp = "Object name - not allowed characters: < > ? \" : | \\ / * (blank)"; return strTemp; }
            if (ToTranslate == "Subnetzmaske für Wake-On-Lan:") { strTemp = "Subnet mask for Wake-on-Lan:"; return strTemp; }
            if (ToTranslate == "BridaVio Hilfe") { strTemp = "BridaVio Help"; return strTemp; }
            if (ToTranslate == "Weitere Tools...") { strTemp = "More tools..."; return strTemp; }
            if (ToTranslate == "Markiert:") { strTemp = "Selected:"; return strTemp; }
            if (ToTranslate == "Bitte geben Sie ein Filterwort ein. Oder-Verknüpfung mit dem '|'-Zeichen.") { strTemp = "Please enter a filter word. Or operation with the '|' character."; return strTemp; }
            if (ToTranslate == "Antwortet") { strTemp = "Responding"; return strTemp; }
            if (ToTranslate == "resonse") { strTemp = "antwortet"; return strTemp; }
            if (ToTranslate == "keine antwort") { strTemp = "not responding"; return strTemp; }
            if (ToTranslate == "Filtertext") { strTemp = "Filter text"; return strTemp; }
            if (ToTranslate == "Bitte gültige Portnummer (1-65535) eingeben.") { strTemp = "Please enter valid port number (1-65535)."; return strTemp; }
            if (ToTranslate == "Bitte Portnummern (1-65535) - durch Komma getrennt - eingeben.") { strTemp = "Please enter port numbers (1-65535) - separated by comma."; return strTemp; }
            if (ToTranslate == "Bitte Timeout im Bereich 300 - 1000 eingeben.") { strTemp = "Please enter timeout in the range 300 - 1000."; return strTemp; }
            if (ToTranslate == "Bitte Pause im Bereich 0 - 3600 eingeben.") { strTemp = "Please enter delay in the range 0 - 3600."; return strTemp; }
            if (ToTranslate == " Öffnen...") { strTemp = " Open..."; return strTemp; }
            if (ToTranslate == "Name der Konfiguration:") { strTemp = "Configuration name:"; return strTemp; }
            if (ToTranslate == "Filter aktiv: Nur die angezeigten Objekte werden gespeichert.") { strTemp = "Filter active: only the objects shown are saved."; return strTemp; }
            if (ToTranslate == "Hinweis: Sie können jeden Snapshot in eine Konfigurationsdatei umwandeln. Öffnen Sie dazu den Snapshots-Ordner, kopieren die Datei ins Configs-Verzeichnis und ändern die Endung in .cfg.") { strTemp = "Note: You can convert any snapshot into a configuration file. To do this, open the snapshots directory, copy the file to the Configs directory, and change the extension to .cfg."; return strTemp; }
            if (ToTranslate == "Snapshots-Ordner") { strTemp = "Snapshots folder"; return strTemp; }
            if (ToTranslate == "Speichern") { strTemp = "Save"; return strTemp; }
            if (ToTranslate == "Konfiguration speichern") { strTemp = "Save Configuration"; return strTemp; }

            if (ToTranslate == "Der Legacy-Modus führt zu einer wesentlich höheren CPU-Auslastung.") { strTemp = "Legacy mode leads to a much higher CPU load."; return strTemp; }
            if (ToTranslate == "Wirklich ausführen?") { strTemp = "Really continue?"; return strTemp; }
            if (ToTranslate == "Konfigurationsdatei '") { strTemp = "Configuration file '"; return strTemp; }
            if (ToTranslate == ".cfg' existiert bereits.") { strTemp = ".cfg' already exists."; return strTemp; }
            if (ToTranslate == "Überschreiben?") { strTemp = "Overwrite?"; return strTemp; }
            if (ToTranslate == "Öffnen") { strTemp = "Open"; return strTemp; }

            if (ToTranslate == "Bitte Anzahl im Bereich 1-255 angeben.") { strTemp = "Please enter value in the range 1-255."; return strTemp; }
            if (ToTranslate == "Computer herunterfahren (Shutdown)...") { strTemp = "Shutdown computer(s)..."; return strTemp; }
            if (ToTranslate == "Herunterfahren") { strTemp = "Shutdown"; return strTemp; }
            if (ToTranslate == "Computer herunterfahren (Windows)") { strTemp = "Shutdown computers (Windows)"; return strTemp; }
            if (ToTranslate == "Zum Herunterfahren von Computern benötigen Sie Adminrechte oder explizit das Shutdown-Recht auf dem entfernten Rechner.") { strTemp = "To shut down computers, you need admin rights or the explicit shutdown right on the remote computer."; return strTemp; }
            if (ToTranslate == "Verzögerung beim Herunterfahren:") { strTemp = "Please specify the shutdown delay:"; return strTemp; }
            if (ToTranslate == "Sekunden") { strTemp = "seconds"; return strTemp; }
            // The run of spaces leaves room where a count is drawn over the text, so the English
            // string keeps a similar gap.
            if (ToTranslate == "Möchten Sie wirklich          Computer herunterfahren?") { strTemp = "Would you like to shutdown           computer(s) now?"; return strTemp; }
            if (ToTranslate == "Herunterfahren abbrechen") { strTemp = "Cancel shutdown"; return strTemp; }
            if (ToTranslate == "Bitte Wert im Bereich 30 - 999 eingeben.") { strTemp = "Please enter value in the range 30 - 999."; return strTemp; }
            if (ToTranslate == "Während dieser Zeit haben Sie die Möglichkeit, den Shutdown-Vorgang über 'Herunterfahren abbrechen' rückgängig zu machen.") { strTemp = "During this time, you have the option to undo the shutdown process via 'Cancel shutdown'."; return strTemp; }
            if (ToTranslate == "Wirklich ") { strTemp = "Really shutdown "; return strTemp; }
            if (ToTranslate == " Computer herunterfahren?") { strTemp = " computers now?"; return strTemp; }
            if (ToTranslate == "Ändern") { strTemp = "Change"; return strTemp; }

            if (ToTranslate == "Im Legacy-Modus ausführen") { strTemp = "Run in legacy mode"; return strTemp; }
            if (ToTranslate == "Konfiguration speichern") { strTemp = "Save configuration"; return strTemp; }
            if (ToTranslate == "Verbesserungsvorschlag...") { strTemp = "Suggestion for improvement..."; return strTemp; }

            if (ToTranslate == "Computer aufwecken --> wol.exe ") { strTemp = "Waking up computer --> wol.exe "; return strTemp; }
            if (ToTranslate == "Computer herunterfahren --> shutdown.exe /s /t ") { strTemp = "Shutting down computer --> shutdown.exe /s /t "; return strTemp; }

            if (ToTranslate == "Pathping ausführen (Kommandozeile)") { strTemp = "Pathping (command line)"; return strTemp; }
            if (ToTranslate == "Öffne Konfiguration --> ") { strTemp = "Opening configuration --> "; return strTemp; }
            if (ToTranslate == "") { strTemp = ""; return strTemp; }
            if (ToTranslate == "") { strTemp = ""; return strTemp; }
            if (ToTranslate == "") { strTemp = ""; return strTemp; }
            if (ToTranslate == "") { strTemp = ""; return strTemp; }
            if (ToTranslate == "") { strTemp = ""; return strTemp; }
            if (ToTranslate == "") { strTemp = ""; return strTemp; }
            // Unknown keys come back unchanged, so a missing entry shows the German text rather
            // than failing.
            return strTemp;
        }

        /// <summary>
        /// Puts the texts of gl_language on the fixed captions, column headers, menus and tooltips.
        /// ButtonFilter's Content holds the filter state and is left alone.
        /// </summary>
        public void SetLanguage()
        {
            CheckBoxSnapshot.Content = gls("Snapshot erstellen alle                Sekunden");
            HeaderName.Content = gls("Objekt");
            HeaderBeschreibung.Content = gls("Beschreibung");
            HeaderIP.Content = gls("IP-Adresse");
            HeaderMac.Content = gls("Mac-Adresse");
            HeaderVendor.Content = gls("Hersteller");
            HeaderZugriffszeit.Content = gls("Antwortzeit");
            HeaderStatus.Content = gls("Status");
            ButtonObjects.Content = gls("Objekte:");
            ButtonResponse.Content = gls("Erreichbar:");
            ButtonNoResponse.Content = gls("Nicht erreichbar:");
            ButtonSelected.Content = gls("Markiert:");
            ButtonLogFile.Content = gls("Logdatei");
            ButtonPause.Content = pause ? gls("Fortsetzen") : gls("Pause");
            LabelAngehalten.Content = gls("- angehalten -");
            ButtonCancelScan.Content = gls("Scan beenden");
            ButtonOpen.Content = gls(" Öffnen...");
            hinzufuegen.Content = gls("Hinzufügen");
            loeschen.Content = gls("Löschen");

            ImageNeuesGeraet.ToolTip = gls("Objekte hinzufügen");
            ImageMinusAuswahl.ToolTip = gls("Markierte Objekte entfernen");
            ImageDeleteAll.ToolTip = gls("Alle Objekte entfernen");
            ImageEditObject.ToolTip = gls("Objekt bearbeiten");
            ImageDiscoverMacs.ToolTip = gls("Mac-Adressen ermitteln (nur im eigenen Subnetz)");
            ImageDeleteRed.ToolTip = gls("Alle roten Objekte entfernen");
            ImageDeleteGreen.ToolTip = gls("Alle grünen Objekte entfernen");
            ImageSnapshotNow.ToolTip = gls("Snapshot jetzt erstellen");
            ImageSound.ToolTip = gls("Ton ist an");
            ImageNoSound.ToolTip = gls("Ton ist ausgeschaltet");
            ImagePoints.ToolTip = gls("Mehr");
            ImageUnmark.ToolTip = gls("Markierung entfernen");
            ImageTcp.ToolTip = gls("TCP PortCheck Kommandozeile");
            ImageSave.ToolTip = gls("Konfiguration speichern");
            ButtonPlus.ToolTip = gls("Schrift größer");
            ButtonMinus.ToolTip = gls("Schrift kleiner");
            ButtonFilter.ToolTip = gls("Filter anwenden. | für Oder-Verknüpfung");

            MenuItemPing.Header = gls("Ping ausführen (Kommandozeile)");
            MenuItemTraceroute.Header = gls("Traceroute ausführen (Kommandozeile)");
            MenuItemPathping.Header = gls("Pathping ausführen (Kommandozeile)");
            MenuItemMonitorStatus.Header = gls("PingMonitor erstellen (Nachricht bei Statusänderung)");
            MenuItemMonitorAntwort.Header = gls("PingMonitor erstellen (Nachricht bei Antwort)");
            MenuItemMonitorAusfall.Header = gls("PingMonitor erstellen (Nachricht bei Ausfall)");
            MenuItemMonitorLoeschen.Header = gls("PingMonitor löschen");
            MenuItemPortCheck.Header = gls("PortCheck auf Objekt(e)...");
            MenuItemPortCheckImportant.Header = gls("PortCheck auf Objekt(e) - wichtige Ports");
            MenuItemRdp.Header = gls("RDP auf Objekt(e)");
            MenuItemHttp.Header = gls("HTTP auf Objekt(e)");
            MenuItemHttps.Header = gls("HTTPS auf Objekt(e)");
            MenuItemPuttySsh.Header = gls("PuTTY (SSH) auf Objekt(e)");
            MenuItemPuttyTelnet.Header = gls("PuTTY (Telnet) auf Objekt(e)");
            MenuItemWol.Header = gls("Computer aufwecken (Wake-On-LAN)...");
            MenuItemShutdown.Header = gls("Computer herunterfahren (Shutdown)...");
            MenuItemCancelShutdown.Header = gls("Herunterfahren abbrechen");
            MenuItemEigenschaften.Header = gls("Eigenschaften");
            MenuItemSelectLanguage.Header = gls("Sprache ändern...");
            MenuItemLegacy.Header = gls("Im Legacy-Modus ausführen");
            MenuItemHelp.Header = gls("BridaVio Hilfe");
            MenuItemMoreTools.Header = gls("_Weitere Tools...");
            MenuItemImprovement.Header = gls("Verbesserungsvorschlag...");
            MenuItemAbout.Header = gls("_Über BridaVio...");
        }

        private void MoreSelectLanguage_Click(object sender, RoutedEventArgs e)
        {
            // Sprachauswahl
            gl_language_Old = gl_language;
            // Builds the language dialog with texts in the current language before the user picks
            // a new one.
            LanguageDlgBox LanguageBox = new LanguageDlgBox();

            LanguageBox.Title = gls("Sprache ändern");
            LanguageBox.LabelText1.Content = gls("Wählen Sie eine Sprache aus:");
            LanguageBox.CheckBoxDefault.Content = (gls("Als Standard speichern"));
            LanguageBox.ButtonOK.Content = gls("OK");
            LanguageBox.ButtonCancel.Content = gls("Abbrechen");
            LanguageBox.ListBoxLanguage.Items.Add(gls("Deutsch"));
            LanguageBox.ListBoxLanguage.Items.Add(gls("Englisch"));
            // Defaults to the German entry; overridden just below when the current language is not
            // German.
            LanguageBox.ListBoxLanguage.SelectedIndex = 0;
            LanguageBox.ListBoxLanguage.Focus();

            // Index 1 is the English entry added above, so any non-"german" value, including
            // "default", preselects English.
            if (gl_language != "german" && LanguageBox.ListBoxLanguage.Items.Count > 0) { LanguageBox.ListBoxLanguage.SelectedIndex = 1; }

            LanguageBox.ShowDialog();

            if (LanguageBox.DialogResult == true)
            {
                // The selected item is compared with the same gls output used to fill the list, so
                // the match works in either current language; both checks run, but at most one
                // matches.
                if (LanguageBox.ListBoxLanguage.SelectedItem.ToString() == gls("Englisch")) { gl_language = "english"; if (gl_language != gl_language_Old) { SetLanguage(); } }
                if (LanguageBox.ListBoxLanguage.SelectedItem.ToString() == gls("Deutsch")) { gl_language = "german"; if (gl_language != gl_language_Old) { SetLanguage(); } }

                // Saved whenever OK is pressed, even when the language did not change.
                SaveIni("BridaVio.ini");
            }
        }

        private void ReadIni(string IniName)
        {
            string sLine = "";
            string sfValue = "default";

            try
            {
                // Read the file line by line.
                System.IO.StreamReader file = new System.IO.StreamReader(localappdata + "\\Options\\" + IniName, System.Text.Encoding.Default);
                // Peek returns -1 at end of stream, so an empty file leaves the loop at once and
                // the language becomes "default".
                while (file.Peek() != -1)
                {
                    sLine = file.ReadLine();

                    if (sLine.Trim() != "")
                    {
                        // The previous result is passed back in so unrelated lines keep it; if the
                        // key appears several times, the last occurrence wins.
                        sfValue = GetLine(sLine, "language", sfValue);
                    }
                }
                // Close is skipped when ReadLine or GetLine throws inside the try, so the reader
                // is then left for the finalizer.
                file.Close();
            }
            catch (Exception)
            {
            }

            // Any read failure (missing folder or file, access denied) is swallowed and leaves
            // sfValue at "default", which is neither "german" nor "english"; gls then translates,
            // because it only short-circuits on exactly "german".
            gl_language = sfValue;
        }

        private string GetLine(string line1, string value1, string oldvalue)
        {
            // uebergebene Zeile (line1) wird verarbeitet. Hierbei wird geprueft, ob die
            // enthaltenen Zeichen (value1) vorhanden sind und entweder den gefundenen String
            // (line1 ab = "=") oder den uebergebenen oldvalue zurueckgeben

            string newval = oldvalue;
            int nCharPos = line1.IndexOf("=");
            // nCharPos > 0 skips lines with no '=' (-1) and lines starting with '=' (0), so an
            // empty key never matches. The key compare is trimmed and case-insensitive; the value
            // is not.
            if (nCharPos > 0 && line1.Substring(0, nCharPos).Trim().ToLower() == value1.ToLower())
            {
                // The value is taken raw after the first '=': surrounding spaces and a trailing
                // '\r' stay, so "Language= english" would not equal "english" elsewhere and the UI
                // would stay English only by the non-"german" fallback.
                newval = line1.Substring(nCharPos + 1);
            }
            return newval;
        }

        private void SaveIni(string IniFile)
        {
            try
            {
                // The second argument false truncates the file, so every other setting in it is
                // dropped; only the Language line is ever written.
                System.IO.StreamWriter file = new System.IO.StreamWriter(localappdata + "\\Options\\" + IniFile, false, System.Text.Encoding.Default);
                // Language
                file.WriteLine("Language=" + gl_language);
                // Errors are swallowed, so a missing Options folder means the choice is silently
                // not persisted and only lasts for this session.
                file.Close();
            }
            catch (Exception)
            {
            }
        }

        private void GetOsDefaultLanguage()
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Nls\\Language");
            // "0407" is the German (Germany) locale id. Any other install language, including
            // other German variants, gives English. If the key is absent, OpenSubKey returns null
            // and rk.GetValue throws.
            if (rk.GetValue("InstallLanguage").ToString() == "0407") { gl_language = "german"; }
            else { gl_language = "english"; }
            rk.Close();
        }

        private void ListViewObjects_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ListViewObjects.Focus();
        }

        private void MoreAbout_Click(object sender, RoutedEventArgs e)
        {
            // BridaVio Box
            AboutDlgBox AboutBox = new AboutDlgBox();

            AboutBox.Title = gls("Über BridaVio");
            AboutBox.ButtonOK.Content = gls("_OK");
            AboutBox.TextBoxMessage1.Text = "BridaVio " + gl_Version;
            AboutBox.LabelCopyright.Content = "© 2022 Garnelor Software";
            AboutBox.TextBlockLicense.Text = gls("Lizenzbestimmungen");

            AboutBox.LabelLic1.Content = gls("Lizenzbestimmungen") + " BridaVio ";
            AboutBox.TextBoxLic1.Text = gls("1. BridaVio darf kostenlos verwendet werden. Sowohl privat als auch kommerziell - ohne jegliche Ansprüche gegenüber dem Hersteller der Software.");
            AboutBox.TextBoxLic2.Text = gls("2. BridaVio darf NICHT modifiziert werden.");
            AboutBox.TextBoxLic3.Text = gls("3. BridaVio darf NICHT ohne schriftliche Genehmigung der Garnelor Software GmbH innerhalb anderer Software weitergegeben werden.");

            if (domain.ToLower() == "zenriro") {
                AboutBox.LabelCopyright.Content = "von Robert Lanrevik 2022";
                AboutBox.TextBlockMoreTools.Visibility = Visibility.Hidden;
                AboutBox.TextBlockLicense.Visibility = Visibility.Hidden;
            }

            // The license texts are filled above but always hidden here; they are set so they are
            // translated if the box later shows them.
            AboutBox.LabelLic1.Visibility = Visibility.Hidden;
            AboutBox.TextBoxLic1.Visibility = Visibility.Hidden;
            AboutBox.TextBoxLic2.Visibility = Visibility.Hidden;
            AboutBox.TextBoxLic3.Visibility = Visibility.Hidden;

            AboutBox.TextBlockMoreTools.Text = gls("Weitere Tools...");

            AboutBox.ShowDialog();
        }

        private void Netzwerkstatus_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The flag comes from the KeyDown/KeyUp handlers below; when it is set, e.Handled
            // keeps the wheel from scrolling, so the wheel only zooms.
            if (gl_CtrlIsPressedInEditor == true)
            {
                e.Handled = true;
                // Delta is positive for wheel up and negative for wheel down; a zero delta changes
                // nothing.
                if (e.Delta > 0) { IncreaseFontSize(); }
                if (e.Delta < 0) { DecreaseFontSize(); }
            }
        }

        private void Netzwerkstatus_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                gl_CtrlIsPressedInEditor = true;
            }
        }

        private void Netzwerkstatus_KeyUp(object sender, KeyEventArgs e)
        {
            // Cleared on any key release, not only Ctrl, so releasing another key while Ctrl is
            // still held ends zooming until Ctrl is pressed again.
            gl_CtrlIsPressedInEditor = false;
        }

        private void MoreTools_Click(object sender, RoutedEventArgs e)
        {
            // Opens the link in the default browser; any value other than "german" gets the
            // English page.
            if (gl_language == "german") { Process.Start("http://tools.example/de"); }
            else { Process.Start("http://tools.example/en"); }
        }

        private void MoreHelp_Click(object sender, RoutedEventArgs e)
        {
            if (gl_language == "german") { Process.Start("http://help.example/de/bridavio-hilfe.html"); }
            else { Process.Start("http://help.example/en/bridavio-help.html"); }
        }

        private void ImageTcp_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // /k keeps the console open after PortCheck ends, so its output stays readable. The
            // quotes around the path keep an owndir with spaces intact.
            Process.Start("cmd.exe", "/k \"" + owndir + "\\PortCheck.exe\" -i");
        }
    }
}
