/*
 * Static helpers for a desktop client: random digit strings, GUID-derived hex and long values, an
 * exit confirmation dialog, local IP lookup, and saving account credentials to the app config. No
 * state is shared between them.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json;
using DalviTec.Models;

namespace DalviTec.Domain
{
    public class sysPubComm
    {

        ///<summary>
        /// 获取8位的随机数字串
        ///</summary>
        public static string Get8Digits()
        {
            var bytes = new byte[4];
            var rng = RandomNumberGenerator.Create();
            rng.GetBytes(bytes);
            // The modulo keeps the value in 0 to 99999999; D8 then left-pads it, e.g. 4521 becomes
            // "00004521".
            uint random = BitConverter.ToUInt32(bytes, 0) % 100000000;

            return String.Format("{0:D8}", random);
        }


        /// <summary>
        ///  获取16进制唯一字符串
        /// </summary>
        public static string GuidTo16String(System.Guid uid)
        {
            long i = 1;
            // Multiplies each of the 16 bytes plus one; the long wraps silently in the default
            // unchecked context.
            foreach (byte b in uid.ToByteArray())
                i *= (b + 1);

            // Subtracting the current ticks makes the output time-dependent; a negative result
            // prints as its two's-complement hex.
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }


        /// <summary>
        /// 获取由Guid生成的唯一长整型ID
        /// </summary>
        public static long GuidToLongID(System.Guid uid)
        {
            byte[] b = uid.ToByteArray();
            // Only the first 8 of the GUID's 16 bytes contribute.
            return BitConverter.ToInt64(b, 0);

        }

        public static DialogResult Exit()
        {
            DialogResult dr = MessageBox.Show("是否确定退出扫描端", " 退出系统", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                Application.Exit();
                // The caller still receives Yes after Application.Exit has been requested.
                return dr;
            }
            else
            {
                return dr;
            }
        }

        /// <summary>
        /// 获取本机的IP地址
        /// </summary>
        public static string GetLocalIp()
        {
            string hostName = System.Net.Dns.GetHostName();   //获取本机名
            System.Net.IPHostEntry localhost = System.Net.Dns.GetHostEntry(hostName);
            // Takes whichever address the DNS lookup lists first, which may be IPv4 or IPv6.
            System.Net.IPAddress localaddr = localhost.AddressList[0];

            return localaddr.ToString();
        }

        public static void SaveActPwd(string name, string pwd)
        {
            AppSetingFun.UpdateAppConfig(name, pwd);
        }

    }
}
