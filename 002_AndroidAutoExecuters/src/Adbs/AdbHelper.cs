using AndroidAuto.Executers.Cmds;
using AndroidAuto.Executers.Interfaces;
using AndroidAuto.Executers.Models;

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AndroidAuto.Executers.Adbs
{
    /// <summary>
    /// Per-device bridge operations, as carried out by AdbExecuter.
    /// </summary>
    public interface IAdbExecuter : IExecuter
    {
        string AdbExePath { get; set; }
        string IdDevice { get; set; }
        Task ClearCache(string pakage);
        Task<string> ExecuteAdbAsync(string cmd, bool skipWarning = true, System.Func<string, System.Exception> StreamError = null);
        void ForceStopApp(string pakage);
        Task<List<AppPackage>> GetOnlyPakagesAsync();
        Task<List<AppPackage>> GetRunningAppAsync();
        Task<string> InstallAppAsyc(string apkClipperPath);
        Task<List<AppPackage>> FillActivityAsync(params AppPackage[] pakages);
        Task<bool> IsInstalledApp(AppPackage app);
        Task<string> OpenApp(AppPackage app);
        Task<string> UninstallAppAsyc(string Pakage);
        Task<Stream> CaptureScreenAndPullAsync(CancellationToken token);
        Task<Stream> CaptureScreenAsync(CancellationToken token);
        Task<string> Click(int x, int y);
        Task<string> Click(Location location);
        Task CloseAllAppSwitcher();
        void CreateMyAdb();
        Task EnsureRunApp(AppPackage appPakage, string pathApkFileToInstall, CancellationToken token);
        Task<string> ExecuteAdbShell(string cmd, System.Func<string, System.Exception> StreamError = null);
        Task<string> GetClipbroadAsync(CancellationToken token);
        Task<ScreenSize?> GetScreenSize();
        Task InputText(string text, CancellationToken token);
        Task<string> OpenAppInfo(AppPackage app);
        Task<string> PressKeyCode(string keycode);
        Task<string> PressToHome();
        Task<bool> SetClipbroadAsync(string textContent, CancellationToken token);
        Task<string> Swipe(Location start, Location end, int miliseconds = 300);
    }

    public class AdbHelper
    {
        /// <summary>
        /// The original adb.exe under Adbs\adb in the current directory, fixed when the class is
        /// first used; per-device copies are made from its folder.
        /// </summary>
        public static string AdbExeOriginPath = Path.Combine(Directory.GetCurrentDirectory(), "Adbs" +
            "\\adb" +
            "\\adb.exe");
        /// <summary>
        /// Uses the original tool and stops the bridge server, which all devices on this host
        /// share.
        /// </summary>
        public static string KillServer()
        {
            string cmd = "adb kill-server";
            // The "adb " prefix is dropped, as in ExecuteAdbAsync.
            string cmdExecute = cmd.Trim().Substring(4);
            string result = new CommandExecute().Execute(cmdExecute, out System.Exception exception, AdbExeOriginPath);

            return result;
        }
        public static List<AdbDevice> GetDevices()
        {
            string cmd = "adb devices -l";

            string cmdExecute = cmd.Trim().Substring(4);
            string output = new CommandExecute().Execute(cmdExecute, out System.Exception exception, AdbExeOriginPath);
            // No output at all gives the command's own failure. Output that came is read, though
            // the tool may also have written to its error stream.
            if (output == null)
                throw exception;

            // Skips the header line and splits each remaining line on spaces; entries with a blank
            // IdDevice are dropped.
            List<AdbDevice> adbDevices =
            output.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Skip(1)
                .Select(q => AdbDevice.FromArray(q.Trim().Split(new[] { " " }, System.StringSplitOptions.RemoveEmptyEntries)))
                .Where(q => !string.IsNullOrWhiteSpace(q.IdDevice))
                .ToList();


            return adbDevices;
        }
    }
}
