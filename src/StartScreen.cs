/*
 * Runs the whole job from one click: it reads a key=value config file, saves one JPEG frame per
 * second of the input video with MediaToolkit, then gives a squared reference image and those
 * frames to an ImageSearcher that writes its results to a text file. Control passes through the
 * click handlers in turn, all on the UI thread: SelectVideo_Click calls btn_ExtractFrames_Click,
 * which calls btn_SearchForSimilarities_Click. The ConfigFile array filled in the first step is
 * the shared state, and later steps read it by position. When the search returns, a
 * ProgressFinished window opens pointing at the result file.
 */
using MediaToolkit;
using MediaToolkit.Model;
using MediaToolkit.Options;
using ReverseImageSearch;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ReclameCutter
{
    public partial class StartScreen : Form
    {
        /// <summary>
        /// Values by position: 0 input video, 1 folder for extracted frames, 2 reference image, 3
        /// similarity threshold, 4 output folder.
        /// </summary>
        string[] ConfigFile;

        public StartScreen()
        {
            InitializeComponent();
        }

        private void SelectVideo_Click(object sender, EventArgs e)
        {
            string filepath = string.Empty;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "Text files (*.*)|*.txt";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            DialogResult dr = openFileDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                filepath = openFileDialog1.FileName;
                ConfigFile = File.ReadAllLines(filepath);

                for (int i = 0; i < ConfigFile.Length; i++)
                {
                    // Drops everything up to and including the first "=", so "video=C:\a.mp4"
                    // becomes "C:\a.mp4"; a line without "=" gives IndexOf -1, removes zero
                    // characters and stays unchanged.
                    ConfigFile[i] = ConfigFile[i].Remove(0, ConfigFile[i].IndexOf("=") + 1);
                }
            }
            else if(dr == DialogResult.Cancel)
            {
                return;
            }
            else
            {
                MessageBox.Show("Error code: 1. This file cannot be used as a config file.");
            }

            // Runs after the OK branch and also after the error message, but not after Cancel.
            btn_ExtractFrames_Click(sender, e);
        }

        private void btn_ExtractFrames_Click(object sender, EventArgs e)
        {
            string inputFilePath = ConfigFile[0];
            string ExtractedOutputFilePath = ConfigFile[1];

            using (var engine = new Engine())
            {
                var inputFile = new MediaFile { Filename = inputFilePath };

                engine.GetMetadata(inputFile);

                // For a 12.4 s video the bar's maximum is 13; the loop extracts frames at seconds
                // 0 to 12, so the final Value is 13 and stays within range.
                progressBar1.Maximum = Convert.ToInt32(Math.Ceiling(inputFile.Metadata.Duration.TotalSeconds));
                for (var i = 0; i < inputFile.Metadata.Duration.TotalSeconds;)
                {
                    var options = new ConversionOptions { Seek = TimeSpan.FromSeconds(i) };

                    if (!Directory.Exists(ExtractedOutputFilePath + "\\Extracted"))
                    {
                        Directory.CreateDirectory(ExtractedOutputFilePath + "\\Extracted");
                    }
                    // One frame per whole second, named image-0.jpeg, image-1.jpeg and so on, in
                    // an Extracted subfolder.
                    var outputFile = new MediaFile { Filename = $"{ExtractedOutputFilePath}\\Extracted\\image-{i}.jpeg" };

                    engine.GetThumbnail(inputFile, outputFile, options);

                    i++;
                    progressBar1.Value = i;
                }
            }


            btn_SearchForSimilarities_Click(sender, e);
        }
        private void btn_SearchForSimilarities_Click(object sender, EventArgs e)
        {
            //loading settings
            string ReclameImagePath = ConfigFile[2];
            string outputFilePath = ConfigFile[4];

            //Prepare image and parameters for the imageSearcher.
            Bitmap image = (Bitmap)Bitmap.FromFile(ReclameImagePath);
            ImageSearcher imageSearcher = new ImageSearcher();

            if(image.Width != image.Height)
            {
                // The original reference is kept so it can be disposed once the squared copy
                // replaces it.
                Bitmap original = image;
                if (image.Width < image.Height)
                {                    
                    // Size is the shorter side, so the centred square is cropped without
                    // upscaling.
                    image = MakeSquarePhoto(image, image.Width);
                }
                else
                {
                    image = MakeSquarePhoto(image, image.Height);
                }
                original.Dispose();
            }

            imageSearcher.bmpSearchImage = image;
            
            imageSearcher._centroidColor.Add(Color.Red);
            imageSearcher._centroidColor.Add(Color.Yellow);
            

            // The image and both colours are set on the searcher before this call.
            imageSearcher.btnProcessImage_Click(sender, e);

            // Only .jpeg files from the folder filled by the extraction step are searched.
            imageSearcher._fileArray = Directory.GetFiles(ConfigFile[1] + "\\Extracted", "*.jpeg");
            imageSearcher.btnLoadFolder_Click(sender, e);

            // float.Parse uses the current culture, so the decimal separator in the config must
            // match it.
            imageSearcher.SimilarityTreshold = float.Parse(ConfigFile[3]);
            // File.CreateText creates the file or overwrites an existing one in the output folder.
            imageSearcher.sw = File.CreateText(outputFilePath + "\\ImageSearcherOutput.txt");

            this.Close();

            imageSearcher.btnSearchImageList_Click(sender, e);
            image.Dispose();

            //Create Output window that keeps track of the progress
            ProgressFinished progressFinished = new ProgressFinished();
            // The search above runs to completion on this thread, so the bar is simply shown full.
            progressFinished.SetMaximumProgress(100);
            progressFinished.SetProgress(100);
            progressFinished.OutputFilePath = outputFilePath + "\\ImageSearcherOutput.txt";
            progressFinished.Show();
        }

        /// <summary>
        /// Gets biggest centered square from given picture,
        /// scaled to the given size.
        /// </summary>
        /// <param name="bmp">Image to aline</param>
        /// <param name="size">Side length of the resulting square</param>
        /// <returns>Same image with center alinement with square ratio </returns>

        public Bitmap MakeSquarePhoto(Bitmap bmp, int size)
        {
            // Example: a 300x200 bitmap with size 200 gets paddX 50, so the 200x200 region
            // starting at x=50 is drawn onto a white 200x200 square; the caller owns and disposes
            // the returned bitmap.
            Bitmap square = new Bitmap(size, size);

            Graphics g = Graphics.FromImage(square);
            g.FillRectangle(Brushes.White, 0, 0, size, size);
            int paddY = 0, paddX = 0;

            // find biggest side
            if (bmp.Height > bmp.Width)
            {
                paddY = (bmp.Height - bmp.Width) / 2;
            }
            else
            {
                paddX = (bmp.Width - bmp.Height) / 2;
            }

            // draw image
            g.DrawImage(bmp, new Rectangle(0, 0, size, size), new Rectangle(paddX, paddY, bmp.Width - paddX * 2, bmp.Height - paddY * 2), GraphicsUnit.Pixel);

            g.Dispose();
            return square;
        }

        private void button_Learn_Click(object sender, EventArgs e)
        {
            Process.Start("https://youtu.be/-p1rkt8zxvk");
        }
    }
}
