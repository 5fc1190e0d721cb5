using AndroidAuto.Executers.Interfaces;
using System;
using System.Threading.Tasks;

namespace AndroidAuto.Executers.Mails
{

    /// <summary>
    /// Holds a mail helper and tasks that are added and removed by a string key.
    /// </summary>
    public interface IMailExecuter : IExecuter
    {

        IMailHelper MailHelper { get; set; }
        Task TryRemove(string propertyName);

        void AddTask(string property, Func<Task> task);
    }
}
