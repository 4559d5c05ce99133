/*
 * Runs as a companion process to BridaVio. It takes the BridaVio base directory as its first
 * argument, repeatedly scans the Objects folder, where each file name encodes a check target, and
 * writes each result as a text file under temp. The main loop runs once per configured interval
 * while temp\_running.flag or temp\_paused.flag exists, and it ends the process as soon as neither
 * flag exists or no process named BridaVio is left. Names ending in -tcpport are handed to an
 * external portcheck.exe, and a marker file in temp\RunningPortChecks stops a second check for the
 * same target from starting while one is marked as running. A one-second timer on thread-pool
 * threads shares the same static state, rereads Options\Interval.cfg and uses two-strike lists to
 * restart port checks whose result files are stale or missing.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using System.Net.NetworkInformation;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Linq;

namespace BridaVioTcpHelper
{
    /// <summary>
    /// All state is static and is shared between the main loop thread, the timer callback and the
    /// short-lived ping and resolve threads.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Holds only the most recently created ping thread; each new one overwrites the reference,
        /// so earlier threads are not tracked here.
        /// </summary>
        public static Thread ThreadPingObject;
        /// <summary>
        /// Holds only the most recently created resolve thread, overwritten on every new one.
        /// </summary>
        public static Thread ThreadResolveDns;

        /// <summary>
        /// Directory of the running executable, derived in Main from the assembly location;
        /// portcheck.exe is launched from this folder.
        /// </summary>
        static string owndir = "";
        /// <summary>
        /// BridaVio base directory from the first command-line argument; every Objects, temp,
        /// Options and Log path is built by appending to it with backslashes.
        /// </summary>
        static string BridaVioPath = "";
        /// <summary>
        /// Counts down by one per main loop pass while it is positive.
        /// </summary>
        static int gl_ResolveNameWait = 0;
        /// <summary>
        /// Set only by a second argument equal to legacymode after trimming; it switches ICMP
        /// pinging from the Ping class to spawned cmd.exe ping commands.
        /// </summary>
        static bool gl_LegacyMode = false;
        /// <summary>
        /// Kept in a static field so the timer stays referenced for the life of the process; it
        /// fires Timer1SecCallback every 1000 ms on thread-pool threads.
        /// </summary>
        static System.Threading.Timer Timer1Sec = null;
        static double counter1sec = 0;
        /// <summary>
        /// Tick counter for rereading the interval config; it is reset once it exceeds 10, so the
        /// reread happens on every 11th tick.
        /// </summary>
        static double gl_counter10sec = 0;
        static double counterTidyUp = 0;
        /// <summary>
        /// Incremented when a ping thread is started and decremented by PingHost after it writes a
        /// result.
        /// </summary>
        static double BridaVioHelperThreads = 0;
        /// <summary>
        /// Logging threshold: the startup and DebugPoint messages are written only when this
        /// exceeds 1; it starts at 0.
        /// </summary>
        static int gl_LogLevel = 0;

        /// <summary>
        /// Object file names found once without a temp result file; a second finding at the next
        /// check restarts their port check and removes the name.
        /// </summary>
        static System.Collections.Generic.List<string> PortChecksToRestartMissingInTemp = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Names of temp result files found stale once; a second stale finding restarts the check
        /// and removes the entry.
        /// </summary>
        static System.Collections.Generic.List<string> PortChecksToRestart = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Pause between main loop passes in milliseconds, loaded from Options\Interval.cfg;
        /// SleepNow works in whole seconds, so for example 1500 sleeps one second.
        /// </summary>
        static int gl_Interval = 1000;
        /// <summary>
        /// Tick counter for the stale-result check, which runs every 11th tick.
        /// </summary>
        static int counterCheckProcesses = 0;
        /// <summary>
        /// Tick counter for the missing-result check, which runs every 11th tick.
        /// </summary>
        static int counterCheckObjects = 0;
        /// <summary>
        /// Number of -tcpport object files counted in the last PingDurchfuehren scan.
        /// </summary>
        static int gl_ObjectsWithPortCheckCounter = 0;



        /// <summary>
        /// Sets up the paths and the mode, starts the timer, then loops forever; the process ends
        /// only through Environment.Exit, when the argument is missing, both flag files are absent,
        /// or no BridaVio process exists.
        /// </summary>
        static void Main(string[] args)
        {
            string curfile = System.Reflection.Assembly.GetExecutingAssembly().Location;
            owndir = "";

            // Everything before the last backslash of the assembly path is the executable's
            // folder; if there is no backslash, owndir stays empty.
            int posi = curfile.LastIndexOf("\\");
            if (posi > -1)
            {
                owndir = curfile.Substring(0, posi);
            }

            if (args.Length >= 1)
            {
                BridaVioPath = args[0];
                // Created up front so that CheckTcpPort can write its marker files;
                // CreateDirectory also creates a missing temp folder and does nothing if the
                // folders already exist.
                Directory.CreateDirectory(BridaVioPath + "\\temp\\RunningPortChecks");
            }
            else
            {
                Environment.Exit(0);
            }

            // Loaded before the timer starts so that the first sleep already uses the configured
            // interval.
            ReadIntervalCfg();
            Thread.Sleep(1000);


            if (gl_LogLevel > 1) logg("BridaVioHelper starting...");



            if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint1");



            if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint2");



            // The mode is checked only when exactly two arguments are given; three or more
            // arguments leave legacy mode off.
            if (args.Length == 2)
            {
                if (args[1].Trim() == "legacymode")
                {
                    gl_LegacyMode = true;
                }
            }




            if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint3");



            // A due time of 0 makes the first tick fire immediately, running alongside the main
            // loop below.
            Timer1Sec = new System.Threading.Timer(Timer1SecCallback, null, 0, 1000);



            if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint4");


            // loop forever
            int loopCounter = 0;
            while (true)
            {
                if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint5");



                if (gl_ResolveNameWait > 0)
                {
                    gl_ResolveNameWait--;
                }



                // Either flag keeps the helper alive; with only _paused.flag present, the loop
                // still sleeps and watches for the BridaVio process but starts no checks.
                if (
                    (File.Exists(BridaVioPath + "\\temp\\_running.flag")) ||
                    (File.Exists(BridaVioPath + "\\temp\\_paused.flag"))
                   )
                {
                    if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint6");



                    // Prints the pass number to the console as a heartbeat.
                    System.Console.WriteLine(loopCounter.ToString());

                    if (File.Exists(BridaVioPath + "\\temp\\_running.flag"))
                    {
                        PingDurchfuehren("normal");
                    }


                    if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint7");



                    // prüfen ob Prozess BridaVio noch da ist, sonst beenden.
                    Process[] ProcListM = Process.GetProcessesByName("BridaVio");
                    // A missing BridaVio process ends the helper even if a flag file was left
                    // behind.
                    if (ProcListM.Length == 0)
                    {
                        if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint8");
                        Environment.Exit(0);
                    }

                    // Sleeps in one-second steps and can return early when the configured interval
                    // changes.
                    SleepNow(gl_Interval);



                    loopCounter++;


                }
                else
                {
                    if (gl_LogLevel > 1) logg("BridaVioHelper DebugPoint9");

                    Environment.Exit(0);
                }






            } // while(true)

        } // main



        static void PingDurchfuehren(string mode)
        {
            string hostname;
            string hostname_orig = "";
            string ErsterPingHostname = "";
            int PortCheckObjects = -1;

            DirectoryInfo dirInfo;
            dirInfo = new DirectoryInfo(BridaVioPath + "\\Objects");
            foreach (FileInfo fi in dirInfo.GetFiles())

            {
                hostname = fi.Name;

                if (hostname.ToLower().EndsWith("-tcpport"))
                {
                    // Starts at -1, so after the loop the counter plus one equals the number of
                    // matching files.
                    PortCheckObjects++;
                    hostname_orig = fi.Name;
                    string tcpport = "icmp";

                    // This test is case-sensitive, unlike the one above, so a suffix such as
                    // -TCPPORT skips parsing and the whole name stays as host; a stripped name
                    // with no dash, such as x-tcpport becoming x, also falls through with tcpport
                    // still set to icmp.
                    if (hostname.Contains("-tcpport"))
                    {
                        //hostname=xx.xx.xxx.xxx-123.567.123.111-443-tcpport
                        hostname = hostname.Substring(0, hostname.Length - 8);
                        int posi = hostname.LastIndexOf("-");
                        if (posi > -1)
                        {
                            tcpport = hostname.Substring(posi + 1);
                            hostname = hostname.Substring(0, hostname.Length - tcpport.Length - 1);
                            CheckTcpPort(hostname, tcpport);
                            continue;
                        }
                    }


                    if (tcpport == "icmp")
                    {
                        // Remembers the first ICMP target of this scan, which is pinged once more
                        // after the loop.
                        if (ErsterPingHostname == "")
                        {
                            ErsterPingHostname = hostname;
                        }
                    }




                    // In legacy mode cmd.exe writes the raw ping output to temp files, and the
                    // process is started without waiting for it.
                    if (gl_LegacyMode == true)
                    {
                        try
                        {
                            // The host name becomes part of a cmd.exe command line, so names with
                            // characters outside the IsSafeHostName set are skipped.
                            if (!IsSafeHostName(hostname)) continue;

                            // In normal mode the ping output goes to temp\<host>.orig and is then
                            // copied to temp\<host>.txt; the /D switch keeps cmd from running its
                            // AutoRun commands.
                            string args = "";
                            Process p = new Process();
                            ProcessStartInfo info = new ProcessStartInfo();
                            p.StartInfo = info;
                            info.CreateNoWindow = true;
                            info.UseShellExecute = false;
                            info.FileName = "cmd.exe";
                            info.WindowStyle = ProcessWindowStyle.Normal;

                            //wenn mode resolvenames, dann nur eine temp/IP.name schreiben, wenn die noch nicht da ist

                            if (mode == "normal")
                                args = "/D /C ping -4 -n 1 -w 1000 " + hostname
                                + " >\"" + BridaVioPath + "\\temp\\" + hostname + ".orig\""
                                + " & copy \"" + BridaVioPath + "\\temp\\" + hostname + ".orig\" \"" + BridaVioPath + "\\temp\\" + hostname + ".txt\""
                                ;

                            // The existence test is evaluated by cmd itself, and -a makes ping
                            // resolve the address to a name before the output is written to the
                            // .name file.
                            if (mode == "resolvenames")
                                args = "/c IF NOT EXIST \"" + BridaVioPath + "\\temp\\" + hostname + ".name\" (ping -4 -n 1 -a -w 1000 " + hostname + " >\"" + BridaVioPath + "\\temp\\" + hostname + ".name\")";

                            // /c   springt am Ende wieder vom cmd raus

                            info.Arguments = args;

                            p.Start();
                            // Dispose releases only this handle; the started cmd.exe keeps running
                            // and writes its files on its own.
                            p.Dispose();

                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.Message);
                        }

                    } // GL_LegacyMode



                    else
                    {
                        // Objects whose names contain a lower-case -tcpport are not pinged here;
                        // PingHost applies the same test.
                        if (!hostname_orig.Contains("-tcpport"))
                        {
                            ThreadPingObject = new Thread(() => PingHost(hostname_orig, "1"));
                            // A freshly created Thread reports Unstarted, so Start is reached for
                            // every new thread.
                            if (ThreadPingObject.ThreadState != System.Threading.ThreadState.Running)
                            {
                                try
                                {
                                    ThreadPingObject.Start();
                                    BridaVioHelperThreads += 1;
                                }
                                catch (Exception ex)
                                {
                                    logg("Thread " + hostname_orig + ": " + ex.Message);
                                }
                            }
                        }
                    } // if GL_LegacyMode else


                } //if hostname.ToLower().EndsWith("-tcpport")

            } // for foreach

            // For example, three matching files take the counter from -1 to 2, which stores 3.
            gl_ObjectsWithPortCheckCounter = PortCheckObjects + 1;


            if (!gl_LegacyMode)
            {
                // Pings the first ICMP target once more; when there was none, the name is empty
                // and PingHost returns without doing anything.
                ThreadPingObject = new Thread(() => PingHost(ErsterPingHostname, "2"));
                if (ThreadPingObject.ThreadState != System.Threading.ThreadState.Running)
                {
                    ThreadPingObject.Start();
                    BridaVioHelperThreads += 1;
                }

            }

        } // function



        /// <summary>
        /// Accepts only non-empty names made of ASCII letters, digits, dot, underscore, colon and
        /// hyphen, which covers host names and IPv4 and IPv6 text; spaces, quotes, ampersands and
        /// redirection characters are rejected.
        /// </summary>
        static bool IsSafeHostName(string MyHost)
        {
            if (string.IsNullOrEmpty(MyHost)) return false;
            return Regex.IsMatch(MyHost, @"^[A-Za-z0-9._:\-]+$");
        }



        static void ResolveDns()
        {

            string hostname;
            string ErsterHostname = "";
            string ErsterTcpport = "";


            DirectoryInfo dirInfo;
            dirInfo = new DirectoryInfo(BridaVioPath + "\\temp\\unknownIP");
            // Index of the current file; it starts at -1 so the first file gets 0.
            int xx = -1;
            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                xx++;
                hostname = fi.Name;
                string MyTcpport = "";
                if (hostname.ToLower().EndsWith(".txt"))
                {
                    hostname = hostname.Substring(0, hostname.Length - 4);
                }


                if (hostname.EndsWith("-tcpport"))
                {
                    hostname = hostname.Substring(0, hostname.Length - 8);
                    // Splits at the last dash, as in PingDurchfuehren: a-b-8080-tcpport.txt yields
                    // host a-b and port 8080.
                    int posi = hostname.LastIndexOf("-");
                    if (posi > -1)
                    {
                        MyTcpport = hostname.Substring(posi + 1);
                        hostname = hostname.Substring(0, hostname.Length - MyTcpport.Length - 1);
                    }
                }



                // Erste Objekt dieser Liste wird immer gleich angepingt, damit evtl. Änderungen immer ziemlich zeitnah erkannt werden.
                if (xx == 0)
                {
                    ErsterHostname = hostname;
                    ErsterTcpport = MyTcpport;
                }

                string fileTofind = hostname;
                if (MyTcpport != "")
                {
                    fileTofind = hostname + "-" + MyTcpport + "-tcpport";
                }
                // The lookup rebuilds the object file name, so an entry survives only while the
                // matching Objects file exists.
                if (!File.Exists(BridaVioPath + "\\Objects\\" + fileTofind))
                {
                    DeleteFile(BridaVioPath + "\\temp\\unknownIP\\" + fileTofind + ".txt");
                    continue;
                }



                // hostname vom inneren Eintrag
                string host = hostname;
                // Copying the name into a loop-local variable gives each thread its own value
                // instead of the shared hostname variable.
                ThreadResolveDns = new Thread(() => ResolveHost(host, MyTcpport));
                if (ThreadResolveDns.ThreadState != System.Threading.ThreadState.Running) ThreadResolveDns.Start();



                // Erster hostname = 1. Datei im Ordner
                ThreadResolveDns = new Thread(() => ResolveHost(ErsterHostname, ErsterTcpport));
                if (ThreadResolveDns.ThreadState != System.Threading.ThreadState.Running) ThreadResolveDns.Start();


            } // Foreach

        } // ResolveDns


        static void ResolveHost(string MyHost, string MyTcpport)
        {
            // Strips a .txt suffix, so a raw file name from the folder can be passed in.
            if (MyHost.ToLower().EndsWith(".txt"))
            {
                MyHost = MyHost.Substring(0, MyHost.Length - 4);
            }
            string fileTofind = MyHost;
            if (MyTcpport != "")
            {
                fileTofind = fileTofind + "-" + MyTcpport + "-tcpport";
            }

            try
            {
                IPAddress[] ips = Dns.GetHostAddresses(MyHost);
                for (int i = 0; i < ips.Length; i++)
                {
                    IPAddress ipaddress = ips[i];

                    WriteFileWithPath(BridaVioPath + "\\temp\\unknownIP\\" + fileTofind + ".txt", ipaddress.ToString());

                    // Stops after the first address so the file holds exactly one line.
                    break;
                }
            }
            catch (System.Exception)
            {
                WriteFileWithPath(BridaVioPath + "\\temp\\unknownIP\\" + fileTofind + ".txt", "unknown");
            }


        }



        /// <summary>
        /// Pings every file name in a fixed folder through cmd.exe and reads both output streams to
        /// the end. It then marks the result in the temp777 subfolder as a &lt;host&gt;-OK or
        /// &lt;host&gt;-TIMEOUT file and removes the opposite marker, so at most one of the two
        /// remains.
        /// </summary>
        static void PingNow()
        {
            string Message = string.Empty;
            string ErrorMessage = string.Empty;
            string hostname;

            DirectoryInfo dirInfo;
            dirInfo = new DirectoryInfo(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio");
            foreach (FileInfo fi in dirInfo.GetFiles())

            {

                hostname = fi.Name;

                try
                {
                    if (!IsSafeHostName(hostname)) continue;

                    // The -w 500 option waits at most half a second for the single echo reply.
                    var start = new ProcessStartInfo("cmd.exe", "/c ping -n 1 -w 500 " + hostname)
                    {
                        // Ausgaben umlenken  
                        RedirectStandardOutput = true,
                        // Fehlerausgaben ebenfalls umlenken  
                        RedirectStandardError = true,
                        WindowStyle = ProcessWindowStyle.Normal,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        // Codepage einstellen  
                        StandardOutputEncoding = Encoding.GetEncoding(850)
                    };
                    Process p = Process.Start(start);
                    {
                        // ReadToEnd returns once ping exits and closes its output.
                        using (StreamReader reader = p.StandardOutput)
                        {
                            Message = reader.ReadToEnd();
                        }

                        using (StreamReader reader = p.StandardError)
                        {
                            ErrorMessage = reader.ReadToEnd();
                        }
                        p.Close();

                        // Matches both Bytes= and bytes=, so a reply line in either capitalization
                        // counts as reachable; any other output, such as a timeout message, counts
                        // as a failure.
                        if (Message.Contains("ytes="))
                        {
                            if (File.Exists(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-TIMEOUT"))
                            {
                                File.Delete(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-TIMEOUT");
                            }
                            if (!File.Exists(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-OK"))
                            {
                                File.Create(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-OK").Close();
                            }
                        }
                        else
                        {
                            if (File.Exists(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-OK"))
                            {
                                File.Delete(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-OK");
                            }
                            if (!File.Exists(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-TIMEOUT"))
                            {
                                File.Create(@"C:\Users\lanrevik.lok\AppData\Local\Temp\BridaVio\temp777\" + hostname + "-TIMEOUT").Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
            }
        }


        /// <summary>
        /// Sends one ICMP echo with the default timeout of the Ping class and writes
        /// temp\&lt;name&gt;.txt. It writes Timeout on a non-success status or an exception, and
        /// otherwise a line in the form Bytes=32 Zeit=&lt;ms&gt;ms that mimics the reply text of
        /// ping. A name containing -tcpport, or an empty name, returns without writing anything.
        /// </summary>
        public static void PingHost(string nameOrAddress, string from)
        {
            if (nameOrAddress.Contains("-tcpport"))
            {
                return;
            }
            Ping pingSender = null;
            if (nameOrAddress == null) nameOrAddress = "";
            if (nameOrAddress == "") return;

            try
            {
                // Create a Ping object and send a ping to the specified destination.
                pingSender = new Ping();

                PingReply reply = pingSender.Send(nameOrAddress);

                if (reply.Status != IPStatus.Success)
                {
                    WriteFile(nameOrAddress, "Timeout");
                    BridaVioHelperThreads -= 1;
                    return;
                }
                string ms = reply.RoundtripTime.ToString();
                // A round trip below 1 ms is reported as 0 and written as <1, giving Bytes=32
                // Zeit=<1ms.
                if (ms == "0") ms = "<1";
                WriteFile(nameOrAddress, "Bytes=32 Zeit=" + ms + "ms");
                BridaVioHelperThreads -= 1;
            }
            catch (Exception) // Ping expecting failure
            {
                // Writes the same file as WriteFile does, by building the full path directly.
                WriteFileWithPath(BridaVioPath + "\\temp\\" + nameOrAddress + ".txt", "Timeout");
                BridaVioHelperThreads -= 1;
            }
            finally
            {
                // Ping holds unmanaged resources, so it is disposed whether the send succeeded or
                // threw.
                if (pingSender != null) pingSender.Dispose();
            }
        }




        /// <summary>
        /// Replaces temp\&lt;host&gt;.txt with one line in the system default encoding; the append
        /// flag is false, so earlier content is discarded. Errors such as a locked file are
        /// swallowed, and the previous result then stays in place.
        /// </summary>
        static void WriteFile(string MyHost, string MyText)
        {
            try
            {
                StreamWriter SW;
                SW = new StreamWriter(BridaVioPath + "\\temp\\" + MyHost + ".txt", false, System.Text.Encoding.Default);
                SW.WriteLine(MyText);
                SW.Close();
            }
            catch (Exception ex2)
            {
                return;
            }
        }


        /// <summary>
        /// Works like WriteFile but takes a full path; a missing directory or a locked file is
        /// ignored without any message.
        /// </summary>
        static void WriteFileWithPath(string MyFile, string MyText)
        {
            try
            {
                StreamWriter SW;
                SW = new StreamWriter(MyFile, false, System.Text.Encoding.Default);
                SW.WriteLine(MyText);
                SW.Close();
            }
            catch (Exception ex2)
            {
                return;
            }
        }




        /// <summary>
        /// Appends a timestamped line to Log\BridaVioTcpHelper.log. Logging failures are ignored,
        /// so logging can never stop the helper.
        /// </summary>
        public static void logg(string logtext)
        {
            DateTime now = DateTime.Now;
            try
            {
                StreamWriter SW;
                SW = new StreamWriter(BridaVioPath + "\\Log\\BridaVioTcpHelper.log", true, Encoding.Default); SW.WriteLine(now + "   " + logtext);
                SW.Close();
            }
            catch (Exception ex2)
            {
                return;
            }
        }








        // Wird jede Sekunde ausgeführt
        static void Timer1SecCallback(object state)
        {

            // The counter needs 11 increments to exceed 10, so Interval.cfg is reread about every
            // 11 seconds.
            gl_counter10sec += 1;
            if (gl_counter10sec > 10)
            {
                gl_counter10sec = 0;
                ReadIntervalCfg();
            }


            counter1sec += 1;


            int filecounter = Directory.GetFiles(BridaVioPath + "\\Objects", " *.*", System.IO.SearchOption.TopDirectoryOnly).Length;
            int tempcounter = Directory.GetFiles(BridaVioPath + "\\temp", "*.txt", System.IO.SearchOption.TopDirectoryOnly).Length;

            counterTidyUp += 1;
            if (counterTidyUp > 10) counterTidyUp = 0;


            // Stale and missing port-check results are examined every 11 ticks, so a restart needs
            // two findings about 11 seconds apart.
            counterCheckProcesses += 1;
            if (counterCheckProcesses > 10)
            {
                counterCheckProcesses = 0;
                CheckForPortCheckProcesses();
            }


            // gegenprüfen ob alle im Objects Folder vorhandenen im Temp-Folder auch vorhanden sind...
            counterCheckObjects += 1;
            if (counterCheckObjects > 10)
            {
                counterCheckObjects = 0;
                CheckForObjectsInTemp();
            }




        }



        /// <summary>
        /// Deletes a file if present and ignores any error, so a file locked by another process
        /// stays until a later attempt.
        /// </summary>
        static void DeleteFile(string MyFile)
        {
            if (File.Exists(MyFile))
            {
                try { File.Delete(MyFile); }
                catch (System.Exception) { }
            }
        }




        static void TidyUpTempFolder()
        {
            string hostname;
            DirectoryInfo dirInfo;
            dirInfo = new DirectoryInfo(BridaVioPath + "\\temp");
            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                hostname = fi.Name;
                if (hostname.ToLower().EndsWith(".txt"))
                {
                    hostname = hostname.Substring(0, hostname.Length - 4);
                }
                if (!File.Exists(BridaVioPath + "\\Objects\\" + hostname))
                {
                    DeleteFile(BridaVioPath + "\\temp\\" + hostname + ".txt");
                    continue;
                }

                // hostname vom inneren Eintrag
                string host = hostname;
                ThreadResolveDns = new Thread(() => ResolveHost(host, ""));
                if (ThreadResolveDns.ThreadState != System.Threading.ThreadState.Running) ThreadResolveDns.Start();

            }
        }




        /// <summary>
        /// Starts portcheck.exe from the executable's folder for one host and port, unless a marker
        /// for that pair already exists in temp\RunningPortChecks; the marker is written before the
        /// launch.
        /// </summary>
        static void CheckTcpPort(string MyHost, string MyPort)
        {
            //write temp\RunningPortChecks\xxx.xxx.xxx.xxx-443-tcpport.txt
            //Die Datei wird vom Programm portcheck.exe beendet wieder gelöscht. 
            if (File.Exists(BridaVioPath + "\\temp\\RunningPortChecks\\" + MyHost + "-" + MyPort + "-tcpport.txt"))
            {
                //if check is still running, don't start additional check
                return;
            }

            AddToRunningPortChecks(MyHost + "-" + MyPort + "-tcpport");




            try
            {
                string args = "";
                Process p = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                p.StartInfo = info;
                // With CreateNoWindow false and UseShellExecute false, portcheck.exe gets its own
                // console window.
                info.CreateNoWindow = false;
                info.UseShellExecute = false;
                info.FileName = owndir + "\\portcheck.exe";
                info.WindowStyle = ProcessWindowStyle.Normal;

                args = "-pt -w:1 -ptpath:'" + BridaVioPath + "' " + MyHost + " " + MyPort;

                info.Arguments = args;

                logg("Starting " + owndir + "\\portcheck.exe " + args);

                p.Start();

            }
            catch (Exception ex)
            {
                logg(ex.Message);
            }

        }









        /// <summary>
        /// Launches portcheck.exe with the same arguments as CheckTcpPort, without checking or
        /// writing the RunningPortChecks marker. It does not start when more than 200 processes
        /// named PortCheck are already running, and logs their count instead.
        /// </summary>
        static void Restart_CheckTcpPort(string MyHost, string MyPort)
        {
            int MyPortCheckCounter = Process.GetProcessesByName("PortCheck").Length;
            if (MyPortCheckCounter > 200)
            {
                logg("--> Already " + MyPortCheckCounter.ToString() + " PortCheck processes running");
                return;
            }


            try
            {
                string args = "";
                Process p = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                p.StartInfo = info;
                info.CreateNoWindow = false;
                info.UseShellExecute = false;
                info.FileName = owndir + "\\portcheck.exe";
                info.WindowStyle = ProcessWindowStyle.Normal;

                args = "-pt -w:1 -ptpath:'" + BridaVioPath + "' " + MyHost + " " + MyPort;

                info.Arguments = args;

                logg("Starting " + owndir + "\\portcheck.exe " + args);

                p.Start();

            }
            catch (Exception ex)
            {
                logg(ex.Message);
            }

        }















        /// <summary>
        /// Writes a marker whose content is a single space; only its existence matters to
        /// CheckTcpPort.
        /// </summary>
        static void AddToRunningPortChecks(string MyHost)
        {
            WriteFileWithPath(BridaVioPath + "\\temp\\RunningPortChecks\\" + MyHost + ".txt", " ");
        }





        /// <summary>
        /// Parses the first line of Options\Interval.cfg as milliseconds and shortens the listed
        /// values: 10000 to 5000, 20000 to 10000, 30000 to 20000, 60000 to 30000 and 120000 to
        /// 60000. A changed value never matches a later test. Any read or parse error keeps the
        /// current interval.
        /// </summary>
        static void ReadIntervalCfg()
        {
            try
            {
                string fh = "";
                StreamReader rd = new StreamReader(BridaVioPath + "\\Options\\Interval.cfg", System.Text.Encoding.Default);
                fh = rd.ReadLine();
                rd.Close();
                gl_Interval = Int32.Parse(fh);
                if (gl_Interval == 10000) gl_Interval = 5000;
                if (gl_Interval == 20000) gl_Interval = 10000;
                if (gl_Interval == 30000) gl_Interval = 20000;
                if (gl_Interval == 60000) gl_Interval = 30000;
                if (gl_Interval == 120000) gl_Interval = 60000;
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Sleeps MyInterval in whole seconds, so values below 1000 do not sleep at all. With 10
        /// steps, the config and process checks run after seconds 2, 6 and 10. If the reread
        /// interval differs from the previous one, the sleep ends early so the new value applies on
        /// the next pass.
        /// </summary>
        static void SleepNow(int MyInterval)
        {
            int loop = MyInterval / 1000;
            // The config and the BridaVio process are first checked after 2 seconds, then every 4
            // seconds.
            int procCheck = 2;
            for (int i = 0; i < loop; i++)
            {
                Thread.Sleep(1000);
                procCheck -= 1;
                if (procCheck <= 0)
                {
                    var oldInterval = gl_Interval;
                    ReadIntervalCfg();
                    if (oldInterval != gl_Interval)
                    {
                        //Intervall has changed, stop sleep
                        break;
                    }
                    // prüfen ob Prozess BridaVio noch da ist, sonst beenden.
                    Process[] ProcListM1 = Process.GetProcessesByName("BridaVio");
                    if (ProcListM1.Length == 0)
                    {
                        Environment.Exit(0);
                    }
                    procCheck = 4;
                }
            }
        }











        //Delete ready check tasks from RunningPortChecks, restart
        // /MyBridaVioDir/Objects/<host>-<port>-tcpport
        // /MyBridaVioDir/temp/<host>-<port>-tcpport.txt
        static void CheckForPortCheckProcesses()
        {

            // A result file counts as stale when its last write is more than gl_Interval/1000*2+20
            // seconds old, using integer division: 5000 ms gives 5*2+20 = 30 seconds, and 1500 ms
            // gives 1*2+20 = 22.
            DateTime currentDate = DateTime.Now;
            foreach (var f in Directory
                        .GetFiles(BridaVioPath + "\\temp", "*-tcpport.txt")
                        .Select(fn => new FileInfo(fn))
                        .OrderBy(f => f.CreationTime)
            ) //Liste der finfos nach Datum sortieren,älteste zuerst
            {
                currentDate = DateTime.Now;
                if (currentDate.Subtract(f.LastWriteTime).TotalSeconds > gl_Interval / 1000 * 2 + 20)
                {
                    string hostname = f.Name;
                    string MyTcpport = "";

                    if (hostname.EndsWith(".txt"))
                    {
                        hostname = hostname.Substring(0, hostname.Length - 4);
                    }
                    if (hostname.EndsWith("-tcpport"))
                    {
                        //hostname=xx.xx.xxx.xxx-123.567.123.111-443-tcpport
                        hostname = hostname.Substring(0, hostname.Length - 8);
                        int posi = hostname.LastIndexOf("-");
                        if (posi > -1)
                        {
                            MyTcpport = hostname.Substring(posi + 1);
                            hostname = hostname.Substring(0, posi);
                        }

                    }


                    // Two-strike rule: the first stale finding only records the file name; if the
                    // file is still stale at the next check, the entry is removed and
                    // portcheck.exe is started again.
                    if (PortChecksToRestart.Contains(f.Name))
                    {
                        logg("Second time too old: " + f.Name
                            + "   gl_Interval: " + gl_Interval.ToString()
                            );
                        PortChecksToRestart.Remove(f.Name);
                        //TCP-Portcheck process is running but still writing result and didn't stop after 2 control sessions. Restart
                        Restart_CheckTcpPort(hostname, MyTcpport);
                    }
                    else
                    {
                        PortChecksToRestart.Add(f.Name);
                        logg("First time too old: " + f.Name
                            + "   gl_Interval: " + gl_Interval.ToString()
                           );
                    }
                }
            }
        }







        /// <summary>
        /// Every -tcpport object file is expected to have a result file temp\&lt;name&gt;.txt.
        /// Missing results follow the same two-strike rule as stale ones: recorded the first time
        /// and restarted through Restart_CheckTcpPort the second time. Each missing object is also
        /// logged as MISSING! at every check.
        /// </summary>
        static void CheckForObjectsInTemp()
        {
            foreach (var f in Directory
                .GetFiles(BridaVioPath + "\\Objects", "*-tcpport")
                .Select(fn => new FileInfo(fn))
            )
            {
                if (!File.Exists(BridaVioPath + "\\temp\\" + f.Name + ".txt"))
                {
                    logg(f.Name + " MISSING!");

                    if (PortChecksToRestartMissingInTemp.Contains(f.Name))
                    {
                        logg("Second time not found in \\temp: " + f.Name + ".txt");
                        PortChecksToRestartMissingInTemp.Remove(f.Name);

                        string hostname = f.Name;
                        string MyTcpport = "";

                        if (hostname.EndsWith(".txt"))
                        {
                            hostname = hostname.Substring(0, hostname.Length - 4);
                        }
                        if (hostname.EndsWith("-tcpport"))
                        {
                            //hostname=xx.xx.xxx.xxx-123.567.123.111-443-tcpport
                            hostname = hostname.Substring(0, hostname.Length - 8);
                            int posi = hostname.LastIndexOf("-");
                            if (posi > -1)
                            {
                                MyTcpport = hostname.Substring(posi + 1);
                                hostname = hostname.Substring(0, posi);
                            }

                        }

                        //TCP-Portcheck process is running but still hasn't written result. Restart
                        Restart_CheckTcpPort(hostname, MyTcpport);
                    }
                    else
                    {
                        PortChecksToRestartMissingInTemp.Add(f.Name);
                        logg("First time not found in \\temp: " + f.Name + ".txt");
                    }
                }
            }
        }

    } // Main Class
}
