using System;
using System.Collections.Generic;
using System.IO;

namespace Fenbevel.UIFramework.Core
{
    /// <summary>
    /// The application's Configure file (Configure.xml in the application path), the file the
    /// tool set's Configure editor writes; encrypted when CONFIGURE_ENCRYPTED is set.
    /// </summary>
    public static class ConfigureService
    {
        public static string Get(string key, string defaultValue)
        {
            string value;
            return Load(AppDomain.CurrentDomain.BaseDirectory).TryGetValue(key, out value) ? value : defaultValue;
        }

        public static Dictionary<string, string> Load(string appPath)
        {
            return SysConfigService.LoadItems(Path.Combine(appPath, "Configure.xml"), "CONFIGURE_ENCRYPTED");
        }

        public static void Save(string appPath, Dictionary<string, string> items)
        {
            SysConfigService.SaveItems(items, Path.Combine(appPath, "Configure.xml"), "Configure", "CONFIGURE_ENCRYPTED");
        }
    }

    /// <summary>
    /// Settings kept for the current user, in the user's application data folder.
    /// </summary>
    public static class ConfigureServiceEx
    {
        private static readonly SettingsFile _File = new SettingsFile(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Fenbevel", "ConfigureEx.xml"), "ConfigureEx");

        public static string Get(string key, string defaultValue)
        {
            return _File.Get(key, defaultValue);
        }

        public static void Set(string key, string value)
        {
            _File.Set(key, value);
        }
    }

    /// <summary>
    /// The tool set's own settings, such as APP_PATH, kept in ConfigManager.xml beside the program.
    /// </summary>
    public static class ConfigManager
    {
        private static readonly SettingsFile _File = new SettingsFile(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigManager.xml"), "ConfigManager");

        public static string Get(string key)
        {
            return _File.Get(key, null);
        }

        public static void Set(string key, string value)
        {
            _File.Set(key, value);
        }
    }

    /// <summary>
    /// A plain settings file, read on every Get and written on every Set.
    /// </summary>
    internal class SettingsFile
    {
        private readonly string _File;
        private readonly string _RootName;

        public SettingsFile(string file, string rootName)
        {
            _File = file;
            _RootName = rootName;
        }

        public string Get(string key, string defaultValue)
        {
            string value;
            return SysConfigService.LoadItems(_File, null).TryGetValue(key, out value) ? value : defaultValue;
        }

        public void Set(string key, string value)
        {
            Dictionary<string, string> items = SysConfigService.LoadItems(_File, null);
            items[key] = value;
            SysConfigService.SaveItems(items, _File, _RootName, null);
        }
    }
}
