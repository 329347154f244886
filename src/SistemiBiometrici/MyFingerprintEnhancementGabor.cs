/*
 * Enhances a fingerprint with a bank of Gabor filters chosen pixel by pixel. Run rebuilds the bank
 * with CreateFilters, giving NumFrequencies × NumOrientations kernels stored frequency-major. It
 * then records for each pixel the index of the kernel that matches its local orientation and
 * frequency. A contextual convolution applies those kernels, and the result is shifted by 128 and
 * converted to bytes.
 */
namespace SistemiBiometrici
{
    using BioLab.Biometrics.Fingerprint;
    using BioLab.ImageProcessing;
    using System;
    using System.Linq;

    class MyFingerprintEnhancementGabor : ImageOperation<Image<byte>, Image<byte>>
    {
        private const double defaultMinimumFrequency = 1 / 12.0;
        private const double defaultMaximumFrequency = 1 / 7.0;
        private const int defaultNumFrequencies = 4;
        private const int defaultNumOrientations = 16;
        private const double defaultAspectRatio = 0.75;
        private const double defaultStrength = 1;

        /// <summary>
        /// The bank and both steps are written only by CreateFilters and read by Run, so
        /// CreateFilters must run first.
        /// </summary>
        private ConvolutionFilter<int>[] filters;
        private double orientationStep;
        private double frequencyStep;

        private OrientationImage orientationImage;
        private FrequencyImage frequencyImage;
        private double minimumFrequency;
        private double maximumFrequency;
        private int numFrequencies;
        private int numOrientations;
        private double aspectRatio;
        private double strength;

        public MyFingerprintEnhancementGabor()
        {
            this.InitProperties();
        }

        /// <summary>
        /// InitProperties runs after the images are set and resets the six tuning values to their
        /// defaults.
        /// </summary>
        public MyFingerprintEnhancementGabor(Image<byte> inputImage, OrientationImage orientationImage, FrequencyImage frequencyImage)
            : base(inputImage)
        {
            this.OrientationImage = orientationImage;
            this.FrequencyImage = frequencyImage;
            this.InitProperties();
        }

        /// <summary>
        /// Only the default values are set here; Run builds the filter bank from the values in
        /// effect when it runs, so properties changed later take effect.
        /// </summary>
        private void InitProperties()
        {
            this.MinimumFrequency = defaultMinimumFrequency;
            this.MaximumFrequency = defaultMaximumFrequency;
            this.NumFrequencies = defaultNumFrequencies;
            this.NumOrientations = defaultNumOrientations;
            this.AspectRatio = defaultAspectRatio;
            this.Strength = defaultStrength;
        }

        private void CreateFilters()
        {
            // Uses one period at the lowest frequency, widened by the aspect ratio and made odd.
            // With the defaults this is 1/(1/12) = 12, then 12/0.75 = 16, then 16 × 2 + 1 = 33.
            int kernelSize = (int)Math.Round(1 / MinimumFrequency);
            kernelSize = (int)Math.Round(kernelSize / AspectRatio) * 2 + 1;

            double currentMinimumFrequency = MinimumFrequency;
            double spatialStdDev = 101;

            // The steps divide by the count rather than the count minus one, so the highest filter
            // frequency is one step below MaximumFrequency. With the defaults the step is (1/7 −
            // 1/12)/4 ≈ 0.0149, giving about 0.083, 0.098, 0.113 and 0.128. Orientations run from
            // 0 to 15π/16 in steps of π/16.
            frequencyStep = (MaximumFrequency - MinimumFrequency) / NumFrequencies;
            orientationStep = Math.PI / NumOrientations;

            this.filters = new ConvolutionFilter<int>[this.NumFrequencies * this.NumOrientations];
            int fIndex = 0;

            for (int f = 0; f < NumFrequencies; f++)
            {
                double currentOrientation = 0;
                for (int o = 0; o < NumOrientations; o++)
                {
                    // fIndex equals f × NumOrientations + o, the same layout Run uses to look up
                    // filters.
                    filters[fIndex++] = GaborFilter.Create(currentMinimumFrequency, currentOrientation, kernelSize, AspectRatio, Strength, true, spatialStdDev);
                    currentOrientation += orientationStep;
                }
                currentMinimumFrequency += frequencyStep;
            }
        }

