namespace BridaVio;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

public partial class MainWindow :Window {

	/// <summary>
	/// The checks run from the largest size down so one call moves up exactly one step. In
	/// ascending order a size of 8 would cascade through every later check to 100. Sizes not in the
	/// list, and 100 itself, stay unchanged.
	/// </summary>
	void IncreaseFontSize() {
		if (ListViewObjects.FontSize ==  56) {
			ListViewObjects.FontSize = 100;
		}
		if (ListViewObjects.FontSize ==  36) {
			ListViewObjects.FontSize = 56;
		}
		if (ListViewObjects.FontSize ==  24) {
			ListViewObjects.FontSize = 36;
		}
		if (ListViewObjects.FontSize ==  18) {
			ListViewObjects.FontSize = 24;
		}
		if (ListViewObjects.FontSize ==  14) {
			ListViewObjects.FontSize = 18;
		}
		if (ListViewObjects.FontSize ==  12) {
			ListViewObjects.FontSize = 14;
		}
		if (ListViewObjects.FontSize ==  10) {
			ListViewObjects.FontSize = 12;
		}
		if (ListViewObjects.FontSize ==   8) {
			ListViewObjects.FontSize = 10;
		}
		if (ListViewObjects.FontSize ==   7) {
			ListViewObjects.FontSize = 8;
		}
		if (ListViewObjects.FontSize ==   6) {
			ListViewObjects.FontSize = 7;
		}
		if (ListViewObjects.FontSize ==   5) {
			ListViewObjects.FontSize = 6;
		}
		if (ListViewObjects.FontSize ==   4) {
			ListViewObjects.FontSize = 5;
		}
		if (ListViewObjects.FontSize ==   3) {
			ListViewObjects.FontSize = 4;
		}
		if (ListViewObjects.FontSize ==   2) {
			ListViewObjects.FontSize = 3;
		}
		if (ListViewObjects.FontSize ==   1) {
			ListViewObjects.FontSize = 2;
		}
	}

	/// <summary>
	/// Scans the pasted text for dotted IPv4 addresses. Each one found goes into FoundIpAddresses
	/// and also becomes an empty file named after the address in pfad. The returned string is
	/// always empty.
	/// </summary>
	string AddIpAddressesToList(string ClipText) {
		string foundips = "";
		string t = "";
		bool ip_was_found = false;
		FoundIpAddresses_counter = 0;
		for (int i = 0; i < ClipText.Length; i++) {
			ip_was_found = false;
			for (int k = 15; k > 6; k--) {
				try {
					// Near the end of the text Substring throws for windows that run past the end.
					// The empty catch skips them, so shorter windows are still tried.
					t = ClipText.Substring(i, k).Trim();
					if (IsIpAddress(t)) {
						StreamWriter sw1 = new StreamWriter(pfad + "\\" + t, false, Encoding.Default);
						sw1.Close();
						FoundIpAddresses[FoundIpAddresses_counter] = t;
						FoundIpAddresses_counter++;
						ip_was_found = true;
						// With k at most 15, subtracting 10 and the loop's own decrement leave k
						// below 7, so the first match ends the inner loop.
						k -= 10;
					}
				}
				catch (Exception) {
				}
			}
			if (ip_was_found) {
				// Together with the loop increment this moves six characters ahead, so the tail of
				// the address just found is not matched again at the next offset.
				i += 5;
			}
		}
		return foundips;
	}

	bool IsIpAddress(string text1) {
		bool b = false;
		if (text1 == null) {
			return false;
		}
		if (text1 == "") {
			return false;
		}
		// The pattern is anchored at both ends, so the whole trimmed text must be four
		// dot-separated decimal groups and nothing else.
		if (Regex.IsMatch(text1, @"^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$")) {
			b = true;
		}
		return b;
	}

	string GetDnsNameFromIp(string ip) {
		string dnsname = "";
		string output = string.Empty;
		string err = string.Empty;
		var proc = Process.Start(new ProcessStartInfo {
			FileName = "nslookup.exe",
			Arguments = ip,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WindowStyle = ProcessWindowStyle.Normal,
			UseShellExecute = false,
			CreateNoWindow = true,
			StandardOutputEncoding = System.Text.Encoding.GetEncoding(850)
		});
		// All of standard output is read before standard error, and both are read before
		// WaitForExit.
		using (var p = proc.StandardOutput) {
			output = p.ReadToEnd();
		}
		using (var p = proc.StandardError) {
			err = p.ReadToEnd();
		}
		proc.WaitForExit();
		proc.Close();
		// Splitting on '\r' leaves a leading '\n' on each line. Substring(6) therefore skips that
		// character plus "Name:", and Trim removes the padding. When several lines contain
		// "name:", the last one wins.
		string[] myArray = output.Split('\r');
		foreach (string t in myArray) {
			if (t.ToLower().Contains("name:")) {
				dnsname = t.Substring(6).Trim();
			}
		}
		return dnsname;
	}

