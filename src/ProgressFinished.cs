/*
 * Shows a completion window whose progress bar is filled by the caller, with one button that exits
 * the whole application and one that passes OutputFilePath to Process.Start.
 */
using MediaToolkit;
using MediaToolkit.Model;
using MediaToolkit.Options;
using ReverseImageSearch;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ReclameCutter
{
    public partial class ProgressFinished : Form
    {
        public string OutputFilePath;
        public ProgressFinished()
        {
            InitializeComponent();
        }

        public void SetMaximumProgress(int max)
        {
            this.progressBar1.Maximum = max;
        }

        /// <summary>
        /// ProgressBar throws ArgumentOutOfRangeException for a value outside Minimum to Maximum,
        /// so call SetMaximumProgress first.
        /// </summary>
        public void SetProgress(int progress)
        {
            this.progressBar1.Value = progress;
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void button_OpenOutputFile_Click(object sender, EventArgs e)
        {
            Process.Start(OutputFilePath);
        }
    }
}
