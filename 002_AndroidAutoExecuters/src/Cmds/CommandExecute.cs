using ClassHelper;

using System;
using System.Diagnostics;
using System.IO;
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
    /// Each run builds its own output, so an instance can be reused, or run two commands at once.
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
                // A failure reaches the caller through the task.
                string output = Execute(input, out Exception exception);
                if (exception != null)
                    throw exception;
                return output;
            });
        }

        public string Execute(CommandExecuteInut input, out Exception exception)
        {
            exception = null;
            string outputResult = null;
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
                    // When the flag is set, lines from the output event are appended to the field.
                    if (input.CheckNeedCloseWhenOutput)
                        cmd.OutputDataReceived += Cmd_OutputDataReceived;
                    cmd.Start();

                    var oBaseStream = cmd.StandardOutput.BaseStream;
                    var eBastaeStream = cmd.StandardError.BaseStream;

                    // This default makes any non-blank error text end the run.
                    input.StreamError = input.StreamError ?? CommandExecuteInut.NoError;

                    byte[] oBuffer = new byte[1024];
                    char[] oChars = new char[Encoding.UTF8.GetMaxCharCount(oBuffer.Length)];
                    // Keeps a character whose bytes are split between two reads whole.
                    var oDecoder = Encoding.UTF8.GetDecoder();

                    // The error stream is read to its end on its own task while stdout is read
                    // here, so a command that fills either pipe is not left waiting.
                    var eReadTask = new StreamReader(eBastaeStream, Encoding.UTF8).ReadToEndAsync();
                    var oread = oBaseStream.Read(oBuffer, 0, oBuffer.Length);

                    while (oread > 0)
                    {
                        // Only the bytes of this read are decoded.
                        var oString = new string(oChars, 0, oDecoder.GetChars(oBuffer, 0, oread, oChars, 0));

                        if (oString.Trim().Length > 0)
                        {
                            outputResult += oString;
                        }

                        oread = oBaseStream.Read(oBuffer, 0, oBuffer.Length);
                    }

                    var eString = eReadTask.Result;
                    // A handler that returns null falls back to an Exception with the same text.
                    if (eString.Trim().Length > 0)
                        throw input.StreamError(eString) ?? new Exception(eString);

                    // The process is waited for only when the flag is off.
                    if (!input.CheckNeedCloseWhenOutput)
                        cmd.WaitForExit();

                    return outputResult;
                }
            }
            catch (Exception e)
            {
                // Failures never propagate: the exception goes to the out parameter and is logged,
                // and partial output, possibly null, is returned.
                exception = e;
                LogHelper.Log(e);
                Console.WriteLine(e);
                return outputResult;
            }


        }

        private void Cmd_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                _outputResult += e.Data;
            }
        }
    }
}
