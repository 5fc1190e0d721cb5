using System;
using System.IO;
using System.Threading.Tasks;

namespace AndroidAuto.Tests
{
    /// <summary>
    /// A stand-in phone: a folder under ADB_STUB_HOME, which the adb stand-in lists and acts on.
    /// </summary>
    public class Phone
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "adb-stub-tests");

        static Phone()
        {
            // AdbHelper and the Clipper apk are found under the current directory, as when the
            // program starts from its output folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Environment.SetEnvironmentVariable("ADB_STUB_HOME", Root);
        }

        public string Id { get; } = "phone-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public string Folder => Path.Combine(Root, Id);

        public Phone()
        {
            Directory.CreateDirectory(Folder);
        }

        public string Read(string name) => File.Exists(Path.Combine(Folder, name)) ? File.ReadAllText(Path.Combine(Folder, name)) : "";

        public static async Task<bool> WaitUntil(Func<bool> condition)
        {
            // Checks up to 100 times, 100 ms apart, so a condition gets about ten seconds before
            // this returns false.
            for (int i = 0; i < 100; i++, await Task.Delay(100))
                if (condition())
                    return true;
            return false;
        }
    }
}
