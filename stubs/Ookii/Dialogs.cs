// Stand-in for Ookii.Dialogs (Windows-only Vista dialogs): VistaFolderBrowserDialog hands on to the framework's
// FolderBrowserDialog, and ProgressDialog is a plain progress form whose work runs on a BackgroundWorker.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ookii.Dialogs
{
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; } = "";
        public string SelectedPath { get; set; } = "";
        public bool ShowNewFolderButton { get; set; } = true;

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Description;
                dialog.SelectedPath = SelectedPath;
                dialog.ShowNewFolderButton = ShowNewFolderButton;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                    SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }

    public class ProgressDialog : Component
    {
        readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        Form form;
        ProgressBar bar;
        Label text, description;

        public ProgressDialog(IContainer container)
        {
            container?.Add(this);
            worker.DoWork += (s, e) => DoWork?.Invoke(this, e);
            worker.ProgressChanged += (s, e) =>
            {
                bar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
                string[] texts = (string[])e.UserState;
                text.Text = texts[0];
                description.Text = texts[1];
            };
            worker.RunWorkerCompleted += (s, e) => form.Close();
        }

        public event DoWorkEventHandler DoWork;
        public bool ShowTimeRemaining { get; set; }
        public string WindowTitle { get; set; } = "";
        public bool ShowCancelButton { get; set; } = true;
        public string CancellationText { get; set; } = "";
        public bool CancellationPending => worker.CancellationPending;

        public void ReportProgress(int percentProgress, string text, string description)
        {
            worker.ReportProgress(percentProgress, new[] { text, description });
        }

        /// <summary> Shows the form and runs DoWork; returns when the work has ended. </summary>
        public void ShowDialog()
        {
            using (form = new Form { Text = WindowTitle, ClientSize = new Size(360, 110), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false, ControlBox = false })
            {
                text = new Label { Location = new Point(10, 8), Size = new Size(340, 18) };
                bar = new ProgressBar { Location = new Point(10, 30), Size = new Size(340, 20) };
                description = new Label { Location = new Point(10, 54), Size = new Size(340, 18) };
                form.Controls.AddRange(new Control[] { text, bar, description });
                if (ShowCancelButton)
                {
                    Button cancel = new Button { Text = "取消", Location = new Point(275, 78), Size = new Size(75, 24) };
                    cancel.Click += (s, e) => { worker.CancelAsync(); description.Text = CancellationText; };
                    form.Controls.Add(cancel);
                }
                form.Shown += (s, e) => worker.RunWorkerAsync();
                form.ShowDialog();
            }
        }
    }
}
