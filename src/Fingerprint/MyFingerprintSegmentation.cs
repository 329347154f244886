/*
 * Builds a foreground mask for a fingerprint image from gradient energy. Each pixel's energy is
 * its squared Sobel gradient magnitude. Windows of WindowSize pixels, stepped by half a window,
 * are set to 255 wherever their summed energy beats a share of the image-wide mean energy scaled
 * up to a whole window, and everything else stays 0. Optional morphological closing and then
 * opening, both with a WindowSize square, smooth the mask.
 */
namespace Fingerprint
{
    using System.ComponentModel;
    using BioLab.Common;
    using BioLab.ImageProcessing;
    using BioLab.ImageProcessing.Topology;

    /// <summary>
    /// Parameters are read only inside Run, so they can be changed at any point between
    /// construction and Run.
    /// </summary>
    public class MyFingerprintSegmentation : ImageOperation<Image<byte>, Image<byte>>
    {
        private const int defaultWindowSize = 16;
        private const double defaultThreshold = 0.6;
        private const bool defaultFillSmallHoles = true;
        private const bool defaultRemoveSmallBlobs = true;
        private int windowSize;
        private double threshold;
        private bool fillSmallHoles;
        private bool removeSmallBlobs;

        public MyFingerprintSegmentation()
        {
            this.WindowSize = defaultWindowSize;
            this.Threshold = defaultThreshold;
            this.FillSmallHoles = defaultFillSmallHoles;
            this.RemoveSmallBlobs = defaultRemoveSmallBlobs;
        }

        public MyFingerprintSegmentation(Image<byte> inputImage)
            : this()
        {
            this.InputImage = inputImage;
        }

        public MyFingerprintSegmentation(Image<byte> inputImage, int windowSize, double threshold)
            : this(inputImage)
        {
            this.WindowSize = windowSize;
            this.Threshold = threshold;
        }

        [DefaultValue(defaultWindowSize)]
        [AlgorithmParameterAttribute]
        public int WindowSize
        {
            get { return this.windowSize; }
            set { this.windowSize = value; }
        }

        [DefaultValue(defaultThreshold)]
        [AlgorithmParameterAttribute]
        public double Threshold
        {
            get { return this.threshold; }
            set { this.threshold = value; }
        }

        [DefaultValue(defaultFillSmallHoles)]
        [AlgorithmParameterAttribute]
        public bool FillSmallHoles
        {
            get { return this.fillSmallHoles; }
            set { this.fillSmallHoles = value; }
        }

        [DefaultValue(defaultRemoveSmallBlobs)]
        [AlgorithmParameterAttribute]
        public bool RemoveSmallBlobs
        {
            get { return this.removeSmallBlobs; }
            set { this.removeSmallBlobs = value; }
        }

        public override void Run()
        {
            GradientCalculation gradientCalculation = new GradientCalculation(this.InputImage, GradientCalculationMethod.Convolution2Kernels_Sobel);
            gradientCalculation.Run();

            double sum = 0;
            // Holds the per-pixel energy so the block pass can sum it without computing the
            // gradients again.
            Image<int> differenceImage = new Image<int>(this.InputImage.Width, this.InputImage.Height);

            for (int i = 0; i < this.InputImage.PixelCount; i++)
            {
                int pix = gradientCalculation.GradientX[i] * gradientCalculation.GradientX[i] + gradientCalculation.GradientY[i] * gradientCalculation.GradientY[i];
                sum += pix;
                differenceImage[i] = pix;
            }

            // Scales the mean pixel energy up to one whole window so it can be compared with
            // windowSum. With the defaults and a mean energy of 1000, this is 1000 × 0.6 × 256 =
            // 153600, so a 16×16 window passes only if its average energy exceeds 600. The cast
            // drops the fraction.
            int threshold = (int)((sum / differenceImage.PixelCount) * this.Threshold * (this.WindowSize * this.WindowSize));

            this.Result = new Image<byte>(this.InputImage.Width, this.InputImage.Height, 0);
            // Windows overlap by half a window, so a pixel covered by any passing window ends up
            // 255 even when other windows over it fail.
            ImageBlockIterator blockIterator = new ImageBlockIterator(this.InputImage, this.WindowSize, this.WindowSize / 2);
            // The body runs on the iterator's starting block before MoveNext is first called.
            do
            {
                double windowSum = 0;
                foreach (int index in blockIterator)
                {
                    windowSum += differenceImage[index];
                }

                if (windowSum > threshold)
                {
                    foreach (int index in blockIterator)
                    {
                        this.Result[index] = 255;
                    }
                }
            }
            while (blockIterator.MoveNext());

            // Closing runs before opening, so holes are filled first and isolated specks are
            // removed afterwards. Each step replaces Result with a new image.
            Image<byte> structuringElement = MorphologyStructuringElement.CreateSquare(this.WindowSize);
            if (this.FillSmallHoles)
            {
                this.Result = new MorphologyClosing(this.Result, structuringElement).Execute();
            }

            if (this.RemoveSmallBlobs)
            {
                this.Result = new MorphologyOpening(this.Result, structuringElement).Execute();
            }
        }
    }
}
