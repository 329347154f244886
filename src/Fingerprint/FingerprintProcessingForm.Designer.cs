namespace Fingerprint {
    partial class FingerprintProcessingForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.fileListControlInputImage = new BioLab.GUI.UserControls.FileListControl();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.minutiaeTemplateViewerFinal = new BioLab.Biometrics.GUI.MinutiaeTemplateViewer();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.buttonExtractionSettings = new System.Windows.Forms.Button();
            this.minutiaeTemplateViewer = new BioLab.Biometrics.GUI.MinutiaeTemplateViewer();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.thinnedImageViewer = new BioLab.GUI.DataViewers.ImageViewer();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.binarizedImageViewer = new BioLab.GUI.DataViewers.ImageViewer();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.buttonEnhancementSettings = new System.Windows.Forms.Button();
            this.enhancedImageViewer = new BioLab.GUI.DataViewers.ImageViewer();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.buttonSegmentationSettings = new System.Windows.Forms.Button();
            this.segmentedImageViewer = new BioLab.GUI.DataViewers.ImageViewer();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttonOrientationExtractionSettings = new System.Windows.Forms.Button();
            this.orientationViewer = new BioLab.Biometrics.GUI.OrientationImageViewer();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.inputImageViewer = new BioLab.GUI.DataViewers.ImageViewer();
            this.tabControlInputImage = new System.Windows.Forms.TabControl();
            this.tabPage8.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabControlInputImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileListControlInputImage
            // 
            this.fileListControlInputImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.fileListControlInputImage.FileFilter = "*.bmp;*.jpg;*.tif;*.tiff";
            this.fileListControlInputImage.FolderPath = "d:\\testdb\\fingerprint";
            this.fileListControlInputImage.Location = new System.Drawing.Point(13, 13);
            this.fileListControlInputImage.MinimumSize = new System.Drawing.Size(129, 279);
            this.fileListControlInputImage.Name = "fileListControlInputImage";
            this.fileListControlInputImage.Size = new System.Drawing.Size(146, 594);
            this.fileListControlInputImage.TabIndex = 0;
            this.fileListControlInputImage.SelectedFileNameChanged += new System.EventHandler(this.fileListControl1_SelectedFileNameChanged);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.minutiaeTemplateViewerFinal);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(586, 537);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Result";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // minutiaeTemplateViewerFinal
            // 
            this.minutiaeTemplateViewerFinal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.minutiaeTemplateViewerFinal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.minutiaeTemplateViewerFinal.FingerprintImage = null;
            this.minutiaeTemplateViewerFinal.Location = new System.Drawing.Point(3, 3);
            this.minutiaeTemplateViewerFinal.MinutiaeTemplate = null;
            this.minutiaeTemplateViewerFinal.Name = "minutiaeTemplateViewerFinal";
            this.minutiaeTemplateViewerFinal.ReferenceMinutiaeTemplate = null;
            this.minutiaeTemplateViewerFinal.Size = new System.Drawing.Size(580, 531);
            this.minutiaeTemplateViewerFinal.TabIndex = 0;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.buttonExtractionSettings);
            this.tabPage7.Controls.Add(this.minutiaeTemplateViewer);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(586, 537);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Minutiae";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // buttonExtractionSettings
            // 
            this.buttonExtractionSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExtractionSettings.Location = new System.Drawing.Point(6, 508);
            this.buttonExtractionSettings.Name = "buttonExtractionSettings";
            this.buttonExtractionSettings.Size = new System.Drawing.Size(102, 23);
            this.buttonExtractionSettings.TabIndex = 4;
            this.buttonExtractionSettings.Text = "Parameters...";
            this.buttonExtractionSettings.UseVisualStyleBackColor = true;
            this.buttonExtractionSettings.Click += new System.EventHandler(this.buttonExtractionSettings_Click);
            // 
            // minutiaeTemplateViewer
            // 
            this.minutiaeTemplateViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.minutiaeTemplateViewer.BackColor = System.Drawing.SystemColors.Control;
            this.minutiaeTemplateViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.minutiaeTemplateViewer.FingerprintImage = null;
            this.minutiaeTemplateViewer.Location = new System.Drawing.Point(6, 6);
            this.minutiaeTemplateViewer.MinutiaeTemplate = null;
            this.minutiaeTemplateViewer.Name = "minutiaeTemplateViewer";
            this.minutiaeTemplateViewer.ReferenceMinutiaeTemplate = null;
            this.minutiaeTemplateViewer.Size = new System.Drawing.Size(574, 496);
            this.minutiaeTemplateViewer.TabIndex = 0;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.thinnedImageViewer);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(586, 537);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Thinning";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // thinnedImageViewer
            // 
            this.thinnedImageViewer.BackColor = System.Drawing.SystemColors.Control;
            this.thinnedImageViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.thinnedImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thinnedImageViewer.Location = new System.Drawing.Point(3, 3);
            this.thinnedImageViewer.Name = "thinnedImageViewer";
            this.thinnedImageViewer.Size = new System.Drawing.Size(580, 531);
            this.thinnedImageViewer.TabIndex = 0;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.binarizedImageViewer);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(586, 537);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Binarization";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // binarizedImageViewer
            // 
            this.binarizedImageViewer.BackColor = System.Drawing.SystemColors.Control;
            this.binarizedImageViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.binarizedImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.binarizedImageViewer.Location = new System.Drawing.Point(3, 3);
            this.binarizedImageViewer.Name = "binarizedImageViewer";
            this.binarizedImageViewer.Size = new System.Drawing.Size(580, 531);
            this.binarizedImageViewer.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.buttonEnhancementSettings);
            this.tabPage4.Controls.Add(this.enhancedImageViewer);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(586, 537);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Enhancement";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // buttonEnhancementSettings
            // 
            this.buttonEnhancementSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonEnhancementSettings.Location = new System.Drawing.Point(6, 508);
            this.buttonEnhancementSettings.Name = "buttonEnhancementSettings";
            this.buttonEnhancementSettings.Size = new System.Drawing.Size(102, 23);
            this.buttonEnhancementSettings.TabIndex = 3;
            this.buttonEnhancementSettings.Text = "Parameters...";
            this.buttonEnhancementSettings.UseVisualStyleBackColor = true;
            this.buttonEnhancementSettings.Click += new System.EventHandler(this.buttonEnhancementSettings_Click);
            // 
            // enhancedImageViewer
            // 
            this.enhancedImageViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.enhancedImageViewer.BackColor = System.Drawing.SystemColors.Control;
            this.enhancedImageViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.enhancedImageViewer.Location = new System.Drawing.Point(3, 3);
            this.enhancedImageViewer.Name = "enhancedImageViewer";
            this.enhancedImageViewer.Size = new System.Drawing.Size(575, 500);
            this.enhancedImageViewer.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.buttonSegmentationSettings);
            this.tabPage3.Controls.Add(this.segmentedImageViewer);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(586, 537);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Segmetation";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // buttonSegmentationSettings
            // 
            this.buttonSegmentationSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSegmentationSettings.Location = new System.Drawing.Point(6, 508);
            this.buttonSegmentationSettings.Name = "buttonSegmentationSettings";
            this.buttonSegmentationSettings.Size = new System.Drawing.Size(102, 23);
            this.buttonSegmentationSettings.TabIndex = 2;
            this.buttonSegmentationSettings.Text = "Parameters...";
            this.buttonSegmentationSettings.UseVisualStyleBackColor = true;
            this.buttonSegmentationSettings.Click += new System.EventHandler(this.buttonSegmentationSettings_Click);
            // 
            // segmentedImageViewer
            // 
            this.segmentedImageViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.segmentedImageViewer.BackColor = System.Drawing.SystemColors.Control;
            this.segmentedImageViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.segmentedImageViewer.Location = new System.Drawing.Point(3, 3);
            this.segmentedImageViewer.Name = "segmentedImageViewer";
            this.segmentedImageViewer.Size = new System.Drawing.Size(575, 500);
            this.segmentedImageViewer.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.buttonOrientationExtractionSettings);
            this.tabPage2.Controls.Add(this.orientationViewer);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(586, 537);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Orientation image";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // buttonOrientationExtractionSettings
            // 
            this.buttonOrientationExtractionSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOrientationExtractionSettings.Location = new System.Drawing.Point(6, 508);
            this.buttonOrientationExtractionSettings.Name = "buttonOrientationExtractionSettings";
            this.buttonOrientationExtractionSettings.Size = new System.Drawing.Size(102, 23);
            this.buttonOrientationExtractionSettings.TabIndex = 1;
            this.buttonOrientationExtractionSettings.Text = "Parameters...";
            this.buttonOrientationExtractionSettings.UseVisualStyleBackColor = true;
            this.buttonOrientationExtractionSettings.Click += new System.EventHandler(this.buttonOrientationExtractionSettings_Click);
            // 
            // orientationViewer
            // 
            this.orientationViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.orientationViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.orientationViewer.FingerprintImage = null;
            this.orientationViewer.LineColor = System.Drawing.Color.Blue;
            this.orientationViewer.Location = new System.Drawing.Point(6, 6);
            this.orientationViewer.Name = "orientationViewer";
            this.orientationViewer.OrientationImage = null;
            this.orientationViewer.Size = new System.Drawing.Size(575, 500);
            this.orientationViewer.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.inputImageViewer);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(586, 537);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Input image";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // inputImageViewer
            // 
            this.inputImageViewer.BackColor = System.Drawing.SystemColors.Control;
            this.inputImageViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inputImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputImageViewer.Location = new System.Drawing.Point(3, 3);
            this.inputImageViewer.Name = "inputImageViewer";
            this.inputImageViewer.Size = new System.Drawing.Size(580, 531);
            this.inputImageViewer.TabIndex = 0;
            // 
            // tabControlInputImage
            // 
            this.tabControlInputImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlInputImage.Controls.Add(this.tabPage1);
            this.tabControlInputImage.Controls.Add(this.tabPage2);
            this.tabControlInputImage.Controls.Add(this.tabPage3);
            this.tabControlInputImage.Controls.Add(this.tabPage4);
            this.tabControlInputImage.Controls.Add(this.tabPage5);
            this.tabControlInputImage.Controls.Add(this.tabPage6);
            this.tabControlInputImage.Controls.Add(this.tabPage7);
            this.tabControlInputImage.Controls.Add(this.tabPage8);
            this.tabControlInputImage.Location = new System.Drawing.Point(165, 44);
            this.tabControlInputImage.Name = "tabControlInputImage";
            this.tabControlInputImage.SelectedIndex = 0;
            this.tabControlInputImage.Size = new System.Drawing.Size(594, 563);
            this.tabControlInputImage.TabIndex = 1;
            // 
            // FingerprintProcessingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 619);
            this.Controls.Add(this.tabControlInputImage);
            this.Controls.Add(this.fileListControlInputImage);
            this.Name = "FingerprintProcessingForm";
            this.Text = "Fingerprint processing";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FingerprintProcessingForm_FormClosed);
            this.tabPage8.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabControlInputImage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BioLab.GUI.UserControls.FileListControl fileListControlInputImage;
        private System.Windows.Forms.TabPage tabPage8;
        private BioLab.Biometrics.GUI.MinutiaeTemplateViewer minutiaeTemplateViewerFinal;
        private System.Windows.Forms.TabPage tabPage7;
        private BioLab.Biometrics.GUI.MinutiaeTemplateViewer minutiaeTemplateViewer;
        private System.Windows.Forms.TabPage tabPage6;
        private BioLab.GUI.DataViewers.ImageViewer thinnedImageViewer;
        private System.Windows.Forms.TabPage tabPage5;
        private BioLab.GUI.DataViewers.ImageViewer binarizedImageViewer;
        private System.Windows.Forms.TabPage tabPage4;
        private BioLab.GUI.DataViewers.ImageViewer enhancedImageViewer;
        private System.Windows.Forms.TabPage tabPage3;
        private BioLab.GUI.DataViewers.ImageViewer segmentedImageViewer;
        private System.Windows.Forms.TabPage tabPage2;
        private BioLab.Biometrics.GUI.OrientationImageViewer orientationViewer;
        private System.Windows.Forms.TabPage tabPage1;
        private BioLab.GUI.DataViewers.ImageViewer inputImageViewer;
        private System.Windows.Forms.TabControl tabControlInputImage;
        private System.Windows.Forms.Button buttonOrientationExtractionSettings;
        private System.Windows.Forms.Button buttonSegmentationSettings;
        private System.Windows.Forms.Button buttonEnhancementSettings;
        private System.Windows.Forms.Button buttonExtractionSettings;
    }
}
