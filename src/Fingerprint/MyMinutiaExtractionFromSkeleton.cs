/*
 * Finds minutiae in a skeletonised fingerprint and returns them as a template. Run computes a
 * crossing number for each skeleton pixel and a Euclidean distance transform of the
 * FingerprintArea mask. It then scans the skeleton, taking crossing number 1 as a termination and
 * 3 as a bifurcation when the pixel lies at least MinimumBorderDistance inside the area. Each
 * candidate's direction comes from following its ridges with GetRidgeDirection, which also reports
 * the length followed so short ridges can be rejected. The crossingNumbers field is shared state:
 * it must be filled before any ridge is followed, because following stops on it.
 */
namespace Fingerprint
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using BioLab.Biometrics.Fingerprint;
    using BioLab.Common;
    using BioLab.GUI.DataViewers;
    using BioLab.ImageProcessing;
    using BioLab.ImageProcessing.Topology;
    using BioLab.Math.Geometry;

    public class MyMinutiaExtractionFromSkeleton : TopologyOperation<MinutiaeTemplate>
    {
        private const int defaultMinimumBorderDistance = 12;
        private const int defaultMinimumRidgeLength = 10;
        private const int defaultRidgeFollowingLength = 20;
        /// <summary>
        /// Per-pixel crossing number, written by CreateCrossingNumberImage only for foreground
        /// pixels and read by Run and GetRidgeDirection.
        /// </summary>
        private Image<byte> crossingNumbers;
        private Image<byte> fingerprintArea;
        private int minimumBorderDistance;
        private int minimumRidgeLength;
        private int ridgeFollowingLength;

        public MyMinutiaExtractionFromSkeleton()
        {
            this.InitDefaultParameters();
        }

        private void InitDefaultParameters()
        {
            this.MinimumBorderDistance = defaultMinimumBorderDistance;
            this.MinimumRidgeLength = defaultMinimumRidgeLength;
            this.RidgeFollowingLength = defaultRidgeFollowingLength;
        }

        /// <summary>
        /// The parameterless constructor leaves FingerprintArea unset, so it must be assigned
        /// before Run builds the distance transform from it.
        /// </summary>
        public MyMinutiaExtractionFromSkeleton(Image<byte> inputImage, Image<byte> fingerprintArea, byte foreground)
            : base(inputImage, foreground)
        {
            this.FingerprintArea = fingerprintArea;
            this.InitDefaultParameters();
        }

        [Browsable(false)]
        [AlgorithmInput]
        public Image<byte> FingerprintArea
        {
            get { return this.fingerprintArea; }
            set { this.fingerprintArea = value; }
        }

        [DefaultValue(defaultMinimumBorderDistance)]
        [AlgorithmParameter]
        public int MinimumBorderDistance
        {
            get { return this.minimumBorderDistance; }
            set { this.minimumBorderDistance = value; }
        }

        [DefaultValue(defaultMinimumRidgeLength)]
        [AlgorithmParameter]
        public int MinimumRidgeLength
        {
            get { return this.minimumRidgeLength; }
            set { this.minimumRidgeLength = value; }
        }

        [DefaultValue(defaultRidgeFollowingLength)]
        [AlgorithmParameter]
        public int RidgeFollowingLength
        {
            get { return this.ridgeFollowingLength; }
            set { this.ridgeFollowingLength = value; }
        }

        public override void Run()
        {
            this.crossingNumbers = this.CreateCrossingNumberImage(this.InputImage);

            // Gives the distance of each pixel from outside the 255 region of the area mask. It is
            // compared with MinimumBorderDistance (default 12) so that skeleton points near the
            // edge of the area are skipped.
            Image<int> distanceImage = new DistanceTransform(this.FingerprintArea, 255, MetricType.Euclidean).Execute();

            List<Minutia> minutiae = new List<Minutia>();

            ImageCursor cursor = new ImageCursor(this.crossingNumbers, 1);
            do
            {
                if (this.InputImage[cursor] == this.Foreground && this.crossingNumbers[cursor] != 0 && distanceImage[cursor] >= this.MinimumBorderDistance)
                {
                    ByteAngle direction = new ByteAngle();
                    bool valid = false;
                    MinutiaType type = new MinutiaType();

                    // Crossing number 2 is an ordinary ridge pixel and adds nothing. Values above
                    // 3 assert in debug builds and are dropped, since valid stays false.
                    switch (this.crossingNumbers[cursor])
                    {
                        case 1:
                            direction = this.FindTerminationDirection(cursor, out valid);
                            type = MinutiaType.Termination;
                            break;
                        case 2:
                            break;
                        case 3:
                            direction = this.FindBifurcationDirection(cursor, out valid);
                            type = MinutiaType.Bifurcation;
                            break;
                        default:
                            Debug.Assert(false);
                            break;
                    }

                    if (valid)
                    {
                        minutiae.Add(new Minutia((ushort)cursor.X, (ushort)cursor.Y, direction.Byte, type, 0));
                    }
                }
            }
            while (cursor.MoveNext());

            this.Result = new MinutiaeTemplate(this.InputImage.Width, this.InputImage.Height, 500, 500, minutiae, null);
        }

        /// <summary>
        /// Treats each foreground neighbour that starts a branch as one of the bifurcation's three
        /// ridges, follows each one, and averages the two that are most nearly parallel. A
        /// neighbour starts a branch only if the neighbour checked just before it did not. The scan
        /// starts fresh at index 0, so index 7 is not compared with index 0.
        /// </summary>
        private ByteAngle FindBifurcationDirection(ImageCursor p, out bool valid)
        {
            int k = 0;
            ByteAngle[] directions = new ByteAngle[3];
            bool isPreviousForeground = false;
            for (sbyte i = 0; i < 8; i++)
            {
                if (!isPreviousForeground && this.InputImage[p.GetAtChessboard(i)] == this.Foreground)
                {
                    isPreviousForeground = true;
                    // Branches beyond the third are ignored. Any followed branch shorter than
                    // MinimumRidgeLength rejects the whole bifurcation at once.
                    if (k < 3)
                    {
                        double length;
                        directions[k++] = this.GetRidgeDirection(p, i, out length);
                        if (length < this.MinimumRidgeLength)
                        {
                            valid = false;
                            return new ByteAngle();
                        }
                    }
                }
                else
                {
                    isPreviousForeground = false;
                }
            }

            // With fewer than three branches the pixel is rejected, and a debug build asserts.
            if (k != 3)
            {
                Debug.Assert(false);
                valid = false;
                return new ByteAngle();
            }

            // Absolute pairwise differences for directions 0-1, 1-2 and 2-0. If these come out as
            // 4, 90 and 86, index 0 is the smallest, so directions[0] and directions[1] are
            // averaged and the third branch is left out.
            byte[] parallelismIndices = new byte[3];
            parallelismIndices[0] = (byte)Math.Abs(ByteAngle.CalculateDifference(directions[0], directions[1]));
            parallelismIndices[1] = (byte)Math.Abs(ByteAngle.CalculateDifference(directions[1], directions[2]));
            parallelismIndices[2] = (byte)Math.Abs(ByteAngle.CalculateDifference(directions[2], directions[0]));

            int minParallelismIndex = ArrayUtilities.IndexOfMinimum(parallelismIndices);

            valid = true;

            return ByteAngle.CalculateAverage(directions[minParallelismIndex], directions[(minParallelismIndex + 1) % 3]);
        }

        /// <summary>
        /// A termination has one ridge, reached through its first foreground neighbour
        /// (initialDirection -1). It is valid only if that ridge can be followed for at least
        /// MinimumRidgeLength (default 10).
        /// </summary>
        private ByteAngle FindTerminationDirection(ImageCursor p, out bool valid)
        {
            double length;
            ByteAngle result = this.GetRidgeDirection(p, -1, out length);
            valid = length >= this.MinimumRidgeLength;
            return result;
        }

        /// <summary>
        /// Walks the skeleton from pStart and returns the angle of the straight line from pStart to
        /// the last pixel reached, so bends in between are ignored. lengthFollowed adds 1 for each
        /// even chessboard index and Sqrt2 for each odd one. The walk stops at RidgeFollowingLength
        /// (default 20), when no step is possible, or near a pixel whose crossing number is not 2.
        /// </summary>
        private ByteAngle GetRidgeDirection(ImageCursor pStart, sbyte initialDirection, out double lengthFollowed)
        {
            lengthFollowed = 0;

            sbyte previousDirection;
            ImageCursor p = new ImageCursor(this.InputImage, 1);

            if (initialDirection == -1)
            {
                previousDirection = -1;
                p.MoveTo(pStart);
            }
            else
            {
                // previousDirection is the chessboard index pointing back the way the walk came,
                // four places round the eight neighbours; for example, initialDirection 1 gives 5.
                previousDirection = (sbyte)((initialDirection + 4) % 8);
                p.MoveTo(pStart.GetAtChessboard(initialDirection));
                lengthFollowed += (initialDirection % 2 == 0) ? 1 : Consts.Sqrt2;
            }
            Debug.Assert(this.InputImage[p] == this.Foreground);

            while (true)
            {
                sbyte currentDirection = -1;
                int minDistance = 0;
                // Picks the foreground neighbour farthest round from previousDirection, which is
                // the straightest continuation. The circular distance runs from 0 to 4 and must
                // beat 0 strictly, so the pixel just left is never chosen and ties go to the
                // lowest index. With previousDirection 4 and foreground neighbours 0 and 3, the
                // distances are 4 and 1, so neighbour 0 is chosen.
                for (sbyte i = 0; i < 8; i++)
                {
                    if (this.InputImage[p.GetAtChessboard(i)] == this.Foreground)
                    {
                        if (previousDirection == -1)
                        {
                            currentDirection = i;
                            break;
                        }

                        int diff = Math.Abs(previousDirection - i);
                        int distance = Math.Min(diff, 8 - diff);
                        if (distance > minDistance)
                        {
                            minDistance = distance;
                            currentDirection = i;
                        }
                    }
                }

                if (currentDirection != -1 && p.MoveToChessboard(currentDirection))
                {
                    previousDirection = (sbyte)((currentDirection + 4) % 8);
                    lengthFollowed += (currentDirection % 2 == 0) ? 1 : Consts.Sqrt2;
                    if (lengthFollowed >= this.RidgeFollowingLength)
                    {
                        break;
                    }
                    // A crossing number other than 2 marks a ridge end or a branch point, so the
                    // walk ends on that pixel.
                    if (this.crossingNumbers[p] != 2)
                    {
                        break;
                    }
                    // Also ends the walk when a foreground neighbour other than pStart is not a
                    // plain ridge pixel. pStart is excluded because the walk begins next to it.
                    bool isCrossed = false;
                    for (sbyte i = 0; i < 8; i++)
                    {
                        int neighIndex = p.GetAtChessboard(i);
                        if (neighIndex != pStart && this.InputImage[neighIndex] == this.Foreground && this.crossingNumbers[neighIndex] != 2)
                        {
                            isCrossed = true;
                            break;
                        }
                    }
                    if (!isCrossed)
                    {
                        continue;
                    }
                    break;
                }
                else
                {
                    break;
                }
            }

            return new ByteAngle(pStart.ToPoint2D(), p.ToPoint2D());
        }

        /// <summary>
        /// Counts value changes going once round the eight neighbours, starting the comparison from
        /// neighbour 7 so the wrap back to neighbour 0 is counted, then halves the count. One
        /// foreground neighbour gives 2 changes and crossing number 1; two separate neighbours give
        /// 4 and 2; three separate branches give 6 and 3. Raw byte values are compared, so the
        /// counts are transitions only in a two-valued image.
        /// </summary>
        private Image<byte> CreateCrossingNumberImage(Image<byte> image)
        {
            Image<byte> result = new Image<byte>(image.Width, image.Height);
            ImageCursor cursor = new ImageCursor(image, 1);
            do
            {
                if (image[cursor] == this.Foreground)
                {
                    int transitionNumber = 0;
                    byte prev = image[cursor.GetAtChessboard(7)];
                    for (sbyte i = 0; i < 8; i++)
                    {
                        byte current = image[cursor.GetAtChessboard(i)];
                        if (current != prev)
                        {
                            prev = current;
                            transitionNumber++;
                        }
                    }
                    result[cursor] = (byte)(transitionNumber / 2);
                }
            }
            while (cursor.MoveNext());

            return result;
        }

    }
}
