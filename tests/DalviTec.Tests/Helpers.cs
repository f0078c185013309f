using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZXing;
using ZXing.Common;

namespace DalviTec.Tests
{
    /// <summary>
    /// Draws the sheets the tests read, and drives controls the way the user would.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// A white image with a black filled mark at each column x and row y.
        /// </summary>
        internal static Bitmap Grid(int width, int height, int[] xs, int[] ys, Size mark)
        {
            Bitmap bmp = Blank(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                foreach (int x in xs)
                {
                    foreach (int y in ys)
                    {
                        g.FillRectangle(Brushes.Black, x, y, mark.Width, mark.Height);
                    }
                }
            }
            return bmp;
        }

        internal static Bitmap Blank(int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
            }
            return bmp;
        }

        /// <summary>
        /// A white sheet with a Code 128 of the text drawn at the point.
        /// </summary>
        internal static Bitmap Sheet(int width, int height, string code, Point at)
        {
            Bitmap bmp = Blank(width, height);
            BarcodeWriter writer = new BarcodeWriter { Format = BarcodeFormat.CODE_128, Options = new EncodingOptions { Width = 240, Height = 70, Margin = 10 } };
            using (Bitmap bar = writer.Write(code))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawImage(bar, at.X, at.Y, bar.Width, bar.Height);
            }
            return bmp;
        }

        internal static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dalvitec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Calls the control's own mouse handler (OnMouseDown, OnMouseMove or OnMouseUp).
        /// </summary>
        internal static void Mouse(Control control, string handler, MouseButtons button, int x, int y)
        {
            MethodInfo m = control.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            m.Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        internal static void Drag(Control control, Point from, Point to)
        {
            Mouse(control, "OnMouseDown", MouseButtons.Left, from.X, from.Y);
            Mouse(control, "OnMouseMove", MouseButtons.None, to.X, to.Y);
            Mouse(control, "OnMouseUp", MouseButtons.Left, to.X, to.Y);
        }

        /// <summary>
        /// Runs the action on a thread of its own with a single-threaded apartment, as forms need.
        /// </summary>
        internal static void OnSta(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new TargetInvocationException(error);
            }
        }
    }

    /// <summary>
    /// The web service stand-in, started on a free port of this machine with its own data folder;
    /// the program's svrPath points at it.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly Process process;

        public ServiceFixture()
        {
            TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;
            string dll = typeof(ServiceFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ScanService").Value;
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls " + Url + " --DataPath \"" + Helpers.TempDir() + "\"") { UseShellExecute = false });
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        break;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            AppSetingFun.UpdateAppConfig("svrPath", Url);
        }

        public string Url { get; }

        public void Dispose()
        {
            process.Kill();
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
