/*
 * Runs ScanCtrl over a feeder folder of three pages and checks how PageEnd, cancelling, a throwing
 * handler, a call outside a session and a registered callback shape a scan. The constructor fills
 * a fresh folder and points PACSAPLIF_FEEDER at it. The Scan helper then opens a session with
 * InitInstance, runs ScanExec with events on, and always closes the session with ExitInstance.
 */
using Lorvolin.Scanner.Toolkit;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace DalviTec.Tests
{
    /// <summary>
    /// The scanner toolkit on the device stand-in, whose feeder holds three pages.
    /// </summary>
    [Collection("Service")]
    public class ScanCtrlTests
    {
        /// <summary>
        /// Expected page paths in name order, the order in which PageEnd must report them.
        /// </summary>
        private readonly List<string> pages = new List<string>();

        public ScanCtrlTests()
        {
            string feeder = Helpers.TempDir();
            // The pages are written out of name order and next to a text file, so the tests also
            // check that pages come back sorted and that the text file is skipped.
            foreach (string name in new[] { "page2.png", "page1.png", "page3.png" })
            {
                using (var bmp = Helpers.Blank(20, 20))
                {
                    bmp.Save(Path.Combine(feeder, name));
                }
            }
            File.WriteAllText(Path.Combine(feeder, "notes.txt"), "not a page");
            // The variable is process-wide, so the separate application domain in the callback
            // test sees it too.
            Environment.SetEnvironmentVariable("PACSAPLIF_FEEDER", feeder);
            foreach (string name in new[] { "page1.png", "page2.png", "page3.png" })
            {
                pages.Add(Path.Combine(feeder, name));
            }
        }

        private List<string> Scan(Action<PageEndEventArgs, List<string>> onPage, out int ret, out int err)
        {
            List<string> seen = new List<string>();
            using (ScanCtrl scan = new ScanCtrl())
            {
                Assert.Equal(0, scan.InitInstance("Tests", IntPtr.Zero, 0, out err));
                scan.PageEnd += (sender, e) =>
                {
                    // The path is recorded before onPage runs, so the handler already sees the
                    // current page in seen.
                    seen.Add(e.ImageFileNameString);
                    onPage(e, seen);
                };
                try
                {
                    ret = scan.ScanExec(null, null, 0, true, out err);
                }
                finally
                {
                    // Closes the session even when a handler throws; it also overwrites err, so
                    // callers get ExitInstance's code, not ScanExec's.
                    scan.ExitInstance(out err);
                }
            }
            return seen;
        }

        [Fact]
        public void ScanRaisesPageEndOncePerPageInOrder()
        {
            int ret, err;
            Assert.Equal(pages, Scan((e, seen) => { }, out ret, out err));
            Assert.Equal(0, ret);
        }

        [Fact]
        public void CancelScanEndsTheScanAfterThatPage()
        {
            int ret, err;
            // Setting cancelScan on the second page stops the scan there, leaving page1 and page2.
            List<string> seen = Scan((e, s) => e.cancelScan = s.Count == 2, out ret, out err);
            Assert.Equal(pages.GetRange(0, 2), seen);
        }

        [Fact]
        public void HandlerExceptionComesOutOfScanExecAfterTheScan()
        {
            int ret, err;
            List<string> seen = new List<string>();
            // The handler throws on the first page, so only that page is copied out before the
            // exception leaves Scan.
            Assert.Throws<InvalidOperationException>(() => Scan((e, s) => { seen.AddRange(s); throw new InvalidOperationException("page"); }, out ret, out err));
            Assert.Equal(pages.GetRange(0, 1), seen);
        }

        [Fact]
        public void ScanExecOutsideASessionFailsWithoutPageEnd()
        {
            int raised = 0, err;
            using (ScanCtrl scan = new ScanCtrl())
            {
                scan.PageEnd += (sender, e) => raised++;
                Assert.True(scan.ScanExec(null, null, 0, true, out err) < 0);
            }
            Assert.NotEqual(0, err);
            Assert.Equal(0, raised);
        }

        /// <summary>
        /// The callback stays set for the rest of the process, so this runs in a domain of its own.
        /// A scan without events goes to the callback, which ends it at the second page; a scan
        /// with events raises PageEnd for all three pages.
        /// </summary>
        [Fact]
        public void EntryEventFuncCallbackServesScansWithoutEventsAndEndsTheScanBelowZero()
        {
            AppDomain domain = AppDomain.CreateDomain("callback", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // ScanWithCallback runs inside the new domain; its counts come back through
                // SetData and GetData because its locals can't be read from here.
                domain.DoCallBack(ScanWithCallback);
                Assert.Equal(2, (int)domain.GetData("calls"));
                Assert.Equal(3, (int)domain.GetData("raised"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ScanWithCallback()
        {
            int calls = 0, raised = 0, err;
            using (ScanCtrl scan = new ScanCtrl())
            {
                scan.InitInstance("Tests", IntPtr.Zero, 0, out err);
                scan.PageEnd += (sender, e) => raised++;
                // Counts calls; the first returns 0 to go on and the second returns -1.
                scan.EntryEventFunc((ref ScanPageinfo info) => ++calls == 2 ? -1 : 0, IntPtr.Zero, out err);
                scan.ScanExec(null, null, 0, false, out err);
                // With events on, the scan raises PageEnd and leaves the callback alone, so calls
                // stays at 2.
                scan.ScanExec(null, null, 0, true, out err);
                scan.ExitInstance(out err);
            }
            AppDomain.CurrentDomain.SetData("calls", calls);
            AppDomain.CurrentDomain.SetData("raised", raised);
        }
    }
}
