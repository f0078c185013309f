namespace DalviTec.Forms {
    partial class frmMain {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtFrameName = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cbFrameType = new System.Windows.Forms.ToolStripComboBox();
            this.btnAddFrame = new System.Windows.Forms.ToolStripButton();
            this.btnOMR = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.txtExamCourse = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.txtPageNo = new System.Windows.Forms.ToolStripTextBox();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnScan = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.drawRect = new CutImage.DrawRectangle(this.components);
            this.lvScan = new System.Windows.Forms.ListView();
            this.colPaperId = new System.Windows.Forms.ColumnHeader();
            this.colPath = new System.Windows.Forms.ColumnHeader();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.pnlImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpen,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.txtFrameName,
            this.toolStripLabel2,
            this.cbFrameType,
            this.btnAddFrame,
            this.btnOMR,
            this.btnDelete,
            this.toolStripSeparator2,
            this.toolStripLabel3,
            this.txtExamCourse,
            this.toolStripLabel4,
            this.txtPageNo,
            this.btnSave,
            this.toolStripSeparator3,
            this.btnScan});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1184, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // btnOpen
            // 
            this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Text = "打开试卷";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "框名";
            // 
            // txtFrameName
            // 
            this.txtFrameName.MaxLength = 50;
            this.txtFrameName.Name = "txtFrameName";
            this.txtFrameName.Size = new System.Drawing.Size(100, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Text = "类型";
            // 
            // cbFrameType
            // 
            this.cbFrameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFrameType.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4 填涂",
            "5 客观题",
            "6",
            "7 选做题"});
            this.cbFrameType.Name = "cbFrameType";
            this.cbFrameType.Size = new System.Drawing.Size(90, 25);
            // 
            // btnAddFrame
            // 
            this.btnAddFrame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAddFrame.Name = "btnAddFrame";
            this.btnAddFrame.Text = "添加框";
            this.btnAddFrame.Click += new System.EventHandler(this.btnAddFrame_Click);
            // 
            // btnOMR
            // 
            this.btnOMR.CheckOnClick = true;
            this.btnOMR.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnOMR.Name = "btnOMR";
            this.btnOMR.Text = "OMR";
            this.btnOMR.Click += new System.EventHandler(this.btnOMR_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Text = "考试科目";
            // 
            // txtExamCourse
            // 
            this.txtExamCourse.MaxLength = 50;
            this.txtExamCourse.Name = "txtExamCourse";
            this.txtExamCourse.Size = new System.Drawing.Size(100, 25);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Text = "页码";
            // 
            // txtPageNo
            // 
            this.txtPageNo.MaxLength = 3;
            this.txtPageNo.Name = "txtPageNo";
            this.txtPageNo.Size = new System.Drawing.Size(40, 25);
            this.txtPageNo.Text = "1";
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "保存模板";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnScan
            // 
            this.btnScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnScan.Name = "btnScan";
            this.btnScan.Text = "扫描";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblUser});
            this.statusStrip1.Location = new System.Drawing.Point(0, 739);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1184, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // lblUser
            // 
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "未登录";
            // 
            // pnlImage
            // 
            this.pnlImage.AutoScroll = true;
            this.pnlImage.BackColor = System.Drawing.Color.DimGray;
            this.pnlImage.Controls.Add(this.drawRect);
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImage.Location = new System.Drawing.Point(0, 25);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(864, 714);
            this.pnlImage.TabIndex = 2;
            // 
            // drawRect
            // 
            this.drawRect.Location = new System.Drawing.Point(10, 10);
            this.drawRect.Name = "drawRect";
            this.drawRect.Size = new System.Drawing.Size(100, 100);
            this.drawRect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.drawRect.TabIndex = 0;
            this.drawRect.TabStop = false;
            // 
            // lvScan
            // 
            this.lvScan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPaperId,
            this.colPath});
            this.lvScan.Dock = System.Windows.Forms.DockStyle.Right;
            this.lvScan.FullRowSelect = true;
            this.lvScan.Location = new System.Drawing.Point(864, 25);
            this.lvScan.Name = "lvScan";
            this.lvScan.Size = new System.Drawing.Size(320, 714);
            this.lvScan.TabIndex = 3;
            this.lvScan.UseCompatibleStateImageBehavior = false;
            this.lvScan.View = System.Windows.Forms.View.Details;
            // 
            // colPaperId
            // 
            this.colPaperId.Text = "试卷号";
            this.colPaperId.Width = 120;
            // 
            // colPath
            // 
            this.colPath.Text = "文件";
            this.colPath.Width = 190;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp;*.tif;*.tiff|所有文件|*.*";
            this.openFileDialog1.Title = "打开试卷图片";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 761);
            this.Controls.Add(this.pnlImage);
            this.Controls.Add(this.lvScan);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "扫描端";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlImage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        internal System.Windows.Forms.ToolStripTextBox txtFrameName;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox cbFrameType;
        private System.Windows.Forms.ToolStripButton btnAddFrame;
        private System.Windows.Forms.ToolStripButton btnOMR;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        internal System.Windows.Forms.ToolStripTextBox txtExamCourse;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        internal System.Windows.Forms.ToolStripTextBox txtPageNo;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnScan;
        private System.Windows.Forms.StatusStrip statusStrip1;
        internal System.Windows.Forms.ToolStripStatusLabel lblUser;
        private System.Windows.Forms.Panel pnlImage;
        internal CutImage.DrawRectangle drawRect;
        internal System.Windows.Forms.ListView lvScan;
        private System.Windows.Forms.ColumnHeader colPaperId;
        private System.Windows.Forms.ColumnHeader colPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
