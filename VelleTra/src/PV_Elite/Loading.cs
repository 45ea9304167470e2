using System;
using System.Drawing;
using System.Windows.Forms;

namespace PV_Elite
{
    /// <summary>
    /// The progress dialog shown while a model is built: a bar from 0 to 100 and the text of the
    /// step in hand.
    /// </summary>
    public class Loading : Form
    {
        private ProgressBar progressBar;
        private Label labelProgress;

        public Loading()
        {
            progressBar = new ProgressBar { Minimum = 0, Maximum = 100, Location = new Point(12, 36), Size = new Size(360, 20) };
            labelProgress = new Label { Location = new Point(12, 12), Size = new Size(360, 20) };
            Controls.Add(labelProgress);
            Controls.Add(progressBar);
            ClientSize = new Size(384, 68);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            Text = "Loading";
        }

        /// <summary>
        /// Progress is in percent; values outside 0 to 100 are held at the nearest end.
        /// </summary>
        public void SetProgress(decimal progress, string progressText)
        {
            progressBar.Value = (int)Math.Max(0, Math.Min(100, progress));
            labelProgress.Text = progressText;
        }
    }
}