        public override void Run()
        {
            this.CreateFilters();

            //Spatially variant filtering
            Image<int> filterIndexMap = new Image<int>(this.InputImage.Width, this.InputImage.Height, -1);
            ImageCursor cursor = new ImageCursor(filterIndexMap);

            do
            {
                int orientationIndex = -1;
                PixelLocation pos = this.OrientationImage.GetElementLocation(cursor.X, cursor.Y);
                if (this.OrientationImage.Contains(pos))
                {
                    // Rounds to the nearest orientation step and wraps round. For example, 3.05
                    // rad / (π/16) ≈ 15.53 rounds to 16, which wraps to 0, so angles near π share
                    // the filter for 0.
                    orientationIndex = (int)(Math.Round(this.OrientationImage[pos].Radiants / orientationStep) % NumOrientations);
                }

                int frequencyIndex = -1;
                pos = this.FrequencyImage.GetElementLocation(cursor.X, cursor.Y);
                if (this.FrequencyImage.Contains(pos))
                {
                    if (this.FrequencyImage[pos] > 0)
                    {
                        double currentFrequency = this.FrequencyImage[pos];
                        if (currentFrequency > 0)
                        {
                            // The frequency is clamped into range before it is quantised, and the
                            // index is capped at the last filter. For example, 1/7 gives (1/7 −
                            // 1/12)/0.0149 = 4, which is capped to 3.
                            currentFrequency = Math.Min(MaximumFrequency, currentFrequency);
                            currentFrequency = Math.Max(MinimumFrequency, currentFrequency);

                            frequencyIndex = (int)Math.Round((currentFrequency - MinimumFrequency) / frequencyStep);
                            frequencyIndex = Math.Min(NumFrequencies - 1, frequencyIndex);
                        }
                    }
                }

                // Pixels missing either value, or with a frequency of zero or below, keep -1.
                if (frequencyIndex != -1 && orientationIndex != -1)
                {
                    filterIndexMap[cursor] = frequencyIndex * NumOrientations + orientationIndex;
                }
            }
            while (cursor.MoveNext());

            Image<int> filteredImage = new ByteToIntContextualConvolution(this.InputImage, filters, filterIndexMap, 0).Execute();

            for (int i = 0; i < filteredImage.PixelCount; i++)
            {
                // Shifts the signed filter response so that a zero response maps to mid-grey 128
                // before conversion to bytes.
                filteredImage[i] += 128;
            }

            this.Result = filteredImage.ToByteImage();
        }

        public OrientationImage OrientationImage
        {
            get { return this.orientationImage; }
            set { this.orientationImage = value; }
        }

        public FrequencyImage FrequencyImage
        {
            get { return this.frequencyImage; }
            set { this.frequencyImage = value; }
        }

        public double MinimumFrequency
        {
            get { return this.minimumFrequency; }
            set { this.minimumFrequency = value; }
        }

        public double MaximumFrequency
        {
            get { return this.maximumFrequency; }
            set { this.maximumFrequency = value; }
        }

        public int NumFrequencies
        {
            get { return this.numFrequencies; }
            set { this.numFrequencies = value; }
        }

        public int NumOrientations
        {
            get { return this.numOrientations; }
            set { this.numOrientations = value; }
        }

        public double AspectRatio
        {
            get { return this.aspectRatio; }
            set { this.aspectRatio = value; }
        }

        public double Strength
        {
            get { return this.strength; }
            set { this.strength = value; }
        }
    }
}
