/*
 * Runs the scanning client's main window. After a login, the user opens a sheet image, adds named
 * frames, drags each frame's region on drawRect, then saves them as a template or scans pages. The
 * shared state is drawRect's lsFrame and lsSelectRect, keyed by each frame's FrameID: OpenSheet
 * resets them, AddFrame and delete change them, and SaveTemplate and the PageEnd handler read only
 * frames that have a region. Server replies pass through ToRetMsg, and each scanned page with a
 * barcode lands in _lsScanEnd and lvScan.
 */
using CutImage;
using DalviTec.Domain;
using DalviTec.Models;
using Lorvolin.Scanner.Toolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DalviTec.Forms
{
    /// <summary>
    /// 扫描端主窗体: the template designer, template saving and scanning.
    /// </summary>
    public partial class frmMain : Form
    {
        private string _imgPath;
        /// <summary>
        /// Holds one entry for each page that yielded a barcode, across every scan since the form
        /// opened; nothing here clears it.
        /// </summary>
        private List<ScanEnd> _lsScanEnd = new List<ScanEnd>();

        internal List<ScanEnd> lsScanEnd
        {
            get { return _lsScanEnd; }
        }

        public frmMain()
        {
            InitializeComponent();
            cbFrameType.SelectedIndex = 0;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            XfrmLogin login = new XfrmLogin();
            if (login.ShowDialog() != DialogResult.OK)
            {
                // Without a login the program ends. Under Mono, Application.Exit called inside the
                // login window would leave this window's message loop running, so the process ends
                // here.
                Environment.Exit(0);
            }
            // The role reply is expected to be a JSON array of strings, joined with 、 for the
            // status bar; text that is not such JSON, such as an error message, is shown raw after
            // the failure prefix instead.
            string roles = UserImp.GetModuleTreeByUserId(login.userToken);
            try
            {
                lblUser.Text = "用户：" + login.userToken.user_name + "    角色：" + string.Join("、", TxtToJson.GetModel<List<string>>(roles));
            }
            catch (JsonException)
            {
                lblUser.Text = "角色获取失败：" + roles;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                OpenSheet(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Shows the sheet scaled by initZoom to fit the window; its frames start empty.
        /// </summary>
        internal void OpenSheet(string fileName)
        {
            Bitmap sheet;
            // Copying into a new Bitmap lets the loaded Image be disposed at once, so the file on
            // disk is not held open while the sheet is shown.
            using (Image img = Image.FromFile(fileName))
            {
                sheet = new Bitmap(img);
            }
            _imgPath = fileName;
            drawRect.Image = sheet;
            // Fits the sheet inside the panel with a 20-pixel margin, taking the smaller of the
            // two ratios: in an 864x701 client area, a 2480x3508 sheet gives min(844/2480,
            // 681/3508) ≈ min(0.340, 0.194) = 0.194, so the control becomes about 481x681.
            drawRect.initZoom = Math.Min((pnlImage.ClientSize.Width - 20) / (double)sheet.Width, (pnlImage.ClientSize.Height - 20) / (double)sheet.Height);
            drawRect.Size = new Size((int)(sheet.Width * drawRect.initZoom), (int)(sheet.Height * drawRect.initZoom));
            // A new sheet starts with no frames, regions or current selection, so frames drawn on
            // an earlier sheet cannot be saved or scanned against this one.
            drawRect.lsFrame = new List<tbFrame>();
            drawRect.lsSelectRect = new Dictionary<string, Rectangle>();
            drawRect.lsTempRect = new Dictionary<string, Rectangle>();
            drawRect.SelectRect = new Rectangle();
            drawRect.strGUID = null;
            drawRect.Invalidate();
        }

        private void btnAddFrame_Click(object sender, EventArgs e)
        {
            if (drawRect.Image == null)
            {
                MessageBox.Show("请先打开试卷图片！", "添加框", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(txtFrameName.Text.Trim()))
            {
                MessageBox.Show("框名不能为空！", "添加框", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The type is the leading number of the item text, so "4 填涂" yields 4 and "1" yields
            // 1.
            AddFrame(txtFrameName.Text.Trim(), int.Parse(cbFrameType.Text.Split(' ')[0]));
        }

        /// <summary>
        /// The new frame joins lsFrame, and the next drag on the sheet draws its region.
        /// </summary>
        internal void AddFrame(string frameName, int frameType)
        {
            tbFrame mFrame = new tbFrame();
            // Format "N" gives 32 hex digits without dashes; this id is the key that ties the
            // frame to its region in lsSelectRect.
            mFrame.FrameID = Guid.NewGuid().ToString("N").ToUpper();
            mFrame.FrameName = frameName;
            mFrame.FrameType = frameType;
            drawRect.lsFrame.Add(mFrame);
            drawRect.strGUID = mFrame.FrameID;
            drawRect.isDraw = true;
            drawRect.Cursor = Cursors.Cross;
        }

        private void btnOMR_CheckedChanged(object sender, EventArgs e)
        {
            drawRect.flag = btnOMR.Checked ? "OMR" : "TPL";
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The id is read before delete() so the frame removed from lsFrame is the one that was
            // current when the button was pressed; with no current frame nothing matches and
            // lsFrame is unchanged.
            string strGUID = drawRect.strGUID;
            drawRect.delete();
            drawRect.lsFrame.RemoveAll(mFrame => mFrame.FrameID.Equals(strGUID));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (drawRect.Image == null)
            {
                MessageBox.Show("请先打开试卷图片！", "保存模板", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            retMsg rt = SaveTemplate();
            if (rt.RetCode < 0)
            {
                MessageBox.Show(rt.Msg, "保存模板失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("模板保存成功！", "保存模板", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Posts every frame that has a region, with the region's bounds, then uploads the sheet
        /// image; the first reply that is not a success is returned.
        /// </summary>
        internal retMsg SaveTemplate()
        {
            int pageNo;
            // A page number that does not parse leaves pageNo at 0, and the save still goes ahead.
            int.TryParse(txtPageNo.Text.Trim(), out pageNo);
            List<tbFrame> lsFrame = new List<tbFrame>();
            foreach (tbFrame mFrame in drawRect.lsFrame)
            {
                // Frames added but never drawn have no region and are left out of the template.
                if (!drawRect.lsSelectRect.ContainsKey(mFrame.FrameID))
                {
                    continue;
                }
                Rectangle rect = drawRect.lsSelectRect[mFrame.FrameID];
                mFrame.X = rect.X;
                mFrame.Y = rect.Y;
                mFrame.Width = rect.Width;
                mFrame.Height = rect.Height;
                mFrame.ExamCourseId = txtExamCourse.Text.Trim();
                mFrame.PageNo = pageNo;
                // Serial numbers count only the kept frames: with frames A (drawn), B (not drawn)
                // and C (drawn), A gets 1 and C gets 2. The bounds, course and page are written
                // onto the same tbFrame objects that drawRect holds.
                mFrame.SerialNo = lsFrame.Count + 1;
                lsFrame.Add(mFrame);
            }
            retMsg rt = ToRetMsg(HttpClientJson.SendByHttpClienttoApi("api/Tmpl/SaveFrames", lsFrame));
            // If the frames are refused, the image is not uploaded, so a failed save never sends
            // the sheet without its frames.
            if (rt.RetCode < 0)
            {
                return rt;
            }
            CreateTmplImgPathInput input = new CreateTmplImgPathInput();
            input.FilePath = _imgPath;
            input.ExamCourseId = txtExamCourse.Text.Trim();
            input.PageNo = pageNo;
            return ToRetMsg(HttpClientJson.UpLoadFilesApi("api/Tmpl/UpLoadTmplImg", new List<CreateTmplImgPathInput> { input }));
        }

        /// <summary>
        /// A reply that is not a retMsg, such as an exception's text, counts as a failure.
        /// </summary>
        private static retMsg ToRetMsg(string reply)
        {
            try
            {
                retMsg rt = TxtToJson.GetModel<retMsg>(reply);
                if (rt != null)
                {
                    return rt;
                }
            }
            catch (JsonException)
            {
            }
            // A null result, or text that fails to parse, becomes RetCode -1 carrying the raw
            // reply, which btnSave_Click then shows as the error text.
            retMsg fail = new retMsg();
            fail.RetCode = -1;
            fail.Msg = reply;
            return fail;
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            try
            {
                int err;
                // A negative return shows the scanner's error code; an exception from the scanner
                // calls is caught and its message is shown instead.
                if (Scan(out err) < 0)
                {
                    MessageBox.Show("扫描失败，错误码：" + err, "扫描", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "扫描错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Scans every page in the feeder; each page whose frames give a barcode is listed.
        /// </summary>
        internal int Scan(out int err)
        {
            using (ScanCtrl scanCtrl = new ScanCtrl())
            {
                int ret = scanCtrl.InitInstance("DalviTec", this.Handle, 0, out err);
                if (ret < 0)
                {
                    return ret;
                }
                // ExitInstance runs in the finally whether ScanExec returns or throws, but only
                // after a successful InitInstance. A new ScanCtrl for each scan means the PageEnd
                // handler is never subscribed twice.
                try
                {
                    scanCtrl.PageEnd += scanCtrl_PageEnd;
                    return scanCtrl.ScanExec(null, null, 0, true, out err);
                }
                finally
                {
                    int exitErr;
                    scanCtrl.ExitInstance(out exitErr);
                }
            }
        }

        /// <summary>
        /// The first frame whose region holds a barcode gives the page's paper id.
        /// </summary>
        private void scanCtrl_PageEnd(object sender, PageEndEventArgs e)
        {
            string path = e.ImageFileNameString;
            using (Image page = Image.FromFile(path))
            {
                // Frames are tried in lsFrame order, and the loop stops at the first non-empty
                // barcode; a page where no drawn frame yields one is not listed. The region
                // rectangle is applied unchanged to the scanned page.
                foreach (tbFrame mFrame in drawRect.lsFrame)
                {
                    if (!drawRect.lsSelectRect.ContainsKey(mFrame.FrameID))
                    {
                        continue;
                    }
                    Rectangle rect = drawRect.lsSelectRect[mFrame.FrameID];
                    string code = RectHelper.ImageBarcode(page, rect);
                    if (!string.IsNullOrEmpty(code))
                    {
                        ScanEnd mScanEnd = new ScanEnd();
                        mScanEnd.paperid = code;
                        mScanEnd.path = path;
                        mScanEnd.mFrame = mFrame;
                        mScanEnd.pos = rect.Location;
                        _lsScanEnd.Add(mScanEnd);
                        lvScan.Items.Add(new ListViewItem(new string[] { code, path }));
                        break;
                    }
                }
            }
        }
    }
}
