/*
 * Shows this machine's code from License when the form loads, and on 注册 passes the typed
 * registration code to License.register. An empty or all-blank entry is refused before that call,
 * a rejected code keeps the form open for another try, and success tells the user to restart and
 * closes the form.
 */
using DalviTec.Units;
using System;
using System.Windows.Forms;

namespace DalviTec.Forms
{
    /// <summary>
    /// 软件注册窗体: shows this machine's code and takes the registration code for it.
    /// </summary>
    public partial class frmLicense : Form
    {
        private License li = new License();

        public frmLicense()
        {
            InitializeComponent();
        }

        private void frmLicense_Load(object sender, EventArgs e)
        {
            txtMachineCode.Text = li.getMachineCode();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtRegCode.Text.Trim()))
            {
                MessageBox.Show("注册码不能为空！", "注册失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!li.register(txtRegCode.Text))
            {
                MessageBox.Show("注册码错误，请联系管理员！", "注册失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("注册成功，请重新启动扫描端！", "注册", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Close();
        }
    }
}
