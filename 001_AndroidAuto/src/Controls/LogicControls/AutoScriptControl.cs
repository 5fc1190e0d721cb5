/*
 * Runs a script over and over for one device until stopped. RunAsync loops, each pass building a
 * fresh AutoActionInput and awaiting ScriptAuto.RunAll, then pausing for a second. Stop ends the
 * loop by cancelling a linked token source. Toggling CheckRun either restarts the loop with the
 * last caller token or stops it. The viewer also acts as the logger for each pass: it forwards
 * messages to an ActionLoggerBase and copies that logger's last message into the bindable
 * LastMessage.
 */
using AndroidAuto.Executers.Interfaces;
using AndroidAuto.Models.Interfaces;
using ClassHelper;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AndroidAuto.Executers;
using System.Windows.Forms;
using AndroidAuto.Executers.Adbs;
using AndroidAuto.Models.Implements;

namespace AndroidAuto.Controls.LogicControls
{
    public class AutoScriptControlSetting
    {
        public string PathLdConsole { get; set; }
        public string ScriptFilePath { get; set; }
    }

    public class ScriptAutoViewer : BaseNotifyPropertyChanged, IActionLogger
    {
        CancellationTokenSource _tokenSource = null;

        public int? IndexLDDevice { get => indexLDDevice; set => _set(ref indexLDDevice, value); }
        public string AdbIdDevice { get => adbIdDevice; set => _set(ref adbIdDevice, value); }
       
        public IScriptAuto ScriptAuto { get => scriptAuto; set => _set(ref scriptAuto, value); }
        public string LastMessage { get => message; set => _set(ref message, value); }
        /// <summary>
        /// Changing CheckRun only starts or stops a loop once RunAsync has remembered a caller
        /// token; the restart is not awaited, so its exceptions are not observed here.
        /// </summary>
        public bool CheckRun { get => checkRun; 
            set {
                if(checkRun != value)
                {
                    _set(ref checkRun, value);
                    if (_lastToken != null )
                    {
                        if (CheckRun)
                        {
                            RunAsync(_lastToken.Value);
                        }
                        else
                            Stop();
                    }
                }
            }
        }

        private int? indexLDDevice;
        private IScriptAuto scriptAuto;
        private string message;
        private string adbIdDevice;
        private bool checkRun;
        private CancellationToken? _lastToken;

        public event EventHandler<ActionLoggerData> OnLogData;
        public void LogData(ActionLoggerData data)
        {
            OnLogData?.Invoke(this, data);
        }
        public List<IExecuter> Executers { get; set; }
        public Action<ActionLoggerMessage> OnLogMessage;

        /// <summary>
        /// Holds the logged messages; LogMessage copies its LastMessage so views bound to
        /// LastMessage show the latest line.
        /// </summary>
        private ActionLoggerBase loggerBase = new ActionLoggerBase();
        public void LogMessage(ActionLoggerMessage message)
        {
            loggerBase.LogMessage(message);
            LastMessage = loggerBase.LastMessage;
            OnLogMessage?.Invoke(message);
        }
        public async Task RunAsync(CancellationToken token)
        {
            // Cancels any earlier loop first, so only the newest call keeps looping; this also
            // briefly sets LastMessage to "Stoped" before "Run" replaces it.
            Stop();

            if (!CheckRun)
                return;


            LastMessage = "Run";
            

            // Linked so that either the caller's token or Stop ends the loop. The loop keeps its
            // own source, so a pass that a later RunAsync replaced still ends.
            var tokenSource = _tokenSource = CancellationTokenSource.CreateLinkedTokenSource(token);
            // Only the caller's cancellation forgets the token. After Stop, checking CheckRun
            // again restarts the loop.
            token.Register(()=> {
                _lastToken = null;
            });
            _lastToken = token;
            while (!tokenSource.Token.IsCancellationRequested)
            {
                token.ThrowIfCancellationRequested();
                try
                {
                    // Each pass gets a fresh result and its own input, which is disposed after
                    // RunAll; Executers falls back to the script's defaults when none are set.
                    var actionInput = new AutoActionInput
                    {
                        AutoResult = ScriptAuto.CreateAutoResult(),
                        Executers = this.Executers ?? ScriptAuto.GetDefaultExecuters(),
                        Logger = this,
                        Token = tokenSource.Token
                    };
                    using(actionInput)
                    {
                        LastMessage = "Start new run";
                        var output = await ScriptAuto.RunAll(actionInput);
                        LastMessage = output.IsSuccess ? "Run success" : "Run failed";
                    }
                    
                }
                catch (Exception ex)
                {
                    // Any exception from the pass, a cancellation one included, is logged here,
                    // and the loop goes on to the delay and the token check.
                    LogMessage((ActionLoggerMessage)ex);
                }
                // The delay uses the caller's token, not the linked one, so after Stop the loop
                // may wait up to a second before it sees the cancelled linked token; cancelling
                // the caller's token instead throws out of RunAsync, so "Run done!" is never
                // reached.
                await Task.Delay(1000, token);
            }

            LastMessage = "Run done!";
        }


        public void Stop()
        {
            if (_tokenSource?.Token.CanBeCanceled == true)
            {
                _tokenSource.Cancel();
            }
            LastMessage = "Stoped";
        }

        public bool IsSaveError { get; set; }
        public void SaveError(ActionLoggerError error)
        {
            if(IsSaveError)
                loggerBase.SaveError(error);
        }
    }
}
