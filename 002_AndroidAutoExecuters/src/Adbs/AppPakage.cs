using System;

namespace AndroidAuto.Executers.Adbs
{
    /// <summary>
    /// An app's package and its activity.
    /// </summary>
    public class AppPakage
    {
        public string Pakage { get; set; }
        public string Activity { get; set; }
        /// <summary>
        /// Joins package and activity with a slash, the form FromPath splits back apart.
        /// </summary>
        public string Path { get => $"{Pakage}/{Activity}"; }
        public static AppPakage FromPath(string path)
        {
            // A path without a slash throws IndexOutOfRangeException at paths[1]; any text after a
            // second slash is dropped.
            string[] paths = path.Split('/');
            return new AppPakage
            {
                Pakage = paths[0],
                Activity = paths[1],
            };
        }
    }
}
