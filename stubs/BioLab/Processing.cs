// Stand-in for the BioLab framework, which can't be had: a small working replacement written from
// what this program calls (see README.md).
namespace BioLab.ImageProcessing
{
    using System;

    public enum GradientCalculationMethod
    {
        Convolution2Kernels_Simple,
        Convolution2Kernels_Sobel,
    }

    /// <summary>
    /// Differences along increasing x and increasing row index y; the image's outermost pixels get 0.
    /// </summary>
    public class GradientCalculation
    {
        private readonly Image<byte> image;
        private readonly GradientCalculationMethod method;

        public GradientCalculation(Image<byte> image, GradientCalculationMethod method)
        {
            this.image = image;
            this.method = method;
        }

        public Image<int> GradientX { get; private set; }

        public Image<int> GradientY { get; private set; }

        public void Run()
        {
            int w = this.image.Width;
            this.GradientX = new Image<int>(w, this.image.Height);
            this.GradientY = new Image<int>(w, this.image.Height);
            // Simple takes the central difference alone; Sobel weighs it 2 and adds the two beside it.
            int side = this.method == GradientCalculationMethod.Convolution2Kernels_Sobel ? 1 : 0;
            ImageCursor cursor = new ImageCursor(this.image, 1);
            do
            {
                int i = cursor;
                this.GradientX[i] = (side + 1) * (this.image[i + 1] - this.image[i - 1]) + side * (this.image[i - w + 1] - this.image[i - w - 1] + this.image[i + w + 1] - this.image[i + w - 1]);
                this.GradientY[i] = (side + 1) * (this.image[i + w] - this.image[i - w]) + side * (this.image[i + w - 1] - this.image[i - w - 1] + this.image[i + w + 1] - this.image[i - w + 1]);
            }
            while (cursor.MoveNext());
        }
    }

    /// <summary>
    /// A square kernel of side Size, row-major; a pixel's response is the weighted sum over Denominator.
    /// </summary>
    public class ConvolutionFilter<T>
    {
        public ConvolutionFilter(int size, T[] weights, T denominator)
        {
            this.Size = size;
            this.Weights = weights;
            this.Denominator = denominator;
        }

        public int Size { get; private set; }

        public T[] Weights { get; private set; }

        public T Denominator { get; private set; }
    }

    public static class GaborFilter
    {
        /// <summary>
        /// An even-symmetric Gabor kernel of side size: a cosine of the given frequency running
        /// across ridges of the given orientation (counter-clockwise from the x axis, as seen on the
        /// screen), under a Gaussian whose standard deviation across the ridges is spatialStdDev
        /// hundredths of the ridge period, and that over aspectRatio along them. The weights sum to
        /// 0, so flat areas answer 0, and a sinusoid of amplitude A at that frequency answers
        /// strength * A; with darkRidges, a dark ridge under the centre answers positively.
        /// </summary>
        public static ConvolutionFilter<int> Create(double frequency, double orientation, int size, double aspectRatio, double strength, bool darkRidges, double spatialStdDev)
        {
            const double scale = 1000;
            int half = size / 2;
            double sigmaAcross = spatialStdDev / 100 / frequency;
            double sigmaAlong = sigmaAcross / aspectRatio;
            double[] envelope = new double[size * size];
            double[] wave = new double[size * size];
            double envelopeSum = 0;
            double waveSum = 0;
            for (int i = 0; i < envelope.Length; i++)
            {
                int dx = i % size - half;
                int dy = i / size - half;
                double across = dx * Math.Sin(orientation) + dy * Math.Cos(orientation);
                double along = dx * Math.Cos(orientation) - dy * Math.Sin(orientation);
                envelope[i] = Math.Exp(-0.5 * ((across * across) / (sigmaAcross * sigmaAcross) + (along * along) / (sigmaAlong * sigmaAlong)));
                wave[i] = Math.Cos(2 * Math.PI * frequency * across);
                envelopeSum += envelope[i];
                waveSum += envelope[i] * wave[i];
            }

            int[] weights = new int[envelope.Length];
            double response = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                double weight = envelope[i] * (wave[i] - waveSum / envelopeSum);
                response += weight * wave[i];
                weights[i] = (int)Math.Round((darkRidges ? -scale : scale) * strength * weight);
            }

