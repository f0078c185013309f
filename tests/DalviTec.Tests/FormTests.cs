using DalviTec.Forms;
using DalviTec.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalviTec.Tests
{
    /// <summary>
    /// The main window started directly (behind the licence check), logged in through its login
    /// window, and a test dialog.
    /// </summary>
    [Collection("Service")]
    public class FormTests
    {
        public FormTests(ServiceFixture service)
        {
        }

        /// <summary>
        /// Shows the main window and answers its login window as the user would.
        /// </summary>
        private static frmMain LoggedIn()
        {
            frmMain main = new frmMain();
            // The handler is declared before it is assigned so that the lambda can name itself to
            // unsubscribe.
            EventHandler fill = null;
            fill = (sender, e) =>
            {
                XfrmLogin login = Application.OpenForms.OfType<XfrmLogin>().FirstOrDefault();
                if (login != null)
                {
                    // The handler is removed before it clicks, so the login window is filled only
                    // once, though Idle fires again and again.
                    Application.Idle -= fill;
                    login.Controls["cbUserCode"].Text = "admin";
                    login.Controls["txtPwd"].Text = "123456";
                    ((Button)login.Controls["button5"]).PerformClick();
                }
            };
            // It is hooked before Show so that it is already in place when the login window
            // appears.
            Application.Idle += fill;
            main.Show();
            // The user label shows the role of the logged-in user, so this confirms the login went
            // through.
            Assert.Contains("管理员", main.lblUser.Text);
            return main;
        }

        private static string SaveSheet(string folder, string name, string code)
        {
            string file = Path.Combine(folder, name);
            using (Bitmap sheet = Helpers.Sheet(800, 1100, code, new Point(100, 100)))
            {
                sheet.Save(file);
            }
            return file;
        }

        /// <summary>
        /// Adds a frame and draws its region round the barcode of the sheets.
        /// </summary>
        private static void DrawFrame(frmMain main, int frameType)
        {
            main.AddFrame("考号", frameType);
            double zoom = main.drawRect.initZoom;
            // The barcode lies at (100, 100) with a 240 by 70 image, so (80, 80) to (360, 190)
            // leaves 20 pixels around it. The points are multiplied by the zoom because the drag
            // is in control coordinates; at zoom 2 it runs from (160, 160) to (720, 380).
            Helpers.Drag(main.drawRect, new Point((int)(80 * zoom), (int)(80 * zoom)), new Point((int)(360 * zoom), (int)(190 * zoom)));
        }

        [Fact]
        public void ASavedTemplateReachesTheServiceWithTheFramesPositionAndItsImage()
        {
            string file = SaveSheet(Helpers.TempDir(), "sheet.png", "P0001");
            Helpers.OnSta(() =>
            {
                using (frmMain main = LoggedIn())
                {
                    main.OpenSheet(file);
                    DrawFrame(main, 1);
                    Rectangle region = main.drawRect.lsSelectRect.Values.Single();
                    main.txtExamCourse.Text = "E1";
                    Assert.Equal(0, main.SaveTemplate().RetCode);

                    // The frame is read back under the exam course E1 that was typed in, on page
                    // 1.
                    tbFrame saved = TxtToJson.GetModel<List<tbFrame>>(HttpClientJson.SendByHttpClienttoApi("api/Tmpl/GetFrames?examCourseId=E1&pageNo=1")).Single();
                    Assert.Equal("考号", saved.FrameName);
                    Assert.Equal(region, new Rectangle(saved.X, saved.Y, saved.Width, saved.Height));
                    using (Stream stream = HttpClientJson.GetImageByHttpClienttoApi("api/Tmpl/GetTmplImg?examCourseId=E1&pageNo=1"))
                    using (MemoryStream copy = new MemoryStream())
                    {
                        stream.CopyTo(copy);
                        // The stored image must equal the sheet file byte for byte.
                        Assert.Equal(File.ReadAllBytes(file), copy.ToArray());
                    }
                }
            });
        }

        [Fact]
        public void AScanOfTwoSheetsListsTheirPaperIds()
        {
            string feeder = Helpers.TempDir();
            string first = SaveSheet(feeder, "sheet1.png", "P0001");
            SaveSheet(feeder, "sheet2.png", "P0002");
            Environment.SetEnvironmentVariable("PACSAPLIF_FEEDER", feeder);
            Helpers.OnSta(() =>
            {
                using (frmMain main = LoggedIn())
                {
                    main.OpenSheet(first);
                    DrawFrame(main, 1);
                    int err;
                    Assert.Equal(0, main.Scan(out err));
                    // The assertion expects the paper ids in the order of the sheets' file names.
                    Assert.Equal(new[] { "P0001", "P0002" }, main.lsScanEnd.Select(s => s.paperid));
                    Assert.Equal(2, main.lvScan.Items.Count);
                }
            });
        }

        [Fact]
        public void ATestDialogHoldsOneOptionAMark()
        {
            Helpers.OnSta(() =>
            {
                using (frmTestOMR dlg = new frmObjective())
                {
                    dlg._Frame = new tbFrame { FrameID = "F1", FrameName = "客观题", FrameType = 5 };
                    dlg.image = Helpers.Grid(300, 200, new[] { 40, 100, 160 }, new[] { 30, 80 }, new Size(30, 22));
                    dlg.Show();
                    // A grid of 3 columns by 2 rows of marks gives six options, one isFirst per
                    // row, and one region beyond the six options.
                    Assert.Equal(6, dlg.omrRect.lsOption.Count);
                    Assert.Equal(2, dlg.omrRect.lsOption.Count(o => o.isFirst == 1));
                    Assert.Equal(7, dlg.omrRect.lsSelectRect.Count);
                }
            });
        }
    }
}
