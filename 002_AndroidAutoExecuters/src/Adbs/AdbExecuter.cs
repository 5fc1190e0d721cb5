using AndroidAuto.Executers.Cmds;
using AndroidAuto.Executers.Models;
using ClassHelper;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace AndroidAuto.Executers.Adbs
{
    /// <summary>
    /// Drives one device through its own copy of the bridge tool; every command carries "-s" and
    /// the device id, so several devices can be driven side by side.
    /// </summary>
    public class AdbExecuter : IAdbExecuter
    {
        public string IdDevice { get; set; }
        Random _rd = new Random();
        /// <summary>
        /// The constructor copies the tool files into a per-device folder, so it touches the disk.
        /// </summary>
        public AdbExecuter(string idDevice)
        {
            IdDevice = idDevice;
            CreateMyAdb();
        }

        public async Task<bool> SetClipbroadAsync(string textContent, CancellationToken token)
        {
            await this.EnsureRunAppClipper(token);
            // Text goes inside single quotes for the device shell; each embedded quote becomes
            // '\'' (close, escaped quote, reopen), so it's is sent as 'it'\''s'. Null text sends
            // an empty pair of quotes.
            string cmd = $"am broadcast -a clipper.set -e text '{textContent?.Replace("'", "'\\''")}'";
            string output = await ExecuteAdbShell(cmd);
            // Success is judged only by the clipper app's reply text; any other reply gives false.
            return output.Contains("data=\"Text is copied into clipboard.\"");
        }
        public async Task<string> GetClipbroadAsync(CancellationToken token)
        {
            await this.EnsureRunAppClipper(token);
            string cmd = $"am broadcast -a clipper.get";
            string output = await this.ExecuteAdbShell(cmd);
            // The capture is greedy, so it runs to the last double quote in the reply. No match
            // returns null rather than an empty string.
            Match match = Regex.Match(output, @"data=\""(.*)\""");

            return match.Success ? match.Groups[1].Value : null;
        }
        Task EnsureRunAppClipper(CancellationToken token)
        {
            AppPackage appClipper = AppPackage.FromPath("ca.zgrs.clipper/.Main");
            // The apk is found relative to the current working directory, not the assembly folder.
            string pathClipperApk = Path.Combine(Directory.GetCurrentDirectory(), @"Adbs\apks\clipper.apk");

            return this.EnsureRunApp(appClipper, pathClipperApk, token);
        }
        /// <summary>
        /// Installs the package when it is absent and starts it when no process is running. Each
        /// step is checked once after a fixed wait (1 s after install, 2 s after opening), and a
        /// failed check throws.
        /// </summary>
        public async Task EnsureRunApp(AppPackage appPakage, string pathApkFileToInstall, CancellationToken token)
        {
            bool installed = await IsInstalledApp(appPakage);
            token.ThrowIfCancellationRequested();

            if (!installed)
            {
                await InstallAppAsyc(pathApkFileToInstall);

                await Task.Delay(1000, token);
                if (!(await IsInstalledApp(appPakage)))
                {
                    throw new Exception("Can not INSTALL app " + appPakage.Package + ".");
                }
            }

            bool isRunning = await IsRunningApp(appPakage.Package);
            token.ThrowIfCancellationRequested();

            if (!isRunning)
            {
                await OpenApp(appPakage);
                await Task.Delay(2000, token);
                if (!(await IsRunningApp(appPakage.Package)))
                {
                    throw new Exception("can not OPEN " + appPakage.Package + ".");
                }
            }
        }
        async Task<bool> IsRunningApp(string package)
        {
            // pidof prints process ids, so any non-blank output counts as running; no output
            // (null) is not running.
            string cmd = $@"""pidof {package}"" ";
            string output = await ExecuteAdbShell(cmd);

            return output?.Trim().Length > 0;
        }
        public async Task<string> InstallAppAsyc(string apkClipperPath)
        {
            string cmd = $@"adb -s ""{IdDevice}"" install ""{apkClipperPath}"" ";
            return await ExecuteAdbAsync(cmd);
        }
        public async Task<string> UninstallAppAsyc(string Pakage)
        {
            string cmd = $@"adb -s ""{IdDevice}"" uninstall ""{Pakage}"" ";
            return await ExecuteAdbAsync(cmd);
        }

        /// <summary>
        /// Builds CopyAdb\&lt;device id&gt; under the current directory, then copies every file
        /// found beside the original adb.exe. Files already there are kept, so a newer tool is not
        /// copied over them.
        /// </summary>
        public void CreateMyAdb()
        {
            string[] pathPaths = { Directory.GetCurrentDirectory(), "CopyAdb", IdDevice };
            // i runs from 1 to 3, so Take(i) gives the base folder, then CopyAdb, then the device
            // folder.
            for (int i = 1; i <= pathPaths.Length; i++)
            {
                string path = Path.Combine(pathPaths.Take(i).ToArray());
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
            string pathTo = Path.Combine(pathPaths);

            string pathFrom = Path.GetDirectoryName(AdbHelper.AdbExeOriginPath);
            var files = Directory.GetFiles(pathFrom);
            foreach (var item in files)
            {
                string filePath = Path.Combine(pathTo, Path.GetFileName(item));
                if (File.Exists(filePath))
                {
                    continue;
                }
                File.Copy(item, filePath);
            }

            // AdbExePath is set only here, and every command runs through it.
            AdbExePath = Path.Combine(pathTo, "adb.exe");
        }

        public string AdbExePath { get; set; }

        public async Task<ScreenSize?> GetScreenSize()
        {
            string cmd = "adb -s \"" + IdDevice + "\" shell wm size";
            string output = await ExecuteAdbAsync(cmd);
            // "Physical size: 1080x2400" gives Width 1080 and Height 2400; other output gives
            // null.
            Match match = Regex.Match(output, @"Physical size: (?<Width>\d+)x(?<Height>\d+)");
            if (!match.Success)
                return null;

            int Width = Convert.ToInt32(match.Groups["Width"].Value);
            int Height = Convert.ToInt32(match.Groups["Height"].Value);

            return new ScreenSize()
            {
                Width = Width,
                Height = Height
            };
        }
        /// <summary>
        /// With no handler given, any error output ends the run as an exception.
        /// </summary>
        public Task<string> ExecuteAdbShell(string cmd, Func<string, Exception> StreamError = null)
        {
            string cmdShell = "adb -s \"" + IdDevice + "\" shell " + cmd + " ";
            return ExecuteAdbAsync(cmdShell,StreamError: StreamError ?? CommandExecuteInut.NoError);

        }
        /// <summary>
        /// Each stop is started without being awaited, so this returns before the apps have
        /// stopped.
        /// </summary>
        public async Task CloseAllAppSwitcher()
        {
            List<AppPackage> appOnSwitchers = await GetRunningAppAsync();

            foreach (var item in appOnSwitchers)
            {
                ForceStopApp(item.Package);
            }

        }
        /// <summary>
        /// A null package is ignored; the command is started but not awaited.
        /// </summary>
        public void ForceStopApp(string pakage)
        {
            if (pakage == null)
                return;

            var cmdShell = $"adb -s \"{IdDevice}\" shell am force-stop \"{pakage}\"";
            ExecuteAdbAsync(cmdShell);
        }
        public async Task ClearCache(string pakage)
        {
            if (pakage == null)
                return;

            var cmdShell = $"adb -s \"{IdDevice}\" shell pm clear \"{pakage}\"";
            await ExecuteAdbAsync(cmdShell);
        }
        public async Task<List<AppPackage>> GetRunningAppAsync()
        {
            // The pipe is part of the shell command, so grep runs on the device.
            string cmd = $@"adb -s ""{IdDevice}"" shell dumpsys activity | grep ""Run #""";
            string output = await ExecuteAdbAsync(cmd);

            // Picks package and activity from brace records whose third field has the form
            // package/activity.
            string regex = @"{\w+ \w+ (?<pakage>[\w.]+)\/(?<activity>[\w.]+) \w+}";
            List<AppPackage> apps =
                Regex.Matches(output, regex)
                        .Cast<Match>()
                        .Select(q => new AppPackage()
                        {
                            Package = q.Groups?["pakage"]?.Value,
                            Activity = q.Groups?["activity"]?.Value
                        }).ToList();
            return apps;
        }

        public virtual Task<string> ExecuteAdbAsync(string cmd,
            bool skipWarning = true,
            Func<string, Exception> StreamError = null)
        {

            // Every command string must begin with "adb " (four characters); those are dropped and
            // the rest is passed as arguments to AdbExePath.
            string cmdExecute = cmd.Trim().Substring(4);
            var command = new CommandExecuteInut()
            {
                CommandText = cmdExecute,
                PathFileExecute = AdbExePath,
                StreamError = StreamError
            };

            return new CommandExecute().ExecuteAsync(command);
        }

        public async Task<string> OpenApp(AppPackage app)
        {
            if (await IsInstalledApp(app))
            {
                string cmd = $@"adb -s ""{IdDevice}"" shell am start -n ""{app.Path}""";
                return await ExecuteAdbAsync(cmd);
            }

            throw new Exception("Please install app " + app.Package);
        }
        public Task<Stream> CaptureScreenAsync(CancellationToken token)
        {
            // Runs the blocking capture on the thread pool; the token only stops it before it
            // starts.
            return Task.Run<Stream>(this.CaptureScreen, token);
        }
        public Stream CaptureScreen()
        {
            using (Process cmd = new Process())
            {
                string cmdShell = "-s \"" + IdDevice + "\" shell " + "screencap -p";
                ProcessStartInfo cmdStartInfo = new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = false,
                    RedirectStandardInput = false,
                    FileName = AdbExePath,
                    Arguments = cmdShell,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                cmd.StartInfo = cmdStartInfo;
                cmd.Start();

                // Reads raw bytes and turns each CR LF pair back into LF, undoing the line-ending
                // change the shell stream can make, which would damage the PNG bytes. The raw
                // bytes are kept for a shell that makes no such change.
                var oBaseStream = cmd.StandardOutput.BaseStream;
                List<byte> bytes = new List<byte>(1024);
                List<byte> raw = new List<byte>(1024);
                bool lastIsCr = false;
                int readLen;

                do
                {
                    byte[] buffer = new byte[1024];
                    readLen = oBaseStream.Read(buffer, 0, buffer.Length);
                    raw.AddRange(buffer.Take(readLen));
                    for (int i = 0; i < readLen; i++)
                    {
                        // lastIsCr carries across reads, so a CR at the end of one 1024-byte read
                        // still pairs with an LF at the start of the next.
                        if (lastIsCr && buffer[i] == '\n')
                        {
                            lastIsCr = false;
                            //delete the '\r'
                            bytes.RemoveAt(bytes.Count - 1);
                            bytes.Add(buffer[i]);

                        }
                        else
                        {
                            lastIsCr = (buffer[i] == '\r');
                            bytes.Add(buffer[i]);
                        }
                    }

                } while (readLen > 0);

                // The PNG signature begins 89 'P' 'N' 'G' CR LF; a shell that changed LF into
                // CR LF left CR CR LF there, so an LF at index 5 means the bytes came unchanged.
                if (raw.Count > 5 && raw[5] == '\n')
                    bytes = raw;

                // Empty output returns null rather than an empty stream.
                if (bytes.Any())
                {
                    return new MemoryStream(bytes.ToArray());
                }
            }
            return null;
        }

        public async Task<Stream> CaptureScreenAndPullAsync(CancellationToken token)
        {
            // Saves the shot on the device, pulls it to a temp file, deletes the device copy and
            // returns the bytes in memory. Any failure is logged and gives null.
            string fileName = "screenshot.png";

            string filePath = @"/sdcard/" + fileName;
            string pathFileOnPC = Path.GetTempFileName();
            try
            {
                string cmdCapture = $@"adb -s ""{IdDevice}"" shell screencap -p ""{filePath}""";
                await ExecuteAdbAsync(cmdCapture);

                await Task.Delay(100, token);

                string cmdPullToPC = $@"adb -s ""{IdDevice}"" pull ""{filePath}"" ""{pathFileOnPC}""";

                await ExecuteAdbAsync(cmdPullToPC);

                await Task.Delay(100, token);

                string cmdDeleteScreen = $@"adb -s ""{IdDevice}"" shell rm ""{filePath}""";

                await ExecuteAdbAsync(cmdDeleteScreen);
                await Task.Delay(100, token);

                if (File.Exists(pathFileOnPC))
                {
                    // Copied into memory so the finally block can delete the temp file before the
                    // caller reads.
                    using (var stream = File.OpenRead(pathFileOnPC))
                    {
                        var ms = new MemoryStream();
                        stream.CopyTo(ms);
                        ms.Position = 0;
                        ms.Flush();
                        return ms;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                LogHelper.Log(ex);
            }
            finally
            {
                if (File.Exists(pathFileOnPC))
                    File.Delete(pathFileOnPC);
            }
            return null;
        }
        public Task<string> OpenAppInfo(AppPackage app)
        {
            string cmd = $@"adb -s ""{IdDevice}"" shell am start -a android.settings.APPLICATION_DETAILS_SETTINGS -d package:" + app.Package;
            return ExecuteAdbAsync(cmd);
        }
        public Task<string> PressToHome()
        {
            return ExecuteAdbAsync($@"adb -s ""{IdDevice}"" shell input keyevent KEYCODE_HOME");
        }
        public Task<string> PressKeyCode(string keycode)
        {
            // The key name is upper-cased, so lower-case names are accepted.
            return ExecuteAdbAsync($@"adb -s ""{IdDevice}"" shell input keyevent " + keycode.ToUpper());
        }
        public async Task<bool> IsInstalledApp(AppPackage app)
        {
            // grep matches substrings, so this is true when any listed package name contains
            // app.Package.
            string cmd = $@"adb -s ""{IdDevice}"" shell pm list packages | grep ""{app.Package}""";
            string output = await ExecuteAdbAsync(cmd);
            // Null output counts as not installed.
            return (output?.Length > 0);
        }
        public Task<string> Click(int x, int y)
        {
            string cmd = $@"adb -s ""{IdDevice}"" shell input tap {x} {y}";
            return ExecuteAdbAsync(cmd);
        }
        public Task<string> Click(Location location)
        {
            return Click(location.X, location.Y);
        }

        public Task<string> Swipe(Location start, Location end, int miliseconds = 300)
        {
            string cmd = $@"adb -s ""{IdDevice}"" shell input swipe {start.X} {start.Y} {end.X} {end.Y} {miliseconds}";
            return ExecuteAdbAsync(cmd);
        }
        public async Task InputText(string text, CancellationToken token)
        {
            // One shell command per character, with a random pause of 10 to 29 ms between them;
            // Next excludes its upper bound.
            for (int i = 0; i < text.Length; i++)
            {
                // Same quote escaping as SetClipbroadAsync.
                string cmd = $@"adb -s ""{IdDevice}"" shell input text '{text[i].ToString().Replace("'", "'\\''")}'";
                await ExecuteAdbAsync(cmd);
                int delay = _rd.Next(10, 30);
                await Task.Delay(delay, token);
            }




        }

        public virtual void Dispose()
        {
        }

        public async Task<List<AppPackage>> GetOnlyPakagesAsync()
        {
            string cmd = $@"adb -s ""{IdDevice}"" shell pm list packages";
            string output = await ExecuteAdbAsync(cmd);
            // Each line reads "package:<name>"; the first 8 characters are cut off.
            var result = output.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(q => q.Substring("package:".Length).Trim())
                .Select(q => new AppPackage { Package = q })
                .ToList();

            return result;
        }

        public async Task<List<AppPackage>> FillActivityAsync(params AppPackage[] pakages)
        {
            // Takes the first package/activity text after the MAIN action line. Packages with no
            // match, or no output at all, are returned as given, in input order.
            string regex = @"([\w\.]+)\/[\w\.]+";
            List<AppPackage> result = new List<AppPackage>();

            foreach (var item in pakages)
            {
                string cmd = $@"adb -s ""{IdDevice}"" shell dumpsys package " + item.Package + @" | grep -A 1 ""android.intent.action.MAIN"" ";
                string output = await ExecuteAdbAsync(cmd);

                Match m = Regex.Match(output ?? "", regex);

                if (m.Success)
                {

                    result.Add(AppPackage.FromPath(m.Value));
                }
                else
                    result.Add(item);
            }
            return result;
        }
    }
}
