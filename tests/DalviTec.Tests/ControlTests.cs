using CutImage;
using DalviTec.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalviTec.Tests
{
    /// <summary>
    /// Both region controls on one group at (100, 50) with two columns (offsets 10 and 60) and two
    /// questions (offsets 10 and 50), an option where each column meets each question.
    /// </summary>
    public class ControlTests
    {
        private readonly tbObjectiveGrp grp = new tbObjectiveGrp { grpID = "G", grpName = "客观题", X = 100, Y = 50, Width = 200, Height = 100 };
        private readonly List<tbCols> cols = new List<tbCols> { new tbCols { colID = "C1", X = 10 }, new tbCols { colID = "C2", X = 60 } };
        private readonly List<tbObjectQuts> quts = new List<tbObjectQuts> { new tbObjectQuts { QuestionsID = "Q1", QuestionsName = "1", Y = 10 }, new tbObjectQuts { QuestionsID = "Q2", QuestionsName = "2", Y = 50 } };
        private readonly List<tbOption> options = new List<tbOption>();

        public ControlTests()
        {
            foreach (tbObjectQuts q in quts)
            {
                foreach (tbCols c in cols)
                {
                    options.Add(new tbOption { OptionID = q.QuestionsID + c.colID, grpID = "G", colID = c.colID, QuestionsID = q.QuestionsID, isFirst = c.colID == "C1" ? 1 : 0, X = c.X, Y = q.Y, Width = 30, Height = 20 });
                }
            }
        }

        /// <summary>
        /// DrawRectangle shows the sheet at zoom 2, so the drag is made at twice the image
        /// coordinates.
        /// </summary>
        [Fact]
        public void DrawRectangleAddsOptionsAtTheGroupAndDragMovesColumnAndQuestion()
        {
            DrawRectangle draw = new DrawRectangle(new Container()) { Size = new Size(800, 600), initZoom = 2 };
            draw.lsObjectiveGrp.Add(grp);
            draw.lsCols = cols;
            draw.lsObjectQuts = quts;
            draw.lsOption = options;
            draw.AddRect();
            AssertAddedAndDragged(draw, draw.lsSelectRect, 2);
        }

        [Fact]
        public void OmrDrawRectangleAddsOptionsAtTheGroupAndDragMovesColumnAndQuestion()
        {
            OmrDrawRectangle omr = new OmrDrawRectangle(new Container()) { Size = new Size(400, 300) };
            omr.lsObjectiveGrp.Add(grp);
            omr.lsCols = cols;
            omr.lsObjectQuts = quts;
            omr.lsOption = options;
            omr.AddRect(new Point(0, 0));
            AssertAddedAndDragged(omr, omr.lsSelectRect, 1);
        }

        /// <summary>
        /// The right-click menu lists the frames under the pointer by name; picking one selects
        /// its region, which a drag then moves. DrawRectangle shows the sheet at zoom 2, so the
        /// click lands inside the region as drawn, (40, 40) to (240, 140), and outside its image
        /// coordinates.
        /// </summary>
        [Fact]
        public void PickingAFrameInTheMenuSelectsItsRegion()
        {
            Helpers.OnSta(() =>
            {
                using (Form form = new Form())
                {
                    DrawRectangle draw = new DrawRectangle(new Container()) { Size = new Size(400, 300), initZoom = 2 };
                    OmrDrawRectangle omr = new OmrDrawRectangle(new Container()) { Size = new Size(400, 300) };
                    form.Controls.Add(draw);
                    form.Controls.Add(omr);
                    form.Show();
                    foreach (PictureBox control in new PictureBox[] { draw, omr })
                    {
                        tbFrame frame = new tbFrame { FrameID = "F1", FrameName = "考号" };
                        Dictionary<string, Rectangle> regions = control is DrawRectangle ? draw.lsSelectRect : omr.lsSelectRect;
                        (control is DrawRectangle ? draw.lsFrame : omr.lsFrame).Add(frame);
                        regions.Add("F1", new Rectangle(20, 20, 100, 50));
                        int zoom = control is DrawRectangle ? 2 : 1;
                        Helpers.Mouse(control, "OnMouseUp", MouseButtons.Right, 50 * zoom, 40 * zoom);
                        ContextMenuStrip cms = (ContextMenuStrip)control.GetType().GetField("cms", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                        Assert.Equal("考号", cms.Items[0].Text);
                        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cms, new object[] { new ToolStripItemClickedEventArgs(cms.Items[0]) });
                        Assert.Equal("F1", control is DrawRectangle ? draw.strGUID : omr.strGUID);
                        cms.Close();
                        Helpers.Mouse(control, "OnMouseMove", MouseButtons.None, 50 * zoom, 40 * zoom);
                        Helpers.Drag(control, new Point(50 * zoom, 40 * zoom), new Point(60 * zoom, 45 * zoom));
                        Assert.Equal(new Rectangle(30, 25, 100, 50), regions["F1"]);
                    }
                }
            });
        }

        /// <summary>
        /// An arrow key moves the selected region one pixel, and a drag goes on from there.
        /// </summary>
        [Fact]
        public void DrawRectangleArrowKeyMovesTheStoredRegion()
        {
            DrawRectangle draw = new DrawRectangle(new Container()) { Size = new Size(400, 300), initZoom = 2 };
            draw.lsSelectRect.Add("F1", new Rectangle(20, 20, 100, 50));
            Helpers.Mouse(draw, "OnMouseDown", MouseButtons.Left, 100, 80);
            Helpers.Mouse(draw, "OnMouseUp", MouseButtons.Left, 100, 80);
            typeof(DrawRectangle).GetMethod("OnPreviewKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(draw, new object[] { new PreviewKeyDownEventArgs(Keys.Right) });
            Assert.Equal(new Rectangle(21, 20, 100, 50), draw.lsSelectRect["F1"]);
            Helpers.Drag(draw, new Point(100, 80), new Point(120, 90));
            Assert.Equal(new Rectangle(31, 25, 100, 50), draw.lsSelectRect["F1"]);
        }

        /// <summary>
        /// In OMR mode a box drawn over the marks gives a candidate region a mark; a box drawn
        /// from beyond the image's edge is dropped.
        /// </summary>
        [Fact]
        public void DrawRectangleOmrModeFindsTheMarksInTheBoxAndDropsABoxOffTheImage()
        {
            DrawRectangle draw = new DrawRectangle(new Container()) { Size = new Size(500, 400), flag = "OMR" };
            draw.Image = Helpers.Grid(300, 200, new[] { 40, 100, 160 }, new[] { 30, 80 }, new Size(30, 22));
            foreach (Rectangle box in new[] { new Rectangle(10, 10, 280, 180), new Rectangle(350, 250, 100, 100) })
            {
                string id = "F" + box.X;
                draw.lsFrame.Add(new tbFrame { FrameID = id, FrameName = id });
                draw.strGUID = id;
                draw.isDraw = true;
                draw.Cursor = Cursors.Cross;
                Helpers.Drag(draw, box.Location, new Point(box.Right, box.Bottom));
                Assert.Equal(6, draw.lsTempRect.Count);
            }
        }

        /// <summary>
        /// Drags option Q1C1 by (20, 10) image pixels: the rest of its column follows in X, the
        /// rest of its question in Y, the other option of the group shifts with it, and the models
        /// hold the new offsets from the group.
        /// </summary>
        private void AssertAddedAndDragged(Control control, Dictionary<string, Rectangle> regions, int zoom)
        {
            Assert.Equal(new Rectangle(100, 50, 200, 100), regions["G"]);
            Assert.Equal(new Rectangle(110, 60, 30, 20), regions["Q1C1"]);
            Assert.Equal(new Rectangle(160, 100, 30, 20), regions["Q2C2"]);

            Helpers.Drag(control, new Point(115 * zoom, 65 * zoom), new Point(135 * zoom, 75 * zoom));

            Assert.Equal(new Rectangle(130, 70, 30, 20), regions["Q1C1"]);
            Assert.Equal(130, regions["Q2C1"].X);
            Assert.Equal(70, regions["Q1C2"].Y);
            Assert.Equal(new Point(180, 110), regions["Q2C2"].Location);
            Assert.Equal(30, cols[0].X);
            Assert.Equal(20, quts[0].Y);
            Assert.Equal(new Point(30, 20), new Point(options[0].X, options[0].Y));
        }
    }
}
