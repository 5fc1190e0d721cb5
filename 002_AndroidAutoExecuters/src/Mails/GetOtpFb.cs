namespace AndroidAuto.Executers.Mails
{
    /// <summary>
    /// Takes one mail message and returns a message in its place.
    /// </summary>
    public interface GetOtpFb
    {
        IMailMessage GetOtpFb(IMailMessage mail);
    }
}
