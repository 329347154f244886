using System;
using System.Linq;
using BioLab.Biometrics.Fingerprint;
using BioLab.ImageProcessing;
using SistemiBiometrici;
using Xunit;
using static Fingerprint.Tests.FingerprintImages;

namespace Fingerprint.Tests {
    public class AlgorithmTests {
        [Fact]
        public void SegmentationKeepsEnergeticWindowsClosesSmallHolesAndOpensThinBridges() {
            // Two striped squares whose marked windows face each other only across an 8 x 8 gap
            // round (76, 68).
            Image<byte> squares = Stripes(200, 0, (x, y) => (x >= 16 && x < 64 && y >= 16 && y < 64) || (x >= 92 && x < 140 && y >= 72 && y < 120));
            Image<byte> marked = Segment(squares, 0.6, false, false);
            Assert.Equal(new byte[] { 255, 255, 0, 0 }, new[] { marked[40 * 200 + 40], marked[40 * 200 + 68], marked[190 * 200 + 190], marked[68 * 200 + 76] });
            Assert.Equal(0, Segment(squares, 5, false, false)[40 * 200 + 68]);
            Assert.Equal(255, Segment(squares, 0.6, true, false)[68 * 200 + 76]);
            Assert.Equal(0, Segment(squares, 0.6, true, true)[68 * 200 + 76]);

            // A striped area with a flat hole whose unmarked core, round (50, 98), is smaller than a window.
            Image<byte> holed = Stripes(200, 0, (x, y) => (x >= 16 && x < 88 && y >= 16 && y < 184 && !(x >= 40 && x < 64 && y >= 88 && y < 112)) || (x >= 104 && x < 184 && y >= 16 && y < 96));
            Assert.Equal(0, Segment(holed, 0.6, false, false)[98 * 200 + 50]);
            Assert.Equal(255, Segment(holed, 0.6, true, true)[98 * 200 + 50]);
            // The overload with window size and threshold keeps the closing and opening on.
            Assert.Equal(255, new MyFingerprintSegmentation(holed, 16, 0.6).Execute()[98 * 200 + 50]);
        }

        [Fact]
        public void BlockOrientationFollowsTheStripes() {
            foreach (double angle in new[] { Math.PI / 6, 2 * Math.PI / 3 }) {
                OrientationImage orientations = new MyGradientOrientationExtraction(Stripes(64, angle, (x, y) => true), 8, 16).Execute();
                Orientation centre = orientations[orientations.GetElementLocation(32, 32)];
                Assert.InRange(centre.Radiants, angle - 0.05, angle + 0.05);
                Assert.InRange(centre.Strength, 0.9, 1);
            }
            // A flat block has no orientation: strength 0.
            Assert.Equal(0, new MyGradientOrientationExtraction(Stripes(64, 0, (x, y) => false), 8, 16).Execute()[0].Strength);
        }

        [Fact]
        public void TerminationsNeedARidgeLongEnoughAndFarEnoughFromTheAreaEdge() {
            Image<byte> skeleton = Skeleton(
                Line(30, 30, 1, 0, 41),   // ends at (30, 30) and (70, 30)
                Line(30, 50, 1, 0, 6),    // too short
                Line(15, 70, 1, 0, 46));  // its left end lies 6 pixels from the area's edge
            MinutiaeTemplate minutiae = new MyMinutiaExtractionFromSkeleton(skeleton, Area(), 0).Execute();
            Assert.All(minutiae, minutia => Assert.Equal(MinutiaType.Termination, minutia.Type));
            Assert.Equal(new[] { "30,30 0", "70,30 128", "60,70 128" }, minutiae.Select(m => m.Location.X + "," + m.Location.Y + " " + m.Direction.Byte));
        }

        [Fact]
        public void BifurcationTakesTheDirectionBetweenItsTwoClosestBranches() {
            // Branches leave (50, 50) to the upper right, the left and downwards: the left and
            // downward ones are the closest, so the direction points down-left.
            Image<byte> skeleton = Skeleton(Line(50, 50, 1, -1, 26), Line(49, 50, -1, 0, 25), Line(50, 51, 0, 1, 25));
            Minutia bifurcation = new MyMinutiaExtractionFromSkeleton(skeleton, Area(), 0).Execute().Single(m => m.Type == MinutiaType.Bifurcation);
            Assert.Equal(new[] { 50.0, 50.0, 160 }, new[] { bifurcation.Location.X, bifurcation.Location.Y, bifurcation.Direction.Byte });
        }

        [Fact]
        public void EnhancementFiltersWithTheCurrentOrientationsAndStrength() {
            // Stripes at the 23rd of 24 orientations, which a bank of 16 has no filter for.
            Image<byte> image = Stripes(64, 23 * Math.PI / 24, (x, y) => true);
            FrequencyImage frequencies = new FrequencyImage(64, 64, 1);
            for (int i = 0; i < frequencies.PixelCount; i++) {
                frequencies[i] = 1 / 8.0;
            }
            MyFingerprintEnhancementGabor enhancement = new MyFingerprintEnhancementGabor(image, new MyGradientOrientationExtraction(image, 8, 16).Execute(), frequencies);
            double contrast = Contrast(enhancement.Execute());
            enhancement.NumOrientations = 24;
            enhancement.Strength = 0.5;
            Assert.InRange(Contrast(enhancement.Execute()), 0.4 * contrast, 0.6 * contrast);
        }

        private static Image<byte> Segment(Image<byte> image, double threshold, bool fillSmallHoles, bool removeSmallBlobs) {
            return new MyFingerprintSegmentation { InputImage = image, Threshold = threshold, FillSmallHoles = fillSmallHoles, RemoveSmallBlobs = removeSmallBlobs }.Execute();
        }

        /// <summary>
        /// The mean distance from mid grey in the middle of an enhanced image.
        /// </summary>
        private static double Contrast(Image<byte> enhanced) {
            return Enumerable.Range(16, 32).SelectMany(y => Enumerable.Range(16, 32).Select(x => Math.Abs(enhanced[y * 64 + x] - 128))).Average();
        }

        private static int[] Line(int x, int y, int dx, int dy, int length) {
            return Enumerable.Range(0, length).Select(i => (y + i * dy) * 100 + x + i * dx).ToArray();
        }

        /// <summary>
        /// A 100 x 100 skeleton: ridge pixels 0, the rest 255.
        /// </summary>
        private static Image<byte> Skeleton(params int[][] lines) {
            Image<byte> skeleton = new Image<byte>(100, 100, 255);
            foreach (int index in lines.SelectMany(line => line)) {
                skeleton[index] = 0;
            }
            return skeleton;
        }

        /// <summary>
        /// A fingerprint area that leaves out a 10-pixel frame.
        /// </summary>
        private static Image<byte> Area() {
            Image<byte> area = new Image<byte>(100, 100);
            for (int i = 0; i < area.PixelCount; i++) {
                area[i] = (byte)(i % 100 >= 10 && i % 100 < 90 && i / 100 >= 10 && i / 100 < 90 ? 255 : 0);
            }
            return area;
        }
    }
}
