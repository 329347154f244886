// Stand-in for the BioLab framework, which can't be had: a small working replacement written from
// what this program calls (see README.md).
namespace BioLab.GUI.Common {
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the wait cursor from its creation until it is disposed.
    /// </summary>
    public sealed class WaitCursor : IDisposable {
        private readonly Cursor previousCursor = Cursor.Current;

        public WaitCursor() {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose() {
            Cursor.Current = previousCursor;
        }
    }
}

namespace BioLab.GUI.Forms {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using BioLab.Common;

    /// <summary>
    /// Lets the user edit an algorithm's parameters; Cancel puts back the values it had.
    /// </summary>
    public class AlgorithmPreviewForm : Form {
        private readonly Algorithm algorithm;
        private readonly Dictionary<PropertyDescriptor, object> initialValues = new Dictionary<PropertyDescriptor, object>();

        public AlgorithmPreviewForm(Algorithm algorithm) {
            this.algorithm = algorithm;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(algorithm)) {
                if (!property.IsReadOnly) {
                    initialValues[property] = property.GetValue(algorithm);
                }
            }
            Text = algorithm.GetType().Name;
            Size = new System.Drawing.Size(360, 400);
            StartPosition = FormStartPosition.CenterParent;
            Button buttonOk = new Button { Text = "OK", Name = "buttonOk", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button buttonCancel = new Button { Text = "Cancel", Name = "buttonCancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Height = 30, Dock = DockStyle.Bottom, Padding = new Padding(4) };
            buttons.Controls.Add(buttonOk);
            buttons.Controls.Add(buttonCancel);
            Controls.Add(new PropertyGrid { Name = "propertyGrid", Dock = DockStyle.Fill, SelectedObject = algorithm });
            Controls.Add(buttons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e) {
            if (DialogResult != DialogResult.OK) {
                foreach (KeyValuePair<PropertyDescriptor, object> initialValue in initialValues) {
                    initialValue.Key.SetValue(algorithm, initialValue.Value);
                }
            }
            base.OnFormClosed(e);
        }
    }
}

namespace BioLab.GUI.UserControls {
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// The files of a folder that match FileFilter; the user types the folder's path or browses for it.
    /// </summary>
    public class FileListControl : UserControl {
        private readonly TextBox textBoxFolder = new TextBox { Name = "textBoxFolder", Dock = DockStyle.Top };
        private readonly Button buttonBrowse = new Button { Name = "buttonBrowse", Text = "Browse...", Dock = DockStyle.Top };
        private readonly ListBox listBoxFiles = new ListBox { Name = "listBoxFiles", Dock = DockStyle.Fill, IntegralHeight = false };
        private string fileFilter = "*.*";

        public FileListControl() {
            textBoxFolder.TextChanged += (sender, e) => RefreshFiles();
            buttonBrowse.Click += buttonBrowse_Click;
            listBoxFiles.SelectedIndexChanged += listBoxFiles_SelectedIndexChanged;
            Controls.Add(listBoxFiles);
            Controls.Add(buttonBrowse);
            Controls.Add(textBoxFolder);
        }

        /// <summary>
        /// Raised when the user selects a file.
        /// </summary>
        public event EventHandler SelectedFileNameChanged;

        public string FolderPath {
            get { return textBoxFolder.Text; }
            set { textBoxFolder.Text = value; }
        }

        /// <summary>
        /// Patterns separated by semicolons, such as "*.bmp;*.jpg".
        /// </summary>
        public string FileFilter {
            get { return fileFilter; }
            set {
                fileFilter = value;
                RefreshFiles();
            }
        }

        /// <summary>
        /// The full path of the selected file, or null.
        /// </summary>
        public string SelectedFileName {
            get { return listBoxFiles.SelectedItem == null ? null : Path.Combine(FolderPath, (string)listBoxFiles.SelectedItem); }
        }

        private void RefreshFiles() {
            listBoxFiles.Items.Clear();
            if (Directory.Exists(FolderPath)) {
                listBoxFiles.Items.AddRange(fileFilter.Split(';').SelectMany(pattern => Directory.GetFiles(FolderPath, pattern))
                    .Select(Path.GetFileName).Distinct().OrderBy(name => name).ToArray());
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e) {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = FolderPath }) {
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    FolderPath = dialog.SelectedPath;
                }
            }
        }

        private void listBoxFiles_SelectedIndexChanged(object sender, EventArgs e) {
            if (listBoxFiles.SelectedItem != null && SelectedFileNameChanged != null) {
                SelectedFileNameChanged(this, EventArgs.Empty);
            }
        }
    }
}

namespace BioLab.GUI.DataViewers {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using BioLab.ImageProcessing;

