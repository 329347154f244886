// Stand-in for the BioLab framework, which can't be had: a small working replacement written from
// what this program calls (see README.md).
namespace BioLab.Math.Geometry
{
    public class Point2D
    {
        public Point2D()
        {
        }

        public Point2D(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }

    /// <summary>
    /// An angle counter-clockwise from the x axis as seen on the screen, the full circle in 256 steps.
    /// </summary>
    public struct ByteAngle
    {
        private readonly byte value;

        public ByteAngle(double radians)
        {
            this.value = (byte)((int)System.Math.Round(radians * 128 / System.Math.PI) & 255);
        }

        /// <summary>
        /// The direction from one point to another (y grows downwards on the screen).
        /// </summary>
        public ByteAngle(Point2D from, Point2D to)
            : this(System.Math.Atan2(from.Y - to.Y, to.X - from.X))
        {
        }

        public byte Byte
        {
            get { return this.value; }
        }

        /// <summary>
        /// The signed shortest turn from b to a, -128..127.
        /// </summary>
        public static int CalculateDifference(ByteAngle a, ByteAngle b)
        {
            return (sbyte)(a.value - b.value);
        }

        /// <summary>
        /// The direction halfway along the shortest turn between a and b.
        /// </summary>
        public static ByteAngle CalculateAverage(ByteAngle a, ByteAngle b)
        {
            return new ByteAngle((b.value + CalculateDifference(a, b) / 2.0) * System.Math.PI / 128);
        }
    }
}
