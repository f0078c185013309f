/*
 * Logs a user in through UserImp.Login and stores the result for the caller. The login handler
 * validates the three fields, starts the waiting worker, then reads the raw reply text. It turns
 * known error phrases into messages. Otherwise it parses a UserToken and saves the server path,
 * user id, token and the user-code/password pair through sysPubComm.SaveActPwd. On load, the user
 * combo is filled from AppSetingFun config data, and the password is looked up with the user code
 * as the key. Enter in any field runs the same login.
 */
using PellaVio.Models;
using DalviTec.Domain;
using DalviTec.EntityClass;
using DalviTec.Units;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalviTec
{
    /// <summary>
    /// 自动登录窗体的处理类
    /// </summary>
    public partial class XfrmLogin : Form
    {
        /// <summary>
        /// Taken fresh from ww on each login attempt; once started, every return path in
        /// btnLogin_Click cancels it.
        /// </summary>
        private BackgroundWorker worker;
        WaitWork ww = new WaitWork();
        /// <summary>
        /// 0 until a successful login sets it to 1, so callers can tell success from closing via
        /// the close link.
        /// </summary>
        private int _isLogin = 0;
        private string _userCode = "";
        private string _pwd = "";
        private string _path = "";
        /// <summary>
        /// Holds the parsed reply even when it had no access_token, so it is not proof of a login.
        /// </summary>
        private UserToken _userToken;

        public UserToken userToken
        {
            get { return _userToken; }
            set { _userToken = value; }
        }
        public int isLogin
        {
            get { return _isLogin; }
            set { _isLogin = value; }
        }

        public string svrPath
        {
            get { return _path; }
            set { _path = value; }
        }
        public XfrmLogin()
        {
            //初始化透明度
            this.Opacity = 0.9;
            InitializeComponent();

        }

        /// <summary>
        /// Shared by the button and by the Enter handlers, so its checks apply to both ways of
        /// logging in.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Fields are trimmed first, so an entry of only spaces counts as empty and nothing is
            // sent.
            if (string.IsNullOrEmpty(cbUserCode.Text.Trim()) || string.IsNullOrEmpty(txtPwd.Text.Trim()) || string.IsNullOrEmpty(txtSvrPath.Text.Trim()))
            {
                MessageBox.Show("用户名、密码、服务地址不能为空！", "登录失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            worker = ww.GetWorker("登录验证中...");
            worker.RunWorkerAsync();
            try
            {
                _userCode = cbUserCode.Text.Trim();
                _pwd = txtPwd.Text.Trim();
                _path = txtSvrPath.Text.Trim();
                // tk is raw reply text, either JSON or an error message, which is why it is tested
                // by substring before parsing.
                string tk = UserImp.Login(_userCode, _pwd, _path);
                // Checks run in order and the first phrase found decides the message; any reply
                // matching none of them goes on to JSON parsing.
                if (tk.Contains("无法连接"))
                {
                    worker.CancelAsync();
                    MessageBox.Show("无法连接服务器，请确认服务器地址是否正确！", "登录失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (tk.Contains("HTTP Error 503. The service is unavailable."))
                {
                    worker.CancelAsync();
                    MessageBox.Show("服务器503错误！", "登录失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (tk.Contains("连接已关闭"))
                {
                    worker.CancelAsync();
                    MessageBox.Show("无法连接服务器，请稍后再试！", "登录失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (tk.Contains("The user name or password is incorrect."))
                {
                    worker.CancelAsync();
                    MessageBox.Show("用户名密码错误！", "登录失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _userToken = TxtToJson.GetModel<UserToken>(tk);
                // A reply with no access_token is read again as error JSON, and its error fields
                // become the dialog's caption and text.
                if (_userToken.access_token == null)
                {
                    ErrorMsg emsg = TxtToJson.GetModel<ErrorMsg>(tk);
                    worker.CancelAsync();
                    MessageBox.Show(emsg.error_description, emsg.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _isLogin = 1;
                sysPubComm.SaveActPwd("svrPath", _path);
                sysPubComm.SaveActPwd("user_id", userToken.user_id);
                sysPubComm.SaveActPwd("access_token", userToken.access_token);
                // The user code is the key for the password, which is the same key that Load and
                // SelectedIndexChanged read to refill txtPwd.
                sysPubComm.SaveActPwd(_userCode, _pwd);
                // Set before Close so a caller using ShowDialog receives OK.
                this.DialogResult = DialogResult.OK;
                worker.CancelAsync();
                this.Close();
            }
            catch (Exception ex)
            {
                // Errors from login, parsing or saving land here, and the form stays open for
                // another try.
                worker.CancelAsync();
                MessageBox.Show(ex.Message, "登录错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            sysPubComm.Exit();
        }

        private void XfrmLogin_Load(object sender, EventArgs e)
        {
            cbUserCode.Items.Clear();
            List<string> AppSetList = new List<string>()
            {
                "skinName","svrPath","user_id","access_token","imgPath","BatchId","ClientSettingsProvider.ServiceUri","RabbitMQHost","AotuStart"
            };
            List<string> cbList = AppSetingFun.GetListConfig(AppSetList);
            cbList.ForEach(str =>
            {
                cbUserCode.Items.Add(str);
            });
            txtSvrPath.Text = AppSetingFun.GetAppConfig("svrPath");
            // Uses the combo's current text as the config key, following the pairing written on a
            // successful login.
            txtPwd.Text = AppSetingFun.GetAppConfig(cbUserCode.Text);

        }

        private void cbUserCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtPwd.Text = AppSetingFun.GetAppConfig(cbUserCode.Text);
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Closes without setting DialogResult or isLogin.
            this.Close();
        }

        private void txtPwd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Enter))
            {
                this.btnLogin_Click(sender, e);
            }
        }

        private void cbUserCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Enter))
            {
                this.btnLogin_Click(sender, e);
            }
        }

        private void txtSvrPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Enter))
            {
                this.btnLogin_Click(sender, e);
            }
        }

        private void XfrmLogin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Enter))
            {
                this.btnLogin_Click(sender, e);
            }
        }
    }
}
