/*
 * Sets up the application: picks the data folder and stops a second instance. When the first
 * argument has more than two characters it becomes the folder path, so "C:\Data" is used as given
 * while "ab" falls back to the BridaVio folder under LOCALAPPDATA. With no arguments the same
 * default is used. The instance check runs before base.OnStartup, so a duplicate exits before any
 * Startup handlers run.
 */
using System;
using System.Windows;
using System.Diagnostics;

namespace BridaVio
{
    public partial class App : Application
    {
        /// <summary>
        /// Data folder path; empty until Application_Startup runs.
        /// </summary>
        public static string pfad;
        /// <summary>
        /// Raw command-line arguments; set only when at least one was passed.
        /// </summary>
        public static string[] mArgs;


        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0)
            {
                // path in args
                mArgs = e.Args;
                // Two characters or fewer count as no usable path.
                if (mArgs[0].Length > 2)
                {
                    pfad = mArgs[0];
                }
                else
                {
                    pfad = Environment.ExpandEnvironmentVariables(@"%LOCALAPPDATA%") + @"\BridaVio";
                }
            }
            else
            {
                // default path
                pfad = Environment.ExpandEnvironmentVariables(@"%LOCALAPPDATA%") + @"\BridaVio";
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {

            // check for running applications
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // application is already running !
                Environment.Exit(0);
            }
            base.OnStartup(e);
        }



    }
}