            return new ConvolutionFilter<int>(size, weights, (int)Math.Round(scale * response));
        }
    }

    /// <summary>
    /// Each pixel convolved with filters[filterIndexMap[pixel]], the image's edge pixels repeated
    /// outside it; pixels whose index is -1 get value.
    /// </summary>
    public class ByteToIntContextualConvolution : ImageOperation<Image<byte>, Image<int>>
    {
        private readonly ConvolutionFilter<int>[] filters;
        private readonly Image<int> filterIndexMap;
        private readonly int value;

        public ByteToIntContextualConvolution(Image<byte> inputImage, ConvolutionFilter<int>[] filters, Image<int> filterIndexMap, int value)
            : base(inputImage)
        {
            this.filters = filters;
            this.filterIndexMap = filterIndexMap;
            this.value = value;
        }

        public override void Run()
        {
            int w = this.InputImage.Width;
            int h = this.InputImage.Height;
            this.Result = new Image<int>(w, h, this.value);
            ImageCursor cursor = new ImageCursor(this.InputImage);
            do
            {
                int filterIndex = this.filterIndexMap[cursor];
                if (filterIndex == -1)
                {
                    continue;
                }

                ConvolutionFilter<int> filter = this.filters[filterIndex];
                int half = filter.Size / 2;
                long sum = 0;
                int k = 0;
                for (int y = cursor.Y - half; y <= cursor.Y + half; y++)
                {
                    int row = Math.Min(h - 1, Math.Max(0, y)) * w;
                    for (int x = cursor.X - half; x <= cursor.X + half; x++)
                    {
                        sum += filter.Weights[k++] * this.InputImage[row + Math.Min(w - 1, Math.Max(0, x))];
                    }
                }

                this.Result[cursor] = (int)(sum / filter.Denominator);
            }
            while (cursor.MoveNext());
        }
    }

    public enum ImageArithmeticOperation
    {
        Difference,
    }

    /// <summary>
    /// Per-pixel absolute difference of two images of the same size (Difference is the only
    /// operation this stand-in has).
    /// </summary>
    public class ImageArithmetic : ImageOperation<Image<byte>, Image<byte>>
    {
        private readonly Image<byte> secondImage;

        public ImageArithmetic(Image<byte> inputImage, Image<byte> secondImage, ImageArithmeticOperation operation)
            : base(inputImage)
        {
            this.secondImage = secondImage;
        }

        public override void Run()
        {
            this.Result = new Image<byte>(this.InputImage.Width, this.InputImage.Height);
            for (int i = 0; i < this.Result.PixelCount; i++)
            {
                this.Result[i] = (byte)Math.Abs(this.InputImage[i] - this.secondImage[i]);
            }
        }
    }

    public static class MorphologyStructuringElement
    {
        public static Image<byte> CreateSquare(int side)
        {
            return new Image<byte>(side, side, 255);
        }

        /// <summary>
        /// Dilation (dilate) or erosion of the 255 region of a 0/255 image by the element's nonzero
        /// pixels, the element's origin at its centre; pixels outside the image are left out.
        /// </summary>
        internal static Image<byte> Apply(Image<byte> image, Image<byte> element, bool dilate)
        {
            int sign = dilate ? -1 : 1;
            byte decisive = dilate ? (byte)255 : (byte)0;
            Image<byte> result = new Image<byte>(image.Width, image.Height, (byte)(255 - decisive));
            ImageCursor cursor = new ImageCursor(image);
            do
            {
                for (int e = 0; e < element.PixelCount; e++)
                {
                    int x = cursor.X + sign * (e % element.Width - element.Width / 2);
                    int y = cursor.Y + sign * (e / element.Width - element.Height / 2);
                    if (element[e] != 0 && x >= 0 && y >= 0 && x < image.Width && y < image.Height && image[y * image.Width + x] == decisive)
                    {
                        result[cursor] = decisive;
                        break;
                    }
                }
            }
            while (cursor.MoveNext());

            return result;
        }
    }

    /// <summary>
    /// Dilation and erosion by the same element, in the order the derived class gives.
    /// </summary>
    public abstract class MorphologyFilter : ImageOperation<Image<byte>, Image<byte>>
    {
        private readonly Image<byte> structuringElement;
        private readonly bool dilateFirst;

        protected MorphologyFilter(Image<byte> inputImage, Image<byte> structuringElement, bool dilateFirst)
            : base(inputImage)
        {
            this.structuringElement = structuringElement;
            this.dilateFirst = dilateFirst;
        }

        public override void Run()
        {
            Image<byte> first = MorphologyStructuringElement.Apply(this.InputImage, this.structuringElement, this.dilateFirst);
            this.Result = MorphologyStructuringElement.Apply(first, this.structuringElement, !this.dilateFirst);
        }
    }

    /// <summary>
    /// Fills the holes and gaps of the 255 region that the element does not fit into.
    /// </summary>
    public class MorphologyClosing : MorphologyFilter
    {
        public MorphologyClosing(Image<byte> inputImage, Image<byte> structuringElement)
            : base(inputImage, structuringElement, true)
        {
        }
    }

    /// <summary>
    /// Removes the parts of the 255 region that the element does not fit into.
    /// </summary>
    public class MorphologyOpening : MorphologyFilter
    {
        public MorphologyOpening(Image<byte> inputImage, Image<byte> structuringElement)
            : base(inputImage, structuringElement, false)
        {
        }
    }
}

