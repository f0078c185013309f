/*
 * Holds the state behind the region editor in a PictureBox subclass: the model lists, every
 * region's rectangle keyed by id, the current selection with its grips, and the drag state the
 * mouse handlers share. The model lists are created lazily on first read and can be replaced
 * through their setters. The dic* and lsToDictionary properties build a new dictionary from their
 * list with ToDictionary on every access. A duplicate id in a list therefore throws
 * ArgumentException when the dictionary is read, and lookups always reflect the list's current
 * contents.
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
    using System.Drawing.Imaging;

    /// <summary>
    /// 选区控件
    /// </summary>
    public partial class OmrDrawRectangle : PictureBox
    {
        /// <summary>
        /// Last point accepted during a drag. Each successful move replaces it, so moves are
        /// applied step by step rather than from where the button went down.
        /// </summary>
        private Point _mouseDownPoint;
        /// <summary>
        /// Where the last left-button drag ended, recorded on mouse-up.
        /// </summary>
        private Point _endPoint;
        private bool _isHide = false;
        /// <summary>
        /// Key in lsSelectRect of the selected region; null or empty means no selection, which
        /// keeps mouse-down from starting a drag.
        /// </summary>
        private string _strGUID;

        private List<tbFrame> _lsFrame;
        private List<tbObjectiveGrp> _lsObjectiveGrp;
        private List<tbObjectQuts> _lsObjectQuts;
        private List<tbCols> _lsCols;
        private List<tbOption> _lsOption;

        /// <summary>
        /// Context menu rebuilt on every right click from the frames under the cursor; each item's
        /// Name carries a FrameID.
        /// </summary>
        private ContextMenuStrip cms = new ContextMenuStrip();

        /// <summary>
        /// Selected region in unshifted control coordinates; it is written through SelectRect so
        /// that the grips follow it.
        /// </summary>
        private Rectangle _selectRect;
        /// <summary>
        /// Working rectangle that drag steps edit before it becomes SelectRect; mouse-down and
        /// selectRect() reset it to the chosen region.
        /// </summary>
        private Rectangle _selectImageBounds;
        /// <summary>
        /// Every region keyed by group, option or frame id; the selected entry is taken out during
        /// a drag and put back on mouse-up.
        /// </summary>
        private Dictionary<string, Rectangle> _lsSelectRect;
        /// <summary>
        /// Extra rectangles drawn in dark red, only while a non-empty region is selected.
        /// </summary>
        private List<Rectangle> _lsTempRect;
        private bool _mouseDown;
        /// <summary>
        /// Part of the selection hit at mouse-down or on hover, decided by SetSizeGrip;
        /// ChangeSelctImageRect uses it to choose which edges move.
        /// </summary>
        private SizeGrip _sizeGrip;
        private Dictionary<SizeGrip, Rectangle> _sizeGripRectList;
        private Size _size;
        private List<int> _lsX;
        private List<int> _lsY;
        /// <summary>
        /// One static font shared by every instance for all labels.
        /// </summary>
        private static readonly Font TextFont = new Font("Times New Roman", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
        /// <summary>
        /// Drawing offset that OnPaint adds to every rectangle; mouse hit-tests and stored
        /// rectangles do not include it.
        /// </summary>
        private Point _Offpos = new Point();

        /// <summary>
        /// 选择框
        /// </summary>
        internal Rectangle SelectRect
        {
            get { return _selectRect; }
            set
            {
                _selectRect = value;
                // An empty rectangle is stored but neither recomputes the grips nor repaints, so
                // the previous grips stay in SizeGripRectList.
                if (!_selectRect.IsEmpty)
                {
                    CalCulateSizeGripRect();
                    this.Invalidate();
                }
            }
        }

        internal Point Offpos
        {
            get
            {
                return _Offpos;
            }

            set
            {
                _Offpos = value;
            }
        }

        /// <summary>
        /// 控件显示/隐藏
        /// </summary>
        internal bool isHide { get => _isHide; set => _isHide = value; }

        /// <summary>
        /// Rectangle GUID
        /// </summary>
        internal string strGUID
        {
            get { return _strGUID; }
            set { _strGUID = value; }
        }

        internal SizeGrip SizeGrip
        {
            get { return _sizeGrip; }
            set { _sizeGrip = value; }
        }

        /// <summary>
        /// 控制点大小
        /// </summary>
        internal Size size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// 控制的八个点的位置矩形列表
        /// </summary>
        internal Dictionary<SizeGrip, Rectangle> SizeGripRectList
        {
            get
            {
                // Created on first read so that callers never see null; CalCulateSizeGripRect
                // clears and refills this same dictionary.
                if (_sizeGripRectList == null)
                {
                    _sizeGripRectList = new Dictionary<SizeGrip, Rectangle>();
                }
                return _sizeGripRectList;
            }
        }

        /// <summary>
        /// 临时选区集合
        /// </summary>
        internal List<Rectangle> lsTempRect
        {
            get
            {
                if (_lsTempRect == null)
                {
                    _lsTempRect = new List<Rectangle>();
                }
                return _lsTempRect;
            }
        }

        /// <summary>
        /// 所有选区对象的集合
        /// </summary>
        internal Dictionary<string, Rectangle> lsSelectRect
        {
            get
            {
                // Created on first read; the setter can swap in another dictionary, and the mouse
                // handlers and sycnRect then work on that one.
                if (_lsSelectRect == null)
                {
                    _lsSelectRect = new Dictionary<string, Rectangle>();
                }
                return _lsSelectRect;
            }
            set { _lsSelectRect = value; }
        }

        /// <summary>
        /// Frame Dictionary
        /// </summary>
        internal Dictionary<string, tbFrame> lsToDictionary => lsFrame.ToDictionary(key => key.FrameID, value => value);

        /// <summary>
        /// Object Group Dictionary
        /// </summary>
        internal Dictionary<string, tbObjectiveGrp> dicObjectiveGrp => lsObjectiveGrp.ToDictionary(key => key.grpID, value => value);

        /// <summary>
        /// Object Question Dictionary
        /// </summary>
        internal Dictionary<string, tbObjectQuts> dicObjectQuts => lsObjectQuts.ToDictionary(key => key.QuestionsID, value => value);

        /// <summary>
        /// Col Dictionary
        /// </summary>
        internal Dictionary<string, tbCols> dicCols => lsCols.ToDictionary(key => key.colID, value => value);

        /// <summary>
        /// Option Dictionary
        /// </summary>
        internal Dictionary<string, tbOption> dicOption => lsOption.ToDictionary(key => key.OptionID, value => value);

        /// <summary>
        /// tbFrameList
        /// </summary>
        internal List<tbFrame> lsFrame
        {
            get
            {
                // Created on first read; lsToDictionary is rebuilt from whichever list is current
                // each time it is read.
                if (_lsFrame == null)
                {
                    _lsFrame = new List<tbFrame>();
                }
                return _lsFrame;
            }
            set { _lsFrame = value; }
        }

        internal List<int> lsX
        {
            get
            {
                if (_lsX == null)
                {
                    _lsX = new List<int>();
                }
                return _lsX;
            }
            set { _lsX = value; }
        }

        internal List<int> lsY
        {
            get
            {
                if (_lsY == null)
                {
                    _lsY = new List<int>();
                }
                return _lsY;
            }
            set { _lsY = value; }
        }

        /// <summary>
        /// tbObjectiveGrp
        /// </summary>
        internal List<tbObjectiveGrp> lsObjectiveGrp
        {
            get
            {
                if (_lsObjectiveGrp == null)
                {
                    _lsObjectiveGrp = new List<tbObjectiveGrp>();
                }
                return _lsObjectiveGrp;
            }
            set { _lsObjectiveGrp = value; }
        }

        /// <summary>
        /// tbObjectQuts
        /// </summary>
        internal List<tbObjectQuts> lsObjectQuts
        {
            get
            {
                if (_lsObjectQuts == null)
                {
                    _lsObjectQuts = new List<tbObjectQuts>();
                }
                return _lsObjectQuts;
            }
            set { _lsObjectQuts = value; }
        }

        /// <summary>
        /// tbCols
        /// </summary>
        internal List<tbCols> lsCols
        {
            get
            {
                if (_lsCols == null)
                {
                    _lsCols = new List<tbCols>();
                }
                return _lsCols;
            }
            set { _lsCols = value; }
        }

        /// <summary>
        /// tbOption
        /// </summary>
        internal List<tbOption> lsOption
        {
            get
            {
                if (_lsOption == null)
                {
                    _lsOption = new List<tbOption>();
                }
                return _lsOption;
            }
            set { _lsOption = value; }
        }
    }
}
