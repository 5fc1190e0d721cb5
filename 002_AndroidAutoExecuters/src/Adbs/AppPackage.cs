namespace AndroidAuto.Executers.Adbs
{
    public class AppPackage
    {
        public string Package { get; set; }
        public string Activity { get; set; }

        /// <summary>
        /// Gives the "package/activity" form that "am start -n" takes.
        /// </summary>
        public string Path => this.Package + "/" + this.Activity;
        /// <summary>
        /// A path with no '/' throws IndexOutOfRangeException.
        /// </summary>
        public static AppPackage FromPath(string path)
        {
            string[] paths = path.Split('/');
            return new AppPackage()
            {
                Package = paths[0],
                Activity = paths[1]
            };
        }
    }
}
