/*
 * Estimates a ridge orientation for each block from simple-kernel gradients. One Orientation with
 * its coherence is stored per block, in a grid of BlocksPerRow by BlocksPerColumn entries spaced
 * Step apart and offset by half a window.
 */
namespace SistemiBiometrici
{
    using BioLab.Biometrics.Fingerprint;
    using BioLab.ImageProcessing;
    using System;

    class MyGradientOrientationExtraction : OrientationImageExtraction
    {

        public MyGradientOrientationExtraction()
        {

        }

        public MyGradientOrientationExtraction(Image<byte> inputImage, int step, int windowSize)
            : base(inputImage, step, windowSize)
        {

        }

        public override void Run()
        {
            GradientCalculation gradientCalculation = new GradientCalculation(InputImage, GradientCalculationMethod.Convolution2Kernels_Simple);
            gradientCalculation.Run();

            ImageBlockIterator blockIterator = new ImageBlockIterator(this.InputImage, this.WindowSize, this.Step);
            this.Result = new OrientationImage(blockIterator.BlocksPerRow, blockIterator.BlocksPerColumn, this.Step, this.WindowSize / 2, this.WindowSize / 2);

            // Blocks are written in the iterator's order, so pixelCounter walks the result grid in
            // step with it.
            int pixelCounter = 0;
            double sumXY, sumXX, sumYY;
            do
            {
                sumXY = sumXX = sumYY = 0;
                int gx, gy;
                foreach (int index in blockIterator)
                {
                    gx = gradientCalculation.GradientX[index];
                    gy = gradientCalculation.GradientY[index];
                    sumXY += gx * gy;
                    sumXX += gx * gx;
                    sumYY += gy * gy;
                }

                // Coherence in the range 0 to 1; a flat block with all gradients zero has none.
                double strength = sumXX + sumYY == 0 ? 0 : Math.Sqrt((sumXX - sumYY) * (sumXX - sumYY) + 4 * sumXY * sumXY) / (sumXX + sumYY);
                // The gradient sums are combined in doubled-angle form so that opposite gradients
                // reinforce each other instead of cancelling, and the result is halved after
                // adding π. For example, a block with only horizontal gradients (sumXY and sumYY
                // zero) gives atan2(0, sumXX) = 0, an orientation of π/2 and strength 1.
                this.Result[pixelCounter++] = new Orientation(Orientation.NormalizeRadiants((Math.PI + Math.Atan2(-2 * sumXY, sumXX - sumYY)) / 2), (float)strength);
            }
            while (blockIterator.MoveNext());

        }
    }
}
