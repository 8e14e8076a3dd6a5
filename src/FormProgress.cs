/*
 * Shows export progress as "Adding frame n of total" and a progress bar whose maximum is the frame
 * count given to the constructor.
 */
using System.Windows.Forms;

namespace PerioS
{
    public partial class FormProgress : Form
    {
        public FormProgress()
        {
            InitializeComponent();
        }

        public FormProgress(int frameCount)
        {
            InitializeComponent();
            FrameCount = frameCount;
            progressBar1.Maximum = frameCount;
        }

        public void update(int value)
        {
            lAdding.Text = "Adding frame " + value.ToString() + " of " + FrameCount.ToString();
            // The value must lie within 0 and the frame count, as ProgressBar.Value rejects values
            // outside Minimum..Maximum.
            progressBar1.Value = value;
        }
    }
}
