/*
 * Resets the current user's cursor settings to the standard arrow and hand, then removes what a
 * cursor tool left behind: two registry trees, its running processes and two folders under local
 * app data. Main does all of this in one fixed pass, and RecursiveDelete is its only helper.
 * Registry cleanup failures are swallowed, but process and folder errors are not caught.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CustomCursorCleaner
{
    static class Program
    {
        const int SPI_SETCURSORS = 87, SPIF_UPDATEINIFILE = 1, SPIF_SENDCHANGE = 2;

        [DllImport("User32.dll")]
        static extern bool SetSystemCursor(IntPtr hcur, uint id);

        [DllImport("User32.dll")]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, uint pvParam, uint fWinIni);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr LoadImage(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad);

        /// <summary>
        /// Descends into every subdirectory before deleting the directory itself, so the deepest
        /// folders go first; a missing directory returns without error.
        /// </summary>
        public static void RecursiveDelete(DirectoryInfo baseDir)
        {
            if (!baseDir.Exists)
                return;

            foreach (DirectoryInfo dir in baseDir.EnumerateDirectories())
                RecursiveDelete(dir);

            baseDir.Delete(true);
        }

        [STAThread]
        static void Main()
        {
            // Values go to the registry first because the SystemParametersInfo call below reloads
            // cursors from there; ExpandString keeps %SystemRoot% unexpanded until it is read.
            Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Cursors", "CursorBaseSize", 32, RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Cursors", "Scheme Source", 0, RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Cursors", "Arrow", @"%SystemRoot%\cursors\aero_arrow.cur", RegistryValueKind.ExpandString);
            Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\Cursors", "Hand", @"%SystemRoot%\cursors\aero_link.cur", RegistryValueKind.ExpandString);
            // The update-ini-file flag persists the change, and the send-change flag broadcasts it
            // to running windows.
            SystemParametersInfo(SPI_SETCURSORS, 0, 0, SPIF_UPDATEINIFILE | SPIF_SENDCHANGE);

            try
            {
                // DeleteSubKeyTree with false does not throw on an absent key; the catch covers
                // OpenSubKey returning null and access errors, so the cleanup continues.
                Registry.CurrentUser.OpenSubKey(@"Software", true).DeleteSubKeyTree("CustomCursor", false);
                Registry.CurrentUser.OpenSubKey(@"Software\Classes", true).DeleteSubKeyTree("customcur", false);
            }
            catch {}

            // Any process still running under that name is ended, so the tool cannot reapply its
            // settings after this cleanup or hold its folders open while they are deleted.
            foreach (Process process in Process.GetProcessesByName("CustomCursor"))
            {
                process.Kill();
                // Waiting for exit lets the process release its files before the folders are
                // deleted.
                process.WaitForExit();
            }

            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                   finalDirectory = localAppData + @"\custom-cursor";
            if (Directory.Exists(finalDirectory))
                RecursiveDelete(new DirectoryInfo(finalDirectory));
            // An uncaught deletion error in the first folder stops this second folder from being
            // reached.
            finalDirectory = localAppData + @"\custom-cursor-temp";
            if (Directory.Exists(finalDirectory))
                RecursiveDelete(new DirectoryInfo(finalDirectory));

            Application.Exit();
        }
    }
}
