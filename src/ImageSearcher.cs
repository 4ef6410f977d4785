using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace ReverseImageSearch
{
    /// <summary>
    /// Compares frames with a reference image by colour clusters: k-means groups the reference's
    /// colours, and a frame is as similar as the share of pixels that fall in the same cluster.
    /// </summary>
    public class ImageSearcher
    {
        public Bitmap bmpSearchImage;
        /// <summary>One colour per cluster: their count is the number of clusters.</summary>
        public List<Color> _centroidColor = new List<Color>();
        public string[] _fileArray;
        public float SimilarityTreshold;
        public StreamWriter sw;

        private double[][] centres;
        private int[] processedSearchImage;
        private readonly List<Bitmap> frames = new List<Bitmap>();

        /// <summary>
        /// Finds the clusters of the reference's colours and paints the reference with them.
        /// </summary>
        public void btnProcessImage_Click(object sender, EventArgs e)
        {
            int[] pixels = Pixels(bmpSearchImage);
            int k = _centroidColor.Count;

            // A fixed start, so the same picture always gives the same clusters: the first pixel,
            // then each time the pixel farthest from the centres chosen so far.
            centres = new double[k][];
            centres[0] = Rgb(pixels[0]);
            for (int c = 1; c < k; c++)
            {
                double farthest = -1;
                foreach (int pixel in pixels)
                {
                    double distance = Distance(centres[Nearest(pixel, c)], pixel);
                    if (distance > farthest)
                    {
                        farthest = distance;
                        centres[c] = Rgb(pixel);
                    }
                }
            }

            for (bool moved = true; moved;)
            {
                double[][] sums = new double[k][];
                for (int c = 0; c < k; c++)
                {
                    sums[c] = new double[4];
                }
                foreach (int pixel in pixels)
                {
                    double[] sum = sums[Nearest(pixel, k)];
                    double[] rgb = Rgb(pixel);
                    for (int i = 0; i < 3; i++)
                    {
                        sum[i] += rgb[i];
                    }
                    sum[3]++;
                }

                moved = false;
                for (int c = 0; c < k; c++)
                {
                    if (sums[c][3] > 0)
                    {
                        double[] mean = sums[c].Take(3).Select(total => total / sums[c][3]).ToArray();
                        moved |= !mean.SequenceEqual(centres[c]);
                        centres[c] = mean;
                    }
                }
            }

            processedSearchImage = Paint(pixels);
        }

        /// <summary>
        /// Loads the frames of _fileArray, each scaled to the reference's size.
        /// </summary>
        public void btnLoadFolder_Click(object sender, EventArgs e)
        {
            foreach (string file in _fileArray)
            {
                // Through a stream: GDI+ does not map the backslashes in the path as Mono does.
                using (Stream stream = File.OpenRead(file))
                using (Image frame = Image.FromStream(stream))
                {
                    frames.Add(new Bitmap(frame, bmpSearchImage.Size));
                }
            }
        }

        /// <summary>
        /// Writes the frames that reach the threshold to sw, most similar first, and closes it.
        /// </summary>
        public void btnSearchImageList_Click(object sender, EventArgs e)
        {
            var similarities = new List<KeyValuePair<string, float>>();
            for (int f = 0; f < frames.Count; f++)
            {
                int[] painted = Paint(Pixels(frames[f]));
                int same = painted.Where((color, i) => color == processedSearchImage[i]).Count();
                similarities.Add(new KeyValuePair<string, float>(Path.GetFileName(_fileArray[f]), (float)same / painted.Length));
            }

            foreach (var frame in similarities.Where(s => s.Value >= SimilarityTreshold).OrderByDescending(s => s.Value))
            {
                sw.WriteLine(frame.Key + " " + (frame.Value * 100).ToString("0.0") + "%");
            }
            sw.Close();
        }

        private int[] Paint(int[] pixels)
        {
            return pixels.Select(pixel => _centroidColor[Nearest(pixel, centres.Length)].ToArgb()).ToArray();
        }

        /// <summary>
        /// The number of the nearest of the first count centres.
        /// </summary>
        private int Nearest(int pixel, int count)
        {
            int nearest = 0;
            for (int c = 1; c < count; c++)
            {
                if (Distance(centres[c], pixel) < Distance(centres[nearest], pixel))
                {
                    nearest = c;
                }
            }
            return nearest;
        }

        private static double Distance(double[] centre, int pixel)
        {
            Color color = Color.FromArgb(pixel);
            return Math.Pow(color.R - centre[0], 2) + Math.Pow(color.G - centre[1], 2) + Math.Pow(color.B - centre[2], 2);
        }

        private static double[] Rgb(int pixel)
        {
            Color color = Color.FromArgb(pixel);
            return new double[] { color.R, color.G, color.B };
        }

        private static int[] Pixels(Bitmap bitmap)
        {
            BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // 32 bits a pixel leave no padding between the rows.
            int[] pixels = new int[bitmap.Width * bitmap.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            bitmap.UnlockBits(data);
            return pixels;
        }
    }
}
