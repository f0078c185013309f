/*
 * Turns a PictureBox into an editor for rectangular regions over its image, stored in lsSelectRect
 * by ID in image coordinates and scaled by initZoom to control pixels for hit tests and painting.
 * A left press picks a region or keeps the key a caller set. Mouse moves draw a new rectangle when
 * isDraw is set, or move and resize the selection through its grips. The release stores the region
 * and copies positions into the group, option, column and question items through sycnRect. Moving
 * an option or group also repositions related options, and OnPaint outlines the selection in blue
 * and the other regions in green.
 */
using DalviTec;
using DalviTec.Forms;
using DalviTec.Models;
using CutImageUnits;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Linq;
namespace CutImage {
    /// <summary>
    /// The Cursor property doubles as mode state: Cross means a new region is being drawn, the
    /// resize cursors and SizeAll come from SetSizeGrip, and Default means idle; the mouse handlers
    /// branch on it.
    /// </summary>
    public class DrawRectangle : PictureBox {
        private static readonly Font TextFont = new Font("Times New Roman", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);

        #region properties
        /// <summary>
        /// Mode string. "OMR" makes OnMouseUp build grid boxes after a cross draw and makes
        /// OnDoubleClick do nothing; any other value, including the default, lets a double click
        /// open the frame dialogs.
        /// </summary>
        String _flag = "TPL";
        /// <summary>
        /// Read by OnMouseMove: true makes a drag draw a new rectangle from the press point, false
        /// makes it move or resize the selection. OnMouseUp clears it when a cross draw ends.
        /// </summary>
        Boolean _isDraw = false;
        /// <summary>
        /// Scale from image to control pixels: stored regions are multiplied by it to paint and
        /// hit-test, and pointer positions are divided by it to store. At 2, a region at image
        /// (50,40) appears at (100,80) on screen. It must be non-zero, since several steps divide
        /// by it.
        /// </summary>
        double _initZoom = 1;
        List<tbFrame> _lsFrame;
        List<tbObjectiveGrp> _lsObjectiveGrp;
        List<tbObjectQuts> _lsObjectQuts;
        List<tbCols> _lsCols;
        List<tbOption> _lsOption;
        /// <summary>
        /// _selectRect holds the selection in image coordinates; _selectImageBounds holds the same
        /// area in control coordinates and is the base that ChangeSelctImageRect edits while
        /// dragging.
        /// </summary>
        Rectangle _selectRect;
        Rectangle _selectImageBounds;
        /// <summary>
        /// Every region keyed by the IDs used in lsFrame, lsObjectiveGrp and lsOption, in image
        /// coordinates; painting, hit testing, the right-click menu and sycnRect all read it.
        /// </summary>
        Dictionary<String, System.Drawing.Rectangle> _lsSelectRect;
        /// <summary>
        /// lsTempRect holds boxes built by the OMR grid step and lsTempLine holds lines given by
        /// callers; both are only painted in dark red, never hit-tested.
        /// </summary>
        Dictionary<String, System.Drawing.Rectangle> _lsTempRect;
        Dictionary<String, myLine> _lsTempLine;
        /// <summary>
        /// Key of the selected region; null or empty means nothing is selected, and OnMouseDown
        /// starts a drag only when it is set.
        /// </summary>
        String _strGUID;
        /// <summary>
        /// True from a left press that has a key selected until the release; while true, moves draw
        /// or resize instead of updating the hover grip.
        /// </summary>
        private Boolean _mouseDown;
        /// <summary>
        /// Control-space press point; during a resize it advances to each accepted pointer
        /// position, so ChangeSelctImageRect applies the change step by step.
        /// </summary>
        private System.Drawing.Point _mouseDownPoint;
        private System.Drawing.Point _endPoint;
        /// <summary>
        /// Which grip, or the body as All, lies under the pointer, as found by SetSizeGrip; None
        /// when the pointer is outside the selection.
        /// </summary>
        private SizeGrip _sizeGrip;
        private Dictionary<SizeGrip, System.Drawing.Rectangle> _sizeGripRectList;
        /// <summary>
        /// _size, _lsX and _lsY are filled together by PicHelper.FindBundingBox in OnMouseUp: one
        /// box size plus the x and y offsets that are combined into a grid.
        /// </summary>
        private System.Drawing.Size _size;
        private List<int> _lsX;
        private List<int> _lsY;
        /// <summary>
        /// Context menu for right clicks; OnMouseUp refills it on each use and CmsSelectedItem
        /// handles a pick.
        /// </summary>
        ContextMenuStrip cms = new ContextMenuStrip();
        public delegate void CuttedImage(Image image);


