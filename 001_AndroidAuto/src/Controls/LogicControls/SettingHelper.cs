/*
 * Saves and loads one settings object per type as JSON, in a file named after the type inside an
 * AndroidAuto\settings folder under the user's Personal folder.
 */
using ClassHelper;
using System;

namespace AndroidAuto.Controls.LogicControls
{
    public class SettingHelper<T> where T : class
    {
        public static string GetFileName(bool createIfNotExist)
        {
            var pathFolders = new[] { Environment.GetFolderPath(Environment.SpecialFolder.Personal), "AndroidAuto", "settings" };
            var path = "";
            // Combines the folder parts one at a time so each missing level can be created in
            // order; for T named AutoScriptControlSetting, the result ends in
            // AndroidAuto\settings\AutoScriptControlSetting.setting.
            foreach (var pathFolder in pathFolders)
            {
                path = System.IO.Path.Combine(path, pathFolder);
                if(createIfNotExist)
                    if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
            }
            var result = System.IO.Path.Combine(path, typeof(T).Name + ".setting");
            return result;
        }
        public static void Save(T value)
        {
            string file = GetFileName(true);
            string json = ConvertHelper.ToJson(value, true);
            System.IO.File.WriteAllText(file, json);
        }

        /// <summary>
        /// Returns false with a null value when the file is missing, the JSON yields null, or
        /// reading throws; such an exception is logged here, while Save lets its errors through.
        /// </summary>
        public static bool Load(out T value)
        {
            value = null;
            try
            {
                var file = GetFileName(false);
                if (!System.IO.File.Exists(file))
                    return false;

                var json = System.IO.File.ReadAllText(file);
                value = ConvertHelper.FromJson<T>(json);
                return value != null;
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
            }
            return false;
        }
    }
}
