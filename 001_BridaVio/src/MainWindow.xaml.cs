/*
 * Prepares the program's data folder and runs the main window. The constructor reads the settings
 * and the language, offers to take over objects from an older Temp folder, creates or empties the
 * working subfolders, and fills the open list and the object display. It then starts three
 * DispatcherTimers (2 s, 200 ms and 1 s), binds the keyboard shortcuts and writes a running flag
 * before starting the helper process. Clipboard insertion stores each object as a file in pfad,
 * named after the host or IP, with its name or description as content. Most state is kept in
 * shared gl_ fields that the handlers and timer ticks read and write.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace BridaVio {
	public partial class MainWindow : Window {
		/// <summary>
		/// Created on first read if the backing field is null; the field initialiser already
		/// supplies a collection, so the getter normally just returns it.
		/// </summary>
		public ObservableCollection<Teilnehmer> listenElement {
			get {
				if (_listenElement == null) {
					_listenElement = new ObservableCollection<Teilnehmer>();
				}
				return _listenElement;
			}
		} 
		
		AutoResetEvent resetEvent = new AutoResetEvent(false);

		public string gl_language = "german";
		public string gl_Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		/// <summary>
		/// Intervals and Tick handlers are set in TaktgeberStart, TaktgeberLesenStart and
		/// Timer1SecStart: 2 s, 200 ms and 1 s.
		/// </summary>
		DispatcherTimer taktgeber = new DispatcherTimer();
		DispatcherTimer taktgeberlesen = new DispatcherTimer();
		DispatcherTimer Timer1Sec = new DispatcherTimer();

		public bool pause = false;
		public bool sound = false;

		/// <summary>
		/// Bound to App.pfad when the fields are initialised, before the constructor body runs.
		/// </summary>
		DirectoryInfo folder = new DirectoryInfo(App.pfad);

		private DateTime snapshot_time;
		private Int32 snapshot_alle_x_sekunden = 10;
		public string[] markierte_objekte = new string[5000];
		public Int32 anzahl_PingMonitore_IfExists = 0;
		public Int32 anzahl_PingMonitore_IfNotExists = 0;
		public Int32 anzahl_PingMonitore_IfStatusChange = 0;
		public string[] PingMonitore_IfExists = new string[5000];
		public string[] PingMonitore_IfNotExists = new string[5000];
		public string[] PingMonitore_IfStatusChange = new string[5000];
		public string[] PingMonitore_IfStatusChange_LastStatus = new string[5000];
		public Int32 anzahl_markierte = 0;
		public string[] NichtPerDnsAufloesbar = new string[5000];
		private Int32 anzahl_NichtPerDnsAufloesbar = 0;
		private Int32 anzahl_objekte_alt = 0;
		private Int32 gl_same_single_element_since = 0;
		/// <summary>
		/// Upper bound for reading FoundIpAddresses in InsertFromClipboard after
		/// AddIpAddressesToList has filled it.
		/// </summary>
		private Int32 FoundIpAddresses_counter;
		private Int32 timeout = 2000;
		private Int32 gl_aktuell_markiertes_element = -1;
		private Int32 gl_aktuell_markiertes_element_alt = -1;
		/// <summary>
		/// Set by Ctrl+V, which also shows LabelAdd; InsertFromClipboard hides LabelAdd again on
		/// each of its exits.
		/// </summary>
		private bool gl_start_inserting_from_clipboard = false;
		public string[] FoundIpAddresses = new string[5000];
		public bool gl_we_are_in_scanmode = false;
		public string[] AddedObjects = new string[5000];
		private Int32 gl_AddedObjectsCounter = 0;
		private Int32 gl_ScanModeCounter = 0;
		private bool gl_keep_only_actives = false;
		private bool gl_resolve_hostnames = false;
		private bool gl_there_are_green_objects = true;
		private Int32 gl_MAX_SCANMODEEXTENSION = 15;
		private Int32 gl_ScanUntil = 30;
		public bool gl_we_are_in_macdetectmode = false;
		private Int32 gl_MacDetectModeCounter = 0;
		private string gl_OwnMacAddress = "";
		private string gl_OwnIpAddress = "";
		private string gl_language_Old = "";
		private bool gl_DialogBoxIsOpened = false;

		public bool PortCheck_CheckBoxDate_old;
		public bool PortCheck_CheckBoxToggle_old;
		public bool PortCheck_CheckBoxBeep_old;

		public bool gl_LegacyMode = false;
		public Int32 gl_DnsError = 0;

		public string localappdata = "";

		private bool gl_CtrlIsPressedInEditor = false;
		public bool gl_FilterForSelectedShouldApply = false;

		private string AddTextBoxObjektname_old = "";
		private string AddTextBoxBeschreibung_old = "";
		private string AddComboBoxFirst_old = "";
		private string AddTextBoxCount_old = "";
		private string PortCheck_TextBoxPort_old = "";
		private string PortCheck_TextBoxPortMultiple_old = "";
		private string PortCheck_TextBoxPortRangeFrom_old = "";
		private string PortCheck_TextBoxPortRangeTo_old = "";
		private string PortCheck_TextBoxTimeout_old = "";
		private string PortCheck_TextBoxPause_old = "";

		public string domain = "";

		ComboBoxItem ComboBoxOpenItem1 = new ComboBoxItem();

		public string gl_SavedOpenPath = "";
		/// <summary>
		/// Comma-and-space separated list of TCP port numbers.
		/// </summary>
		public string gl_DefaultTcpPorts = "21, 22, 23, 25, 80, 110, 135, 139, 143, 443, 445, 1433, 1494, 1521, 3389, 5060, 8080, 8443";
		private string gl_RememberPortcheckSettings = "";
		/// <summary>
		/// Remembered port-check inputs are kept as text, just as they appear in the text boxes.
		/// </summary>
		private string gl_RememberSinglePort = "80";
		private string gl_RememberMultiplePorts = "80,443";
		private string gl_RememberPortRangeFrom = "25";
		private string gl_RememberPortRangeTo = "443";
		private string gl_RememberTimeout = "1000";
		private string gl_RememberPause = "0";

		/// <summary>
		/// Ticked once a second by Timer1Sec_tick and reset only after passing 60 or 10, so each
		/// cycle lasts 61 or 11 ticks.
		/// </summary>
		public int gl_60SecCounter = 0;
		public int gl_10SecCounter = 0;
		public bool gl_BridaVioDisplayIsRunning = false;
		private bool gl_RememberDate = false;
		private bool gl_RememberToggle = false;
		private bool gl_RememberBeep = false;
		/// <summary>
		/// Seconds left in a countdown that Timer1Sec_tick lowers by one per tick until it reaches
		/// zero.
		/// </summary>
		private int gl_NoLogging = 0;

		/// <summary>
		/// Each command gets its key gesture and window CommandBinding in the constructor.
		/// </summary>
		private RoutedCommand cmndSettingsCTRLV = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLO = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLS = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLF = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRL0 = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLG = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLR = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLQ = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLM = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLE = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRL9 = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRL8 = new RoutedCommand();
		private RoutedCommand cmndSettingsCTRLPlus = new RoutedCommand();
		private RoutedCommand cmndSettingsF1 = new RoutedCommand();

		public string pfad = App.pfad;
		private string antwortzeit = "";
		private string zugriffszeit = "";
		private string farbe = "";
		private ArrayList pruefArray = new ArrayList();
		private ArrayList zeitListe = new ArrayList();

		public string owndir = "";

		private int kontrolle;
		private int anzahlDaten;
		private int uebergabevar;
		private int erreichbar;
		private int nichterreichbar;
		private int button_aktualisieren_counter;
		private GridViewColumnHeader _CurSortCol;
		private SortAdorner _CurAdorner;

		private ObservableCollection<Teilnehmer> _listenElement = new ObservableCollection<Teilnehmer>();

		/// <summary>
		/// Order matters: the settings are read before the language is applied, and the folders
		/// exist before DisplayObjects and the timers run.
		/// </summary>
		public MainWindow() {
			InitializeComponent();

			// autoClose false keeps the splash visible until the explicit Close at the end of the
			// constructor.
			SplashScreen splashScreen = new SplashScreen("BridaVioSplashScreen.png");
            splashScreen.Show(false);

			// The field initialisers on pfad and folder ran earlier with App.pfad, the data folder
			// from the argument or LOCALAPPDATA\BridaVio; localappdata takes the same folder.
			localappdata = App.pfad;
			pfad = localappdata;

			ImageFilterX.Visibility = Visibility.Hidden;
			ImagePoints.Visibility = Visibility.Visible;

			LabelAngehalten.Visibility = Visibility.Hidden;
			LabelAdd.Visibility = Visibility.Hidden;
			LabelScan.Visibility = Visibility.Hidden;
			LabelUnknown.Visibility = Visibility.Hidden;
			unbekanntObjekt.Visibility = Visibility.Hidden;
			LabelMarked.Visibility = Visibility.Hidden;
			ButtonSelected.Visibility = Visibility.Hidden;
			LabelDnsError.Visibility = Visibility.Hidden;
			ButtonDnsError.Visibility = Visibility.Hidden;
			ButtonDisplay.Visibility = Visibility.Hidden;

			ImageChangeHostAndDesc.Visibility = Visibility.Hidden;

			domain = Environment.UserDomainName;

			// Set once here and again after SetLanguage, because this first gls call runs before
			// the ini file has chosen the language.
			ComboBoxOpenItem1.Content = gls("Öffnen");
			ComboBoxOpenItem1.IsEnabled = false;

			// The user domain is compared in lower case, so any casing of that name disables the
			// three menu items.
			if (domain.ToLower() == "zenriro") {
				MenuItemHelp.IsEnabled = false;
				MenuItemMoreTools.IsEnabled = false;
				MenuItemImprovement.IsEnabled = false;
			}

			sound = false;
			ImageSound.Visibility = Visibility.Hidden;
			ImageNoSound.Visibility = Visibility.Visible;

			ButtonCancelScan.Visibility = Visibility.Hidden;
			ButtonFilter.Visibility = Visibility.Visible;

			// Folder used by older versions; if LOCALAPPDATA is unset, the concatenation yields
			// just "\Temp\BridaVio".
			string oldtemp = Environment.GetEnvironmentVariable("LOCALAPPDATA") + "\\Temp\\BridaVio";

			// ReadIni may set gl_language to "default", and that is resolved from the operating
			// system before SetLanguage runs.
			ReadIni("BridaVio.ini");
			
			if (gl_language == "default") {
				GetOsDefaultLanguage();
			}
			
			SetLanguage();
			ComboBoxOpenItem1.Content = gls("Öffnen");

			// The migration is offered only when the data folder does not exist yet and the old
			// folder does; the data folder is created before the question, so it exists whatever
			// the answer.
			if (!Directory.Exists(this.localappdata)) {
				if (Directory.Exists(oldtemp)) {
					Directory.CreateDirectory(localappdata);
					if (MessageBox.Show(gls("Objects from an older BridaVio version were found. Should these objects be taken over?"), gls("BridaVio"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes) {
						StartProcess("cmd.exe", "/c xcopy /E /Y \"" + oldtemp + "\" \"" + localappdata + "\"", true);
						// Length - 8 cuts off the trailing "BridaVio" (8 characters), leaving the
						// Temp folder path, and "\BridaVio" is then added back.
						StartProcess("cmd.exe", "/c rmdir /S /Q \"" + oldtemp.Substring(0, oldtemp.Length - 8) + "\\BridaVio\"", false);
					} 
				}
			}

			// Covers a first start with no old folder to take over.
			if (!Directory.Exists(this.localappdata)) {
				Directory.CreateDirectory(this.localappdata);
			}

			// Directory part of the program path: a path like X:\a\b.exe gives X:\a; with no
			// backslash, owndir stays empty.
			string fullpath = Environment.GetCommandLineArgs()[0];
			int iFound = fullpath.LastIndexOf("\\");
			if (iFound > -1) {
				owndir = fullpath.Substring(0, iFound);
			}
			// temp is emptied on every start, while Snapshots, the monitor folders, Log, Options,
			// User and Configs persist.
			if (!Directory.Exists(this.pfad + "\\temp")) {
				Directory.CreateDirectory(this.pfad + "\\temp");
			} else {
				delete_folder_content(this.pfad + "\\temp");
			}
			if (!Directory.Exists(this.pfad + "\\Snapshots")) {
				Directory.CreateDirectory(this.pfad + "\\Snapshots");
			}
			if (!Directory.Exists(this.pfad + "\\MonitorIfExists")) {
				Directory.CreateDirectory(this.pfad + "\\MonitorIfExists");
			}
			if (!Directory.Exists(this.pfad + "\\MonitorIfNotExists")) {
				Directory.CreateDirectory(this.pfad + "\\MonitorIfNotExists");
			}
			if (!Directory.Exists(this.pfad + "\\MonitorIfStatusChange")) {
				Directory.CreateDirectory(this.pfad + "\\MonitorIfStatusChange");
			}
			if (!Directory.Exists(this.pfad + "\\Log")) {
				Directory.CreateDirectory(this.pfad + "\\Log");
			}
			if (!Directory.Exists(this.pfad + "\\Options")) {
				Directory.CreateDirectory(this.pfad + "\\Options");
			}
			if (!Directory.Exists(this.pfad + "\\User")) {
				Directory.CreateDirectory(this.pfad + "\\User");
			}

			// StatusGreen and StatusRed are also emptied at each start; they live below temp,
			// which was handled just above.
			if (!Directory.Exists(this.pfad + "\\temp\\StatusGreen")) {
				Directory.CreateDirectory(this.pfad + "\\temp\\StatusGreen");
			} else {
				delete_folder_content(this.pfad + "\\temp\\StatusGreen");
			}
			if (!Directory.Exists(this.pfad + "\\temp\\StatusRed")) {
				Directory.CreateDirectory(this.pfad + "\\temp\\StatusRed");
			} else {
				delete_folder_content(this.pfad + "\\temp\\StatusRed");
			}

			if (!Directory.Exists(this.pfad + "\\Configs")) {
				Directory.CreateDirectory(this.pfad + "\\Configs");
			}
			// unknownIP is created if missing but is not emptied before CopyEverythingToUnknownIP
			// runs.
			if (!Directory.Exists(this.pfad + "\\temp\\unknownIP")) {
				Directory.CreateDirectory(this.pfad + "\\temp\\unknownIP");
			}
			// With the folders in place, the open list and the display are filled before the
			// timers start.
			CopyEverythingToUnknownIP();
			Open_ComboBox_fuellen();
			DisplayObjects();
			TaktgeberStart();
			TaktgeberLesenStart();
			Timer1SecStart();

			SnapshotButtonAktualisieren();

			cmndSettingsCTRLV.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLV, Shortcut_ClickCTRLV));

			cmndSettingsCTRLO.InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLO, Shortcut_ClickCTRLO));

			cmndSettingsCTRLS.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLS, Shortcut_ClickCTRLS));

			cmndSettingsCTRLF.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLF, Shortcut_ClickCTRLF));

			// Key.D0, D8 and D9 are the top-row digit keys, not the numeric keypad.
			cmndSettingsCTRL0.InputGestures.Add(new KeyGesture(Key.D0, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRL0, Shortcut_ClickCTRL0));

			cmndSettingsCTRLG.InputGestures.Add(new KeyGesture(Key.G, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLG, Shortcut_ClickCTRLG));

			cmndSettingsCTRLR.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLR, Shortcut_ClickCTRLR));

			cmndSettingsCTRLQ.InputGestures.Add(new KeyGesture(Key.Q, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLQ, Shortcut_ClickCTRLQ));

			cmndSettingsCTRL8.InputGestures.Add(new KeyGesture(Key.D8, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRL8, Shortcut_ClickCTRL8));

			cmndSettingsCTRL9.InputGestures.Add(new KeyGesture(Key.D9, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRL9, Shortcut_ClickCTRL9));

			// OemPlus is the plus key on the main keyboard; Ctrl+Plus opens the add dialog through
			// AddObjects.
			cmndSettingsCTRLPlus.InputGestures.Add(new KeyGesture(Key.OemPlus, ModifierKeys.Control));
			CommandBindings.Add(new CommandBinding(cmndSettingsCTRLPlus, Shortcut_ClickCTRLPlus));

			// F1 is bound with no modifier, so the key alone opens help.
			cmndSettingsF1.InputGestures.Add(new KeyGesture(Key.F1, ModifierKeys.None));
			CommandBindings.Add(new CommandBinding(cmndSettingsF1, Shortcut_ClickF1));

			// The empty line separates the start of this run from earlier entries in the log.
			logg("");
			logg(gls("---------- BridaVio Version ") + gl_Version + gls(" wird gestartet ----------"));

			// An end flag left from an earlier run is deleted before the running flag is created
			// and the helper is started.
			if (File.Exists(pfad + "\\temp\\_ended.flag")) {
				File.Delete(pfad + "\\temp\\_ended.flag");
			}

			// File.Create returns an open stream; Close releases it so that the empty flag file is
			// not kept locked.
			File.Create(pfad + "\\temp\\_running.flag").Close();
			StartBridaVioHelperExe();
			gl_OwnMacAddress = GetMacAddress();
			gl_OwnIpAddress = GetOwnIp();
			Title = "BridaVio (" + gl_OwnIpAddress + ")";
			// GetOwnIp returns "?" when it has no address, and the title then drops the
			// parentheses.
			if (gl_OwnIpAddress == "?") {
				Title = "BridaVio";
			}

			// TimeSpan.Zero closes the splash at once, with no fade.
			splashScreen.Close(TimeSpan.Zero);
		}

		private void Shortcut_ClickCTRLV(object sender, RoutedEventArgs e) {
			LabelAdd.Visibility = Visibility.Visible;
			gl_start_inserting_from_clipboard = true;
		}

		private void Shortcut_ClickCTRLO(object sender, RoutedEventArgs e) {
			ComboBoxOpen.Focus();
			ComboBoxOpen.IsDropDownOpen = true;
		}

		private void Shortcut_ClickCTRLS(object sender, RoutedEventArgs e) {
			SaveCfgFile();
		}

		private void Shortcut_ClickCTRLF(object sender, RoutedEventArgs e) {
			RunFilterDlgBox();
		}

		private void Shortcut_ClickCTRL0(object sender, RoutedEventArgs e) {
			// Ctrl+0 resets the list font to 14, while Ctrl+8 and Ctrl+9 step it down and up.
			ListViewObjects.FontSize = 14;
		}

		private void Shortcut_ClickCTRLG(object sender, RoutedEventArgs e) {
			// Ctrl+G, Ctrl+R and Ctrl+Q only change the filter button's caption to the translated
			// text.
			ButtonFilter.Content = gls("antwortet");
		}

		private void Shortcut_ClickCTRLR(object sender, RoutedEventArgs e) {
			ButtonFilter.Content = gls("keine antwort");
		}

		private void Shortcut_ClickCTRLQ(object sender, RoutedEventArgs e) {
			ButtonFilter.Content = gls(" Filter...");
		}

		private void Shortcut_ClickCTRL8(object sender, RoutedEventArgs e) {
			DecreaseFontSize();
		}

		private void Shortcut_ClickCTRL9(object sender, RoutedEventArgs e) {
			IncreaseFontSize();
		}

		private void Shortcut_ClickCTRLPlus(object sender, RoutedEventArgs e) {
			AddObjects();
		}

		private void Shortcut_ClickF1(object sender, RoutedEventArgs e) {
			// Only the value "german" opens the German help page; any other language gets the
			// English one.
			if (gl_language == "german") {
				System.Diagnostics.Process.Start("http://www.help-de.example/hilfe.html");
			} else {
				System.Diagnostics.Process.Start("http://www.help-en.example/help.html");
			}
		}

		// removes blanks, tabs, LF (10) and CR (13)
		string TrimBlankTab1013(string text) {
			// Removes these characters everywhere in the text, not only at the ends: " host 1\r"
			// becomes "host1".
			return text.Replace(" ", "").Replace("\t", "").Replace("\n", "").Replace("\r", "");
		}

		/// <summary>
		/// Three input forms are handled: pipe-separated table rows, one name per line, and free
		/// text from which IP addresses are taken.
		/// </summary>
		private void InsertFromClipboard() {
			// Yields null when the clipboard holds no text, and the method then returns with the
			// label hidden.
			string clipboardcontent = Clipboard.GetData(DataFormats.Text) as string;
			string dnsname = "";
			if (clipboardcontent != null) {
				clipboardcontent = clipboardcontent.Trim();
			} else {
				LabelAdd.Visibility = Visibility.Hidden;
				return;
			}

			// Table rows: after the leading pipe, field 0 names the file, field 1 trimmed is its
			// first line and field 3 plus "|" its second; field 2 is not used.
			// "|srv1|Mail|x|note|" writes file srv1 holding "Mail" and "note|".
			if (clipboardcontent.StartsWith("|")) {
				try {
					// An empty line is skipped, like a row whose file cannot be written.
					foreach (string line in clipboardcontent.Split('\n')) {
						if (line == "") { continue; }
						string[] fields = line.Substring(1).Split('|');
						int counter = 0;
						string fieldZero = "", fieldOne = "", fieldThree = "";
						foreach (string field in fields) {
							if (counter == 0) { fieldZero = field.TrimEnd('\t'); }
							if (counter == 1) { fieldOne = field.TrimEnd('\t'); }
							// Runs on every pass, but only trims once field 1 has been captured.
							fieldOne = fieldOne.Trim();
							if (counter == 3) { fieldThree = field.TrimEnd('\t'); }
							counter++;
						}
						
						// A row whose file cannot be written is skipped; the other rows are still
						// written.
						try {
							StreamWriter Schreiber = new StreamWriter(pfad + "\\" + fieldZero, false, System.Text.Encoding.Default);
							Schreiber.WriteLine(fieldOne);
							Schreiber.WriteLine(fieldThree + "|");
							Schreiber.Close();
						} catch (Exception) {
						}
					}
					// The table form ends here; only an exception outside the per-row try falls
					// through to the plain form.
					LabelAdd.Visibility = Visibility.Hidden;
					return;
				} catch (Exception) {
				}
			}

			try {
				string[] s = clipboardcontent.Split('\n');
				foreach (string s1 in s) {
					string s2 = s1;
					if (s2.Contains(" ")) {
						s2 = s2.Substring(0, s2.IndexOf(" "));
					}
					// A line that ends up empty names the data folder itself, so the writer throws
					// and control moves to the catch below.
					StreamWriter Schreiber = new StreamWriter(pfad + "\\" + TrimBlankTab1013(s2), false, System.Text.Encoding.Default);
					Schreiber.Close();
				}
				LabelAdd.Visibility = Visibility.Hidden;
				return;
			} catch (Exception ex) {
				// The exception text is shown first; the single-name and IP-extraction paths below
				// run only after this catch.
				msg(ex.Message);
			}
			// Content under 30 characters with no space becomes one file; dnsname is still empty
			// here, so its first line is blank.
			if (clipboardcontent.Contains(" ") == false && clipboardcontent.Length < 30) {
				// keine leerzeichen und nicht zuuu lang
				try {
					StreamWriter Schreiber = new StreamWriter(pfad + "\\" + clipboardcontent, false, System.Text.Encoding.Default);
					Schreiber.WriteLine(dnsname);
					Schreiber.Close();
				} catch (Exception) {
				}
			} else {
				// IP Adressen finden und einzeln hinzufügen
				AddIpAddressesToList(clipboardcontent);
				// Each address found in the text gets a file holding its DNS name, and an address
				// whose lookup returns an empty name is not added.
				for (Int32 i = 0; i < FoundIpAddresses_counter; i++) {
					try {
						dnsname = GetDnsNameFromIp(FoundIpAddresses[i]);
						if (dnsname.Length > 0) {
							StreamWriter Schreiber = new StreamWriter(pfad + "\\" + FoundIpAddresses[i], false, System.Text.Encoding.Default);
							Schreiber.WriteLine(dnsname);
							Schreiber.Close();
						}
					} catch (Exception) {
					}
				}
			}
			LabelAdd.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// The DispatcherTimer runs on the UI thread, so no tick can run before the constructor
		/// returns, even though the handler is attached after Start.
		/// </summary>
		private void TaktgeberStart() {
			taktgeber.Interval = new TimeSpan(0, 0, 2);
			taktgeber.Start();
			taktgeber.Tick += taktgeber_tick;
		}

		private void TaktgeberLesenStart() {
			taktgeberlesen.Interval = new TimeSpan(0, 0, 0, 0, 200);
			taktgeberlesen.Start();
			taktgeberlesen.Tick += taktgeberlesen_tick;
		}

		private void Timer1SecStart() {
			Timer1Sec.Interval = new TimeSpan(0, 0, 0, 0, 1000);
			Timer1Sec.Start();
			Timer1Sec.Tick += Timer1Sec_tick;
		}

		private void Timer1Sec_tick(object sender, EventArgs e) {
			// The else branch keeps the counter at zero, and it also sets a negative value back to
			// zero.
			if (gl_NoLogging > 0) {
				gl_NoLogging--;
			} else {
				gl_NoLogging = 0;
			}

			gl_10SecCounter++;
			// The check passes on the 11th tick, and after the reset to zero the count starts
			// again, so this block runs every 11 seconds.
			if (gl_10SecCounter > 10) {
				gl_10SecCounter = 0;
				// This only records whether a process named BridaVioDisplay exists. It is not
				// checked more often than that.
				if (Process.GetProcessesByName("BridaVioDisplay").Length != 0) {
					gl_BridaVioDisplayIsRunning = true;
				} else {
					gl_BridaVioDisplayIsRunning = false;
				}
				// The DNS error label and button follow gl_DnsError only at this 11 second
				// cadence, not at the moment it changes.
				if (gl_DnsError > 0) {
					LabelDnsError.Visibility = Visibility.Visible;
					ButtonDnsError.Visibility = Visibility.Visible;
				} else {
					LabelDnsError.Visibility = Visibility.Hidden;
					ButtonDnsError.Visibility = Visibility.Hidden;
				}
			}
			gl_60SecCounter++;
			// Every 61 seconds the own address is read again, so the title follows a change of
			// network.
			if (gl_60SecCounter > 60) {
				gl_60SecCounter = 0;
				gl_OwnIpAddress = GetOwnIp();
				Title = "BridaVio (" + gl_OwnIpAddress + ")";
				if (gl_OwnIpAddress == "?") {
					Title = "BridaVio";
				}
			}
		}
	}
}
