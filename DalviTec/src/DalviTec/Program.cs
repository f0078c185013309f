/*
 * Starts the Windows Forms app and shows frmMain if License.checkCode returns true, otherwise
 * frmLicense.
 */
using DalviTec.Forms;
using DalviTec.Units;
using System;
using System.Windows.Forms;

namespace DalviTec
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            License li = new License();
            if (li.checkCode())
            { 
                    Application.Run(new frmMain());
            }
            else
            {
                Application.Run(new frmLicense());
            }
        }
    }
}
