// Stand-in for IWshRuntimeLibrary, Windows Script Host's COM shortcut objects, which this machine
// does not have. Only the members that Desktop calls; Save writes the shortcut's fields to the file.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string WorkingDirectory { get; set; }
        string Arguments { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string path;

            public Shortcut(string path)
            {
                this.path = path;
            }

            public string TargetPath { get; set; }
            public int WindowStyle { get; set; }
            public string Description { get; set; }
            public string WorkingDirectory { get; set; }
            public string Arguments { get; set; }

            public void Save()
            {
                File.WriteAllLines(path, new[]
                {
                    "TargetPath=" + TargetPath,
                    "WindowStyle=" + WindowStyle,
                    "Description=" + Description,
                    "WorkingDirectory=" + WorkingDirectory,
                    "Arguments=" + Arguments
                });
            }
        }
    }
}
