using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.NetworkInformation;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace BridaVio
{
	/// <summary>
	/// Interaktionslogik für MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		// Periodische Abfrage, die nicht vom Benutzer initialisiert wird:
		private void taktgeber_tick(object sender, EventArgs e)
		{

			//==================================================================
			// das liest jedes gewollte Element aus ListViewObjects
			gl_aktuell_markiertes_element_alt = gl_aktuell_markiertes_element;
			if (ListViewObjects.SelectedItems.Count == 1)
			{
				// nur, wenn genau 1 Element markiert ist, wird auch dessen Index ausgelesen
				gl_aktuell_markiertes_element = ListViewObjects.SelectedIndex;

				if (gl_aktuell_markiertes_element == gl_aktuell_markiertes_element_alt)
				{
					gl_same_single_element_since = gl_same_single_element_since + 1;
				}
				else
				{
					gl_same_single_element_since = 0;
				}
			}
			else
			{
				gl_aktuell_markiertes_element = -1;
				gl_same_single_element_since = 0;
			}
			// wenn der DIA aufgerufen wird, ist hier alles auf null setzen, und das aktuelle gewaehlte Element wird nicht mehr gelesen
			if (gl_DialogBoxIsOpened == true) gl_same_single_element_since = 0;
			//==================================================================

			DisplayObjects();

			// kontrolle zur Synchronisation
			if (kontrolle == 1)
			{
				ListeAktualisieren();
				kontrolle = 0;
			}
			else
			{
				// das Ermitteln der Anzahl der Objekt-Dateien passiert genau hier, danach wird geguckt, ob die sich geändert hat
				// ob also direkt aus dem BridaVio heraus oder von Aussen/von Hand in den Ordner Objects etwas verändert worden ist
				anzahlDaten = GetDevicesCountFromFilesystem();
				if (anzahlDaten != uebergabevar)
				{
					// wenn die Zahl der Objekte sich geaendert hat, ist was passiert, also neu aufbauen
					ListeAktualisieren();
					kontrolle = 0;
				}
			}


			if (gl_we_are_in_scanmode == true)
			{
				int anzahl_loops = gl_ScanUntil;

				int scanning_phase_2 = 5;
				int scanning_phase_3 = 3;

				if (gl_ScanModeCounter == 0)
				{
					ProzessStarten_NoWaitForExit("cmd.exe", "/c del /Q \"" + pfad + "\\temp\\*.name\"");
				}

				if (gl_AddedObjectsCounter > 40)
				{
					//nur 1 Class-C, Zeitspanne: normal
					anzahl_loops = gl_ScanUntil;
					scanning_phase_2 = 8;
					scanning_phase_3 = 6;
				}
				if (gl_AddedObjectsCounter > 140)
				{
					//3 Class-C, Zeitspanne: verlängert
					anzahl_loops = gl_ScanUntil;
					scanning_phase_2 = 10;
					scanning_phase_3 = 8;
				}
				if (gl_AddedObjectsCounter > 190)
				{
					//4 Class-C, Zeitspanne: verlängert
					anzahl_loops = gl_ScanUntil;
					scanning_phase_2 = 11;
					scanning_phase_3 = 9;
				}
				if (gl_AddedObjectsCounter > 240)
				{
					//5 oder mehr Class-C, Zeitspanne: verlängert
					anzahl_loops = gl_ScanUntil;
					scanning_phase_2 = 13;
					scanning_phase_3 = 11;
				}

				gl_ScanModeCounter++;

				int objectscount_res = 0;
				int objectscount_nores = 0;
				try
				{
					objectscount_res = int.Parse(LabelResponseCount.Content.ToString());
					objectscount_nores = int.Parse(LabelNoResponseCount.Content.ToString());
				}
				catch (Exception exc)
				{
				}

				// pruefe, ob alle Objekte die auf Antwort/keine Antwort pruefung stehen,
				// ein Ergebnis haben, ansonsten die Zeitueberschreitung erhoehen

				if (gl_ScanModeCounter == scanning_phase_3 - 1 && objectscount_res + objectscount_nores < uebergabevar && gl_MAX_SCANMODEEXTENSION > 0)
				{
					gl_ScanModeCounter -= 1;
					gl_ScanUntil += 1;
					gl_MAX_SCANMODEEXTENSION -= 1;
				}

				if (gl_ScanModeCounter < anzahl_loops)
				{
					// wenn globale Variable gesetzt ist, werden nur aktive Clients behalten
					if (gl_ScanModeCounter > scanning_phase_3 && gl_ScanModeCounter <= scanning_phase_2 && gl_keep_only_actives == true)
						if (DeleteRedObjects() > 0)
							gl_there_are_green_objects = true;

					// scanning_phase_2:... alle Objekte pingen

				    if (gl_ScanModeCounter == scanning_phase_2)
				    {                                       
                        Thread scan_thread = new Thread(RunPingMinusA);
                        if (scan_thread.ThreadState != System.Threading.ThreadState.Running)
						{
							scan_thread.Start();
						}
					}

					if (gl_ScanModeCounter >= scanning_phase_2)
					{
						if (gl_resolve_hostnames == true)
						{
							if (gl_there_are_green_objects == true || gl_keep_only_actives == false)
							{
								// flag-Datei setzen, ggf. anlegen, wenn es sie noch nicht gibt
								// anlegen
								if (System.IO.File.Exists(pfad + "\\temp\\_resolvingnames.flag") == false)
								{
									System.IO.File.Create(pfad + "\\temp\\_resolvingnames.flag").Close();
								}
								// Hostnamen ueberpruefen (DNS-Query)
								ResolveNames();
							}
							else
							{
								gl_ScanModeCounter = anzahl_loops;
							}
						}
						else
						{
							gl_ScanModeCounter = anzahl_loops;
						}

					}
				}
				else
				{
					// Anzahl wiederholungen ist erreicht, gl_ScanModeCounter counter ist wieder auf 0 und wir sind nicht mehr im scanmode
					gl_we_are_in_scanmode = false;
					gl_ScanModeCounter = 0;

					LabelScan.Visibility = System.Windows.Visibility.Hidden;
					ButtonCancelScan.Visibility = System.Windows.Visibility.Hidden;

					// flag-Datei loeschen, ist jetzt nicht mehr noetig
					try
					{
						if (System.IO.File.Exists(pfad + "\\temp\\_resolvingnames.flag"))
						{
							System.IO.File.Delete(pfad + "\\temp\\_resolvingnames.flag");
						}
					}
					catch (Exception exc)
					{
					}

				}

			} // <-- ende if (im Suchmodus)
			else
			{
				// flag-Datei loeschen, ist jetzt auch nicht mehr noetig, aber wir sind beim Starten oder wir haben scanning abgebrochen
				try
				{
					if (System.IO.File.Exists(pfad + "\\temp\\_resolvingnames.flag"))
					{
						System.IO.File.Delete(pfad + "\\temp\\_resolvingnames.flag");
					}
				}
				catch (Exception exc)
				{
				}

			}


			if (gl_we_are_in_macdetectmode == true)
			{
				gl_MacDetectModeCounter++;
				if (gl_MacDetectModeCounter < 5)
				{
					ReadMacAddressesFromArp();
				}
				else
				{
					// Anzahl wiederholungen ist erreicht, counter ist wieder auf 0 und wir sind nicht mehr im scanmode
					gl_we_are_in_macdetectmode = false;
					gl_MacDetectModeCounter = 0;
					LabelScan.Visibility = System.Windows.Visibility.Hidden;
				}

			} // <-- ende if (fuer im macdetectmode)

		} // <-- private void taktgeber_tick


		////////////////////////////////////////////



		// wird alle x Sekunden aufgerufen:
		private void taktgeberlesen_tick(object sender, EventArgs e)
		{

			DateTime now = System.DateTime.Now;

			if (CheckBoxSnapshot.IsChecked == true)
			{
				if (now.Subtract(snapshot_time).TotalMilliseconds >= snapshot_alle_x_sekunden * 1000)
				{
					SnapshotErstellen();
				}
			}

			button_aktualisieren_counter++;
			if (button_aktualisieren_counter >= 50)
			{
				// Sicherheits-Aktualisierung des Snapshot-Buttons (falls mal Dateien verloren gehen), (Endlosschleife verhindern)
				button_aktualisieren_counter = 0;
				SnapshotButtonAktualisieren();
			}


			if (gl_start_inserting_from_clipboard == true)
			{
				gl_start_inserting_from_clipboard = false;
				InsertFromClipboard();
			}

        } // <-- private void taktgeberlesen_tick



        private void ListeAktualisieren()
		{
			// Wenn Programmdateien fehlen, beenden
			if (folder.Exists != true)
			{
				MessageBox.Show(gls("Der angegebene Dateipfad existiert nicht!"));
				return;
			}

			DisplayObjects();
		}


		// In dieser Prozedur/Funktion wird die Liste eingelesen und entsprechend ausgegeben
		private void DisplayObjects()
		{
			pruefArray.Clear();
			zeitListe.Clear();
			gl_DnsError = 0;

			List<Teilnehmer> treeItemList = new List<Teilnehmer>();

			markierte_Elemente_sichern();
			PingMonitoreEinlesen();

			string beschreibung = "";
			foreach (System.IO.FileInfo all_files in folder.GetFiles())
			{

				// Letzten Status lesen:
				string antwort = PingAntwortDateienLesen(all_files.Name);


				beschreibung = "";
				string s_mac = "";
				string s_vendor = "";
				try
				{
					// Beschreibung lesen:
					StreamReader d = new StreamReader(pfad + "\\" + all_files.Name, Encoding.Default);
					beschreibung = d.ReadLine();
					s_mac = d.ReadLine();
					if (beschreibung == null) beschreibung = "";
					if (s_mac == null) s_mac = "";
					d.Close();
				}
				catch (Exception excep)
				{
				}

				int position = s_mac.IndexOf("|");
				if (position > -1)
				{
					s_vendor = s_mac.Substring(position + 1);
					s_mac = s_mac.Substring(0, position);
				}

				// IP Adresse anhand des Objektnamens ermitteln:
				string ip = GetDNS(all_files.Name, 1000);
				if (ip == "0.0.0.0")
				{
					WriteFile(localappdata + "\\temp\\" + all_files.Name + ".txt", "Timeout");
				}

				DateTime der_Zeitpunkt = System.DateTime.Now;

				// Status mit dem bisherigen Listeneintrag und den Ping-Monitoren abgleichen:
				foreach (Teilnehmer listeneintrag in ListViewObjects.Items)
				{
					string monitor_flag = "";
					for (int i = 0; i < anzahl_PingMonitore_IfExists; i++)
					{
						if (listeneintrag.Name.ToLower() == PingMonitore_IfExists[i].ToLower())
						{
							monitor_flag = "(Monitor+) ";
						}
					}
					if (monitor_flag == "")
					{
						for (int i = 0; i < anzahl_PingMonitore_IfNotExists; i++)
						{
							if (listeneintrag.Name.ToLower() == PingMonitore_IfNotExists[i].ToLower())
							{
								monitor_flag = "(Monitor-) ";
							}
						}
					}
					if (monitor_flag == "")
					{
						for (int i = 0; i < anzahl_PingMonitore_IfStatusChange; i++)
						{
							if (listeneintrag.Name.ToLower() == PingMonitore_IfStatusChange[i].ToLower())
							{
								monitor_flag = "(Monitor+-) ";
							}
						}
					}

					if (listeneintrag.Name == all_files.Name)
					{
						string eintrag_name = listeneintrag.Name;
						string ip_address = listeneintrag.IP;
						string beschreibung_zusatz = "";
						if (listeneintrag.Beschreibung.Trim() != "")
						{
							beschreibung_zusatz = " (" + listeneintrag.Beschreibung + ")";
						}

						if (listeneintrag.IP.ToLower().Contains(gls("unbekannt"))) antwort = gls("keine Antwort");

						// wenn das Objekt nicht im Ping-Monitor steht oder wenn es im Ping-Monitor steht und Antwort nicht positiv ist;
						//   Prüfung vorher, ob Datei leer
						//   leere Datein melden immer "keine Antwort"
						// sonst, wenn positive Antwort aus dem PingMonitor steht, nicht melden, dann bleibt der gesetzte Zustand bestehen

						// antwortet <--> antwortet
						if (antwort.ToLower().Contains(gls("antwortet")) && listeneintrag.Status.ToLower().Contains(gls("antwortet")))
						{
							antwort = listeneintrag.Status;

							// den Monitor-Prefixe zerstoeren, falls vorhanden
							antwort = antwort.Replace("(Monitor+) ", "");
							antwort = antwort.Replace("(Monitor-) ", "");
							antwort = antwort.Replace("(Monitor+-) ", "");
							antwort = monitor_flag + antwort;

							// der Monitor wird informiert, falls das Objekt in der Monitorliste (+) steht
							if (antwort.Contains("(Monitor+)")) PingNotifier("antwort", listeneintrag.Name, listeneintrag.Beschreibung);
						}

						// wird ermittelt... <--> antwortet
						if (antwort.ToLower().Contains(gls("antwortet")) && listeneintrag.Status.ToLower().Contains(gls("wird ermittelt...")))
						{
							antwort = gls("antwortet seit ") + der_Zeitpunkt.ToString() + gls(" (immer)");
							if (gl_NoLogging == 0) logg("+ " + eintrag_name + beschreibung_zusatz + " [" + ip_address + gls("] antwortet (") + antwortzeit.Trim() + ")");
						}

						// keine Antwort <--> antwortet
						if (antwort.ToLower().Contains(gls("antwortet")) && listeneintrag.Status.ToLower().Contains(gls("keine antwort")))
						{
							if (sound == true) Console.Beep(500, 200);
							antwort = gls("antwortet seit ") + der_Zeitpunkt.ToString();

							// den Monitor-Prefixe zerstoeren, falls vorhanden
							antwort = antwort.Replace("(Monitor+) ", "");
							antwort = antwort.Replace("(Monitor-) ", "");
							antwort = antwort.Replace("(Monitor+-) ", "");
							antwort = monitor_flag + antwort;

							// der Monitor wird informiert, falls das Objekt in der Monitorliste (+) steht
							if (antwort.Contains("(Monitor+)")) PingNotifier("antwort", listeneintrag.Name, listeneintrag.Beschreibung);
							if (antwort.Contains("(Monitor+-)")) PingNotifier("antwort_statuswechsel", listeneintrag.Name, listeneintrag.Beschreibung);

							if (gl_NoLogging == 0) logg("+ " + eintrag_name + beschreibung_zusatz + " [" + ip_address + gls("] antwortet jetzt (") + antwortzeit.Trim() + ")");
						}


						// keine Antwort <--> keine Antwort
						if (antwort.ToLower().Contains(gls("keine antwort")) && listeneintrag.Status.ToLower().Contains(gls("keine antwort")))
						{
							antwort = listeneintrag.Status;
							// den Monitor-Prefixe zerstoeren, falls vorhanden
							antwort = antwort.Replace("(Monitor+) ", "");
							antwort = antwort.Replace("(Monitor-) ", "");
							antwort = antwort.Replace("(Monitor+-) ", "");
							antwort = monitor_flag + antwort;

							// der Monitor wird informiert, falls das Objekt in der Monitorliste (+) steht
							if (antwort.Contains("(Monitor-)")) PingNotifier("keineantwort", listeneintrag.Name, listeneintrag.Beschreibung);
						}

						// wird ermittelt... <--> keine Antwort
						if (antwort.ToLower().Contains(gls("keine antwort")) && listeneintrag.Status.ToLower().Contains(gls("wird ermittelt...")))
						{
							antwort = gls("keine Antwort seit ") + der_Zeitpunkt.ToString() + gls(" (nie)");
							if (!antwort.Contains("(Monitor+)")) antwort = monitor_flag + antwort;
							if (gl_NoLogging == 0) logg("- " + eintrag_name + beschreibung_zusatz + " [" + ip_address + gls("] keine Antwort"));
						}

						// antwortet <--> keine Antwort
						if (antwort.ToLower().Contains(gls("keine antwort")) && listeneintrag.Status.ToLower().Contains(gls("antwortet")))
						{
							if (sound == true) Console.Beep(2000, 300);
							antwort = gls("keine Antwort seit ") + der_Zeitpunkt.ToString();

							// den Monitor-Prefixe zerstoeren, falls vorhanden
							antwort = antwort.Replace("(Monitor+) ", "");
							antwort = antwort.Replace("(Monitor-) ", "");
							antwort = antwort.Replace("(Monitor+-) ", "");
							antwort = monitor_flag + antwort;

							// der Monitor wird informiert, falls das Objekt in der Monitorliste (+) steht
							if (antwort.Contains("(Monitor-)")) PingNotifier("keineantwort", listeneintrag.Name, listeneintrag.Beschreibung);
							if (antwort.Contains("(Monitor+-)")) PingNotifier("keineantwort_statuswechsel", listeneintrag.Name, listeneintrag.Beschreibung);

							if (gl_NoLogging == 0) logg("- " + eintrag_name + beschreibung_zusatz + " [" + ip_address + gls("] keine Antwort mehr"));
						}

						// nicht lesbar
						if (antwort.ToLower().Contains(gls("nicht lesbar")))
						{
							antwort = listeneintrag.Status;
							antwortzeit = listeneintrag.Zugriffszeit;
							farbe = listeneintrag.Farbe;
						}

					} // end if (listeneintrag.Name == all_files.Name)
				} // end foreach ListViewObjects.Items to prove Monitor


				if (antwort.ToLower().Contains(gls("keine antwort")))
				{
					nichterreichbar++;
					farbe = "SALMON";

					if (gl_BridaVioDisplayIsRunning == true)
					{
						WriteFile(localappdata + "\\temp\\StatusRed\\" + all_files.Name + ".txt", all_files.Name + " (" + beschreibung + ")");
						DeleteFile(localappdata + "\\temp\\StatusGreen\\" + all_files.Name + ".txt");
					}
				}

				if (antwort.ToLower().Contains(gls("antwortet")))
				{
					erreichbar++;
					farbe = "LIGHTGREEN";

					if (gl_BridaVioDisplayIsRunning == true)
					{
						WriteFile(localappdata + "\\temp\\StatusGreen\\" + all_files.Name + ".txt", antwortzeit);
						DeleteFile(localappdata + "\\temp\\StatusRed\\" + all_files.Name + ".txt");
					}
				}
				if (antwort == gls("wird ermittelt..."))
				{
					farbe = "GOLD";
					antwortzeit = "";
				}

				if (ip == null) ip = "";
				if (ip.Contains(gls("unbekannt")))
				{
					antwortzeit = gls("Zeitüberschreitung (>") + timeout.ToString() + "ms)";
				}

				// entscheiden, ob Objekt angezeigt wird:
				bool anzeigen = false;
				if (ButtonFilter.Content.ToString() != " Filter..." && ButtonFilter.Content.ToString().Trim() != "")   // enthält der Filter etwas?
				{
					ButtonFilter.Background = System.Windows.Media.Brushes.Yellow;	// Filter-Button einfärben, wenn der Filter etwas enthält
					ImageFilterX.Visibility = System.Windows.Visibility.Visible;		// den gelben Pfeil oben macht voll sichtbar...
					string[] filter_element = ButtonFilter.Content.ToString().Split('|');	// Filter-Text an senkrechten Strichen aufsplitten
					foreach (string one_part in filter_element)
					{
						if (all_files.Name.ToLower().Contains(one_part.ToLower())) anzeigen = true;
						if (beschreibung.ToLower().Contains(one_part.ToLower())) anzeigen = true;
						if (ip.ToLower().Contains(one_part.ToLower())) anzeigen = true;
						if (s_mac.ToLower().Contains(one_part.ToLower())) anzeigen = true;
						if (s_vendor.ToLower().Contains(one_part.ToLower())) anzeigen = true;
						if (antwortzeit.ToLower().Contains(one_part.ToLower())) anzeigen = true;
						if (antwort.ToLower().Contains(one_part.ToLower())) anzeigen = true;
					}
				}
				else
				{
					ButtonFilter.Background = System.Windows.Media.Brushes.White;  // Filter-Button Hintergrundfarbe wegnehmen, wenn der Filter leer ist
					ImageFilterX.Visibility = System.Windows.Visibility.Hidden;  // gelbe Pfeil oben wegnehmen
					anzeigen = true;  // wenn der Filter leer ist, dann immer anzeigen
				}

				if (anzeigen)
				{
					if (ip == "unknown") ip = gls("unbekannt");
					treeItemList.Add(new Teilnehmer { Name = all_files.Name, Beschreibung = beschreibung, IP = ip, Mac = s_mac, Vendor = s_vendor, Status = antwort, Zugriffszeit = antwortzeit, Farbe = farbe });
				}

				// wenn Hostname nicht aufloesbar
				if (ip.Contains(gls("unbekannt"))) gl_DnsError++;

				pruefArray.Add(all_files.Name);

			} // end foreach (System.IO.FileInfo all_files in folder.GetFiles())


			ListViewObjects.ItemsSource = treeItemList;
			uebergabevar = treeItemList.Count;

			// waehrend des Betriebs die letzten Elemente sichtbar machen, sobald die Anzahl der gezeigten Objekte sich aendert
			if (uebergabevar != anzahl_objekte_alt) BridaVio_temporaer_in_Vordergrund();

			int abfragezahl = GetDevicesCountFromFilesystem();
			LabelAllObjectsCount.Content = abfragezahl.ToString();
			anzahl_objekte_alt = uebergabevar;

			LabelResponseCount.Content = erreichbar.ToString();
			LabelNoResponseCount.Content = nichterreichbar.ToString();
			LabelDnsError.Content = gl_DnsError.ToString();

			int unbekannt = uebergabevar - erreichbar - nichterreichbar;
			unbekanntObjekt.Content = unbekannt.ToString();
			if (unbekannt <= 0)
			{
				LabelUnknown.Visibility = System.Windows.Visibility.Hidden;
				unbekanntObjekt.Visibility = System.Windows.Visibility.Hidden;
			}
			else
			{
				LabelUnknown.Visibility = System.Windows.Visibility.Visible;
				unbekanntObjekt.Visibility = System.Windows.Visibility.Visible;
			}
			erreichbar = 0;
			nichterreichbar = 0;

			Elemente_wieder_markieren();

		} // <-- ende private void DisplayObjects


		// Anzahl der Objekt-Dateien, so gezaehlt wie im taktgeber_tick (der Filter zaehlt nicht)
		private int GetDevicesCountFromFilesystem()
		{
			return folder.GetFiles().Length;
		}



		// Hilfsfunktion: die Antwortdateien (Ping) öffnen, lesen, im Anschluss wieder löschen:
		private string PingAntwortDateienLesen(string fileName)
		{
			string s_answer = gls("wird ermittelt...");
			string content = "";
			antwortzeit = "";

			// Datei im Pfad /temp <fileName>.txt suchen:
			if (System.IO.File.Exists(pfad + "\\temp\\" + fileName + ".txt"))
			{
				try
				{
					StreamReader streamR = new StreamReader(pfad + "\\temp\\" + fileName + ".txt", Encoding.Default);

					while (streamR.Peek() != -1)
					{
						content = streamR.ReadToEnd();
					}
					streamR.Close();

					int pos = 0;
					int pos2 = 0;

					if (content.Contains("ytes="))
					{
						// falls es "Bytes=" im gelesenen Content steht:
						s_answer = gls("antwortet");

						// line is alive
						farbe = "LIGHTGREEN";
						pos = content.IndexOf("Zeit");
						if (pos < 0) pos = content.IndexOf("time");
						pos2 = content.IndexOf("ms", pos + 1);
						antwortzeit = content.Substring(pos + 4, pos2 - pos - 2);
						antwortzeit = antwortzeit.Replace("=", "  ");
					}
					else
					{
						// falls nicht:
						DateTime der_Zeitpunkt = System.DateTime.Now;
						s_answer = gls("keine Antwort seit ") + der_Zeitpunkt.ToString() + gls(" (nie)");

						// line is dead
						farbe = "SALMON";
						antwortzeit = gls("Zeitüberschreitung (>") + timeout.ToString() + "ms)";
					}
				}
				catch (Exception e)
				{
					s_answer = gls("nicht lesbar");
				}
			}
			else
			{
				s_answer = gls("wird ermittelt...");
			}

			return s_answer;

		} // <-- ende  private string PingAntwortDateienLesen


		// Diese Funktion wird einmal pro Ermittlung-Zyklus ausgeführt und startet den/die Pings.
		private void PingDurchfuehren()
		{
			string fileName = "";

			foreach (System.IO.FileInfo all_files in folder.GetFiles())
			{
				fileName = all_files.Name;

				if (pause == false)
				{
					try
					{
						Process process_ping = new Process();
						ProcessStartInfo startInfo_ping = new ProcessStartInfo();
						process_ping.StartInfo = startInfo_ping;
						startInfo_ping.CreateNoWindow = true;
						startInfo_ping.UseShellExecute = false;
						startInfo_ping.FileName = "cmd.exe";
						startInfo_ping.WindowStyle = ProcessWindowStyle.Normal;

						// Text für die Datei wird generiert:
						string ping_argument = "/c ping -4 -n 1 -w " + timeout.ToString() + " \"" + fileName + "\" >\"" + pfad + "\\temp\\" + fileName + ".txt\"";
						startInfo_ping.Arguments = ping_argument;

						// Pings werden gestartet. (piep-piep-piep)
						process_ping.Start();
						process_ping.Dispose();
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message);
					}
				} // <-- ende if (pause == false)

			}

		} // <-- private void PingDurchfuehren


		// Ergebnis des einzelnen Pings (ausgelöst durch Event):
		public void ShowPingResults(PingReply pingResponse)
		{
			// Test: Erreichbarkeit des Hosts
			if (pingResponse.Status == IPStatus.Success)
			{
				// Checkbox auf "erreichbar":
				kontrolle = 0;
			}
			else
			{
				// Checkbox auf "nicht erreichbar":
				kontrolle = 1;
			}
		} // <-- public void ShowPingResults



		// ####### Add--Button: Objekt meldet sich am System an (es wird eine Datei im Pfad /Objects erstellt).
		private void hinzufuegen_Click(object sender, RoutedEventArgs e)
		{
			AddObjects();
		}


		private void AddObjects()
		{
			InitializeComponent();
			HinzufuegenDlgBox DlgBox = new HinzufuegenDlgBox();			

			// AddObject-DIA vor dem Anzeigen vorbelegen, damit man nicht bei jeder Neueingabe wieder alles einstellen muss
			if (AddTextBoxObjektname_old != "")
			{
				DlgBox.TextBoxObjektname.Text = AddTextBoxObjektname_old; DlgBox.TextBoxObjektname.SelectAll();
				DlgBox.TextBoxBeschreibung.Text = AddTextBoxBeschreibung_old;
			}
			if (AddComboBoxFirst_old != "")
			{
				DlgBox.ComboBoxFirst.Text = AddComboBoxFirst_old;
				DlgBox.TextBoxCount.Text = AddTextBoxCount_old;
			}


			// AddObject-DIA initialisieren
			DlgBox.RadioButtonSingle.IsChecked = true;
			DlgBox.Title = gls("Hinzufügen");
			DlgBox.LabelAll.Content = gls("Objekte hinzufügen");
			DlgBox.RadioButtonSingle.Content = gls("Einzelnes Objekt hinzufügen");
			DlgBox.LabelObjektname.Content = gls("Objektname:");
			DlgBox.LabelBeschreibung.Content = gls("Beschreibung:");
			DlgBox.RadioButtonRange.Content = gls("Bereich scannen");
			DlgBox.LabelFirstIp.Content = gls("Erste IP-Adresse:");
			DlgBox.LabelCount.Content = gls("Anzahl:");
			DlgBox.CheckBoxOnlyActive.Content = gls("Nur Objekte hinzufügen, die antworten");
			DlgBox.CheckBoxResolveHostnames.Content = gls("Hostnamen ermitteln, wenn möglich");
			DlgBox.ButtonAbbrechen.Content = gls("Abbrechen");
			DlgBox.ImageDefaultGateway.ToolTip = gls("Adresse des Routers (Default Gateway) einfügen");


			// AddObject combo box mit ComboBoxHistory.txt aufmunitionieren  !!
			string s = "";
			try
			{
				StreamReader o = new StreamReader(pfad + "\\Options\\ComboBoxHistory.txt", Encoding.Default);

				while (o.Peek() != -1)
				{
					s = o.ReadLine();
					DlgBox.ComboBoxFirst.Items.Add(s);
				}
				o.Close();
			}
			catch (Exception exc)
			{
			}


			// AddObject DIA anzeigen
			DlgBox.ShowDialog();
			if (DlgBox.DialogResult == true)
			{
				if (DlgBox.RadioButtonSingle.IsChecked == true)
				{
					// Einzelnes Objekt hinzufügen:
					System.IO.StreamWriter klientDatei;
					string s_klient = DlgBox.TextBoxObjektname.Text;
					try
					{
						klientDatei = new System.IO.StreamWriter(pfad + "\\" + s_klient, false, Encoding.Default);
						klientDatei.WriteLine(DlgBox.TextBoxBeschreibung.Text);

						klientDatei.Close();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
				// ################################################################################


				// Bereich scannen hinzufügen:

				if (DlgBox.RadioButtonRange.IsChecked == true)
				{
					gl_there_are_green_objects = false;

					// ComboBoxHistory in Datei schreiben, letzte IP-Eingabe vorne dran

					try
					{
						// empfangenen Text zu erst in die Datei schreiben (erster Eintrag damit auch der letzte Scan)
						System.IO.StreamWriter writeComboBoxHistory;
						writeComboBoxHistory = new System.IO.StreamWriter(pfad + "\\Options\\ComboBoxHistory.txt", false, Encoding.Default);
						writeComboBoxHistory.WriteLine(DlgBox.ComboBoxFirst.Text);

						// Files auflisten
						for (int i = 0; i < DlgBox.ComboBoxFirst.Items.Count; i++)
						{
							if (DlgBox.ComboBoxFirst.Items[i].ToString() != DlgBox.ComboBoxFirst.Text) writeComboBoxHistory.WriteLine(DlgBox.ComboBoxFirst.Items[i]);
						}
						writeComboBoxHistory.Close();
					}
					catch (Exception ex)
					{
					}


					// initial global variable
					gl_keep_only_actives = false;
					if (DlgBox.CheckBoxOnlyActive.IsChecked == true)
					{
						// scanning with DeleteRedObjects() before Hostnameresolving
						gl_keep_only_actives = true;
					}

					gl_resolve_hostnames = false;
					if (DlgBox.CheckBoxResolveHostnames.IsChecked == true)
					{
						gl_resolve_hostnames = true;
					}
					gl_we_are_in_scanmode = true;

					LabelScan.Content = gls("Bereich wird gescannt...");
					LabelScan.Visibility = System.Windows.Visibility.Visible;


					// erste, die letzte, IP-Adresse (die letzten Ziffern, Beispiel 1) hochzaehlen, dann 1-n mit IP und Beschreibung in Datei schreiben
					int pos2 = DlgBox.ComboBoxFirst.Text.LastIndexOf(".");
					if (pos2 > 4)
					{
						string einzige_ip = DlgBox.ComboBoxFirst.Text.Substring(pos2 + 1);
						string zusatz_ip = "";
						int int_stellen = int.Parse(einzige_ip);

						gl_AddedObjectsCounter = 0;

						for (int i = 0; i < int.Parse(DlgBox.TextBoxCount.Text); i++)
						{
							// letzte IP-Nummer aufbauen
							zusatz_ip = DlgBox.ComboBoxFirst.Text.Substring(0, pos2 + 1) + int_stellen;

							try
							{
								StreamWriter klientDatei2 = new System.IO.StreamWriter(pfad + "\\" + zusatz_ip, false, Encoding.Default);
								klientDatei2.WriteLine(DlgBox.TextBoxBeschreibung.Text);
								AddedObjects[gl_AddedObjectsCounter] = zusatz_ip;
								gl_AddedObjectsCounter++;
								klientDatei2.Close();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}

							int_stellen++;
						}

					}

					gl_ScanUntil = 9;  // initial if objects < 40

					// especially in busy networks with random offline addresses, we scan extended
					if (gl_AddedObjectsCounter > 40)
					{
						// Class C (256 addresses) and more, scan more cycles for more completeness
						gl_ScanUntil = 14;
					}

					if (gl_AddedObjectsCounter > 140)
					{
						gl_ScanUntil = 17;
					}
					if (gl_AddedObjectsCounter > 190)
					{
						gl_ScanUntil = 20;
					}
					if (gl_AddedObjectsCounter > 240)
					{
						gl_ScanUntil = 30;
					}

					ButtonCancelScan.Visibility = System.Windows.Visibility.Visible;
				}

				// AddObject-Variablen vorbelegen, damit man nicht bei jeder Neueingabe wieder alles einstellen muss                   
				AddTextBoxObjektname_old = DlgBox.TextBoxObjektname.Text;
				AddTextBoxBeschreibung_old = DlgBox.TextBoxBeschreibung.Text;
				AddComboBoxFirst_old = DlgBox.ComboBoxFirst.Text;
				AddTextBoxCount_old = DlgBox.TextBoxCount.Text;
			} // <-- ende if (DlgBox.DialogResult == true)

		} // <-- ende private void AddObjects


		// ########## ENTFERNEN-Button: Objekt melden sich vom System ab (es wird die Datei im /Objects Pfad gelöscht):
		private void loeschen_Click(object sender, RoutedEventArgs e)
		{
			MarkierteObjekteLoeschen();
		}


		private void MarkierteObjekteLoeschen()
		{
			if (ListViewObjects.SelectedItem != null)
			{
				int selectedObjects = ListViewObjects.SelectedItems.Count;
				string antworttext = gls("Möchten Sie dieses Objekt wirklich löschen?");
				if (selectedObjects > 1)
				{
					antworttext = gls("Möchten Sie diese ") + selectedObjects.ToString() + gls(" Objekte wirklich löschen?");
				}

				if (MessageBox.Show(antworttext, gls("Objekte löschen"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.No)
					return;

				try
				{
					foreach (Teilnehmer item in ListViewObjects.SelectedItems)
					{
						string fileName = item.Name;
						string dateipfad1 = App.pfad + "\\" + fileName;
						string dateipfad2 = App.pfad + "\\temp\\" + fileName + ".txt";

						System.IO.File.Delete(dateipfad1);

						Process delete_process = new Process();
						ProcessStartInfo startInfo_delete = new ProcessStartInfo();
						delete_process.StartInfo = startInfo_delete;
						startInfo_delete.CreateNoWindow = true;
						startInfo_delete.UseShellExecute = false;
						startInfo_delete.FileName = "cmd.exe";
						startInfo_delete.WindowStyle = ProcessWindowStyle.Normal;
						string delete_argument = "/c del \"" + dateipfad2 + "\"";
						startInfo_delete.Arguments = delete_argument;

						// Datei wird gelöscht.
						delete_process.Start();
						delete_process.Close();

						// temp-Dateien löschen, sonst beschweren sich die Moni-Tools, wenn die Datei zwar nicht mehr existert, aber die Temp schon...
						StartProcess("cmd.exe", "/c del \"" + localappdata + "\\temp\\StatusGreen\\" + fileName + ".txt\"", false);
						StartProcess("cmd.exe", "/c del \"" + localappdata + "\\temp\\StatusRed\\" + fileName + ".txt\"", false);
					}

				}
				catch (Exception exc)
				{
					MessageBox.Show(gls("Ein Fehler ist aufgetreten. ") + exc.Message);
				}
				ListeAktualisieren();        // kein trigger, weil man die Prozedur auch separat aufrufen können soll
			}
			else
			{
				MessageBox.Show(gls("Bitte die zu löschenden Objekte markieren."), gls("Löschen"));
			}

		} // <-- ende MarkierteObjekteLoeschen



		private void delete_folder_content(string folder)
		{
			// dient zum Ausloeschen von Listenelementen im Ordner temp (/temp).
			try
			{
				Process del_folder = new Process();
				ProcessStartInfo startInfo_del_folder = new ProcessStartInfo();
				del_folder.StartInfo = startInfo_del_folder;
				startInfo_del_folder.CreateNoWindow = true;
				startInfo_del_folder.UseShellExecute = false;
				startInfo_del_folder.FileName = "cmd.exe";
				startInfo_del_folder.WindowStyle = ProcessWindowStyle.Normal;
				string del_argument = "/c del \"" + folder + "\\*.*\" /q";
				startInfo_del_folder.Arguments = del_argument;

				// Datei wird geloescht.
				del_folder.Start();
				del_folder.WaitForExit();
				del_folder.Close();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}



		// Dialog-Nachricht. Wird verwendet, um einen Fehler auszugeben:
		public void msg(string text)
		{
			MessageBox.Show(text);
		}



		////////////////////////
		private void markierte_Elemente_sichern()
		{
			// Funktion, um markierte Objekte zwischenzuspeichern:
			int s = 0;
			foreach (Teilnehmer item in ListViewObjects.SelectedItems)
			{
				markierte_objekte[s] = item.Name;
				s++;
			}
			anzahl_markierte = s;

		} // <--- ende markierte_Elemente_sichern
		////////////////////////
		private void Elemente_wieder_markieren()
		{

			// hide the Selection-Crash-Windows bug...
			if (gl_aktuell_markiertes_element == -1 || gl_same_single_element_since < 6)
			{
				// ob die Ausgabe gerade zeitgesteuert ist, oder weil ein Element markiert wurde:
				foreach (Teilnehmer item in ListViewObjects.Items)
				{
					for (int i = 0; i < anzahl_markierte; i++)
					{
						if (item.Name == markierte_objekte[i])
						{
							ListViewObjects.SelectedItems.Add(item);
						}
					}
				}
			}

		} // <--- ende Elemente_wieder_markieren


		////////////////////////



		// name begins the file's name: "Snapshot", or "History" before a received configuration
		public string SnapshotErstellen(string name = "Snapshot")
		{
			if (pause == true) return "";

			DateTime dt = System.DateTime.Now;
			string datum = dt.ToShortDateString();
			datum = ReplaceSlashByMinus(datum);
			string uhrzeit = dt.ToLongTimeString();
			uhrzeit = uhrzeit.Replace(':', '-');
			string dateiname = name + " " + datum + " " + uhrzeit + ".txt";

			//	  |█PC-01              |█Eingang            |█10.1.21.104    |█            |  42ms|█antwortet
			//	  |█PC-01              |█Eingang            |█10.1.21.104    |█-           |█    -|█keine Antwort
			//
			//	  |█PC-02              |█Projektraum        |█10.1.1.20      |█            |█    -|█keine Antwort
			//	  |█PC-02              |█Projektraum        |█10.1.1.20      |█            |  37ms|█antwortet

			// StreamWriter mit <false> überschreibt den Inhalt der Datei in jedem Falle.
			StreamWriter protokollManager = new StreamWriter(pfad + "\\Snapshots\\" + dateiname, false, Encoding.Default);

			foreach (Teilnehmer item in ListViewObjects.Items)
			{
				protokollManager.WriteLine("|" +
								item.Name + TabsToInsert(item.Name) +
								"|" + item.Beschreibung + TabsToInsert(item.Beschreibung) +
								"|" + item.IP + TabsToInsertSmall(item.IP) +
								"|" + item.Mac + TabsToInsertMedium(item.Mac) +
								"|" + item.Zugriffszeit.Trim() + TabsToInsert(item.Zugriffszeit.Trim()) +
								"|" + item.Status);
			}

			protokollManager.WriteLine(" ");
			protokollManager.WriteLine(gls("Objekte: ") + LabelAllObjectsCount.Content +
										 "   " + gls("Erreichbar: ") + LabelResponseCount.Content +
										 "   " + gls("Nicht erreichbar: ") + LabelNoResponseCount.Content);

			protokollManager.Close();
			SnapshotButtonAktualisieren();
			snapshot_time = System.DateTime.Now;

			return dateiname;

		} // <-- ende SnapshotErstellen



		private string TabsToInsert(string text1)
		{
			string result = "";
			char tab_char = '\t';
			string tab1 = tab_char.ToString();
			int len = text1.Length + 1;
			if (len == 0) result = tab1 + tab1 + tab1 + tab1;  // (passiert nie)
			if (len > 0 && len < 8) result = tab1 + tab1 + tab1 + tab1;
			if (len >= 8 && len < 16) result = tab1 + tab1 + tab1;
			if (len >= 16 && len < 24) result = tab1 + tab1;
			if (len >= 24) result = tab1;

			return result;
		}

		private string TabsToInsertSmall(string text1)
		{
			string result = "";
			char tab_char = '\t';
			string tab1 = tab_char.ToString();
			int len = text1.Length + 1;
			if (len == 0) result = tab1 + tab1;  // (passiert nie)
			if (len > 0 && len < 8) result = tab1 + tab1;
			if (len >= 8) result = tab1;

			return result;
		}

		private string TabsToInsertMedium(string text1)
		{
			string result = "";
			char tab_char = '\t';
			string tab1 = tab_char.ToString();
			int len = text1.Length + 1;
			if (len < 8) result = tab1 + tab1 + tab1;
			if (len >= 8 && len < 16) result = tab1 + tab1;
			if (len >= 16) result = tab1;

			return result;
		}

	} // ende class MainWindow : Window
} // end namespace BridaVio
