/*
 * Drives ScanCtrl in a fixed order: InitInstance first, then scanner listing and selection, the
 * PageEnd handler before ScanExec, then the counter and ExitInstance; the process exits with 1 if
 * InitInstance or ScanExec returns a negative value.
 */
using System;
using System.Text;

namespace Lorvolin.Scanner.Toolkit.Example
{
    /// <summary>
    /// Opens a session, selects the scanner, scans every page in the feeder and prints each
    /// page's image file, then the page counter.
    /// </summary>
    static class Program
    {
        static int Main()
        {
            // err is reused by every call, and is printed only when InitInstance or ScanExec
            // fails.
            int err;
            using (ScanCtrl scan = new ScanCtrl())
            {
                if (scan.InitInstance("ToolkitExample", IntPtr.Zero, 0, out err) < 0)
                {
                    Console.Error.WriteLine("InitInstance failed, err " + err);
                    return 1;
                }
                StringBuilder scanners = new StringBuilder(256);
                scan.GetScannerList(scanners, out err);
                Console.WriteLine("scanner: " + scanners);
                scan.ScanSelect(0, scanners.ToString(), out err);

                // This is attached before ScanExec, so each page's file name prints as that page
                // ends.
                scan.PageEnd += (sender, e) => Console.WriteLine(e.ImageFileNameString);
                int ret = scan.ScanExec(null, null, 0, true, out err);
                if (ret < 0)
                {
                    Console.Error.WriteLine("ScanExec failed, err " + err);
                }

                int counter;
                scan.GetCounterInfo(out counter, out err);
                Console.WriteLine("pages scanned: " + counter);
                scan.ExitInstance(out err);
                // The counter and ExitInstance still run after a failed scan; only the exit code
                // shows it.
                return ret < 0 ? 1 : 0;
            }
        }
    }
}
