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
            this.pnlTool = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFrameName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbFrameType = new System.Windows.Forms.ComboBox();
            this.btnAddFrame = new System.Windows.Forms.Button();
            this.btnOMR = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtExamCourse = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPageNo = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.drawRect = new CutImage.DrawRectangle(this.components);
            this.lvScan = new System.Windows.Forms.ListView();
            this.colPaperId = new System.Windows.Forms.ColumnHeader();
            this.colPath = new System.Windows.Forms.ColumnHeader();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pnlTool.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.pnlImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.btnOpen);
            this.pnlTool.Controls.Add(this.label1);
            this.pnlTool.Controls.Add(this.txtFrameName);
            this.pnlTool.Controls.Add(this.label2);
            this.pnlTool.Controls.Add(this.cbFrameType);
            this.pnlTool.Controls.Add(this.btnAddFrame);
            this.pnlTool.Controls.Add(this.btnOMR);
            this.pnlTool.Controls.Add(this.btnDelete);
            this.pnlTool.Controls.Add(this.label3);
            this.pnlTool.Controls.Add(this.txtExamCourse);
            this.pnlTool.Controls.Add(this.label4);
            this.pnlTool.Controls.Add(this.txtPageNo);
            this.pnlTool.Controls.Add(this.btnSave);
            this.pnlTool.Controls.Add(this.btnScan);
            this.pnlTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTool.Location = new System.Drawing.Point(0, 0);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Size = new System.Drawing.Size(1184, 38);
            this.pnlTool.TabIndex = 0;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(8, 6);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 26);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "打开试卷";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(95, 13);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "框名";
            // 
            // txtFrameName
            // 
            this.txtFrameName.Location = new System.Drawing.Point(126, 9);
            this.txtFrameName.MaxLength = 50;
            this.txtFrameName.Name = "txtFrameName";
            this.txtFrameName.Size = new System.Drawing.Size(100, 21);
            this.txtFrameName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(236, 13);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "类型";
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
            this.cbFrameType.Location = new System.Drawing.Point(267, 9);
            this.cbFrameType.Name = "cbFrameType";
            this.cbFrameType.Size = new System.Drawing.Size(90, 20);
            this.cbFrameType.TabIndex = 4;
            // 
            // btnAddFrame
            // 
            this.btnAddFrame.Location = new System.Drawing.Point(365, 6);
            this.btnAddFrame.Name = "btnAddFrame";
            this.btnAddFrame.Size = new System.Drawing.Size(65, 26);
            this.btnAddFrame.TabIndex = 5;
            this.btnAddFrame.Text = "添加框";
            this.btnAddFrame.UseVisualStyleBackColor = true;
            this.btnAddFrame.Click += new System.EventHandler(this.btnAddFrame_Click);
            // 
            // btnOMR
            // 
            this.btnOMR.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnOMR.Location = new System.Drawing.Point(436, 6);
            this.btnOMR.Name = "btnOMR";
            this.btnOMR.Size = new System.Drawing.Size(55, 26);
            this.btnOMR.TabIndex = 6;
            this.btnOMR.Text = "OMR";
            this.btnOMR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnOMR.UseVisualStyleBackColor = true;
            this.btnOMR.CheckedChanged += new System.EventHandler(this.btnOMR_CheckedChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(497, 6);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(55, 26);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(575, 13);
            this.label3.Name = "label3";
            this.label3.TabIndex = 8;
            this.label3.Text = "考试科目";
            // 
            // txtExamCourse
            // 
            this.txtExamCourse.Location = new System.Drawing.Point(630, 9);
            this.txtExamCourse.MaxLength = 50;
            this.txtExamCourse.Name = "txtExamCourse";
            this.txtExamCourse.Size = new System.Drawing.Size(100, 21);
            this.txtExamCourse.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(740, 13);
            this.label4.Name = "label4";
            this.label4.TabIndex = 10;
            this.label4.Text = "页码";
            // 
            // txtPageNo
            // 
            this.txtPageNo.Location = new System.Drawing.Point(771, 9);
            this.txtPageNo.MaxLength = 3;
            this.txtPageNo.Name = "txtPageNo";
            this.txtPageNo.Size = new System.Drawing.Size(40, 21);
            this.txtPageNo.TabIndex = 11;
            this.txtPageNo.Text = "1";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(822, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 26);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "保存模板";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(915, 6);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(65, 26);
            this.btnScan.TabIndex = 13;
            this.btnScan.Text = "扫描";
            this.btnScan.UseVisualStyleBackColor = true;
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
            this.pnlImage.Location = new System.Drawing.Point(0, 38);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(864, 701);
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
            this.lvScan.Location = new System.Drawing.Point(864, 38);
            this.lvScan.Name = "lvScan";
            this.lvScan.Size = new System.Drawing.Size(320, 701);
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
            this.Controls.Add(this.pnlTool);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "扫描端";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.pnlTool.ResumeLayout(false);
            this.pnlTool.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlImage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlTool;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox txtFrameName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbFrameType;
        private System.Windows.Forms.Button btnAddFrame;
        private System.Windows.Forms.CheckBox btnOMR;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label label3;
        internal System.Windows.Forms.TextBox txtExamCourse;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.TextBox txtPageNo;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnScan;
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
