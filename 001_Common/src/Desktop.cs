/*
 * Creates and deletes a desktop shortcut to the running executable via the Windows Script Host
 * shell, with both methods building the same desktop-plus-name path.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using IWshRuntimeLibrary;

namespace Common
{
    public class Desktop
    {
        /// <summary>
        /// Starts with a backslash because it is appended straight onto the desktop path.
        /// </summary>
        readonly string scname;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateShortCut()
        {
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            var shell = new WshShell();
            var lnk = (IWshShortcut)shell.CreateShortcut(dir + this.scname);
            lnk.TargetPath = Application.ExecutablePath;
            lnk.WindowStyle = 1;
            lnk.Description = "";
            lnk.WorkingDirectory = Application.StartupPath;
            lnk.Arguments = string.Empty;
            // The shortcut file is written only here.
            lnk.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveShortCut()
        {
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            // Does nothing if the shortcut is absent.
            File.Delete(dir + this.scname);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Desktop()
        {
            this.scname = "\\ChatGPT.lnk";
        }
    }
}
