using System;
using System.IO;

namespace Tests
{
    /// <summary>A fresh folder under the system's temporary folder.</summary>
    public static class TempDir
    {
        public static string Create()
        {
            string dir = Path.Combine(Path.GetTempPath(), "common-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
