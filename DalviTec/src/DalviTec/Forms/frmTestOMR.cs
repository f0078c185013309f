using CutImageUnits;
using DalviTec.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DalviTec.Forms
{
    /// <summary>
    /// 识别测试窗体: finds the marks in a frame's image and lays them out as one group, a question
    /// a row and an option a mark, for the user to check and drag.
    /// </summary>
    public partial class frmTestOMR : Form
    {
        /// <summary>
        /// Room left of and above the marks for the question and group names.
        /// </summary>
        private static readonly Point LabelRoom = new Point(80, 30);

        public tbFrame _Frame;
        public Bitmap image;

        public frmTestOMR()
        {
            InitializeComponent();
        }

        private void frmTestOMR_Load(object sender, EventArgs e)
        {
            this.Text = _Frame.FrameName;
            Bitmap sheet = new Bitmap(image.Width + LabelRoom.X, image.Height + LabelRoom.Y);
            using (Graphics g = Graphics.FromImage(sheet))
            {
                g.Clear(Color.White);
                g.DrawImage(image, LabelRoom.X, LabelRoom.Y, image.Width, image.Height);
            }
            omrRect.Image = sheet;
            omrRect.Size = sheet.Size;

            Size size;
            List<int> lsX;
            List<int> lsY;
            PicHelper.FindBundingBox(sheet, out size, out lsX, out lsY);
            if (lsX.Count > 0 && lsY.Count > 0)
            {
                AddOptions(size, lsX, lsY);
            }
            omrRect.AddRect(new Point(0, 0));
        }

        /// <summary>
        /// The group spans all marks; columns, questions and options hold offsets from it.
        /// </summary>
        private void AddOptions(Size size, List<int> lsX, List<int> lsY)
        {
            tbObjectiveGrp mGrp = new tbObjectiveGrp();
            mGrp.grpID = NewID();
            mGrp.grpName = _Frame.FrameName;
            mGrp.X = lsX.Min();
            mGrp.Y = lsY.Min();
            mGrp.Width = lsX.Max() + size.Width - mGrp.X;
            mGrp.Height = lsY.Max() + size.Height - mGrp.Y;
            omrRect.lsObjectiveGrp.Add(mGrp);

            List<tbCols> lsCols = lsX.Select(x => new tbCols { colID = NewID(), X = x - mGrp.X, Y = 0 }).ToList();
            omrRect.lsCols.AddRange(lsCols);
            for (int i = 0; i < lsY.Count; i++)
            {
                tbObjectQuts mQuts = new tbObjectQuts { QuestionsID = NewID(), QuestionsName = (i + 1).ToString(), X = 0, Y = lsY[i] - mGrp.Y, IsVertical = 0 };
                omrRect.lsObjectQuts.Add(mQuts);
                for (int j = 0; j < lsCols.Count; j++)
                {
                    tbOption mOption = new tbOption();
                    mOption.OptionID = NewID();
                    mOption.grpID = mGrp.grpID;
                    mOption.colID = lsCols[j].colID;
                    mOption.QuestionsID = mQuts.QuestionsID;
                    mOption.isFirst = j == 0 ? 1 : 0;
                    mOption.X = lsCols[j].X;
                    mOption.Y = mQuts.Y;
                    mOption.Width = size.Width;
                    mOption.Height = size.Height;
                    omrRect.lsOption.Add(mOption);
                }
            }
        }

        private static string NewID()
        {
            return Guid.NewGuid().ToString("N").ToUpper();
        }
    }
}