namespace BioLab.ImageProcessing.Filtering
{
    /// <summary>
    /// 255 where a pixel is at least the threshold, else 0.
    /// </summary>
    public class ImageBinarization : ImageOperation<Image<byte>, Image<byte>>
    {
        private readonly byte threshold;

        public ImageBinarization(Image<byte> inputImage, byte threshold)
            : base(inputImage)
        {
            this.threshold = threshold;
        }

        public override void Run()
        {
            this.Result = new Image<byte>(this.InputImage.Width, this.InputImage.Height);
            for (int i = 0; i < this.Result.PixelCount; i++)
            {
                this.Result[i] = this.InputImage[i] >= this.threshold ? (byte)255 : (byte)0;
            }
        }
    }
}

namespace BioLab.ImageProcessing.Contouring
{
    /// <summary>
    /// Sets the width outermost pixels on each side to value, in the given image when inPlace,
    /// else in a copy.
    /// </summary>
    public class ImageBorderFilling<T> : ImageOperation<Image<T>, Image<T>>
    {
        private readonly int width;
        private readonly T value;
        private readonly bool inPlace;

        public ImageBorderFilling(Image<T> inputImage, int width, T value, bool inPlace)
            : base(inputImage)
        {
            this.width = width;
            this.value = value;
            this.inPlace = inPlace;
        }

        public override void Run()
        {
            this.Result = this.inPlace ? this.InputImage : new Image<T>(this.InputImage.Width, this.InputImage.Height);
            ImageCursor cursor = new ImageCursor(this.InputImage);
            do
            {
                bool border = cursor.X < this.width || cursor.Y < this.width || cursor.X >= this.InputImage.Width - this.width || cursor.Y >= this.InputImage.Height - this.width;
                this.Result[cursor] = border ? this.value : this.InputImage[cursor];
            }
            while (cursor.MoveNext());
        }
    }
}

namespace BioLab.ImageProcessing.Morphology
{
    using System.Collections.Generic;

    /// <summary>
    /// Hilditch thinning: the pixels equal to foreground are peeled, pass after pass, down to lines
    /// one pixel wide that keep their ends and connections. Every other pixel, and the two
    /// outermost rows and columns, get 255 - foreground.
    /// </summary>
    public class ThinningHilditch : ImageOperation<Image<byte>, Image<byte>>
    {
        private readonly byte foreground;
        private int[] ring;
        private bool[] set;

        public ThinningHilditch(Image<byte> inputImage, byte foreground)
            : base(inputImage)
        {
            this.foreground = foreground;
        }

        public override void Run()
        {
            int w = this.InputImage.Width;
            // The 8 neighbours, counter-clockwise from the one on the right: E, NE, N, NW, W, SW, S, SE.
            this.ring = new int[] { 1, 1 - w, -w, -w - 1, -1, w - 1, w, w + 1 };
            this.set = new bool[this.InputImage.PixelCount];
            ImageCursor cursor = new ImageCursor(this.InputImage, 2);
            do
            {
                this.set[cursor] = this.InputImage[cursor] == this.foreground;
            }
            while (cursor.MoveNext());

            List<int> deletable = new List<int>();
            do
            {
                deletable.Clear();
                cursor = new ImageCursor(this.InputImage, 2);
                do
                {
                    int p = cursor;
                    int neighbours = 0;
                    foreach (int offset in this.ring)
                    {
                        neighbours += this.set[p + offset] ? 1 : 0;
                    }

                    // Not an end (at least 2 neighbours), not inside (at most 6), a single run of
                    // neighbours, and the checks on the upper and right neighbours that keep lines
                    // two pixels wide from vanishing.
                    if (this.set[p] && neighbours >= 2 && neighbours <= 6 && this.Runs(p) == 1
                        && !(this.set[p - w] && this.set[p + 1] && this.set[p - 1] && this.Runs(p - w) == 1)
                        && !(this.set[p - w] && this.set[p + 1] && this.set[p + w] && this.Runs(p + 1) == 1))
                    {
                        deletable.Add(p);
                    }
                }
                while (cursor.MoveNext());

                foreach (int p in deletable)
                {
                    this.set[p] = false;
                }
            }
            while (deletable.Count > 0);

            this.Result = new Image<byte>(w, this.InputImage.Height);
            for (int i = 0; i < this.set.Length; i++)
            {
                this.Result[i] = this.set[i] ? this.foreground : (byte)(255 - this.foreground);
            }
        }