        internal double initZoom {
            get { return _initZoom; }
            set { _initZoom = value; }
        }
        /// <summary>
        /// A non-empty value rebuilds the eight grip squares and repaints; an empty one changes
        /// only the field, so callers that clear the selection call Invalidate themselves.
        /// </summary>
        internal Rectangle SelectRect {
            get { return _selectRect; }
            set {
                _selectRect = value;
                if (!_selectRect.IsEmpty) {
                    CalCulateSizeGripRect();
                    Invalidate();
                }
            }
        }
        internal Boolean isDraw {
            get { return _isDraw; }
            set { _isDraw = value; }
        }
        internal string strGUID {
            get { return _strGUID; }
            set { _strGUID = value; }
        }
        internal string flag {
            get { return _flag; }
            set { _flag = value; }
        }
        internal SizeGrip SizeGrip {
            get { return _sizeGrip; }
            set { _sizeGrip = value; }
        }
        internal Size size {
            get { return _size; }
            set { _size = value; }
        }
        /// <summary>
        /// Grip squares in image coordinates, rebuilt by CalCulateSizeGripRect and created on first
        /// read.
        /// </summary>
        internal Dictionary<SizeGrip, System.Drawing.Rectangle> SizeGripRectList {
            get {
                if (_sizeGripRectList == null) {
                    _sizeGripRectList = new Dictionary<SizeGrip, System.Drawing.Rectangle>();
                }
                return _sizeGripRectList;
            }
        }
        /// <summary>
        /// This and the list properties below create their collection on first read, so a read
        /// never returns null even after null is assigned; a setter replaces the collection the
        /// control works on.
        /// </summary>
        internal Dictionary<String, System.Drawing.Rectangle> lsTempRect {
            get {
                if (_lsTempRect == null) {
                    _lsTempRect = new Dictionary<string, System.Drawing.Rectangle>();
                }
                return _lsTempRect;
            }
            set { _lsTempRect = value; }
        }
        internal Dictionary<String, myLine> lsTempLine {
            get {
                if (_lsTempLine == null) {
                    _lsTempLine = new Dictionary<String, myLine>();
                }
                return _lsTempLine;
            }
            set { _lsTempLine = value; }
        }
        internal Dictionary<String, System.Drawing.Rectangle> lsSelectRect {
            get {
                if (_lsSelectRect == null) {
                    _lsSelectRect = new Dictionary<string, System.Drawing.Rectangle>();
                }
                return _lsSelectRect;
            }
            set { _lsSelectRect = value; }
        }
        /// <summary>
        /// This and the four dic properties below build a new dictionary from the list on each
        /// read. Adding to or removing from it is lost, while property writes on its values, as
        /// sycnRect makes, reach the list items. A duplicate or null ID makes ToDictionary throw.
        /// </summary>
        internal Dictionary<String, tbFrame> lsToDictionary {
            get {
                return lsFrame.ToDictionary(key => key.FrameID, value => value);
            }
        }
        internal Dictionary<String, tbObjectiveGrp> dicObjectiveGrp {
            get {
                return lsObjectiveGrp.ToDictionary(key => key.grpID, value => value);
            }
        }
        internal Dictionary<String, tbObjectQuts> dicObjectQuts {
            get {
                return lsObjectQuts.ToDictionary(key => key.QuestionsID, value => value);
            }
        }
        internal Dictionary<String, tbCols> dicCols {
            get {
                return lsCols.ToDictionary(key => key.colID, value => value);
            }
        }
        internal Dictionary<String, tbOption> dicOption {
            get {
                return lsOption.ToDictionary(key => key.OptionID, value => value);
            }
        }

        internal List<tbFrame> lsFrame {
            get {
                if(_lsFrame == null) {
                    _lsFrame = new List<tbFrame>();
                }
                return _lsFrame;
            }
            set {
                _lsFrame = value;
            }
        }
        internal List<int> lsX {
            get {
                if(_lsX == null) {
                    _lsX = new List<int>();
                }
                return _lsX;
            }
            set {
                _lsX = value;
            }
        }
        internal List<int> lsY {
            get {
                if(_lsY == null) {
                    _lsY = new List<int>();
                }
                return _lsY;
            }
            set {
                _lsY = value;
            }
        }
        internal List<tbObjectiveGrp> lsObjectiveGrp {
            get {
                if (_lsObjectiveGrp == null) {
                    _lsObjectiveGrp = new List<tbObjectiveGrp>();
                }
                return _lsObjectiveGrp;
            }
            set {
                _lsObjectiveGrp = value;
            }
        }
        internal List<tbObjectQuts> lsObjectQuts {
            get {
                if (_lsObjectQuts == null) {
                    _lsObjectQuts = new List<tbObjectQuts>();
                }
                return _lsObjectQuts;
            }
            set {
                _lsObjectQuts = value;
            }
        }
        internal List<tbCols> lsCols {
            get {
                if (_lsCols == null) {
                    _lsCols = new List<tbCols>();
                }
                return _lsCols;
            }
            set {
                _lsCols = value;
            }
        }
        internal List<tbOption> lsOption {
            get {
                if (_lsOption == null) {
                    _lsOption = new List<tbOption>();
                }
                return _lsOption;
            }
            set {
                _lsOption = value;
            }
        }

        #endregion

        private void InitializeComponent() {
        }

