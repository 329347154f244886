// Stand-in for the BioLab framework, which can't be had: a small working replacement written from
// what this program calls (see README.md).
namespace BioLab.Biometrics.Fingerprint
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using BioLab.Common;
    using BioLab.ImageProcessing;
    using BioLab.Math.Geometry;

    /// <summary>
    /// A ridge orientation in [0, pi), counter-clockwise from the x axis as seen on the screen,
    /// with how strongly the area shows it.
    /// </summary>
    public struct Orientation
    {
        public Orientation(double radiants, float strength)
        {
            this.Radiants = radiants;
            this.Strength = strength;
        }

        public double Radiants { get; }

        public float Strength { get; }

        public static double NormalizeRadiants(double radiants)
        {
            radiants %= System.Math.PI;
            return radiants < 0 ? radiants + System.Math.PI : radiants;
        }
    }

    /// <summary>
    /// One element per Step pixels: element (c, r) stands at pixel (OffsetX + c * Step, OffsetY + r * Step).
    /// </summary>
    public class SampledImage<T> : Image<T>
    {
        public SampledImage(int columns, int rows, int step, int offsetX, int offsetY)
            : base(columns, rows)
        {
            this.Step = step;
            this.OffsetX = offsetX;
            this.OffsetY = offsetY;
        }

        public int Step { get; private set; }

        public int OffsetX { get; private set; }

        public int OffsetY { get; private set; }

        public T this[PixelLocation location]
        {
            get { return this[location.Y * this.Width + location.X]; }
        }

        /// <summary>
        /// The element nearest pixel (x, y), which may lie outside the grid.
        /// </summary>
        public PixelLocation GetElementLocation(int x, int y)
        {
            return new PixelLocation((int)System.Math.Round((double)(x - this.OffsetX) / this.Step), (int)System.Math.Round((double)(y - this.OffsetY) / this.Step));
        }

        public bool Contains(PixelLocation location)
        {
            return location.X >= 0 && location.Y >= 0 && location.X < this.Width && location.Y < this.Height;
        }
    }

    public class OrientationImage : SampledImage<Orientation>
    {
        public OrientationImage(int columns, int rows, int step, int offsetX, int offsetY)
            : base(columns, rows, step, offsetX, offsetY)
        {
        }
    }

    /// <summary>
    /// Ridge frequencies, in ridges per pixel.
    /// </summary>
    public class FrequencyImage : SampledImage<double>
    {
        public FrequencyImage(int columns, int rows, int step)
            : base(columns, rows, step, 0, 0)
        {
        }
    }

    public abstract class OrientationImageExtraction : ImageOperation<Image<byte>, OrientationImage>
    {
        private const int defaultStep = 8;
        private const int defaultWindowSize = 16;

        protected OrientationImageExtraction()
        {
            this.Step = defaultStep;
            this.WindowSize = defaultWindowSize;
        }

        protected OrientationImageExtraction(Image<byte> inputImage, int step, int windowSize)
            : base(inputImage)
        {
            this.Step = step;
            this.WindowSize = windowSize;
        }

        /// <summary>
        /// Pixels between the centres of two neighbouring elements.
        /// </summary>
        [DefaultValue(defaultStep)]
        [AlgorithmParameter]
        public int Step { get; set; }

        /// <summary>
        /// Side of the square window each element is estimated from.
        /// </summary>
        [DefaultValue(defaultWindowSize)]
        [AlgorithmParameter]
        public int WindowSize { get; set; }
    }

    public enum MinutiaType
    {
        Termination,
        Ending = Termination,
        Bifurcation,
    }

    public class Minutia
    {
        public Minutia()
        {
            this.Location = new Point2D();
        }

        /// <summary>
        /// A minutia at pixel (x, y); direction is a ByteAngle's Byte. Quality is not kept.
        /// </summary>
        public Minutia(ushort x, ushort y, byte direction, MinutiaType type, byte quality)
            : this()
        {
            this.Location.X = x;
            this.Location.Y = y;
            this.Direction = new ByteAngle(direction * System.Math.PI / 128);
            this.Type = type;
        }

        public Point2D Location { get; private set; }

        public ByteAngle Direction { get; set; }

        public MinutiaType Type { get; set; }
    }

    /// <summary>
    /// The minutiae found in one fingerprint image. Size, resolution and extra data are not kept.
    /// </summary>
    public class MinutiaeTemplate : List<Minutia>
    {
        public MinutiaeTemplate(int width, int height, int resolutionX, int resolutionY, IEnumerable<Minutia> minutiae, object extraData = null)
            : base(minutiae)
        {
        }
    }
}
