/*
 * Lets the user select, move and resize rectangular regions drawn over the picture, and writes
 * their geometry back to the model objects. Mouse-down picks the region under the cursor, and
 * SetSizeGrip decides whether a grip or the whole body is dragged. Each mouse-move passes the
 * point to ChangeSelctImageRect, which rebuilds the selection and moves related option regions
 * with it. Mouse-up puts the selection back into lsSelectRect and calls sycnRect. The handlers
 * share _strGUID, _mouseDown, _mouseDownPoint and SizeGrip, and OnPaint draws everything shifted
 * by Offpos.
 */
namespace CutImage
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using DalviTec;
    using DalviTec.Models;

    public partial class OmrDrawRectangle
    {
        public delegate void CuttedImage(Image image);

        #region construction

        public OmrDrawRectangle(System.ComponentModel.IContainer container)
        {
            // Registers with the designer container, then wires the context menu so that choosing
            // a frame name selects that frame's region.
            container.Add(this);
            InitializeComponent();
            cms.ItemClicked += new ToolStripItemClickedEventHandler(CmsSelectedItem);
        }

        #endregion

        #region override methods

        protected override void CreateHandle()
        {
            base.CreateHandle();
        }

        protected override void OnLoadCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            base.OnLoadCompleted(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // While hidden, the control ignores editing input; the base handler above still runs
            // first.
            if (isHide) return;

            if (_mouseDown)
            {
                // Points within 2 pixels of any control edge are dropped, so a drag cannot carry a
                // region onto the border; the region simply stops following the cursor there.
                if (e.Location.X > this.Width - 2) return;
                if (e.Location.X < 2) return;
                if (e.Location.Y > this.Height - 2) return;
                if (e.Location.Y < 2) return;
                ChangeSelctImageRect(e.Location);
                this.Invalidate();
            }
            else
            {
                // Without a drag in progress, hovering only updates the hit grip and the cursor
                // shape; Cross and Hand cursors are left as they are.
                if (this.Cursor != Cursors.Cross && this.Cursor != Cursors.Hand)
                {
                    SetSizeGrip(e.Location);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (isHide) return;

            if (e.Button == MouseButtons.Left)
            {
                // Another region is looked for only when the point is not on a grip of the current
                // selection, so a grip hit keeps the selection for resizing. The loop has no
                // break, so if several other regions contain the point, the last one enumerated
                // wins.
                if (this.Cursor != Cursors.Cross && this.SizeGrip == SizeGrip.None)
                {
                    foreach (var kv in lsSelectRect)
                    {
                        if (!kv.Value.Equals(this.SelectRect))
                        {
                            if (kv.Value.Contains(e.Location))
                            {
                                this.SelectRect = kv.Value;
                                _selectImageBounds = kv.Value;
                                this._strGUID = kv.Key;
                                // SizeGripRectList was just recalculated by the SelectRect setter,
                                // so this hit-test runs against the new region's grips and sets
                                // the drag mode and cursor.
                                SetSizeGrip(e.Location);
                            }
                        }
                    }
                }

                // A drag starts only when some region is selected; after delete() sets _strGUID to
                // an empty string, clicks outside every region do nothing.
                if (!string.IsNullOrEmpty(this._strGUID))
                {
                    this._mouseDown = true;
                    _mouseDownPoint = e.Location;
                    this.Invalidate();
                }
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (isHide) return;

            if (e.Button == MouseButtons.Left)
            {
                if (!string.IsNullOrEmpty(this._strGUID))
                {
                    // During a drag, ChangeSelctImageRect removes the selected entry from
                    // lsSelectRect, so it is put back here under its key with the final rectangle.
                    if (!RectHelper.isAdded(lsSelectRect, _strGUID))
                    {
                        lsSelectRect.Add(_strGUID, this.SelectRect);
                    }

                    this._endPoint = e.Location;
                    this._mouseDown = false;
                    this._mouseDownPoint = Point.Empty;
                    this.Invalidate();
                    // Runs after the rectangle is back in lsSelectRect, so the sync pass sees the
                    // final position.
                    sycnRect();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click in cross mode only leaves that mode; otherwise it shows a menu of
                // every frame whose region contains the click.
                if (this.Cursor == Cursors.Cross)
                {
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    cms.Items.Clear();
                    lsFrame.ForEach(mFrame =>
                    {
                        // Each frame in lsFrame needs an entry in lsSelectRect under its FrameID,
                        // or this indexer throws KeyNotFoundException.
                        if (lsSelectRect[mFrame.FrameID].Contains(e.Location))
                        {
                            cms.Items.Add(mFrame.FrameName).Name = mFrame.FrameID;
                        }
                    });
                    cms.Show(this, e.Location);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (isHide) return;

            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // A zero width or height means nothing is selected (delete() stores an empty
            // rectangle), so no blue box, grips or temporary rectangles are drawn.
            if (SelectRect.Width != 0 && SelectRect.Height != 0)
            {
                Rectangle rect = this.SelectRect;
                // Offpos shifts only the drawn position; stored rectangles, grips and mouse
                // hit-tests stay in unshifted control coordinates.
                rect.Offset(Offpos);

                using (Pen pen = new Pen(Color.FromArgb(65, 173, 236), 2))
                {
                    g.DrawRectangle(pen, rect);

                    // The label depends on which model owns the key: a frame or group name goes
                    // above the box, and a question name goes beside its first option.
                    if (this.lsToDictionary.ContainsKey(this.strGUID))
                    {
                        tbFrame mFrame = this.lsToDictionary[this.strGUID];
                        DrawImageNameInfo(g, rect, mFrame.FrameName);
                    }

                    if (this.dicObjectiveGrp.ContainsKey(this.strGUID))
                    {
                        tbObjectiveGrp mObjectiveGrp = this.dicObjectiveGrp[this.strGUID];
                        DrawImageNameInfo(g, rect, mObjectiveGrp.grpName);
                    }

                    if (this.dicOption.ContainsKey(this.strGUID))
                    {
                        tbOption mOption = this.dicOption[this.strGUID];

                        // Only options whose isFirst equals 1 draw the question name, placed to
                        // the left of the region.
                        if (mOption.isFirst.Equals(1))
                        {
                            DrawOptionNameInfo(g, rect, this.dicObjectQuts[mOption.QuestionsID].QuestionsName);
                        }
                    }

                    using (System.Drawing.SolidBrush brush = new SolidBrush(Color.FromArgb(24, 142, 206)))
                    {
                        foreach (Rectangle gripRect in SizeGripRectList.Values)
                        {
                            Rectangle grip = gripRect;
                            grip.Offset(Offpos);
                            g.FillRectangle(brush, grip);
                        }
                    }

                    // The lambda offsets its own copy of each Rectangle, which is a struct, so the
                    // entries in lsTempRect keep their positions.
                    lsTempRect.ForEach(temp => { using (Pen p = new Pen(Color.DarkRed, 2)) { temp.Offset(Offpos); g.DrawRectangle(p, temp); } });
                }
            }


            foreach (var kv in lsSelectRect)
            {
                // Every region except the selected one is drawn in green; the comparison is by
                // value, so a region with exactly the same bounds as the selection is skipped too.
                if (!kv.Value.Equals(this.SelectRect))
                {
                    using (Pen pen = new Pen(Color.LimeGreen, 2))
                    {
                        Rectangle region = kv.Value;
                        region.Offset(Offpos);
                        pe.Graphics.DrawRectangle(pen, region);

                        if (this.lsToDictionary.ContainsKey(kv.Key))
                        {
                            tbFrame mFrame = this.lsToDictionary[kv.Key];
                            DrawImageNameInfo(g, region, mFrame.FrameName);
                        }

                        if (this.dicObjectiveGrp.ContainsKey(kv.Key))
                        {
                            tbObjectiveGrp mObjectiveGrp = this.dicObjectiveGrp[kv.Key];
                            DrawImageNameInfo(g, region, mObjectiveGrp.grpName);
                        }

                        if (this.dicOption.ContainsKey(kv.Key))
                        {
                            tbOption mOption = this.dicOption[kv.Key];

                            if (mOption.isFirst.Equals(1))
                            {
                                DrawOptionNameInfo(g, region, this.dicObjectQuts[mOption.QuestionsID].QuestionsName);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// 计算控制点的坐标
        /// <para>每个控制点的坐标都是针对控件的，而不是pictureBox中image的坐标</para>
        /// </summary>
        public void CalCulateSizeGripRect()
        {
            // Builds eight 6x6 squares centred on the corners and edge midpoints of SelectRect.
            // For SelectRect (10,20,100,50): halfX = 60 and halfY = 45, so TopLeft is (7,17,6,6),
            // Right is (107,42,6,6) and BottomRight is (107,67,6,6).
            Rectangle rect = this.SelectRect;
            int x = rect.X;
            int y = rect.Y;
            int halfX = x + rect.Width / 2;
            int halfY = y + rect.Height / 2;
            Dictionary<SizeGrip, Rectangle> dic = this.SizeGripRectList;
            // Cleared first so that the Add calls below cannot hit duplicate keys when the
            // selection changes.
            dic.Clear();

            dic.Add(SizeGrip.TopLeft, new Rectangle(x - 3, y - 3, 6, 6));
            dic.Add(SizeGrip.TopRight, new Rectangle(rect.Right - 3, y - 3, 6, 6));
            dic.Add(SizeGrip.BottomLeft, new Rectangle(x - 3, rect.Bottom - 3, 6, 6));
            dic.Add(SizeGrip.BottomRight, new Rectangle(rect.Right - 3, rect.Bottom - 3, 6, 6));

            dic.Add(SizeGrip.Top, new Rectangle(halfX - 3, y - 3, 6, 6));
            dic.Add(SizeGrip.Bottom, new Rectangle(halfX - 3, rect.Bottom - 3, 6, 6));
            dic.Add(SizeGrip.Left, new Rectangle(x - 3, halfY - 3, 6, 6));
            dic.Add(SizeGrip.Right, new Rectangle(rect.Right - 3, halfY - 3, 6, 6));
        }

        /// <summary>
        /// 绘制截图选区尺寸信息
        /// </summary>
        /// <param name="g"></param>
        private void DrawImageSizeInfo(Graphics g, Rectangle rect)
        {
            // The label reads width x height, e.g. "120x80". It sits on a black box that is
            // right-aligned 3 pixels inside the control's right edge, measured from this.Location
            // (the parent's coordinates), and 2 pixels above the rectangle.
            string text = string.Format("{0}x{1}", rect.Width, rect.Height);
            Size textSize = TextRenderer.MeasureText(text, TextFont);
            Rectangle r = new Rectangle(this.Location, this.Size);
            int X = r.Right - textSize.Width - 3;
            int Y = rect.Y - textSize.Height - 2;
            Rectangle textRect = new Rectangle(X, Y, textSize.Width, textSize.Height);
            g.FillRectangle(Brushes.Black, textRect);
            TextRenderer.DrawText(g, text, TextFont, textRect, Color.White);
        }

        private void DrawImageNameInfo(Graphics g, Rectangle rect, string name)
        {
            // Places the name on a black box just above the region's top-left corner, 2 pixels in
            // from its left side and 2 above its top.
            Size textSize = TextRenderer.MeasureText(name, TextFont);
            int X = rect.X + 2;
            int Y = rect.Y - textSize.Height - 2;
            Rectangle textRect = new Rectangle(X, Y, textSize.Width, textSize.Height);
            g.FillRectangle(Brushes.Black, textRect);
            TextRenderer.DrawText(g, name, TextFont, textRect, Color.White);
        }

        private void DrawOptionNameInfo(Graphics g, Rectangle rect, string name)
        {
            Size textSize = TextRenderer.MeasureText(name, TextFont);
            // The question name is placed 70 pixels to the left of the option region and 2 pixels
            // above its top, outside the region.
            int X = rect.X - 70;
            int Y = rect.Y - 2;
            Rectangle textRect = new Rectangle(X, Y, textSize.Width, textSize.Height);
            g.FillRectangle(Brushes.Black, textRect);
            TextRenderer.DrawText(g, name, TextFont, textRect, Color.White);
        }

        /// <summary>
        /// 根据鼠标拖拽截取的图片坐标获取截图矩形
        /// </summary>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        private Rectangle GetSelectImageRect(Point endPoint)
        {
            // Spans from the mouse-down point to endPoint; dragging up or left gives a negative
            // width or height before RectHelper.ImageBoundsToRect processes it.
            _selectImageBounds = Rectangle.FromLTRB(_mouseDownPoint.X, _mouseDownPoint.Y, endPoint.X, endPoint.Y);
            return RectHelper.ImageBoundsToRect(_selectImageBounds);
        }

        private void ChangeSelctImageRect(Point point)
        {
            // Edits the working copy _selectImageBounds rather than SelectRect, and changes only
            // the edges that the grip chosen at mouse-down controls.
            Rectangle rect = _selectImageBounds;
            int left = rect.Left;
            int top = rect.Top;
            int right = rect.Right;
            int bottom = rect.Bottom;
            bool isAll = false;
            switch (this.SizeGrip)
            {
                case SizeGrip.All:
                    // Moves by the distance since the last accepted point; _mouseDownPoint is
                    // advanced below, so each call shifts by one step. A mouse-down at (50,50)
                    // followed by a move to (53,48) offsets the region by (3,-2).
                    rect.Offset(point.X - _mouseDownPoint.X, point.Y - _mouseDownPoint.Y);
                    isAll = true;
                    break;
                case SizeGrip.TopLeft:
                    left = point.X;
                    top = point.Y;
                    break;
                case SizeGrip.TopRight:
                    right = point.X;
                    top = point.Y;
                    break;
                case SizeGrip.BottomLeft:
                    left = point.X;
                    bottom = point.Y;
                    break;
                case SizeGrip.BottomRight:
                    right = point.X;
                    bottom = point.Y;
                    break;
                case SizeGrip.Top:
                    top = point.Y;
                    break;
                case SizeGrip.Bottom:
                    bottom = point.Y;
                    break;
                case SizeGrip.Left:
                    left = point.X;
                    break;
                case SizeGrip.Right:
                    right = point.X;
                    break;
            }

            // For edge grips the rectangle is rebuilt from its edges; dragging the left edge past
            // the right one makes the width negative.
            if (!isAll)
            {
                rect.X = left;
                rect.Y = top;
                rect.Width = right - left;
                rect.Height = bottom - top;
            }


            // A result that reaches outside the control is rejected whole, leaving the selection
            // and _mouseDownPoint unchanged, so the next move is measured from the last accepted
            // point.
            if (rect.X + rect.Width > this.Width) return;
            if (rect.Y + rect.Height > this.Height) return;
            if (rect.X < 0) return;
            if (rect.Y < 0) return;


            // Taken before SelectRect is replaced, so moveX and moveY are the distance the
            // top-left corner moves in this step.
            int moveX = rect.X - _selectRect.X;
            int moveY = rect.Y - _selectRect.Y;

            this._mouseDownPoint = point;
            this._selectImageBounds = rect;

            // The old entry is removed and only re-added on mouse-up, so during a drag the
            // selected region is absent from lsSelectRect and from the green pass in OnPaint.
            lsSelectRect.Remove(RectHelper.getKey(lsSelectRect, this.SelectRect));

            this.SelectRect = RectHelper.ImageBoundsToRect(rect);

            // SelectRect has already changed at this point, so the helpers below measure against
            // the new position while receiving this step's move.
            if (dicOption.ContainsKey(_strGUID))
            {
                ChangeOptionImageRect(_strGUID, moveX, moveY);
            }

            if (dicObjectiveGrp.ContainsKey(_strGUID))
            {
                ChangeChildImageRect(_strGUID);
            }
        }

        /// <summary>
        /// 同Row 同Y； 同Col 同X；
        /// </summary>
        /// <param name="key"></param>
        /// <param name="moveX"></param>
        /// <param name="moveY"></param>
        private void ChangeOptionImageRect(string key, int moveX, int moveY)
        {
            // Moves an option and keeps its layout aligned. Options of the same group that lie
            // right of or below the new position shift by the same step; options in the same
            // column take its X, and options in the same question take its Y. Column X and
            // question Y are relative to the group's top-left: with the group at (100,200) and the
            // option at (130,260), the column gets X = 30 and the question gets Y = 60.
            string colId = dicOption[key].colID;
            string questionsId = dicObjectQuts[dicOption[key].QuestionsID].QuestionsID;

            dicCols[colId].X = this._selectRect.X - dicObjectiveGrp[dicOption[key].grpID].X;
            dicObjectQuts[questionsId].Y = this._selectRect.Y - dicObjectiveGrp[dicOption[key].grpID].Y;

            foreach (var option in dicOption)
            {
                if ((option.Value.grpID.Equals(dicOption[key].grpID)) && !option.Key.Equals(key))
                {
                    Rectangle newRect = lsSelectRect[option.Key];

                    // Tested against the new _selectRect, so a sibling whose X is not greater than
                    // the new selection X keeps its X.
                    if (newRect.X > this._selectRect.X)
                    {
                        newRect.X = newRect.X + moveX;
                    }

                    if (newRect.Y > this._selectRect.Y)
                    {
                        newRect.Y = newRect.Y + moveY;
                    }


                    // Rectangle is a struct, so the edited copy must be stored back; Remove and
                    // Add replace the entry under the same key.
                    lsSelectRect.Remove(option.Key);
                    lsSelectRect.Add(option.Key, newRect);
                }


                // This check is independent of the group shift above, so a sibling in the same
                // column has its shifted X replaced by the snapped one.
                if (option.Value.colID.Equals(colId) && !option.Key.Equals(key))
                {
                    Rectangle newRect = lsSelectRect[option.Key];

                    newRect.X = _selectRect.X;

                    lsSelectRect.Remove(option.Key);
                    lsSelectRect.Add(option.Key, newRect);
                }

                if (option.Value.QuestionsID.Equals(questionsId) && !option.Key.Equals(key))
                {
                    Rectangle newRect = lsSelectRect[option.Key];

                    newRect.Y = _selectRect.Y;

                    lsSelectRect.Remove(option.Key);
                    lsSelectRect.Add(option.Key, newRect);
                }
            }

            // The option's own stored position is kept relative to its group, in the same form
            // that sycnRect writes.
            dicOption[key].X = this._selectRect.X - dicObjectiveGrp[dicOption[key].grpID].X;
            dicOption[key].Y = this._selectRect.Y - dicObjectiveGrp[dicOption[key].grpID].Y;
            dicOption[key].Width = this._selectRect.Width;
            dicOption[key].Height = this._selectRect.Height;
        }

        private void ChangeChildImageRect(string key)
        {
            // When a group region moves, each option whose grpID equals the group key is placed at
            // the group's new top-left plus the option's stored relative X and Y; sizes stay the
            // same. The group's own model X and Y change only later, in sycnRect.
            foreach (var child in dicOption)
            {
                if (child.Value.grpID.Equals(key))
                {
                    Rectangle newRect = lsSelectRect[child.Key];

                    newRect.X = this._selectRect.X + child.Value.X;
                    newRect.Y = this._selectRect.Y + child.Value.Y;

                    lsSelectRect.Remove(child.Key);
                    lsSelectRect.Add(child.Key, newRect);
                }
            }
        }

        private void SetSizeGrip(Point point)
        {
            // Grips take priority over the body. The first grip in the dictionary that contains
            // the point is taken, and only when none does will a point inside SelectRect mean
            // moving the whole region.
            this.SizeGrip = SizeGrip.None;
            foreach (SizeGrip key in SizeGripRectList.Keys)
            {
                if (SizeGripRectList[key].Contains(point))
                {
                    this.SizeGrip = key;
                    break;
                }
            }




            if (this.SizeGrip == SizeGrip.None)
            {
                if (SelectRect.Contains(point))
                {
                    this.SizeGrip = SizeGrip.All;
                }
            }

            switch (this.SizeGrip)
            {
                case SizeGrip.TopLeft:
                case SizeGrip.BottomRight:
                    this.Cursor = Cursors.SizeNWSE;
                    break;
                case SizeGrip.TopRight:
                case SizeGrip.BottomLeft:
                    this.Cursor = Cursors.SizeNESW;
                    break;
                case SizeGrip.Top:
                case SizeGrip.Bottom:
                    this.Cursor = Cursors.SizeNS;
                    break;
                case SizeGrip.Left:
                case SizeGrip.Right:
                    this.Cursor = Cursors.SizeWE;
                    break;
                case SizeGrip.All:
                    this.Cursor = Cursors.SizeAll;
                    break;
                default:
                    this.Cursor = Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// 删除Rect
        /// </summary>
        public void delete()
        {
            // Storing an empty rectangle skips the setter's grip recalculation, so
            // SizeGripRectList keeps the previous grips. Clearing _strGUID stops mouse-down from
            // starting a drag until another region is chosen.
            SelectRect = new Rectangle();
            _selectImageBounds = new Rectangle();
            lsSelectRect.Remove(_strGUID);
            _strGUID = "";
            this.Invalidate();
        }

        /// <summary>
        /// 刷新Rect
        /// </summary>
        public void RefreshRect()
        {
            this.Invalidate();
        }

        /// <summary>
        /// 添加RectList
        /// </summary>
        public void AddRect(Point p)
        {
            // Registers one region per group and per option, each placed through
            // RectHelper.GetRectByModels with offset p; each option's group must exist in
            // dicObjectiveGrp. Dictionary.Add throws ArgumentException for a key already present,
            // so a second call without clearing lsSelectRect fails, as does a group and an option
            // sharing an id.
            lsObjectiveGrp.ForEach(mObjectiveGrp => { lsSelectRect.Add(mObjectiveGrp.grpID, RectHelper.GetRectByModels(mObjectiveGrp, p)); });
            lsOption.ForEach(mOption => { lsSelectRect.Add(mOption.OptionID, RectHelper.GetRectByModels(dicObjectiveGrp[mOption.grpID], mOption, p)); });
            this.Invalidate();
        }

        /// <summary>
        /// 展示所选Rect
        /// </summary>
        /// <param name="strUID"></param>
        /// <returns></returns>
        public Rectangle selectRect(string strUID)
        {
            // Selects the region stored under strUID and repaints. With an unknown key nothing
            // changes and the current SelectRect is returned; because keys are unique, at most one
            // entry matches.
            foreach (KeyValuePair<string, Rectangle> kv in lsSelectRect)
            {
                if (kv.Key.Equals(strUID))
                {
                    this.SelectRect = kv.Value;
                    _selectImageBounds = kv.Value;
                    this._strGUID = kv.Key;
                    this.Invalidate();
                }
            }
            return this.SelectRect;
        }

        /// <summary>
        /// 将选区同步到数据源
        /// </summary>
        private void sycnRect()
        {
            // Copies every region back to the models. Groups receive absolute X, Y, Width and
            // Height. Options receive their offset from the group's top-left, and the same offset
            // sets the option's column X and question Y. When several options share a column or
            // question, each writes it, so the last one enumerated is kept.
            foreach (var kv in lsSelectRect)
            {
                if (dicObjectiveGrp.ContainsKey(kv.Key))
                {
                    dicObjectiveGrp[kv.Key].X = kv.Value.X;
                    dicObjectiveGrp[kv.Key].Y = kv.Value.Y;
                    dicObjectiveGrp[kv.Key].Width = kv.Value.Width;
                    dicObjectiveGrp[kv.Key].Height = kv.Value.Height;
                }
                else if (dicOption.ContainsKey(kv.Key))
                {
                    // The group X and Y read here are whatever the model holds at this point in
                    // the pass, so a group synced earlier in the same loop already contributes its
                    // new position.
                    dicOption[kv.Key].X = kv.Value.X - dicObjectiveGrp[dicOption[kv.Key].grpID].X;
                    dicOption[kv.Key].Y = kv.Value.Y - dicObjectiveGrp[dicOption[kv.Key].grpID].Y;
                    dicOption[kv.Key].Width = kv.Value.Width;
                    dicOption[kv.Key].Height = kv.Value.Height;

                    dicCols[dicOption[kv.Key].colID].X = kv.Value.X - dicObjectiveGrp[dicOption[kv.Key].grpID].X;
                    dicObjectQuts[dicOption[kv.Key].QuestionsID].Y = kv.Value.Y - dicObjectiveGrp[dicOption[kv.Key].grpID].Y;
                }
            }
        }

        private void CmsSelectedItem(object sender, EventArgs e)
        {
            // The item shows the frame's name; its Name holds the FrameID that keys the region.
            selectRect(((ToolStripItemClickedEventArgs)e).ClickedItem.Name);
        }

        #endregion
    }
}