        /// <summary>
        /// How many runs of set pixels the ring of neighbours of p holds.
        /// </summary>
        private int Runs(int p)
        {
            int runs = 0;
            for (int d = 0; d < 8; d++)
            {
                runs += !this.set[p + this.ring[(d + 7) % 8]] && this.set[p + this.ring[d]] ? 1 : 0;
            }

            return runs;
        }
    }
}

namespace BioLab.ImageProcessing.Topology
{
    using System.ComponentModel;

    public abstract class TopologyOperation<TResult> : ImageOperation<Image<byte>, TResult>
    {
        protected TopologyOperation()
        {
        }

        protected TopologyOperation(Image<byte> inputImage, byte foreground)
            : base(inputImage)
        {
            this.Foreground = foreground;
        }

        /// <summary>
        /// The value of the pixels the operation works on.
        /// </summary>
        [Browsable(false)]
        public byte Foreground { get; set; }
    }

    public enum MetricType
    {
        Euclidean,
    }

    /// <summary>
    /// For each foreground pixel its distance, in whole pixels, to the nearest pixel that is not
    /// foreground; 0 elsewhere. Euclidean is the only metric this stand-in has.
    /// </summary>
    public class DistanceTransform : TopologyOperation<Image<int>>
    {
        public DistanceTransform(Image<byte> inputImage, byte foreground, MetricType metric)
            : base(inputImage, foreground)
        {
        }

        public override void Run()
        {
            int w = this.InputImage.Width;
            int h = this.InputImage.Height;
            // Squared distances, exact, computed along the columns and then along the rows.
            double[] distances = new double[w * h];
            for (int i = 0; i < distances.Length; i++)
            {
                distances[i] = this.InputImage[i] == this.Foreground ? (double)(w + h) * (w + h) : 0;
            }

            for (int x = 0; x < w; x++)
            {
                LowerEnvelope(distances, x, w, h);
            }

            for (int y = 0; y < h; y++)
            {
                LowerEnvelope(distances, y * w, 1, w);
            }

            this.Result = new Image<int>(w, h);
            for (int i = 0; i < distances.Length; i++)
            {
                this.Result[i] = (int)System.Math.Sqrt(distances[i]);
            }
        }

        /// <summary>
        /// Replaces f(q) by the least (q - p)^2 + f(p) over the n samples start + q * stride.
        /// </summary>
        private static void LowerEnvelope(double[] values, int start, int stride, int n)
        {
            double[] f = new double[n];
            int[] parabolas = new int[n];
            double[] bounds = new double[n + 1];
            for (int q = 0; q < n; q++)
            {
                f[q] = values[start + q * stride];
            }

            int k = 0;
            bounds[0] = double.NegativeInfinity;
            bounds[1] = double.PositiveInfinity;
            for (int q = 1; q < n; q++)
            {
                double s;
                while ((s = (f[q] + q * q - f[parabolas[k]] - parabolas[k] * parabolas[k]) / (2 * q - 2 * parabolas[k])) <= bounds[k])
                {
                    k--;
                }

                k++;
                parabolas[k] = q;
                bounds[k] = s;
                bounds[k + 1] = double.PositiveInfinity;
            }

            k = 0;
            for (int q = 0; q < n; q++)
            {
                while (bounds[k + 1] < q)
                {
                    k++;
                }

                values[start + q * stride] = (q - parabolas[k]) * (q - parabolas[k]) + f[parabolas[k]];
            }
        }
    }
}
