using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using BioLab.ImageProcessing;
using Xunit;

// The tests make controls, which must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fingerprint.Tests {
    /// <summary>
    /// Fingerprint-like images: dark ridges 8 pixels apart in a disc of radius 110 centred on
    /// (150, 150) of a flat light 300 x 300 background, with a ridge that ends at Termination and one
    /// that forks at Bifurcation, each opening to the right.
    /// </summary>
    static class FingerprintImages {
        public static readonly Point Termination = new Point(190, 170);
        public static readonly Point Bifurcation = new Point(110, 130);

        public static Bitmap Create(bool curved, Color tint) {
            Bitmap bitmap = new Bitmap(300, 300, PixelFormat.Format24bppRgb);
            for (int y = 0; y < 300; y++) {
                for (int x = 0; x < 300; x++) {
                    // Each minutia is a turn of the ridge phase round its point; where the phase of
                    // the ridges around it stands decides whether a ridge or a valley stops there.
                    double phase = (curved ? 4 - Math.Sqrt((x - 150) * (x - 150) + (y - 420) * (y - 420)) : y) / 8.0
                        + (Math.Atan2(y - Termination.Y, x - Termination.X) + Math.Atan2(y - Bifurcation.Y, x - Bifurcation.X)) / (2 * Math.PI);
                    double grey = Math.Pow(x - 150, 2) + Math.Pow(y - 150, 2) < 110 * 110 ? 150 + 90 * Math.Tanh(3 * Math.Cos(2 * Math.PI * phase)) : 230;
                    bitmap.SetPixel(x, y, Color.FromArgb((int)(grey * tint.R / 255), (int)(grey * tint.G / 255), (int)(grey * tint.B / 255)));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// A square image, flat 200 but where inside holds: there, ridges 8 pixels apart whose
        /// orientation is angle, counter-clockwise from the x axis as seen on the screen.
        /// </summary>
        public static Image<byte> Stripes(int size, double angle, Func<int, int, bool> inside) {
            Image<byte> image = new Image<byte>(size, size);
            for (int i = 0; i < image.PixelCount; i++) {
                int x = i % size, y = i / size;
                image[i] = inside(x, y) ? (byte)(128 + 100 * Math.Cos(2 * Math.PI * (x * Math.Sin(angle) + y * Math.Cos(angle)) / 8)) : (byte)200;
            }
            return image;
        }

        public static string CreateFolder(params string[] fileNames) {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string fileName in fileNames) {
                File.WriteAllText(Path.Combine(folder, fileName), "");
            }
            return folder;
        }

        public static T Find<T>(Control parent, string name) where T : Control {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
