using Flurl.Http;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;

namespace DalviTec
{
    /// <summary>
    /// Reads and writes appSettings in the executable's configuration file.
    /// </summary>
    public class AppSetingFun
    {
        /// <summary>
        /// The appSettings as the configuration file holds them now. They are read anew each time,
        /// because under Mono RefreshSection does not reload ConfigurationManager.AppSettings, and
        /// a value saved by UpdateAppConfig would not be seen.
        /// </summary>
        private static KeyValueConfigurationCollection AppSettings
        {
            get { return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings; }
        }

        /// <summary>
        /// 获取配置文件 适合 只读的appSettings
        /// </summary>
        public static List<String> GetListConfig(List<String> lsStr)
        {
            List<String> RetList = new List<string>();
            foreach (string strAppSet in AppSettings.AllKeys)//遍历appSettings下的所有节点名称；  
            {
                if (!lsStr.Contains(strAppSet))
                {
                    RetList.Add(strAppSet);
                }
            }
            return RetList;


        }

        /// <summary>
        /// 获取配置文件 适合 只读的appSettings
        /// </summary>
        public static String GetAppConfig(String strKey)
        {
            KeyValueConfigurationCollection settings = AppSettings;
            foreach (string strAppSet in settings.AllKeys)//遍历appSettings下的所有节点名称；  
            {
                if (strAppSet.Equals(strKey))
                {
                    return settings[strKey].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// 更新配置文件 适合 读写的appSettings
        /// </summary>
        public static void UpdateAppConfig(string newKey, string newValue)
        {
            bool isModified = false;
            foreach (string strAppSet in AppSettings.AllKeys)
            {
                if (strAppSet.Equals(newKey))
                {
                    isModified = true;
                }
            }

            // Open App.Config of executable  
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // You need to remove the old settings object before you can replace it  
            if (isModified)
            {
                // Add on an existing key would keep the old entry, so the old one is removed first
                // to make this a replacement.
                config.AppSettings.Settings.Remove(newKey);
            }
            // Add an Application Setting.  
            config.AppSettings.Settings.Add(newKey, newValue);
            // Save the changes in App.config file.  
            config.Save(ConfigurationSaveMode.Modified);

            // Force a reload of a changed section.  
            ConfigurationManager.RefreshSection("appSettings");
        }



    }
}
