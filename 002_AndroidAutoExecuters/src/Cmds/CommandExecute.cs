using ClassHelper;

using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace AndroidAuto.Executers.Cmds
{
    public class CommandExecuteInut
    {
        public string CommandText { get; set; }
        public string WorkingDirectory { get; set; }
        public string PathFileExecute { get; set; } = "cmd.exe";
        public int Timeout { get; set; } = 60 * 1000;
        public bool CheckNeedCloseWhenOutput { get; set; } = true;
        public Func<string, Exception> StreamError { get; set; } = null;

        /// <summary>
        /// Empty error text gives null; any other text gives an Exception carrying it.
        /// </summary>
        public static Exception NoError(string errorText)
        {
            if (string.IsNullOrEmpty(errorText))
            {
                return null;
            }

            return new Exception(errorText);
        }

    }
    public interface ICommandExecute
    {
        Task<string> ExecuteAsync(CommandExecuteInut input);
        string Execute(CommandExecuteInut input, out Exception exception);
        string Execute(string command, out Exception exception, string pathFileExecute = "cmd.exe");
    }
    /// <summary>
    /// Output builds up in a field that is never reset, so reusing an instance appends to earlier
    /// output.
    /// </summary>
    public class CommandExecute : ICommandExecute
    {
        string _outputResult;



        /// <summary>
        /// Executes given CMD command using Windows default CMD.EXE executable
        /// </summary>
        /// <param name="command">The command which needs to be executed</param>
        /// <returns>The output</returns>
        public string Execute(string command, out Exception exception, string pathFileExecute = "cmd.exe")
        {
            CommandExecuteInut execute = new CommandExecuteInut()
            {
                CommandText = command,
                PathFileExecute = pathFileExecute
            };
            return Execute(execute, out exception);
        }
        public Task<string> ExecuteAsync(CommandExecuteInut input)
        {
            return Task.Run(() =>
            {
                return Execute(input, out _);
            });
        }

        public string Execute(CommandExecuteInut input, out Exception exception)
        {
            exception = null;
            try
            {
                using (Process cmd = new Process())
                {

                    ProcessStartInfo cmdStartInfo = new ProcessStartInfo()
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        RedirectStandardInput = true,
                        FileName = input.PathFileExecute,
                        Arguments = input.CommandText,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden
                    };

                    if (!string.IsNullOrWhiteSpace(input.WorkingDirectory))
                        cmdStartInfo.WorkingDirectory = input.WorkingDirectory;

                    cmd.StartInfo = cmdStartInfo;
                    // When the flag is set, lines from the output event are appended to the same
                    // field.
                    if (input.CheckNeedCloseWhenOutput)
                        cmd.OutputDataReceived += Cmd_OutputDataReceived;
                    cmd.Start();

                    var oBaseStream = cmd.StandardOutput.BaseStream;
                    var eBastaeStream = cmd.StandardError.BaseStream;

                    // This default makes any non-blank error text end the run.
                    input.StreamError = input.StreamError ?? CommandExecuteInut.NoError;

                    byte[] oBuffer = new byte[1024];
                    byte[] eBuffer = new byte[1024];

                    // Each stream is read once here, but the loop reads only stdout again, so
                    // error text counts only if it comes in this first read.
                    var oread = oBaseStream.Read(oBuffer, 0, oBuffer.Length);
                    var eread = eBastaeStream.Read(eBuffer, 0, eBuffer.Length);

                    // The non-short-circuit | evaluates both counts.
                    while (oread > 0 | eread > 0)
                    {

                        var oString = BufferHelper.ConvertBufferToString(oBuffer, encoding: Encoding.UTF8);
                        var eString = BufferHelper.ConvertBufferToString(eBuffer, encoding: Encoding.UTF8);

                        if (oString.Trim().Length > 0)
                        {
                            _outputResult += oString;
                        }

                        // A handler that returns null falls back to an Exception with the same
                        // text.
                        if (eString.Trim().Length > 0)
                            throw input.StreamError(eString) ?? new Exception(eString);

                        oread = oBaseStream.Read(oBuffer, 0, oBuffer.Length);
                    }

                    // The process is waited for only when the flag is off.
                    if (!input.CheckNeedCloseWhenOutput)
                        cmd.WaitForExit();

                    return _outputResult;
                }
            }
            catch (Exception e)
            {
                // Failures never propagate: the exception goes to the out parameter and is logged,
                // and partial output, possibly null, is returned.
                exception = e;
                LogHelper.Log(e);
                Console.WriteLine(e);
                return _outputResult;
            }


        }

        private void Cmd_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                Process cmd = (Process)sender;
                _outputResult += e.Data;
            }
        }
    }
}