    /// <summary>
    /// Draws a grey image as large as the control allows, its proportions kept.
    /// </summary>
    public class ImageViewer : UserControl {
        private Image<byte> image;
        private Bitmap bitmap;

        public ImageViewer() {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Image<byte> Image {
            get { return image; }
            set {
                image = value;
                bitmap = value == null ? null : ToBitmap(value);
                Invalidate();
            }
        }

        /// <summary>
        /// Control pixels per image pixel.
        /// </summary>
        protected float ImageScale {
            get { return Math.Min((float)ClientSize.Width / image.Width, (float)ClientSize.Height / image.Height); }
        }

        /// <summary>
        /// Where the centre of image pixel (x, y) is drawn.
        /// </summary>
        protected PointF ToControl(double x, double y) {
            return new PointF((float)((x + 0.5) * ImageScale), (float)((y + 0.5) * ImageScale));
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (bitmap != null) {
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                e.Graphics.DrawImage(bitmap, 0, 0, image.Width * ImageScale, image.Height * ImageScale);
            }
        }

        private static Bitmap ToBitmap(Image<byte> image) {
            int[] pixels = new int[image.PixelCount];
            for (int i = 0; i < pixels.Length; i++) {
                pixels[i] = unchecked((int)0xFF000000) | image[i] << 16 | image[i] << 8 | image[i];
            }
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            BitmapData data = result.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < image.Height; y++) {
                Marshal.Copy(pixels, y * image.Width, data.Scan0 + y * data.Stride, image.Width);
            }
            result.UnlockBits(data);
            return result;
        }
    }
}

namespace BioLab.Biometrics.GUI {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BioLab.Biometrics.Fingerprint;
    using BioLab.GUI.DataViewers;
    using BioLab.ImageProcessing;

    /// <summary>
    /// A fingerprint image with a short line per element of its orientation image; elements
    /// without an orientation (strength 0) are left out.
    /// </summary>
    public class OrientationImageViewer : ImageViewer {
        private OrientationImage orientationImage;

        public Image<byte> FingerprintImage {
            get { return Image; }
            set { Image = value; }
        }

        public OrientationImage OrientationImage {
            get { return orientationImage; }
            set {
                orientationImage = value;
                Invalidate();
            }
        }

        public Color LineColor { get; set; } = Color.Blue;

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (Image == null || orientationImage == null) {
                return;
            }
            using (Pen pen = new Pen(LineColor)) {
                float length = orientationImage.Step * ImageScale * 0.4f;
                for (int i = 0; i < orientationImage.PixelCount; i++) {
                    var orientation = orientationImage[i];
                    if (orientation.Strength > 0) {
                        PointF centre = ToControl(orientationImage.OffsetX + i % orientationImage.Width * orientationImage.Step, orientationImage.OffsetY + i / orientationImage.Width * orientationImage.Step);
                        float dx = (float)Math.Cos(orientation.Radiants) * length;
                        float dy = -(float)Math.Sin(orientation.Radiants) * length;
                        e.Graphics.DrawLine(pen, centre.X - dx, centre.Y - dy, centre.X + dx, centre.Y + dy);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A fingerprint image with each minutia of MinutiaeTemplate marked: a red circle for a
    /// termination, a green square for a bifurcation, and a line in its direction.
    /// </summary>
    public class MinutiaeTemplateViewer : ImageViewer {
        private MinutiaeTemplate minutiaeTemplate;

        public Image<byte> FingerprintImage {
            get { return Image; }
            set { Image = value; }
        }

        public MinutiaeTemplate MinutiaeTemplate {
            get { return minutiaeTemplate; }
            set {
                minutiaeTemplate = value;
                Invalidate();
            }
        }

        public MinutiaeTemplate ReferenceMinutiaeTemplate { get; set; }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (Image == null || minutiaeTemplate == null) {
                return;
            }
            foreach (Minutia minutia in minutiaeTemplate) {
                using (Pen pen = new Pen(minutia.Type == MinutiaType.Bifurcation ? Color.LimeGreen : Color.Red, 2)) {
                    PointF centre = ToControl(minutia.Location.X, minutia.Location.Y);
                    float radius = Math.Max(4, 3 * ImageScale);
                    double direction = minutia.Direction.Byte * Math.PI / 128;
                    if (minutia.Type == MinutiaType.Bifurcation) {
                        e.Graphics.DrawRectangle(pen, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
                    } else {
                        e.Graphics.DrawEllipse(pen, centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
                    }
                    e.Graphics.DrawLine(pen, centre, new PointF(centre.X + (float)Math.Cos(direction) * 3 * radius, centre.Y - (float)Math.Sin(direction) * 3 * radius));
                }
            }
        }
    }
}