        /// <summary>
        /// Adding to the container ties the control's disposal to it. Selectable lets the control
        /// take focus, which OnPreviewKeyDown needs to receive arrow keys.
        /// </summary>
        public DrawRectangle(IContainer container) {
            container.Add(this);
            InitializeComponent();
            //設置控制項可以被選取
            SetStyle(ControlStyles.Selectable, true);
            // Menu picks go to CmsSelectedItem, which selects the region whose key is the item's
            // Name.
            cms.ItemClicked += CmsSelectedItem;
        }
        protected override void CreateHandle() {
            base.CreateHandle();
        }
        protected override void OnLoadCompleted(AsyncCompletedEventArgs e) {
            base.OnLoadCompleted(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e) {
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// Arrow keys move the selection one image pixel. The stored region, the grips and the
        /// bounds a drag starts from follow it.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
            base.OnPreviewKeyDown(e);
            // Nothing happens without a selection. The keys change _selectRect directly, which
            // skips the setter, so the grips stay where they were until the reassignment below.
            if (!SelectRect.IsEmpty) {
                switch (e.KeyCode) {
                    case Keys.Up:
                        this._selectRect.Location = new System.Drawing.Point(SelectRect.X, SelectRect.Y - 1);
                        break;
                    case Keys.Down:
                        this._selectRect.Location = new System.Drawing.Point(SelectRect.X, SelectRect.Y + 1);
                        break;
                    case Keys.Left:
                        this._selectRect.Location = new System.Drawing.Point(SelectRect.X - 1, SelectRect.Y);
                        break;
                    case Keys.Right:
                        this._selectRect.Location = new System.Drawing.Point(SelectRect.X + 1, SelectRect.Y);
                        break;
                }
                // Only a region already stored gets the moved rectangle written back. Reassigning
                // SelectRect rebuilds the grips, and _selectImageBounds is rescaled so that a
                // following drag starts from the moved place; at initZoom 2, moving X from 50 to
                // 51 puts the bounds X at 102.
                if (RectHelper.isAdded(lsSelectRect, _strGUID)) {
                    lsSelectRect[_strGUID] = _selectRect;
                    SelectRect = _selectRect;
                    _selectImageBounds = new Rectangle((int)(_selectRect.X * initZoom), (int)(_selectRect.Y * initZoom), (int)(_selectRect.Width * initZoom), (int)(_selectRect.Height * initZoom));
                }
                Invalidate();
            }
        }


        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            // A drag is under way; otherwise only the hover grip and cursor are updated.
            if (_mouseDown) {
                //以某一點畫矩形
                if (isDraw) {
                    // Points within 2 pixels of any control edge are ignored, so the rectangle
                    // stops short of the border instead of following the pointer out.
                    if (e.Location.X > this.Width - 2)
                        return;
                    if (e.Location.X < 2)
                        return;
                    if (e.Location.Y > this.Height - 2)
                        return;
                    if (e.Location.Y < 2)
                        return;
                    // The new rectangle spans from the press point to here; GetSelectImageRect
                    // also stores the control-space bounds.
                    SelectRect = GetSelectImageRect(e.Location);
                    _endPoint = e.Location;
                    Invalidate();
                }
                //改變已存在矩形的size
                else {
                    if (e.Location.X > this.Width - 2)
                        return;
                    if (e.Location.X < 2)
                        return;
                    if (e.Location.Y > this.Height - 2)
                        return;
                    if (e.Location.Y < 2)
                        return;
                    // Moves or resizes the selection relative to _mouseDownPoint, using the grip
                    // SetSizeGrip found under the pointer.
                    ChangeSelctImageRect(e.Location);
                    Invalidate();
                }
            } else {
                // Cross and Hand cursors are left in place; SetSizeGrip would replace them with a
                // grip or default cursor.
                if (Cursor != Cursors.Cross && Cursor != Cursors.Hand) {
                    SetSizeGrip(e.Location);
                }
            }
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) {
                //选择已经存在的矩形
                if (Cursor != Cursors.Cross && SizeGrip == SizeGrip.None) {
                    Boolean isContain = false;
                    foreach (KeyValuePair<String, System.Drawing.Rectangle> kv in lsSelectRect) {
                        if (kv.Value.Equals(SelectRect))
                            continue;
                        Rectangle rect = kv.Value;
                        rect.X = (int)(kv.Value.X * initZoom);
                        rect.Y = (int)(kv.Value.Y * initZoom);
                        rect.Width = (int)(kv.Value.Width * initZoom);
                        rect.Height = (int)(kv.Value.Height * initZoom);
                        if (rect.Contains(e.Location)) {
                            SelectRect = kv.Value;
                            _selectImageBounds = rect;
                            _strGUID = kv.Key;
                            SetSizeGrip(e.Location);
                            isContain = true;
                        }
                    }
                    // A press on empty space clears the selection and key, so no drag starts
                    // below.
                    if (!isContain) {
                        SelectRect = new Rectangle();
                        _selectImageBounds = SelectRect;
                        _strGUID = null;
                        Invalidate();
                    }
                }

                // Only a selected key starts a drag; in Cross mode the caller must already have
                // set strGUID for the new rectangle to be drawn and stored.
                if (!String.IsNullOrEmpty(_strGUID)) {
                    //重新绘制时的鼠标处理
                    _mouseDown = true;
                    _mouseDownPoint = e.Location;
                    Invalidate();
                }
            }
        }
        protected override void OnDoubleClick(EventArgs e) {
            base.OnDoubleClick(e);
            // Double clicks do nothing in OMR mode or while drawing.
            if (_flag.Equals("OMR") || Cursor.Equals(Cursors.Cross)) { 
                
            } else {
                if (!String.IsNullOrEmpty(_strGUID)) {
                    Rectangle rect = SelectRect;
                    rect.X = (int)(rect.X * initZoom);
                    rect.Y = (int)(rect.Y * initZoom);
                    rect.Width = (int)(rect.Width * initZoom);
                    rect.Height = (int)(rect.Height * initZoom);
                    // _mouseDownPoint is the control-space point of the latest press, tested
                    // against the selection scaled to the screen. The selected key must be a frame
                    // ID; a group or option key makes the lsToDictionary lookup throw.
                    if (rect.Contains(_mouseDownPoint)) {
                        // Frame types 4, 5 and 7 each open their own dialog with a copy of the
                        // selected image area; other types do nothing. Each dialog is modal, so
                        // the cut bitmap is disposed only after it closes, while the full-image
                        // copy is disposed as soon as the cut is made.
                        switch (lsToDictionary[_strGUID].FrameType) {
                            case 4:
                                frmTestOMR frmOMR = new frmTestOMR();
                                frmOMR._Frame = lsToDictionary[_strGUID];
                                // A full copy of the displayed image is cut with _selectRect,
                                // which is in image coordinates as the image is.
                                Bitmap _image = new Bitmap(Image, Image.Size);
                                Bitmap _rectImage = RectHelper.Cut(_image, _selectRect);
                                _image.Dispose();
                                frmOMR.image = _rectImage;
                                frmOMR.ShowDialog();
                                frmOMR.Dispose();
                                _rectImage.Dispose();
                                break;
                            case 5:
                                frmObjective frmRead = new frmObjective();
                                frmRead._Frame = lsToDictionary[_strGUID];
                                Bitmap _imageRead = new Bitmap(Image, Image.Size);
                                Bitmap _rectImageRead = RectHelper.Cut(_imageRead, _selectRect);
                                _imageRead.Dispose();
                                frmRead.image = _rectImageRead;
                                frmRead.ShowDialog();
                                frmRead.Dispose();
                                _rectImageRead.Dispose();
                                break;
                            case 7:
                                frmChooseDo frmBox = new frmChooseDo();
                                frmBox._Frame = lsToDictionary[_strGUID];
                                Bitmap _imageBox = new Bitmap(Image, Image.Size);
                                Bitmap _rectImageBox = RectHelper.Cut(_imageBox, _selectRect);
                                _imageBox.Dispose();
                                frmBox.image = _rectImageBox;
                                frmBox.ShowDialog();
                                frmBox.Dispose();
                                _rectImageBox.Dispose();
                                break;
                        }
                    }
                }
            }
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left) {
                // Releasing in Cross mode ends the draw and returns to the default cursor.
                if (Cursor == Cursors.Cross) {
                    Cursor = Cursors.Default;
                    isDraw = false;
                    if (_flag.Equals("OMR")) {
                        // The drawn area is clipped to the image's right and bottom edges; for an
                        // image 800 wide, X 700 with width 150 becomes width 100.
                        Bitmap _image = new Bitmap(Image, Image.Size);
                        if ((_selectRect.X + _selectRect.Width) > Image.Size.Width) {
                            _selectRect.Width = Image.Size.Width - _selectRect.X;
                        }
                        if ((_selectRect.Y + _selectRect.Height) > Image.Size.Height) {
                            _selectRect.Height = Image.Size.Height - _selectRect.Y;
                        }
                        // A box drawn from outside the image clamps to zero or less width or
                        // height and is dropped here.
                        if (_selectRect.Width <= 0 || _selectRect.Height <= 0) {
                            _image.Dispose();
                            return;
                        }
                        Bitmap _rectImage = RectHelper.Cut(_image, _selectRect);
                        _image.Dispose();
                        // 抓取框內圖片的最小範圍
                        PicHelper.FindBundingBox(_rectImage, out _size, out _lsX, out _lsY);
                        _rectImage.Dispose();
                        // Every pair of y and x offsets becomes one box, shifted back into image
                        // coordinates by the selection origin and keyed by a new 32-digit
                        // uppercase GUID. With offsets x {0,40}, y {0,30}, size 20x10 and origin
                        // (100,200), boxes land at (100,200), (140,200), (100,230) and (140,230).
                        // Boxes from earlier draws stay in lsTempRect.
                        lsY.ForEach(y => {
                            lsX.ForEach(x => {
                                Rectangle rec = new Rectangle(x + _selectRect.X, y + _selectRect.Y, this.size.Width, this.size.Height);
                                lsTempRect.Add(Guid.NewGuid().ToString("N").ToUpper(), rec);
                            });
                        });
                        Invalidate();
                    }
                }

                // The region is added when its key is missing, which covers a new draw and also a
                // move or resize, since ChangeSelctImageRect removes the entry it finds through
                // RectHelper.getKey. The drag then ends and sycnRect copies every stored region
                // into the models.
                if (!String.IsNullOrEmpty(_strGUID)) {
                    if (!RectHelper.isAdded(lsSelectRect, _strGUID)) {
                        lsSelectRect.Add(_strGUID, SelectRect);
                    }
                    _endPoint = e.Location;
                    _mouseDown = false;
                    _mouseDownPoint = System.Drawing.Point.Empty;
                    Invalidate();
                    sycnRect();
                }
            } else if (e.Button == MouseButtons.Right) {
                // A right press in Cross mode only leaves Cross mode; nothing is stored.
                if (Cursor == Cursors.Cross) {
                    Cursor = Cursors.Default;
                } else {
                    // The menu lists the name of every frame whose region contains the click,
                    // the click divided by initZoom into image coordinates. Every frame needs an
                    // entry in lsSelectRect, or the indexer throws.
                    cms.Items.Clear();
                    lsFrame.ForEach(mFrame => {
                        if (lsSelectRect[mFrame.FrameID].Contains((int)(e.X / initZoom), (int)(e.Y / initZoom))) {
                            cms.Items.Add(mFrame.FrameName).Name = mFrame.FrameID;
                        }
                    });
                    cms.Show(this, e.Location);
                }
            }
        }
        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The selection, with its grips, labels and the dark red boxes and lines, is painted
            // only when it has both width and height.
            if (SelectRect.Width != 0 && SelectRect.Height != 0) {
                Rectangle rect = SelectRect;
                rect.X = (int)(SelectRect.X * initZoom);
                rect.Y = (int)(SelectRect.Y * initZoom);
                rect.Width = (int)(SelectRect.Width * initZoom);
                rect.Height = (int)(SelectRect.Height * initZoom);
                // While drawing or resizing, the area gets a light translucent fill at alpha 90
                // and the frame name.
                if (_mouseDown) {
                    if (Cursor.Equals(Cursors.Cross) || SizeGrip != SizeGrip.None) {
                        using (SolidBrush sb = new SolidBrush(Color.FromArgb(90, Color.FromArgb(229, 243, 251)))) {
                            g.FillRectangle(sb, rect);
                        }
                        if (lsToDictionary.ContainsKey(strGUID)) {
                            DrawImageNameInfo(g, rect, lsToDictionary[strGUID].FrameName);
                        }
                    }
                }
                // The key is looked up as a frame, a group and an option in turn, and each lookup
                // that finds it draws a label. An option label names its question and is drawn
                // only for the option with isFirst 1 whose question name is not empty.
                using (Pen pen = new Pen(Color.FromArgb(65, 173, 236), 2)) {
                    g.DrawRectangle(pen, rect);

                    //項目名
                    if (lsToDictionary.ContainsKey(strGUID)) {
                        DrawImageNameInfo(g, rect, lsToDictionary[strGUID].FrameName);
                    }
                    //群組名
                    if (dicObjectiveGrp.ContainsKey(strGUID)) {
                        DrawImageNameInfo(g, rect, dicObjectiveGrp[strGUID].grpName);
                    }
                    //選項名
                    if (dicOption.ContainsKey(strGUID)) {
                        if (dicOption[strGUID].isFirst.Equals(1) && !String.IsNullOrEmpty(dicObjectQuts[dicOption[strGUID].QuestionsID].QuestionsName)) {
                            DrawOptionNameInfo(g, rect, dicObjectQuts[dicOption[strGUID].QuestionsID].QuestionsName, dicObjectQuts[dicOption[strGUID].QuestionsID].IsVertical);
                        }
                    }

                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(24, 142, 206))) {
                        // Grip squares keep their 6-pixel size at any zoom; only their position is
                        // scaled.
                        foreach (System.Drawing.Rectangle r in SizeGripRectList.Values) {
                            Rectangle rS = r;
                            rS.X = (int)(r.X * initZoom);
                            rS.Y = (int)(r.Y * initZoom);
                            rS.Width = r.Width;
                            rS.Height = r.Height;
                            g.FillRectangle(brush, rS);
                        }
                    }
                    //框架
                    foreach (Rectangle rect2 in lsTempRect.Values) {
                        Rectangle temp = rect2;
                        temp.X = (int)(rect2.X * initZoom);
                        temp.Y = (int)(rect2.Y * initZoom);
                        temp.Width = (int)(rect2.Width * initZoom);
                        temp.Height = (int)(rect2.Height * initZoom);
                        using (Pen p = new Pen(Color.DarkRed, 2))
                            g.DrawRectangle(p, temp);
                    }
                    //框線
                    foreach (var tempLine in lsTempLine.Values) {
                        Point p1 = new Point((int)(tempLine.p0.X * initZoom), (int)(tempLine.p0.Y * initZoom));
                        Point p2 = new Point((int)(tempLine.p1.X * initZoom), (int)(tempLine.p1.Y * initZoom));
                        using (Pen p = new Pen(Color.DarkRed, 2))
                            g.DrawLine(p, p1, p2);
                    }
                }
            }
            //被框選中的區域
            foreach (var item in lsSelectRect) {
                if (item.Value.Equals(SelectRect))
                    continue;
                Rectangle rect = item.Value;
                rect.X = (int)(item.Value.X * initZoom);
                rect.Y = (int)(item.Value.Y * initZoom);
                rect.Width = (int)(item.Value.Width * initZoom);
                rect.Height = (int)(item.Value.Height * initZoom);

                using (Pen pen = new Pen(Color.LimeGreen, 2))
                    pe.Graphics.DrawRectangle(pen, rect);
                //项目名
                if (lsToDictionary.ContainsKey(item.Key)) {
                    DrawImageNameInfo(g, rect, lsToDictionary[item.Key].FrameName);
                }
                //群組名
                if (dicObjectiveGrp.ContainsKey(item.Key)) {
                    DrawImageNameInfo(g, rect, dicObjectiveGrp[item.Key].grpName);
                }
                //选项名
                if (dicOption.ContainsKey(item.Key)) {
                    if (dicOption[item.Key].isFirst.Equals(1)) {
                        DrawOptionNameInfo(g, rect, dicObjectQuts[dicOption[item.Key].QuestionsID].QuestionsName, dicObjectQuts[dicOption[item.Key].QuestionsID].IsVertical);
                    }
                }
            }
        }


        /// <summary>
        /// Builds eight 6x6 squares centred on the corners and edge midpoints of SelectRect, in
        /// image coordinates. For rect (10,20,100,50), TopLeft starts at (7,17), Right at (107,42)
        /// and Bottom at (57,67).
        /// </summary>
        public void CalCulateSizeGripRect() {
            Rectangle rect = SelectRect;
            int left = rect.X;
            int top = rect.Y;
            int centerX = left + (rect.Width / 2);
            int centerY = top + (rect.Height / 2);
            Dictionary<SizeGrip, System.Drawing.Rectangle> _sizeGripRectList = this.SizeGripRectList;
            _sizeGripRectList.Clear();
            _sizeGripRectList.Add(SizeGrip.TopLeft, new System.Drawing.Rectangle(left - 3, top - 3, 6, 6));
            _sizeGripRectList.Add(SizeGrip.TopRight, new System.Drawing.Rectangle(rect.Right - 3, top - 3, 6, 6));
            _sizeGripRectList.Add(SizeGrip.BottomLeft, new System.Drawing.Rectangle(left - 3, rect.Bottom - 3, 6, 6));
            _sizeGripRectList.Add(SizeGrip.BottomRight, new System.Drawing.Rectangle(rect.Right - 3, rect.Bottom - 3, 6, 6));
            _sizeGripRectList.Add(SizeGrip.Top, new System.Drawing.Rectangle(centerX - 3, top - 3, 6, 6));
            _sizeGripRectList.Add(SizeGrip.Bottom, new System.Drawing.Rectangle(centerX - 3, rect.Bottom - 3, 6, 6));
            _sizeGripRectList.Add(SizeGrip.Left, new System.Drawing.Rectangle(left - 3, centerY - 3, 6, 6));
            _sizeGripRectList.Add(SizeGrip.Right, new System.Drawing.Rectangle(rect.Right - 3, centerY - 3, 6, 6));
        }

        /// <summary>
        /// Shows the size as WxH in a black box 2 pixels above rect, with x taken from the
        /// control's Location plus Size, 3 pixels in from that right edge.
        /// </summary>
        private void DrawImageSizeInfo(Graphics g, Rectangle rect) {
            string info = string.Format("{0}x{1}", rect.Width, rect.Height);
            Size s = TextRenderer.MeasureText(info, TextFont);
            Rectangle thisRect = new Rectangle(this.Location, this.Size);
            int x = thisRect.Right - s.Width - 3;
            int y = rect.Y - s.Height - 2;
            Rectangle info_rect = new Rectangle(x, y, s.Width, s.Height);
            g.FillRectangle(Brushes.Black, info_rect);

            TextRenderer.DrawText(g, info, TextFont, info_rect, Color.White);
        }
        //群通名稱資訊
        private void DrawImageNameInfo(Graphics g, Rectangle rect, string name) {
            // The label sits above rect's top-left corner, 2 pixels in and 2 above; near the top
            // of the control y goes negative and the label is clipped.
            Size s = TextRenderer.MeasureText(name, TextFont);

            int x = rect.X + 2;
            int y = rect.Y - s.Height - 2;
            Rectangle info_rect = new Rectangle(x, y, s.Width, s.Height);
            g.FillRectangle(Brushes.Black, info_rect);

            TextRenderer.DrawText(g, name, TextFont, info_rect, Color.White);
        }
        //选项名稱訊息
        private void DrawOptionNameInfo(Graphics g, Rectangle rect, string name, int IsVertical) {
            Size s = TextRenderer.MeasureText(name, TextFont);
            Rectangle thisRect = new Rectangle(this.Location, this.Size);

            int x;
            int y;
            // IsVertical 0 places the label 70 pixels left of the box, level with its top; any
            // other value places it 50 pixels above. The offsets are fixed and do not depend on
            // the text size.
            if (IsVertical.Equals(0)) {
                x = rect.X - 70;
                y = rect.Y - 2;
            } else {
                x = rect.X - 2;
                y = rect.Y - 50;
            }
            Rectangle info_rect = new Rectangle(x, y, s.Width, s.Height);
            g.FillRectangle(Brushes.Black, info_rect);

            TextRenderer.DrawText(g, name, TextFont, info_rect, Color.White);
        }
        /// <summary>
        /// Builds control-space bounds from the press point to endPoint, passes them through
        /// RectHelper.ImageBoundsToRect and divides each part by initZoom into image coordinates.
        /// At initZoom 2, a helper result of (10,20,100,50) gives (5,10,50,25); the int casts
        /// truncate, so odd screen values lose half a pixel.
        /// </summary>
        private Rectangle GetSelectImageRect(Point endPoint) {
            _selectImageBounds = Rectangle.FromLTRB(_mouseDownPoint.X, _mouseDownPoint.Y, endPoint.X, endPoint.Y);
            Rectangle rect = RectHelper.ImageBoundsToRect(_selectImageBounds);
            rect.X = (int)(rect.X / initZoom);
            rect.Y = (int)(rect.Y / initZoom);
            rect.Width = (int)(rect.Width / initZoom);
            rect.Height = (int)(rect.Height / initZoom);
            return rect;
        }

        /// <summary>
        /// Edits _selectImageBounds in control coordinates. All shifts the whole rectangle by the
        /// pointer's change since _mouseDownPoint; each other grip replaces only the edges it
        /// holds, so dragging an edge past the opposite one gives a negative width or height.
        /// </summary>
        private void ChangeSelctImageRect(Point point) {
            Rectangle rect = _selectImageBounds;
            int left = rect.Left;
            int top = rect.Top;
            int right = rect.Right;
            int bottom = rect.Bottom;
            bool moveAll = false;
            switch (SizeGrip) {
                case SizeGrip.All:
                    rect.Offset(point.X - _mouseDownPoint.X, point.Y - _mouseDownPoint.Y);
                    moveAll = true;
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
            if (!moveAll) {
                rect.X = left;
                rect.Y = top;
                rect.Width = right - left;
                rect.Height = bottom - top;
            }
            // A result reaching past the control's right or bottom, or left of or above it, is
            // dropped, leaving the selection, _mouseDownPoint and the stored regions unchanged.
            if (rect.X + rect.Width > this.Width) return;
            if (rect.Y + rect.Height > this.Height) return;
            if (rect.X < 0) return;
            if (rect.Y < 0) return;

            // These are taken before SelectRect is replaced, so they measure against the previous
            // selection, in image coordinates as the regions are.
            int moveX = (int)(rect.X / initZoom) - _selectRect.X;
            int moveY = (int)(rect.Y / initZoom) - _selectRect.Y;
            
            // Advancing the press point makes the next move apply only the new change.
            _mouseDownPoint = point;
            _selectImageBounds = rect;
            // The previous entry leaves lsSelectRect here; OnMouseUp stores the region again under
            // _strGUID.
            String key = RectHelper.getKey(lsSelectRect, SelectRect);
            lsSelectRect.Remove(key);
            // SelectRect is first set from the control-space result and then replaced by the same
            // area divided by initZoom; the setter rebuilds the grips each time, and the
            // image-space value is the one kept.
            SelectRect = RectHelper.ImageBoundsToRect(rect);

            Rectangle rectImage = SelectRect;
            rectImage.X = (int)(SelectRect.X / initZoom);
            rectImage.Y = (int)(SelectRect.Y / initZoom);
            rectImage.Width = (int)(SelectRect.Width / initZoom);
            rectImage.Height = (int)(SelectRect.Height / initZoom);
            SelectRect = rectImage;

            // A moved option carries its column and question partners along; a moved group carries
            // its options.
            if (dicOption.ContainsKey(_strGUID)) {
                ChangeOptionImageRect(_strGUID, moveX, moveY);
            }
            if (dicObjectiveGrp.ContainsKey(_strGUID)) {
                ChangeChildImageRect(_strGUID);
            }
        }
        /// <summary>
        /// Runs after the selection, the option keyed by key, has changed. Its column and question
        /// get offsets from its group: with IsVertical 0 the column sets X and the question Y,
        /// otherwise the roles swap. Every other option takes the selection's size; same-group ones
        /// right of or below it shift by moveX and moveY, ones sharing its column or question snap
        /// to its X or Y, and their offsets and stored regions are rewritten. Last, the option's
        /// own offsets and size are stored.
        /// </summary>
        private void ChangeOptionImageRect(String key, int moveX, int moveY) {
            String colID = dicOption[key].colID;
            String quesID = dicObjectQuts[dicOption[key].QuestionsID].QuestionsID;
            if (dicObjectQuts[quesID].IsVertical.Equals(0)) {
                dicCols[colID].X = _selectRect.X - dicObjectiveGrp[dicOption[key].grpID].X;
                dicObjectQuts[quesID].Y = _selectRect.Y - dicObjectiveGrp[dicOption[key].grpID].Y;
            } else {
                dicObjectQuts[quesID].X = _selectRect.X - dicObjectiveGrp[dicOption[key].grpID].X;
                dicCols[colID].Y = _selectRect.Y - dicObjectiveGrp[dicOption[key].grpID].Y;
            }
            foreach (var kv in dicOption) {
                if (kv.Key.Equals(_strGUID))
                    continue;
                Rectangle rect = lsSelectRect[kv.Key];
                // Every other option, in any group, takes the selection's width and height.
                rect.Width = _selectRect.Width;
                rect.Height = _selectRect.Height;

                String tempColID = dicOption[kv.Key].colID;
                String tempQuesID = dicObjectQuts[dicOption[kv.Key].QuestionsID].QuestionsID;

                if (kv.Value.grpID.Equals(dicOption[key].grpID) && !kv.Key.Equals(key)) {
                    // The comparisons use the selection's new position: with the selection now at
                    // X 120 and moveX 5, an option at X 150 moves to 155 and one at X 100 stays.
                    if (rect.X > _selectRect.X) {
                        rect.X += moveX;
                    }
                    if (rect.Y > _selectRect.Y) {
                        rect.Y += moveY;
                    }
                }

                if (dicObjectQuts[tempQuesID].IsVertical.Equals(0)) {
                    if (kv.Value.colID.Equals(colID) && !kv.Key.Equals(key)) {
                        rect.X = _selectRect.X;
                    }
                    if (kv.Value.QuestionsID.Equals(quesID) && !kv.Key.Equals(key)) {
                        rect.Y = _selectRect.Y;
                    }
                } else {
                    if (kv.Value.colID.Equals(colID) && !kv.Key.Equals(key)) {
                        rect.Y = _selectRect.Y;
                    }
                    if (kv.Value.QuestionsID.Equals(quesID) && !kv.Key.Equals(key)) {
                        rect.X = _selectRect.X;
                    }
                }

                if (dicObjectQuts[tempQuesID].IsVertical.Equals(0)) {
                    dicCols[tempColID].X = rect.X - dicObjectiveGrp[dicOption[kv.Key].grpID].X;
                    dicObjectQuts[tempQuesID].Y = rect.Y - dicObjectiveGrp[dicOption[kv.Key].grpID].Y;
                } else {
                    dicObjectQuts[tempQuesID].X = rect.X - dicObjectiveGrp[dicOption[kv.Key].grpID].X;
                    dicCols[tempColID].Y = rect.Y - dicObjectiveGrp[dicOption[kv.Key].grpID].Y;
                }
                // Replaces the stored region; the loop enumerates the fresh dicOption dictionary,
                // not lsSelectRect, so changing lsSelectRect inside it is allowed.
                lsSelectRect.Remove(kv.Key);
                lsSelectRect.Add(kv.Key, rect);
            }
            dicOption[key].X = _selectRect.X - dicObjectiveGrp[dicOption[key].grpID].X;
            dicOption[key].Y = _selectRect.Y - dicObjectiveGrp[dicOption[key].grpID].Y;
            dicOption[key].Width = _selectRect.Width;
            dicOption[key].Height = _selectRect.Height;
        }
        /// <summary>
        /// Places every option of the moved group at the group's new image position plus the
        /// option's stored offset, keeping each option's size; a group at (200,300) and an offset
        /// of (15,40) put the option at (215,340).
        /// </summary>
        private void ChangeChildImageRect(String key) {
            foreach (var kv in dicOption) {
                if (kv.Value.grpID.Equals(key)) {
                    Rectangle rect = lsSelectRect[kv.Key];
                    rect.X = _selectRect.X + kv.Value.X;
                    rect.Y = _selectRect.Y + kv.Value.Y;
                    lsSelectRect.Remove(kv.Key);
                    lsSelectRect.Add(kv.Key, rect);
                }
            }
        }

        /// <summary>
        /// Hit-tests the grips scaled by initZoom, squares included, and takes the first hit in
        /// enumeration order; at zoom 2 a TopLeft square at (7,17) covers 14 to 26 in x and 34 to
        /// 46 in y. With no grip hit, a point inside the scaled selection gives All. The cursor
        /// then shows the result, and OnMouseDown treats any grip other than None as a press on the
        /// selection.
        /// </summary>
        private void SetSizeGrip(Point point) {
            SizeGrip = SizeGrip.None;

            foreach (SizeGrip grip in SizeGripRectList.Keys) {
                Rectangle rect = SizeGripRectList[grip];
                rect.X = (int)(rect.X * initZoom);
                rect.Y = (int)(rect.Y * initZoom);
                rect.Width = (int)(rect.Width * initZoom);
                rect.Height = (int)(rect.Height * initZoom);
                if (rect.Contains(point)) {
                    SizeGrip = grip;
                    break;
                }
            }
            if (SizeGrip == SizeGrip.None) {
                Rectangle rect = SelectRect;
                rect.X = (int)(rect.X * initZoom);
                rect.Y = (int)(rect.Y * initZoom);
                rect.Width = (int)(rect.Width * initZoom);
                rect.Height = (int)(rect.Height * initZoom);
                if (rect.Contains(point)) {
                    SizeGrip = SizeGrip.All;
                }
            }
            switch (SizeGrip) {
                case SizeGrip.TopLeft:
                case SizeGrip.BottomRight:
                    Cursor = Cursors.SizeNWSE;
                    break;
                case SizeGrip.TopRight:
                case SizeGrip.BottomLeft:
                    Cursor = Cursors.SizeNESW;
                    break;
                case SizeGrip.Top:
                case SizeGrip.Bottom:
                    Cursor = Cursors.SizeNS;
                    break;
                case SizeGrip.Left:
                case SizeGrip.Right:
                    Cursor = Cursors.SizeWE;
                    break;
                case SizeGrip.All:
                    Cursor = Cursors.SizeAll;
                    break;
                default:
                    Cursor = Cursors.Default;
                    break;
            }
        }
        /// <summary>
        /// Clears the selection and removes its stored region, leaving the items in the lists
        /// untouched. The key becomes empty, which the null-or-empty checks treat as no selection.
        /// </summary>
        public void delete() {
            SelectRect = new Rectangle();
            _selectImageBounds = new Rectangle();
            if (_strGUID != null) {
                lsSelectRect.Remove(_strGUID);
            }
            _strGUID = "";
            Invalidate();
        }
        public void RefreshRect() {
            Invalidate();
        }
        /// <summary>
        /// Builds stored regions from every group and then every option, placing options by their
        /// group through RectHelper.GetRectByModels with a zero origin. Dictionary.Add throws on a
        /// key already present, so lsSelectRect must not hold these IDs yet, and each option's
        /// grpID must name a group.
        /// </summary>
        public void AddRect() {
            lsObjectiveGrp.ForEach(mObjectiveGrp => {
                lsSelectRect.Add(mObjectiveGrp.grpID, RectHelper.GetRectByModels(mObjectiveGrp, new Point(0, 0)));
            });
            lsOption.ForEach(mOption => {
                lsSelectRect.Add(mOption.OptionID, RectHelper.GetRectByModels(dicObjectiveGrp[mOption.grpID], mOption, new Point(0, 0)));
            });
            Invalidate();
        }
        /// <summary>
        /// Selects the stored region whose key equals strUID and returns it in image coordinates;
        /// for an unknown key nothing changes and the current selection is returned.
        /// </summary>
        public Rectangle selectRect(String strUID) {
            foreach (KeyValuePair<string, Rectangle> kv in lsSelectRect) {
                if (kv.Key.Equals(strUID)) {
                    SelectRect = kv.Value;
                    _selectImageBounds = new Rectangle((int)(kv.Value.X * initZoom), (int)(kv.Value.Y * initZoom), (int)(kv.Value.Width * initZoom), (int)(kv.Value.Height * initZoom));
                    _strGUID = kv.Key;
                    Invalidate();
                }
            }
            return SelectRect;
        }

        /// <summary>
        /// Copies stored regions into the models: groups take absolute position and size; options
        /// take position relative to their group, and the option's column X and question Y take the
        /// same relative values. Keys found in neither list, such as frame IDs, are skipped. An
        /// option uses whatever its group's X and Y hold when the option is reached.
        /// </summary>
        private void sycnRect() {
            foreach (KeyValuePair<string, Rectangle> kv in lsSelectRect) {
                if (dicObjectiveGrp.ContainsKey(kv.Key)) {
                    dicObjectiveGrp[kv.Key].X = kv.Value.X;
                    dicObjectiveGrp[kv.Key].Y = kv.Value.Y;
                    dicObjectiveGrp[kv.Key].Width = kv.Value.Width;
                    dicObjectiveGrp[kv.Key].Height = kv.Value.Height;
                } else if (dicOption.ContainsKey(kv.Key)) {
                    dicOption[kv.Key].X = kv.Value.X - dicObjectiveGrp[dicOption[kv.Key].grpID].X;
                    dicOption[kv.Key].Y = kv.Value.Y - dicObjectiveGrp[dicOption[kv.Key].grpID].Y;
                    dicOption[kv.Key].Width = kv.Value.Width;
                    dicOption[kv.Key].Height = kv.Value.Height;
                    dicCols[dicOption[kv.Key].colID].X = kv.Value.X - dicObjectiveGrp[dicOption[kv.Key].grpID].X;
                    dicObjectQuts[dicOption[kv.Key].QuestionsID].Y = kv.Value.Y - dicObjectiveGrp[dicOption[kv.Key].grpID].Y;
                }
            }
        }

        /// <summary>
        /// Attached to cms.ItemClicked, so e is always a ToolStripItemClickedEventArgs and the cast
        /// holds.
        /// </summary>
        private void CmsSelectedItem(object sender, EventArgs e) {
            // The item shows the frame's name; its Name holds the FrameID that keys the region.
            selectRect(((ToolStripItemClickedEventArgs)e).ClickedItem.Name);
        }
    }
}
