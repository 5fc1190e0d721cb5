namespace AndroidAuto.Executers.Mails
{
    /// <summary>
    /// The account handed out by IMailHelper.BeginEmailAsync.
    /// </summary>
    public interface IMailAccount
    {
        string Email { get; set; }
    }
}
