using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DalviTec.Units
{
    /// <summary>
    /// 注册验证: the registration code is kept in a file beside the program and must match the
    /// one derived from this machine's code.
    /// </summary>
    public class License
    {
        private static string CodeFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "License.dat"); }
        }

        /// <summary>
        /// 机器码, from this machine's name and processor count.
        /// </summary>
        public string getMachineCode()
        {
            return Format(Hash(MD5.Create(), Environment.MachineName + "|" + Environment.ProcessorCount), 16);
        }

        private string getRegCode(string machineCode)
        {
            return Format(Hash(SHA256.Create(), "DalviTec|" + machineCode), 20);
        }

        public bool checkCode()
        {
            if (!File.Exists(CodeFile))
            {
                return false;
            }
            return File.ReadAllText(CodeFile).Trim().Equals(getRegCode(getMachineCode()));
        }

        /// <summary>
        /// Stores the code and returns true only when it matches this machine's.
        /// </summary>
        public bool register(string regCode)
        {
            if (!regCode.Trim().ToUpper().Equals(getRegCode(getMachineCode())))
            {
                return false;
            }
            File.WriteAllText(CodeFile, regCode.Trim().ToUpper());
            return true;
        }

        private static string Hash(HashAlgorithm algorithm, string text)
        {
            using (algorithm)
            {
                return BitConverter.ToString(algorithm.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
            }
        }

        /// <summary>
        /// The first length hex digits, in groups of four joined by '-'.
        /// </summary>
        private static string Format(string hex, int length)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i += 4)
            {
                sb.Append(i > 0 ? "-" : "").Append(hex.Substring(i, 4));
            }
            return sb.ToString();
        }
    }
}
