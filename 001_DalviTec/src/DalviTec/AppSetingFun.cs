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
        /// 获取配置文件 适合 只读的appSettings
        /// </summary>
        public static List<String> GetListConfig(List<String> lsStr)
        {
            List<String> RetList = new List<string>();
            foreach (string strAppSet in ConfigurationManager.AppSettings)//遍历appSettings下的所有节点名称；  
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
            foreach (string strAppSet in ConfigurationManager.AppSettings)//遍历appSettings下的所有节点名称；  
            {
                if (strAppSet.Equals(strKey))
                {
                    return ConfigurationManager.AppSettings[strKey];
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
            foreach (string strAppSet in ConfigurationManager.AppSettings)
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
