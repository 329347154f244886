/*
 * Tests that drive the fingerprint processing form only through its named controls. Each test
 * writes a fresh temporary folder into the folder text box, then reads or selects entries in the
 * file list and checks what the form's viewers show. The images come from FingerprintImages, so
 * the final template can be checked against its known termination and bifurcation points.
 * Parameter dialogs are answered by AnswerDialog, which arms a timer before the click. The last
 * test closes one form and opens another, so whatever the first stores on close must be read back
 * by the second.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BioLab.Biometrics.Fingerprint;
using BioLab.Biometrics.GUI;
using BioLab.GUI.DataViewers;
using BioLab.GUI.Forms;
using Xunit;
using static Fingerprint.Tests.FingerprintImages;

namespace Fingerprint.Tests {
    public class FingerprintProcessingFormTests {
        [Fact]
        public void TypedFolderListsOnlyItsImages() {
            // The files are empty, so the list can only be built from their names; notes.txt is
            // the one name it must leave out.
            string folder = CreateFolder("a.bmp", "b.jpg", "c.tif", "notes.txt");
            using (FingerprintProcessingForm form = new FingerprintProcessingForm()) {
                Find<TextBox>(form, "textBoxFolder").Text = folder;
                Assert.Equal(new[] { "a.bmp", "b.jpg", "c.tif" }, Find<ListBox>(form, "listBoxFiles").Items.Cast<string>());
            }
        }

        [Fact]
        public void SelectedImageShowsEveryStageAndItsMinutiae() {
            string folder = CreateFolder();
            Create(false, Color.White).Save(Path.Combine(folder, "1.bmp"), ImageFormat.Bmp);
            // The second image is curved, tinted and saved as TIFF, so the same two minutiae must
            // come out across ridge shape, colour and file format.
            Create(true, Color.Orange).Save(Path.Combine(folder, "2.tif"), ImageFormat.Tiff);
            using (FingerprintProcessingForm form = new FingerprintProcessingForm()) {
                Find<TextBox>(form, "textBoxFolder").Text = folder;
                ListBox files = Find<ListBox>(form, "listBoxFiles");
                MinutiaeTemplateViewer result = Find<MinutiaeTemplateViewer>(form, "minutiaeTemplateViewerFinal");
                foreach (int file in new[] { 0, 1 }) {
                    files.SelectedIndex = file;
                    // Exactly two: any extra minutia, even a spurious one near the edge of the
                    // disc, fails the test.
                    Assert.Equal(2, result.MinutiaeTemplate.Count);
                    AssertMinutia(result.MinutiaeTemplate, MinutiaType.Termination, Termination);
                    AssertMinutia(result.MinutiaeTemplate, MinutiaType.Bifurcation, Bifurcation);
                    Assert.All(new[] { "inputImageViewer", "segmentedImageViewer", "enhancedImageViewer", "binarizedImageViewer", "thinnedImageViewer" },
                        name => Assert.NotNull(Find<ImageViewer>(form, name).Image));
                }
            }
        }

        [Fact]
        public void ParametersOkRunsAgainWithTheNewValueAndCancelKeepsTheOld() {
            string folder = CreateFolder();
            Create(false, Color.White).Save(Path.Combine(folder, "1.bmp"), ImageFormat.Bmp);
            Create(true, Color.White).Save(Path.Combine(folder, "2.bmp"), ImageFormat.Bmp);
            using (FingerprintProcessingForm form = new FingerprintProcessingForm()) {
                form.Show();
                Find<TextBox>(form, "textBoxFolder").Text = folder;
                ListBox files = Find<ListBox>(form, "listBoxFiles");
                files.SelectedIndex = 0;
                Find<TabControl>(form, "tabControlInputImage").SelectedIndex = 1;
                OrientationImageViewer viewer = Find<OrientationImageViewer>(form, "orientationViewer");
                Button parameters = Find<Button>(form, "buttonOrientationExtractionSettings");

                // The timer is armed before the click because the click only returns once the
                // dialog has been answered and closed.
                AnswerDialog("Step", 12, "buttonOk");
                parameters.PerformClick();
                OrientationImage changed = viewer.OrientationImage;
                // A step of 12 can only come from a new run with the value set in the dialog.
                Assert.Equal(12, changed.Step);

                AnswerDialog("Step", 4, "buttonCancel");
                parameters.PerformClick();
                // Assert.Same demands the very same object, so Cancel must not run the extraction
                // again.
                Assert.Same(changed, viewer.OrientationImage);

                files.SelectedIndex = 1;
                // The accepted step also applies to the next selected image.
                Assert.Equal(12, viewer.OrientationImage.Step);
            }
        }

        [Fact]
        public void FolderListedAtCloseIsListedAtTheNextStart() {
            string folder = CreateFolder("1.bmp");
            using (FingerprintProcessingForm form = new FingerprintProcessingForm()) {
                form.Show();
                Find<TextBox>(form, "textBoxFolder").Text = folder;
                // Closing the form is what stores the folder in the settings.
                form.Close();
            }
            // Reloading drops the in-memory values, so the second form sees only what was stored.
            Properties.Settings.Default.Reload();
            using (FingerprintProcessingForm form = new FingerprintProcessingForm()) {
                Assert.Equal(new[] { "1.bmp" }, Find<ListBox>(form, "listBoxFiles").Items.Cast<string>());
            }
        }

        private static void AssertMinutia(MinutiaeTemplate template, MinutiaType type, Point location) {
            Minutia minutia = template.Single(m => m.Type == type);
            // A tolerance of 8 pixels is one ridge period; the later cast to sbyte turns byte
            // directions above 127 into negatives, so the range is a window of 20 on each side of
            // 0.
            Assert.InRange(minutia.Location.X, location.X - 8, location.X + 8);
            Assert.InRange(minutia.Location.Y, location.Y - 8, location.Y + 8);
            // Both open to the right: the direction runs along the ridge, towards the x axis.
            Assert.InRange((sbyte)minutia.Direction.Byte, -20, 20);
        }

        /// <summary>
        /// Once the next dialog opens, sets one property in its grid and presses one of its buttons.
        /// </summary>
        private static void AnswerDialog(string property, object value, string button) {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while the dialog's
            // message loop runs.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) => {
                AlgorithmPreviewForm dialog = Application.OpenForms.OfType<AlgorithmPreviewForm>().FirstOrDefault();
                if (dialog != null) {
                    // Disposing at the first dialog found means each call answers exactly one
                    // dialog.
                    timer.Dispose();
                    PropertyGrid grid = Find<PropertyGrid>(dialog, "propertyGrid");
                    GridItem root = grid.SelectedGridItem;
                    // The selected item may sit at any depth, so the code climbs to the root
                    // first.
                    while (root.Parent != null) {
                        root = root.Parent;
                    }
                    // Properties sit two levels down, under their categories; Single throws if the
                    // label is missing or appears twice.
                    GridItem item = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).Single(i => i.Label == property);
                    item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
                    Find<Button>(dialog, button).PerformClick();
                }
            };
            timer.Start();
        }
    }
}
