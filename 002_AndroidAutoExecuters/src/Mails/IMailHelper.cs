using System;
using System.Threading;
using System.Threading.Tasks;

namespace AndroidAuto.Executers.Mails
{
    /// <summary>
    /// Disposable, so each instance should be disposed when done; adds GetOtpFb to mail waiting.
    /// </summary>
    public interface IMailHelper : IDisposable, GetOtpFb
    {
        string ServerName { get; }

        Task<IMailAccount> BeginEmailAsync(CancellationToken cancellationToken, string username = null);
        Task<IMailMessage> WaitNewMailAsync(Func<IMailMessage, IMailMessage> onCheckMessage, CancellationToken cancellationToken);
    }

    public interface IMailMessage
    {
        string Subject { get; set; }
        string OTP { get; set; }
    }
}
