/*
 * Runs the program end to end and in pieces, each test writing into its own random temp folder.
 * The end-to-end test makes a five-second video with ffmpeg and a matching reference picture. It
 * sets the start screen's private config by reflection and runs frame extraction. It then expects
 * one JPEG per second and a report naming only the first two frames. The other tests drive
 * ImageSearcher directly on two-colour bitmaps, check that the finished window's close button ends
 * a message loop, and check that MakeSquarePhoto keeps the centred square.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ReverseImageSearch;
using Xunit;

namespace ReclameCutter.Tests
{
    public class ReclameCutterTests
    {
        /// <summary>
        /// xUnit builds a fresh instance for each test, so each test gets its own folder and sees
        /// no other test's files.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        private static Bitmap Halves(Color left, Color right, int size)
        {
            var bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(new SolidBrush(left), 0, 0, size / 2, size);
                // The right half starts at size / 2 and takes the remaining columns, so odd sizes
                // are fully covered: a size of 5 gives 2 and 3 columns.
                g.FillRectangle(new SolidBrush(right), size / 2, 0, size - size / 2, size);
            }
            return bitmap;
        }

        [Fact]
        public void SelectConfigAndStart_ExtractsEveryStartedSecondAndReportsTheMatchingFrames()
        {
            // Two seconds of the reference's picture, then three of its halves swapped.
            string video = Path.Combine(folder, "video.mp4");
            // A red 32x64 strip beside a blue one makes a 64x64 picture. From t = 2 the hflip
            // swaps the halves, so seconds 0 and 1 match the reference and seconds 2 to 4 are its
            // mirror.
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i \"color=red:s=32x64:d=5[a];color=blue:s=32x64:d=5[b];[a][b]hstack,hflip=enable='gte(t,2)'\" -pix_fmt yuv420p " + video) { UseShellExecute = false }).WaitForExit();
            string image = Path.Combine(folder, "reference.png");
            Halves(Color.Red, Color.Blue, 64).Save(image, ImageFormat.Png);

            var startScreen = new StartScreen();
            // The field is private, so reflection fills it with the video, a folder, the
            // reference, the threshold 0.8 and the folder again.
            typeof(StartScreen).GetField("ConfigFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(startScreen, new[] { video, folder, image, "0.8", folder });
            typeof(StartScreen).GetMethod("btn_ExtractFrames_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(startScreen, new object[] { null, EventArgs.Empty });

            Assert.Equal(new[] { "image-0.jpeg", "image-1.jpeg", "image-2.jpeg", "image-3.jpeg", "image-4.jpeg" },
                Array.ConvertAll(Directory.GetFiles(Path.Combine(folder, "Extracted")), Path.GetFileName).OrderBy(name => name));
            string[] report = File.ReadAllLines(Path.Combine(folder, "ImageSearcherOutput.txt"));
            Assert.Equal(new[] { "image-0.jpeg", "image-1.jpeg" }, report.Select(line => line.Split(' ')[0]).OrderBy(name => name));
            // Closes the form the run left open.
            Application.OpenForms[0].Close();
        }

        private string Search(float threshold, params Bitmap[] frames)
        {
            // The red and yellow centroid colours give two clusters, one for each half of the
            // reference.
            var searcher = new ImageSearcher { bmpSearchImage = Halves(Color.Red, Color.Blue, 20), SimilarityTreshold = threshold };
            searcher._centroidColor.Add(Color.Red);
            searcher._centroidColor.Add(Color.Yellow);
            searcher.btnProcessImage_Click(null, EventArgs.Empty);
            searcher._fileArray = new string[frames.Length];
            for (int i = 0; i < frames.Length; i++)
            {
                searcher._fileArray[i] = Path.Combine(folder, "frame-" + i + ".png");
                frames[i].Save(searcher._fileArray[i], ImageFormat.Png);
            }
            searcher.btnLoadFolder_Click(null, EventArgs.Empty);
            string report = Path.Combine(folder, "report.txt");
            searcher.sw = File.CreateText(report);
            searcher.btnSearchImageList_Click(null, EventArgs.Empty);
            // The search must close the writer, so a later write throws.
            Assert.Throws<ObjectDisposedException>(() => searcher.sw.Write("closed"));
            return File.ReadAllText(report);
        }

        [Fact]
        public void Search_ListsTheFramesThatReachTheThresholdMostSimilarFirst()
        {
            // A quarter of the rows swapped leaves 75% in place; the halves swapped, none.
            Bitmap quarterSwapped = Halves(Color.Red, Color.Blue, 20);
            using (Graphics g = Graphics.FromImage(quarterSwapped))
            {
                // Swapping the top 5 of 20 rows changes 100 of 400 pixels, leaving 300 / 400 = 75%
                // matched.
                g.FillRectangle(Brushes.Blue, 0, 0, 10, 5);
                g.FillRectangle(Brushes.Red, 10, 0, 10, 5);
            }
            Bitmap swapped = Halves(Color.Blue, Color.Red, 20);

            // At 0.7, frame-1 (100%) comes first and frame-0 (75%) second, while the fully swapped
            // frame at 0% is dropped.
            Assert.Equal(new[] { "frame-1.png 100.0%", "frame-0.png 75.0%" },
                Search(0.7f, quarterSwapped, Halves(Color.Red, Color.Blue, 20), swapped).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            // Neither 75% nor 0% reaches 0.8, so the report stays empty.
            Assert.Equal("", Search(0.8f, quarterSwapped, swapped));
        }

        [Fact]
        public void CloseButtonOfTheFinishedWindowEndsTheProgram()
        {
            var finished = new ProgressFinished();
            finished.Show();
            bool timedOut = false;
            // Clicks once, after the loop below has started, so the close has a running loop to
            // end.
            var click = new Timer { Interval = 100, Enabled = true };
            click.Tick += (s, e) => { click.Stop(); ((Button)typeof(ProgressFinished).GetField("button_Close", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(finished)).PerformClick(); };
            // If the close never ends the loop, this timer ends it after ten seconds and marks the
            // test as failed instead of letting it hang.
            var guard = new Timer { Interval = 10000, Enabled = true };
            guard.Tick += (s, e) => { timedOut = true; Application.ExitThread(); };

            Application.Run();

            guard.Stop();
            Assert.False(timedOut);
        }

        [Fact]
        public void MakeSquarePhoto_CutsTheCentredSquareOfWideAndTallPictures()
        {
            var wide = new Bitmap(30, 10);
            using (Graphics g = Graphics.FromImage(wide))
            {
                g.Clear(Color.Blue);
                // Only the middle third is lime, so a centred 10x10 cut must be lime throughout.
                g.FillRectangle(Brushes.Lime, 10, 0, 10, 10);
            }
            var tall = new Bitmap(10, 30);
            using (Graphics g = Graphics.FromImage(tall))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Lime, 0, 10, 10, 10);
            }

            foreach (Bitmap picture in new[] { wide, tall })
            {
                Bitmap square = new StartScreen().MakeSquarePhoto(picture, 10);
                Assert.Equal(new Size(10, 10), square.Size);
                // Points one pixel in from each corner avoid any blending at the cut's edges.
                foreach (Point point in new[] { new Point(1, 1), new Point(8, 1), new Point(1, 8), new Point(8, 8) })
                {
                    // Compared by ToArgb, because Color equality also compares names and GetPixel
                    // returns an unnamed colour.
                    Assert.Equal(Color.Lime.ToArgb(), square.GetPixel(point.X, point.Y).ToArgb());
                }
            }
        }
    }
}
