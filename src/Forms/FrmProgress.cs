using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.Forms
{
    /// <summary>
    /// The "please wait" box a background worker shows while the window that started it works:
    /// the text of the title key and a running bar. It closes itself once the worker is asked to
    /// stop (CancelAsync), which the window does when the work is done. Mode 1 keeps it above the
    /// window, whose log goes on repainting meanwhile.
    /// </summary>
    public class FrmProgress : Form
    {
        private readonly BackgroundWorker worker;
        private readonly Timer timer = new Timer();

        public FrmProgress(BackgroundWorker worker, string titleKey) : this(worker, titleKey, 0)
        {
        }

        public FrmProgress(BackgroundWorker worker, string titleKey, int mode)
        {
            this.worker = worker;
            IGlobalResourceManager texts = GlobalContextService.GetGlobalResourseManager();
            Text = texts == null ? titleKey : texts.GetString(titleKey);
            Label label = new Label { Text = Text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom, Height = 20 };
            Controls.Add(label);
            Controls.Add(bar);
            ClientSize = new Size(320, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = mode == 1;
            timer.Interval = 100;
            timer.Tick += OnTick;
            timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (worker.CancellationPending)
            {
                timer.Stop();
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
