// Stand-in for the BioLab framework, which can't be had: a small working replacement written from
// what this program calls (see README.md).
namespace BioLab.ImageProcessing
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using BioLab.Common;
    using BioLab.Math.Geometry;

    /// <summary>
    /// What every image has, whatever its pixels.
    /// </summary>
    public abstract class ImageData
    {
        protected ImageData(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int PixelCount
        {
            get { return this.Width * this.Height; }
        }

        /// <summary>
        /// Loads a .bmp, .jpg, .tif or .tiff file as an Image&lt;Color&gt;.
        /// </summary>
        public static ImageData LoadFromFile(string path)
        {
            using (Bitmap bitmap = new Bitmap(path))
            {
                Image<Color> image = new Image<Color>(bitmap.Width, bitmap.Height);
                ImageCursor cursor = new ImageCursor(image);
                do
                {
                    image[cursor] = bitmap.GetPixel(cursor.X, cursor.Y);
                }
                while (cursor.MoveNext());

                return image;
            }
        }
    }

    /// <summary>
    /// Pixels stored row-major: index = y * Width + x.
    /// </summary>
    public class Image<T> : ImageData
    {
        private readonly T[] pixels;

        public Image(int width, int height)
            : base(width, height)
        {
            this.pixels = new T[width * height];
        }

        public Image(int width, int height, T initialValue)
            : this(width, height)
        {
            for (int i = 0; i < this.pixels.Length; i++)
            {
                this.pixels[i] = initialValue;
            }
        }

        public T this[int index]
        {
            get { return this.pixels[index]; }
            set { this.pixels[index] = value; }
        }
    }

    public static class ImageUtilities
    {
        /// <summary>
        /// Turns a loaded image into grey levels 0..255 (the luma of colour pixels).
        /// </summary>
        public static Image<byte> ToByteImage(ImageData image)
        {
            Image<Color> colourImage = (Image<Color>)image;
            Image<byte> result = new Image<byte>(image.Width, image.Height);
            for (int i = 0; i < result.PixelCount; i++)
            {
                Color colour = colourImage[i];
                result[i] = (byte)((299 * colour.R + 587 * colour.G + 114 * colour.B + 500) / 1000);
            }

            return result;
        }

        /// <summary>
        /// Each value clamped to 0..255.
        /// </summary>
        public static Image<byte> ToByteImage(this Image<int> image)
        {
            Image<byte> result = new Image<byte>(image.Width, image.Height);
            for (int i = 0; i < result.PixelCount; i++)
            {
                result[i] = (byte)System.Math.Min(255, System.Math.Max(0, image[i]));
            }

            return result;
        }
    }

    /// <summary>
    /// Visits, row-major, the pixels at least border away from the image edges, starting on the
    /// first. Chessboard directions 0..7 go counter-clockwise round the 8 neighbours from the one
    /// on the right: even ones are the 4-neighbours, and (d + 4) % 8 is the opposite of d.
    /// </summary>
    public class ImageCursor
    {
        private static readonly int[] chessboardX = { 1, 1, 0, -1, -1, -1, 0, 1 };
        private static readonly int[] chessboardY = { 0, -1, -1, -1, 0, 1, 1, 1 };
        private readonly int width;
        private readonly int border;
        private readonly int lastX;
        private readonly int lastY;

        public ImageCursor(ImageData image, int border = 0)
        {
            this.width = image.Width;
            this.border = border;
            this.lastX = image.Width - 1 - border;
            this.lastY = image.Height - 1 - border;
            this.X = border;
            this.Y = border;
        }

        public int X { get; private set; }

        public int Y { get; private set; }

        public static implicit operator int(ImageCursor cursor)
        {
            return cursor.Y * cursor.width + cursor.X;
        }

        public bool MoveNext()
        {
            if (this.X < this.lastX)
            {
                this.X++;
                return true;
            }

            if (this.Y < this.lastY)
            {
                this.X = this.border;
                this.Y++;
                return true;
            }

            return false;
        }

        public int GetAtChessboard(int direction)
        {
            return (this.Y + chessboardY[direction]) * this.width + this.X + chessboardX[direction];
        }

        public void MoveTo(int index)
        {
            this.X = index % this.width;
            this.Y = index / this.width;
        }

        /// <summary>
        /// Moves to neighbour direction; false, and no move, where that leaves the bordered area.
        /// </summary>
        public bool MoveToChessboard(int direction)
        {
            int x = this.X + chessboardX[direction];
            int y = this.Y + chessboardY[direction];
            if (x < this.border || x > this.lastX || y < this.border || y > this.lastY)
            {
                return false;
            }

            this.X = x;
            this.Y = y;
            return true;
        }

        public Point2D ToPoint2D()
        {
            return new Point2D(this.X, this.Y);
        }
    }

    /// <summary>
    /// The square windows of side windowSize whose corners are multiples of step and that lie
    /// inside the image, row-major, starting on the first; enumerating gives the pixel indexes of
    /// the current window.
    /// </summary>
    public class ImageBlockIterator : IEnumerable<int>
    {
        private readonly int width;
        private readonly int windowSize;
        private readonly int step;
        private int block;

        public ImageBlockIterator(ImageData image, int windowSize, int step)
        {
            this.width = image.Width;
            this.windowSize = windowSize;
            this.step = step;
            this.BlocksPerRow = (image.Width - windowSize) / step + 1;
            this.BlocksPerColumn = (image.Height - windowSize) / step + 1;
        }

        public int BlocksPerRow { get; private set; }

        public int BlocksPerColumn { get; private set; }

        public bool MoveNext()
        {
            if (this.block + 1 >= this.BlocksPerRow * this.BlocksPerColumn)
            {
                return false;
            }

            this.block++;
            return true;
        }

        public IEnumerator<int> GetEnumerator()
        {
            int left = this.block % this.BlocksPerRow * this.step;
            int top = this.block / this.BlocksPerRow * this.step;
            for (int y = top; y < top + this.windowSize; y++)
            {
                for (int x = left; x < left + this.windowSize; x++)
                {
                    yield return y * this.width + x;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// An element's column (X) and row (Y) in an image of elements.
    /// </summary>
    public struct PixelLocation
    {
        public PixelLocation(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }

    public abstract class ImageOperation<TInput, TResult> : Algorithm
    {
        protected ImageOperation()
        {
        }

        protected ImageOperation(TInput inputImage)
        {
            this.InputImage = inputImage;
        }

        [Browsable(false)]
        public TInput InputImage { get; set; }

        [Browsable(false)]
        public TResult Result { get; protected set; }

        public abstract void Run();

        public TResult Execute()
        {
            this.Run();
            return this.Result;
        }
    }
}
