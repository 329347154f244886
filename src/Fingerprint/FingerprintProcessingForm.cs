/*
 * Runs the fingerprint image selected in the file list through a fixed chain of stages
 * (orientation, segmentation, enhancement, binarization, thinning and minutia extraction) and
 * shows each intermediate result in its own viewer. The four stage objects are fields that live as
 * long as the form, so parameters edited in a settings dialog are kept and used by every later
 * run. Selecting a file, or confirming a settings dialog, reruns the whole chain from the start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BioLab.GUI.Common;
using BioLab.ImageProcessing;
using BioLab.ImageProcessing.Filtering;
using BioLab.ImageProcessing.Morphology;
using BioLab.ImageProcessing.Topology;
using BioLab.Biometrics.Fingerprint;
using BioLab.Common;
using BioLab.GUI.Forms;
using BioLab.ImageProcessing.Contouring;
using BioLab.Math.Geometry;
using BioLab.Math;
using System.Runtime;
using SistemiBiometrici;

namespace Fingerprint {
    public partial class FingerprintProcessingForm : Form {
        /// <summary>
        /// These instances are the same objects the settings dialogs edit, so changing a parameter
        /// there changes what ProcessFingerprint runs.
        /// </summary>
        private MyGradientOrientationExtraction orientationExtraction = new MyGradientOrientationExtraction();
        private MyFingerprintSegmentation segmentation = new MyFingerprintSegmentation();
        private MyFingerprintEnhancementGabor enhancement = new MyFingerprintEnhancementGabor();
        private MyMinutiaExtractionFromSkeleton extraction = new MyMinutiaExtractionFromSkeleton();

        public FingerprintProcessingForm() {
            InitializeComponent();
            // Must come after InitializeComponent, which sets a fixed FolderPath that this line
            // replaces with the saved folder.
            fileListControlInputImage.FolderPath = Properties.Settings.Default.LastFolder;
        }

        private void fileListControl1_SelectedFileNameChanged(object sender, EventArgs e) {
            ProcessFingerprint();
        }

        /// <summary>
        /// Stage order matters: the orientation image feeds enhancement, and segImage is reused to
        /// mask the enhanced image, the skeleton and the minutia search.
        /// </summary>
        private void ProcessFingerprint() {
            using (WaitCursor waitCursor = new WaitCursor()) {
                //Input image                  
                Image<byte> fingerprint = ImageUtilities.ToByteImage(ImageData.LoadFromFile(fileListControlInputImage.SelectedFileName));
                inputImageViewer.Image = fingerprint;

                //OrientationImage
                orientationExtraction.InputImage = fingerprint;
                var orientationImage = orientationExtraction.Execute();
                orientationViewer.FingerprintImage = fingerprint;
                orientationViewer.OrientationImage = orientationImage;

                //Segmentation
                segmentation.InputImage = fingerprint;
                Image<byte> segImage = segmentation.Execute();
                // The result is not assigned, so segImage itself is filled and every later use of
                // the mask sees the change.
                new ImageBorderFilling<byte>(segImage, 15, 0, true).Run();
                // This difference image is only for display; the later stages use segImage.
                segmentedImageViewer.Image = new ImageArithmetic(fingerprint, segImage, ImageArithmeticOperation.Difference).Execute();

                //Create frequency image
                FrequencyImage freqImage = new FrequencyImage(fingerprint.Width, fingerprint.Height, 1);
                // Every pixel gets the same frequency of 0.2, so enhancement works with one
                // constant value instead of an estimated frequency image.
                for (int i = 0; i < freqImage.PixelCount; i++) freqImage[i] = 0.2;

                enhancement.InputImage = fingerprint;
                enhancement.OrientationImage = orientationImage;
                enhancement.FrequencyImage = freqImage;
                Image<byte> enhImage = enhancement.Execute();

                // The binarized image is built from this masked result, not from the raw
                // enhancement output.
                enhImage = new ImageArithmetic(enhImage, segImage, ImageArithmeticOperation.Difference).Execute();
                enhancedImageViewer.Image = enhImage;

                //Binarize
                ImageBinarization binarization = new ImageBinarization(enhImage, 128);                
                // Pixels are split at the fixed threshold of 128.
                Image<byte> binarizedImage = binarization.Execute();
                binarizedImageViewer.Image = binarizedImage;

                //Skeleton image using Thinning with Hilditch algorithm                
                ThinningHilditch thinning = new ThinningHilditch(binarizedImage, 0);
                Image<byte> thinnedImage = thinning.Execute();
                // Wherever the mask is 0 the skeleton pixel becomes 255; since Foreground is set
                // to 0 below, any skeleton left outside the fingerprint area can't yield minutiae.
                for (int i = 0; i < thinnedImage.PixelCount; i++) if (segImage[i] == 0) thinnedImage[i] = 255;
                thinnedImageViewer.Image = thinnedImage;
                
                //Minutiae extraction
                extraction.InputImage = thinnedImage;
                extraction.FingerprintArea = segImage;
                extraction.Foreground = 0;

                // Result is read only after Run has finished.
                extraction.Run();
                minutiaeTemplateViewer.FingerprintImage = thinnedImage;
                minutiaeTemplateViewer.MinutiaeTemplate = extraction.Result;
                minutiaeTemplateViewerFinal.FingerprintImage = fingerprint;
                minutiaeTemplateViewerFinal.MinutiaeTemplate = extraction.Result;
            }
        }

        /// <summary>
        /// The dialog edits the passed algorithm in place; only on OK is the whole chain rerun, and
        /// on cancel the viewers stay unchanged.
        /// </summary>
        private void OpenImageOperationForm(Algorithm algorithm) {
            using (AlgorithmPreviewForm form = new AlgorithmPreviewForm(algorithm)) {
                if (form.ShowDialog() == DialogResult.OK) {
                    ProcessFingerprint();
                }
            }
        }

        private void buttonOrientationExtractionSettings_Click(object sender, EventArgs e) {
            OpenImageOperationForm(orientationExtraction);
        }

        private void buttonSegmentationSettings_Click(object sender, EventArgs e) {
            OpenImageOperationForm(segmentation);
        }

        private void buttonEnhancementSettings_Click(object sender, EventArgs e) {
            OpenImageOperationForm(enhancement);
        }

        private void buttonExtractionSettings_Click(object sender, EventArgs e) {
            OpenImageOperationForm(extraction);
        }

        private void FingerprintProcessingForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Save writes the folder so the constructor can restore it next time.
            Properties.Settings.Default.LastFolder = fileListControlInputImage.FolderPath;
            Properties.Settings.Default.Save();
        }

        private MinutiaeTemplate ExtractMinutiae(Image<byte> thinnedImage, OrientationImage orientations, Image<int> distImage) {
            List<Minutia> minutiae = new List<Minutia>();
            ImageCursor cursor = new ImageCursor(thinnedImage, 1);
            // Changes the caller's image in place: 255 becomes 1 and any value below 255 becomes 0
            // by integer division, for example 128 / 255 = 0.
            for (int i = 0; i < thinnedImage.PixelCount; i++) thinnedImage[i] = (byte)(thinnedImage[i] / 255);
            do {
                if (thinnedImage[cursor] == 0) {
                    if(distImage[cursor] > 8) {
                    int crossings = 0;
                    for (sbyte i = 1; i <= 8; i++) {
                        // Sums the changes between neighbours taken in order around the pixel, and
                        // i % 8 wraps the last pair back to the first. Each branch leaving the
                        // pixel adds two changes.
                        crossings += Math.Abs(thinnedImage[cursor.GetAtChessboard((sbyte)(i % 8))] - thinnedImage[cursor.GetAtChessboard((sbyte)(i - 1))]);
                    }
                    // Halving gives the branch count: one branch gives 2 / 2 = 1, an ending; three
                    // branches give 6 / 2 = 3, a bifurcation. Any other count adds no minutia.
                    crossings /= 2;

                    // The orientation is sampled at the element that contains this pixel, and both
                    // minutia types take their direction from it.
                    PixelLocation orientLocation = orientations.GetElementLocation(cursor.X, cursor.Y);

                    if (crossings == 1) {
                        Minutia minutia = new Minutia();
                        minutia.Location.X = cursor.X;
                        minutia.Location.Y = cursor.Y;
                        minutia.Direction = new ByteAngle(orientations[orientLocation].Radiants);
                        minutia.Type = MinutiaType.Ending;
                        minutiae.Add(minutia);
                    } else if (crossings == 3) {
                        Minutia minutia = new Minutia();
                        minutia.Location.X = cursor.X;
                        minutia.Location.Y = cursor.Y;
                        minutia.Direction = new ByteAngle(orientations[orientLocation].Radiants);
                        minutia.Type = MinutiaType.Bifurcation;
                        minutiae.Add(minutia);
                    }
                    }
                }
            } while (cursor.MoveNext());
            
            return new MinutiaeTemplate(thinnedImage.Width, thinnedImage.Height, 500, 500, minutiae);
        }
    }
}
