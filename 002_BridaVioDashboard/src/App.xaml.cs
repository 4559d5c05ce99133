/*
 * Reads startup command-line options into static fields that other code can read: language, a
 * dark-mode flag and raw window x and y position strings.
 */
using System;
using System.Windows;

namespace BridaVioDashboard {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string Language = "";

        public static string DarkModeText = "";
        public static bool DarkMode = false;

        public static string xpos = "";
        public static string ypos = "";


        public static string[] mArgs;



        private void Application_Startup(object sender, StartupEventArgs e)
        {

            mArgs = e.Args;
            for (int i = 0; i < mArgs.Length; i++)
            {
                // Options match without regard to case, because this lowered copy is tested, so
                // Language and DarkModeText hold lowercase values.
                string s = mArgs[i].Trim().ToLower();
                if (s.StartsWith("-language:"))
                {
                    Language = s.Substring(10).ToLower().Trim();
                }
                if (s.StartsWith("-darkmode:"))
                {
                    DarkModeText = s.Substring(10);
                }

                if (s.StartsWith("-xpos:"))
                {
                    // The original argument is sliced instead, so the position text keeps its
                    // case.
                    xpos = mArgs[i].Trim().Substring(6); //"-xpos:".Length
                }
                if (s.StartsWith("-ypos:"))
                {
                    ypos = mArgs[i].Trim().Substring(6); //"-ypos:".Length
                }
            }

            // Only "yes" turns dark mode on; any other value leaves it false.
            if (DarkModeText.ToLower().Trim() == "yes")
            {
                DarkMode = true;
            }

            // A single argument without a leading dash is taken unchanged as the language, so "DE"
            // stays "DE".
            if ((mArgs.Length == 1) && (!mArgs[0].StartsWith("-")))
            {
                Language = mArgs[0];
            }
        }
    }
}
