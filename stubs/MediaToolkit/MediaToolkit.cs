// Stand-in for the MediaToolkit package, which no registry here serves: only the members that
// ReclameCutter calls, doing the work with the ffprobe and ffmpeg programs found on PATH.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using MediaToolkit.Model;
using MediaToolkit.Options;

namespace MediaToolkit
{
    public class Engine : IDisposable
    {
        /// <summary>
        /// Fills inputFile.Metadata with the duration that ffprobe reads from the file.
        /// </summary>
        public void GetMetadata(MediaFile inputFile)
        {
            string seconds = Run("ffprobe", "-v error -show_entries format=duration -of default=noprint_wrappers=1:nokey=1 " + Quote(inputFile.Filename));
            inputFile.Metadata = new Metadata { Duration = TimeSpan.FromSeconds(double.Parse(seconds, CultureInfo.InvariantCulture)) };
        }

        /// <summary>
        /// Writes the frame at options.Seek of inputFile to the image file outputFile.Filename.
        /// </summary>
        public void GetThumbnail(MediaFile inputFile, MediaFile outputFile, ConversionOptions options)
        {
            string seek = options.Seek.TotalSeconds.ToString(CultureInfo.InvariantCulture);
            Run("ffmpeg", "-v error -y -ss " + seek + " -i " + Quote(inputFile.Filename) + " -frames:v 1 " + Quote(outputFile.Filename));
        }

        public void Dispose()
        {
        }

        // ffmpeg is another process, which Mono's path mapping does not reach.
        private static string Quote(string path)
        {
            return "\"" + path.Replace('\\', Path.DirectorySeparatorChar) + "\"";
        }

        private static string Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                // Reading stderr to the end first lets neither pipe fill up: ffmpeg writes little to stdout.
                string error = process.StandardError.ReadToEnd();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(program + " failed: " + error);
                }
                return output.Trim();
            }
        }
    }
}

namespace MediaToolkit.Model
{
    public class MediaFile
    {
        public string Filename { get; set; }
        public Metadata Metadata { get; set; }
    }

    public class Metadata
    {
        public TimeSpan Duration { get; set; }
    }
}

namespace MediaToolkit.Options
{
    public class ConversionOptions
    {
        public TimeSpan Seek { get; set; }
    }
}
