using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DalviTec.EntityClass
{
    /// <summary>
    /// 等待提示窗口
    /// </summary>
    public class WaitWork
    {
        /// <summary>
        /// Returns a worker that, once run, shows a small window with the text until CancelAsync is
        /// called. The window has a thread and message loop of its own, so it shows and goes away
        /// while the caller keeps the UI thread busy.
        /// </summary>
        public BackgroundWorker GetWorker(string text)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += (sender, e) =>
            {
                Thread thread = new Thread(() => ShowWait(worker, text));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                e.Cancel = true;
            };
            return worker;
        }

        /// <summary>
        /// The window's loop polls for the cancel itself: a Timer on a second UI thread does not
        /// tick under Mono.
        /// </summary>
        private static void ShowWait(BackgroundWorker worker, string text)
        {
            using (Form frmWait = new Form())
            {
                frmWait.FormBorderStyle = FormBorderStyle.None;
                frmWait.StartPosition = FormStartPosition.CenterScreen;
                frmWait.ShowInTaskbar = false;
                frmWait.TopMost = true;
                frmWait.BackColor = Color.White;
                frmWait.ClientSize = new Size(260, 70);
                frmWait.Controls.Add(new Label
                {
                    Text = text,
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Font = new Font("微软雅黑", 12F),
                    BorderStyle = BorderStyle.FixedSingle
                });
                frmWait.Show();
                while (!worker.CancellationPending)
                {
                    Application.DoEvents();
                    Thread.Sleep(30);
                }
                frmWait.Close();
            }
        }
    }
}