	void StartBridaVioHelperExe() {
		try {
			Process proc = new Process();
			ProcessStartInfo procStartInfo = new ProcessStartInfo();
			proc.StartInfo = procStartInfo;
			procStartInfo.CreateNoWindow = true;
			procStartInfo.UseShellExecute = false;
			procStartInfo.FileName = owndir + "\\BridaVioHelper.exe";
			string arguments = "\"" + pfad + "\"";
			if (gl_LegacyMode) {
				arguments += " legacymode";
			}
			if (!gl_LegacyMode) {
				arguments += " newmode";
			}
			procStartInfo.Arguments = arguments;
			proc.Start();
		}
		catch (Exception ex1) {
			MessageBox.Show(ex1.Message + " " + (owndir + "\\BridaVioHelper.exe"));
		}
	}

	/// <summary>
	/// Flag file or deletion failures are ignored, so closing always goes on to clear the status
	/// folders and save the ini.
	/// </summary>
	void Window_Closing(object sender, CancelEventArgs e) {
		try {
			if (File.Exists(pfad + "\\temp\\_running.flag")) {
				File.Delete(pfad + "\\temp\\_running.flag");
			}
			if (File.Exists(pfad + "\\temp\\_resolvingnames.flag")) {
				File.Delete(pfad + "\\temp\\_resolvingnames.flag");
			}
			if (File.Exists(pfad + "\\temp\\_paused.flag")) {
				File.Delete(pfad + "\\temp\\_paused.flag");
			}
			if (!File.Exists(pfad + "\\temp\\_ended.flag")) {
				File.Create(pfad + "\\temp\\_ended.flag").Close();
			}
		}
		catch (Exception) {
		}
		delete_folder_content(localappdata + "\\temp\\unknownIP");
		delete_folder_content(localappdata + "\\temp\\StatusGreen");
		delete_folder_content(localappdata + "\\temp\\StatusRed");

		SaveIni("BridaVio.ini");
	}

	/// <summary>
	/// Objects are matched to AddedObjects by name. The timeout text is run through gls so it
	/// matches the status text in the current language.
	/// </summary>
	int DeleteRedObjects() {
		int RedObjectsCounter = 0;
		int GreenObjectsCounter = 0;
		LabelScan.Content = gls("Inaktive Objekte werden entfernt...");
		foreach (Teilnehmer TeilnehmerItem in ListViewObjects.Items) {
			for (int i = 0; i < gl_AddedObjectsCounter; i++) {
				if (TeilnehmerItem.Name == AddedObjects[i]) {
					if (TeilnehmerItem.Zugriffszeit.Contains(gls("Zeitüberschreitung"))) {
						RedObjectsCounter++;
						if (File.Exists(pfad + "\\" + AddedObjects[i])) {
							File.Delete(pfad + "\\" + AddedObjects[i]);
							DeleteFile(localappdata + "\\temp\\StatusGreen\\" + AddedObjects[i] + ".txt");
							DeleteFile(localappdata + "\\temp\\StatusRed\\" + AddedObjects[i] + ".txt");
						}
					}
					else {
						GreenObjectsCounter++;
					}
				}
			}
		}
		// If any red object was removed, the count is the added objects minus the red ones.
		// Otherwise it is the number of green objects seen.
		if (RedObjectsCounter > 0) {
			return (gl_AddedObjectsCounter - RedObjectsCounter);
		}
		else {
			return GreenObjectsCounter;
		}
	}

	/// <summary>
	/// Reads the .name files that RunPingMinusA redirects ping output into. Objects that already
	/// have a description are skipped.
	/// </summary>
	void ResolveNames() {
		LabelScan.Content = gls("Hostnamen werden ermittelt...");
		foreach (Teilnehmer TeilnehmerItem in ListViewObjects.Items) {
			if (TeilnehmerItem.Beschreibung == "" || TeilnehmerItem.Beschreibung == null) {
				for (int i = 0; i < gl_AddedObjectsCounter; i++) {
					if (TeilnehmerItem.Name == AddedObjects[i]) {
						if (File.Exists(pfad + "\\temp\\" + AddedObjects[i] + ".name")) {
							try {
								string line1 = "";
								StreamReader streamreader1 = new StreamReader(pfad + "\\temp\\" + AddedObjects[i] + ".name", Encoding.Default);
								while (streamreader1.Peek() != -1) {
									line1 = streamreader1.ReadLine();
									if (line1 == null) {
										line1 = "";
									}
									// The first line containing '[' is the one where ping shows
									// the host name followed by the bracketed address.
									if (line1.Contains("[")) {
										break;
									}
								}
								if (line1.Contains("[")) {
									int posi1 = line1.IndexOf("[");
									// Keeps the text before '[' and then only its last word, which
									// is the host name. A '[' at position 10 or earlier leaves the
									// line unchanged.
									if (posi1 > 10) {
										line1 = line1.Substring(0, posi1).Trim();
										posi1 = line1.LastIndexOf(" ");
										if (posi1 > -1) {
											line1 = line1.Substring(posi1).Trim();
										}
									}
								}
								else {
									line1 = "";
								}
								try {
									// Overwrites the object's file with just the resolved name. If
									// no '[' line was found, the name is empty.
									StreamWriter file1 = new StreamWriter(pfad + "\\" + AddedObjects[i], false, Encoding.Default);
									file1.WriteLine(line1);
									file1.Close();
								}
								catch (Exception ex1) {
									MessageBox.Show(ex1.Message);
								}
								streamreader1.Close();
							}
							catch (Exception) {
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each ping runs through cmd so its output can be redirected into a .name file. The process is
	/// not waited on, so the file appears later and is read by a later ResolveNames pass.
	/// </summary>
	void RunPingMinusA() {
		foreach (Teilnehmer TeilnehmerItem in ListViewObjects.Items) {
			if (TeilnehmerItem.Beschreibung == "" || TeilnehmerItem.Beschreibung == null) {
				for (int i = 0; i < gl_AddedObjectsCounter; i++) {
					if (TeilnehmerItem.Name == AddedObjects[i]) {
						// An existing .name file means the ping was already started, so each
						// object is pinged only once. The name is checked because it is pasted
						// straight into the cmd line.
						if (!File.Exists(pfad + "\\temp\\" + AddedObjects[i] + ".name") && IsSafeForCommandLine(AddedObjects[i])) {
							try {
								string arguments = "";
								Process proc = new Process();
								ProcessStartInfo procStartInfo = new ProcessStartInfo();
								proc.StartInfo = procStartInfo;
								procStartInfo.CreateNoWindow = true;
								procStartInfo.UseShellExecute = false;
								procStartInfo.FileName = "cmd.exe";
								procStartInfo.WindowStyle = ProcessWindowStyle.Normal;
								arguments = "/c ping -4 -n 1 -a -w 1000 " + AddedObjects[i] + " >\"" + pfad + "\\temp\\" + AddedObjects[i] + ".name\"";
								procStartInfo.Arguments = arguments;
								proc.Start();
							}
							catch (Exception) {
							}
						}
					}
				}
			}
		}
	}

	void ProzessStarten_NoWaitForExit(string befehl, string argumente) {
		try {
			Process myProc = new Process();
			ProcessStartInfo myProcStartInfo = new ProcessStartInfo();
			myProc.StartInfo = myProcStartInfo;
			myProcStartInfo.CreateNoWindow = true;
			myProcStartInfo.UseShellExecute = false;
			myProcStartInfo.FileName = befehl;
			myProcStartInfo.WindowStyle = ProcessWindowStyle.Normal;
			myProcStartInfo.Arguments = argumente;
			myProc.Start();
			myProc.Close();
		}
		catch (Exception ex) {
			MessageBox.Show(ex.Message);
		}
	}

	void ProzessStarten_WindowVisible(string befehl, string argumente) {
		try {
			Process myProc = new Process();
			ProcessStartInfo myProcStartInfo = new ProcessStartInfo();
			myProc.StartInfo = myProcStartInfo;
			myProcStartInfo.CreateNoWindow = false;
			myProcStartInfo.UseShellExecute = false;
			myProcStartInfo.FileName = befehl;
			myProcStartInfo.WindowStyle = ProcessWindowStyle.Normal;
			myProcStartInfo.Arguments = argumente;
			myProc.Start();
			myProc.Close();
		}
		catch (Exception ex1) {
			MessageBox.Show(ex1.Message);
		}
	}

	void RunArpMinusA() {
		try {
			string arguments = "";
			Process proc = new Process();
			ProcessStartInfo procStartInfo = new ProcessStartInfo();
			proc.StartInfo = procStartInfo;
			procStartInfo.CreateNoWindow = true;
			procStartInfo.UseShellExecute = false;
			procStartInfo.FileName = "cmd.exe";
			procStartInfo.WindowStyle = ProcessWindowStyle.Normal;
			// Not waited on, so arp.txt can still be missing or incomplete when
			// ReadMacAddressesFromArp runs. Read errors there are swallowed.
			arguments = "/c arp -a >\"" + pfad + "\\temp\\arp.txt\"";
			procStartInfo.Arguments = arguments;
			proc.Start();
		}
		catch (Exception ex1) {
			MessageBox.Show(ex1.Message);
		}
	}

	void ReadMacAddressesFromArp() {
		string line1 = "";
		string t = "";
		string mac1 = "";
		try {
			StreamReader streamreader1 = new StreamReader(pfad + "\\temp\\arp.txt", Encoding.Default);
			while (streamreader1.Peek() != -1) {
				line1 = streamreader1.ReadLine();
				t = line1.Trim();
				// The first column of an arp line is the IP address and the second is the physical
				// address.
				int pos1 = t.IndexOf(" ");
				if (pos1 > -1) {
					t = t.Substring(0, pos1);
					foreach (Teilnehmer TeilnehmerItem in ListViewObjects.Items) {
						if (TeilnehmerItem.IP == t) {
							mac1 = line1.Trim();
							pos1 = mac1.IndexOf(" ");
							if (pos1 > -1) {
								mac1 = mac1.Substring(pos1).Trim();
								pos1 = mac1.IndexOf(" ");
								if (pos1 > -1) {
									mac1 = mac1.Substring(0, pos1).Trim();
									// Dashes are dropped, so "00-1a-2b-3c-4d-5e" becomes
									// "001a2b3c4d5e". That is the 12-character form the MAC length
									// checks elsewhere expect.
									mac1 = mac1.Replace("-", "");
								}
								InsertMacInFile(pfad + "\\" + TeilnehmerItem.Name, mac1 + "|" + TeilnehmerItem.Vendor);
							}
						}
						if (mac1 == "") { //own mac adress is not in arp cache, so we have to get it manually and set it himself.
							if (TeilnehmerItem.IP == gl_OwnIpAddress) {
								mac1 = gl_OwnMacAddress;
								string vd = GetVendor(mac1);
								InsertMacInFile(pfad + "\\" + TeilnehmerItem.Name, mac1 + "|" + vd);
							}
						}
					}
				}
			}
			streamreader1.Close();
			// A second pass looks up vendors for objects that already have a MAC but no vendor
			// text.
			foreach (Teilnehmer TeilnehmerItem in ListViewObjects.Items) {
				if (TeilnehmerItem.Vendor.Length < 2 && TeilnehmerItem.Mac.Length > 2) {
					string vd = GetVendor(TeilnehmerItem.Mac);
					InsertMacInFile(pfad + "\\" + TeilnehmerItem.Name, TeilnehmerItem.Mac + "|" + vd);
				}
			}
		}
		catch (Exception) {
		}
	}

	/// <summary>
	/// The object file holds the name on line one and "mac|vendor" on line two. Line one is kept
	/// and line two is replaced. If the file cannot be read, the name line is written empty.
	/// </summary>
	void InsertMacInFile(string filename1, string mac_to_insert) {
		string name1 = "";
		try {
			StreamReader streamreader1 = new StreamReader(filename1, Encoding.Default);
			name1 = streamreader1.ReadLine();
			streamreader1.ReadLine();
			if (name1 == null) {
				name1 = "";
			}
			streamreader1.Close();
		}
		catch (Exception) {
		}
		try {
			StreamWriter file1 = new StreamWriter(filename1, false, Encoding.Default);
			file1.WriteLine(name1);
			file1.WriteLine(mac_to_insert);
			file1.Close();
		}
		catch (Exception ex1) {
			MessageBox.Show(ex1.Message);
		}
	}

	string GetVendor(string mac1) {
		string vendor = "";
		string line1 = "";
		try {
			StreamReader streamreader1 = new StreamReader(owndir + "\\oui.txt", Encoding.Default);
			while (streamreader1.Peek() != -1) {
				line1 = streamreader1.ReadLine();
				if (line1.Length > 19) {
					// Only the first six hex digits, the vendor prefix, are compared, ignoring
					// case. A MAC shorter than six characters throws, and the method then returns
					// an empty vendor.
					if (mac1.Substring(0, 6).ToLower() == (line1.Substring(0, 6)).ToLower()) {
						// The vendor text starts at column 22 of the oui.txt line.
						vendor = line1.Substring(22);
						break;
					}
				}
			}
			streamreader1.Close();
		}
		catch (Exception) {
		}
		return vendor;
	}

	/// <summary>
	/// Returns what follows the first space, trimmed. Text without a space gives an empty string,
	/// and tabs are not treated as separators.
	/// </summary>
	string DeleteFirstWord(string string1) {
		string t = "";
		int pos1 = string1.IndexOf(" ");
		if (pos1 > -1) {
			t = string1.Substring(pos1).Trim();
		}
		return t;
	}

	void ImageNeuesGeraet_MouseEnter(object sender, MouseEventArgs e) {
		Cursor = Cursors.Hand;
	}

	void ImageNeuesGeraet_MouseLeave(object sender, MouseEventArgs e) {
		Cursor = Cursors.Arrow;
	}

	void ImageNeuesGeraet_MouseUp(object sender, MouseButtonEventArgs e) {
		AddObjects();
	}

	void ImageMinusAuswahl_MouseEnter(object sender, MouseEventArgs e) {
		Cursor = Cursors.Hand;
	}

	void ImageMinusAuswahl_MouseLeave(object sender, MouseEventArgs e) {
		Cursor = Cursors.Arrow;
	}

	void ImageMinusAuswahl_Click(object sender, MouseButtonEventArgs e) {
		MarkierteObjekteLoeschen();
	}

	void ImageDiscoverMacs_MouseEnter(object sender, MouseEventArgs e) {
		Cursor = Cursors.Hand;
	}

	void ImageDiscoverMacs_MouseLeave(object sender, MouseEventArgs e) {
		Cursor = Cursors.Arrow;
	}

	void ImageDiscoverMacs_MouseUp(object sender, MouseButtonEventArgs e) {
		LabelScan.Content = gls("Mac-Adressen werden ermittelt...");
		LabelScan.Visibility = Visibility.Visible;
		gl_we_are_in_macdetectmode = true;
		RunArpMinusA();
	}

	void ImageEditObject_MouseEnter(object sender, MouseEventArgs e) {
		Cursor = Cursors.Hand;
	}

	void ImageEditObject_MouseLeave(object sender, MouseEventArgs e) {
		Cursor = Cursors.Arrow;
	}

	void ImageEditObject_MouseUp(object sender, MouseButtonEventArgs e) {
		Eigenschaften();
	}

	void ImageUnmark_MouseUp(object sender, MouseButtonEventArgs e) {
		ListViewObjects.SelectedItem = null;
	}

	void ImageUnmark_MouseEnter(object sender, MouseEventArgs e) {
		Cursor = Cursors.Hand;
	}

	void ImageUnmark_MouseLeave(object sender, MouseEventArgs e) {
		Cursor = Cursors.Arrow;
	}

	void ImageDeleteRed_MouseEnter(object sender, MouseEventArgs e) {
		Cursor = Cursors.Hand;
	}

	void ImageDeleteRed_MouseLeave(object sender, MouseEventArgs e) {
		Cursor = Cursors.Arrow;
	}

	void DeleteRedObjectsManually() {
		string t = gls("Alle roten Objekte entfernen?");
		if (MessageBox.Show(t, gls("Objekte löschen"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No) {
			return;
		}
		foreach (Teilnehmer TeilnehmerItem in ListViewObjects.Items) {
			if (TeilnehmerItem.Zugriffszeit.Contains(gls("Zeitüberschreitung"))) {
				try {
					if (File.Exists(pfad + "\\" + TeilnehmerItem.Name)) {
						File.Delete(pfad + "\\" + TeilnehmerItem.Name);
						DeleteFile(localappdata + "\\temp\\StatusGreen\\" + TeilnehmerItem.Name + ".txt");
						DeleteFile(localappdata + "\\temp\\StatusRed\\" + TeilnehmerItem.Name + ".txt");
					}
				}
				catch (Exception) {
				}
			}
		}
	}

	void ImageDeleteRed_MouseUp(object sender, MouseButtonEventArgs e) {
		DeleteRedObjectsManually();
	}

	void ImageDeleteGreen_MouseUp(object sender, MouseButtonEventArgs e) {
		DeleteGreenObjectsManually();
	}

	void DeleteGreenObjectsManually() {
		string t = gls("Alle grünen Objekte entfernen?");
		if (MessageBox.Show(t, gls("Objekte löschen"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No) {
			return;
		}
		foreach (Teilnehmer TeilnehmerItem in ListViewObjects.Items) {
			if (!TeilnehmerItem.Zugriffszeit.Contains(gls("Zeitüberschreitung"))) {
				try {
					if (File.Exists(pfad + "\\" + TeilnehmerItem.Name)) {
						File.Delete(pfad + "\\" + TeilnehmerItem.Name);
						DeleteFile(localappdata + "\\temp\\StatusGreen\\" + TeilnehmerItem.Name + ".txt");
						DeleteFile(localappdata + "\\temp\\StatusRed\\" + TeilnehmerItem.Name + ".txt");
					}
				}
				catch (Exception) {
				}
			}
		}
	}

	void ImageDeleteAll_MouseUp(object sender, MouseButtonEventArgs e) {
		DeleteAllObjectsManually();
	}

	void DeleteAllObjectsManually() {
		if (MessageBox.Show(gls("Alle Objekte entfernen?"), gls("Objekte löschen"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No) {
			return;
		}
		StartProcess("cmd.exe", "/c del /Q \"" + localappdata + "\\*.*\"", false);
		StartProcess("cmd.exe", "/c del /Q \"" + localappdata + "\\temp\\StatusGreen\\*.*\"", false);
		StartProcess("cmd.exe", "/c del /Q \"" + localappdata + "\\temp\\StatusRed\\*.*\"", false);
		ButtonFilter.Content = " Filter...";
		ButtonFilter.Background = Brushes.White;
		ImageFilterX.Visibility = Visibility.Hidden;
	}

	void ImagePoints_MouseUp(object sender, MouseButtonEventArgs e) {
		if (e.ChangedButton == MouseButton.Left) {
			var Image = sender as System.Windows.Controls.Image;
			var Menu = Image.ContextMenu;
			Menu.PlacementTarget = Image;
			Menu.IsOpen = true;
		}
	}

	void ButtonCancelScan_Click(object sender, RoutedEventArgs e) {
		LabelScan.Content = gls("Scan wird beendet...");
		gl_ScanModeCounter = 100;
		ButtonCancelScan.Visibility = Visibility.Hidden;
	}

	void ImageSnapshotNow_MouseUp(object sender, MouseButtonEventArgs e) {
		string dateiname = SnapshotErstellen();
		Process.Start("notepad.exe", pfad + "\\Snapshots\\" + dateiname);
	}

	/// <summary>
	/// Picks the fastest adapter whose address has at least 12 hex digits. Returns an empty string
	/// if none qualifies.
	/// </summary>
	string GetMacAddress() {
		string macAddresses = string.Empty;
		long maxSpeed = -1; // set start
		foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()) {
			string tempMac = nic.GetPhysicalAddress().ToString();
			if (nic.Speed > maxSpeed && !string.IsNullOrEmpty(tempMac) && tempMac.Length >= 12) {
				maxSpeed = nic.Speed;
				macAddresses = tempMac;
			}
		}
		return macAddresses;
	}

	public static string GetOwnIp() {
		string part1 = "?";
		string value2 = "?";
		foreach (IPAddress a in Dns.GetHostEntry(Dns.GetHostName()).AddressList) {
			if (a.AddressFamily.ToString() == "InterNetwork") {
				part1 = a.ToString();
			}
		}
		try {
			// Connecting a UDP socket sends no packet. It only makes the system choose the local
			// address of the outgoing route, which is returned. On failure the result stays "?".
			using (Socket s2 = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP)) {
				s2.Connect("8.8.8.8", 65530);
				value2 = (s2.LocalEndPoint as IPEndPoint).Address.ToString();
			}
		}
		catch (Exception) {
		}
		return value2;
	}

	void Wol_ContextMenu(object sender, RoutedEventArgs e) {
		WolDlgBox WolDlgBoxItem = new WolDlgBox();
		WolDlgBoxItem.LabelSubnetMask.Content = gls("Subnetzmaske für Wake-On-Lan:");
		WolDlgBoxItem.CheckBoxPing.Content = gls("Ping auf Objekte ausführen");
		WolDlgBoxItem.ButtonOK.Content = gls("Aufwecken");
		WolDlgBoxItem.ButtonCancel.Content = gls("Abbrechen");
		WolDlgBoxItem.TextBlockWakeOnLan.Text = gls("Erfahren Sie, wie Sie Ihre Clients und das Netzwerk für Wake-On-Lan fit machen");
		string subnetmask = "";
		try {
			StreamReader sr1 = new StreamReader(pfad + "\\Options\\SubnetMask.txt", Encoding.Default);
			// The last line longer than three characters wins. With none, the mask defaults to
			// 255.255.255.0.
			while (sr1.Peek() != -1) {
				subnetmask = sr1.ReadLine();
				if (subnetmask.Length > 3) {
					WolDlgBoxItem.TextBoxSubnetMask.Text = subnetmask;
				}
			}
			sr1.Close();
		}
		catch (Exception) {
		}
		if (WolDlgBoxItem.TextBoxSubnetMask.Text == "") {
			WolDlgBoxItem.TextBoxSubnetMask.Text = "255.255.255.0";
			WolDlgBoxItem.TextBoxSubnetMask.SelectAll();
		}
		int ObjectsToWakeUpCount = 0;
		int ObjectsNoMacCount = 0;
		int AllSelectedObjects = 0;
		foreach (Teilnehmer TeilnehmerItem in ListViewObjects.SelectedItems) {
			// 12 characters is the length of a dash-free MAC. Anything shorter cannot be woken.
			if (TeilnehmerItem.Mac.Length >= 12) {
				ObjectsToWakeUpCount += 1;
			}
			else {
				ObjectsNoMacCount += 1;
			}
			AllSelectedObjects += 1;
		}
		WolDlgBoxItem.LabelAll.Content = AllSelectedObjects.ToString() + gls(" Objekt(e) ausgewählt");
		WolDlgBoxItem.LabelWakup.Content = gls("Objekte, die geweckt werden können: ") + ObjectsToWakeUpCount.ToString();
		WolDlgBoxItem.LabelNoMac.Content = gls("Objekte ohne gültige Mac-Adresse: ") + ObjectsNoMacCount.ToString();
		if (ObjectsToWakeUpCount == 0) {
			WolDlgBoxItem.ButtonOK.IsEnabled = false;
		}
		if (ObjectsNoMacCount > 0) {
			WolDlgBoxItem.LabelNoMac.Foreground = Brushes.Red;
			WolDlgBoxItem.LabelArrow.Foreground = Brushes.Red;
		}
		else {
			WolDlgBoxItem.LabelNoMac.Foreground = Brushes.Green;
			WolDlgBoxItem.LabelArrow.Foreground = Brushes.Green;
		}

		// The flag stays set while the modal dialog is open and is cleared at the end whatever the
		// result.
		gl_DialogBoxIsOpened = true;
		WolDlgBoxItem.ShowDialog();
		if (WolDlgBoxItem.DialogResult.HasValue) {
			if (WolDlgBoxItem.DialogResult.Value) {
				try {
					StreamWriter sw1 = new StreamWriter(pfad + "\\Options\\SubnetMask.txt", false, Encoding.Default);
					sw1.WriteLine(WolDlgBoxItem.TextBoxSubnetMask.Text);
					sw1.Close();
				}
				catch (Exception) {
				}
				foreach (Teilnehmer TeilnehmerItem in ListViewObjects.SelectedItems) {
					string hostname = TeilnehmerItem.Name;
					string mac = TeilnehmerItem.Mac;
					string ip = Hostname_zu_IP(hostname);
					string broadcast = Broadcastadresse_Ermitteln(ip, WolDlgBoxItem.TextBoxSubnetMask.Text);
					// Every value is pasted into the cmd line unquoted, so each one is checked
					// first.
					if (TeilnehmerItem.Mac.Length >= 12 && IsSafeForCommandLine(hostname) && IsSafeForCommandLine(mac) && IsSafeForCommandLine(broadcast)) {
						try {
							Process proc = new Process();
							ProcessStartInfo procStartInfo = new ProcessStartInfo();
							proc.StartInfo = procStartInfo;
							procStartInfo.CreateNoWindow = false;
							procStartInfo.UseShellExecute = false;
							procStartInfo.FileName = "cmd.exe";
							procStartInfo.WindowStyle = ProcessWindowStyle.Normal;
							if (!(WolDlgBoxItem.CheckBoxPing.IsChecked == true)) {
								// Piping through find with a string that never occurs hides
								// wol.exe's output in the console.
								procStartInfo.Arguments = "/c (\"" + owndir + "\\wol.exe\" " + mac + " " + broadcast + ") |find \"abcdef\" "; //startet wol.exe um den Computer anzuschalten
							}
							else {
								procStartInfo.Arguments = "/c (\"" + owndir + "\\wol.exe\" " + mac + " " + broadcast + ") |find \"abcdef\"  & ping.exe -t " + hostname;
								//startet wol.exe um den Computer anzuschalten
							}
							proc.Start();
							logg(gls("Computer aufwecken --> wol.exe ") + mac + " " + broadcast + " --> " + hostname);
							proc.Close();
						}
						catch (Exception) {
						}
					}
				}
			}
		}
		gl_DialogBoxIsOpened = false;
	}

	void Shutdown_ContextMenu(object sender, RoutedEventArgs e) {
		ShutdownDlgBox ShutdownDlgBoxItem = new ShutdownDlgBox();
		gl_DialogBoxIsOpened = true;
		ShutdownDlgBoxItem.Title = gls("Herunterfahren");
		ShutdownDlgBoxItem.LabelAll.Content = gls("Computer herunterfahren (Windows)");
		ShutdownDlgBoxItem.TextBoxExplain1.Text = gls("Zum Herunterfahren von Computern benötigen Sie Adminrechte oder explizit das Shutdown-Recht auf dem entfernten Rechner.");
		ShutdownDlgBoxItem.LabelDelay.Content = gls("Verzögerung beim Herunterfahren:");
		ShutdownDlgBoxItem.LabelSeconds.Content = gls("Sekunden");
		ShutdownDlgBoxItem.LabelExplain1.Content = gls("Möchten Sie wirklich          Computer herunterfahren?");
		ShutdownDlgBoxItem.ButtonOK.Content = gls("Herunterfahren");
		ShutdownDlgBoxItem.ButtonCancel.Content = gls("Abbrechen");
		if (gl_language == "english") {
			// The English label text has a different width, so the count label is moved to sit
			// inside the sentence gap.
			ShutdownDlgBoxItem.LabelCount.Margin = new Thickness(196, 158, 0, 0);
		}
		int ObjectsCount = ListViewObjects.SelectedItems.Count;
		ShutdownDlgBoxItem.LabelCount.Content = ObjectsCount.ToString();
		ShutdownDlgBoxItem.ShowDialog();
		if (ShutdownDlgBoxItem.DialogResult.HasValue) {
			if (ShutdownDlgBoxItem.DialogResult.Value) {
				foreach (Teilnehmer TeilnehmerItem in ListViewObjects.SelectedItems) {
					string hostname = TeilnehmerItem.Name;
					// The delay text comes straight from the dialog into the command line, so it
					// is checked like the host name.
					if (!IsSafeForCommandLine(hostname) || !IsSafeForCommandLine(ShutdownDlgBoxItem.TextBoxWait.Text)) {
						continue;
					}
					try {
						Process proc = new Process();
						ProcessStartInfo procStartInfo = new ProcessStartInfo();
						proc.StartInfo = procStartInfo;
						procStartInfo.CreateNoWindow = false;
						procStartInfo.UseShellExecute = false;
						procStartInfo.FileName = "cmd.exe";
						procStartInfo.WindowStyle = ProcessWindowStyle.Normal;
						// "timeout /t 5" keeps the window open long enough to read shutdown.exe's
						// result.
						procStartInfo.Arguments = "/c shutdown.exe /s /t " + ShutdownDlgBoxItem.TextBoxWait.Text + " /m \\\\" + hostname + " & timeout /t 5";
						proc.Start();
						logg(gls("Computer herunterfahren --> shutdown.exe /s /t ") + ShutdownDlgBoxItem.TextBoxWait.Text + " /m \\\\" + hostname);
						proc.Close();
					}
					catch (Exception) {
					}
				}
			}
		}
		gl_DialogBoxIsOpened = false;
	}

	void CancelShutdown_ContextMenu(object sender, RoutedEventArgs e) {
		// Each object opens its own visible cmd window, so the count is capped at 200.
		if (ListViewObjects.SelectedItems.Count > 200) {
			msg("Maximum allowed: 200 objects");
			return;
		}
		gl_DialogBoxIsOpened = true;
		foreach (Teilnehmer TeilnehmerItem in ListViewObjects.SelectedItems) {
			string hostname = TeilnehmerItem.Name;
			if (!IsSafeForCommandLine(hostname)) {
				continue;
			}
			try {
				Process proc = new Process();
				ProcessStartInfo procStartInfo = new ProcessStartInfo();
				proc.StartInfo = procStartInfo;
				procStartInfo.CreateNoWindow = false;
				procStartInfo.UseShellExecute = false;
				procStartInfo.FileName = "cmd.exe";
				procStartInfo.WindowStyle = ProcessWindowStyle.Normal;
				procStartInfo.Arguments = "/c shutdown.exe /a /m \\\\" + hostname + " & timeout /t 5";
				proc.Start();
				proc.Close();
			}
			catch (Exception) {
			}
		}
		gl_DialogBoxIsOpened = false;
	}

	/// <summary>
	/// The subnet's broadcast address, (ip AND mask) OR (NOT mask). Null when ip or mask is no IPv4
	/// address; IsSafeForCommandLine refuses null.
	/// </summary>
	string Broadcastadresse_Ermitteln(string ip, string mask) {
		IPAddress ipAddress, maskAddress;
		if (!IPAddress.TryParse(ip, out ipAddress) || !IPAddress.TryParse(mask.Trim(), out maskAddress)
			|| ipAddress.AddressFamily != AddressFamily.InterNetwork || maskAddress.AddressFamily != AddressFamily.InterNetwork) {
			return null;
		}
		byte[] address = ipAddress.GetAddressBytes();
		byte[] maskBytes = maskAddress.GetAddressBytes();
		for (int i = 0; i < 4; i++) {
			address[i] = (byte)((address[i] & maskBytes[i]) | ~maskBytes[i]);
		}
		return new IPAddress(address).ToString();
	}

	string Hostname_zu_IP(string Hostname) {
		string ip = "0.0.0.0";
		try {
			ip = Dns.GetHostEntry(Hostname).AddressList[0].ToString();
		}
		catch (Exception) {
		}
		return ip;
	}

	/// <summary>
	/// Null is rejected. The listed characters are cmd operators, quotes, variable markers and line
	/// breaks. Spaces are still allowed.
	/// </summary>
	static bool IsSafeForCommandLine(string value) {
		if (value == null) {
			return false;
		}
		return value.IndexOfAny(new char[] { '&', '|', '<', '>', '^', '"', '%', '(', ')', '\r', '\n' }) < 0;
	}
}
