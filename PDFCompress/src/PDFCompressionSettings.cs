using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace PDFCompress
{
    /// <summary>
    /// Represents the compression settings.
    /// </summary>
    public class PDFCompressionSettings
    {
        /// <summary>
        /// Resets top-level values and every nested codec settings object to their defaults.
        /// </summary>
        public void Clear()
        {
            JPEGQuality = 70;
            JPEGSaveAsGrayscale = false;
            // Clear sets ZIP level 9, but Load's fallback for a missing attribute is 6, so the two
            // defaults differ.
            ZIPCompressionLevel = 9;
            JBIG2UseGlobals = true;
            GenerateAlphaChannelForTransparentImages = true;
            ColorJPEGSettings.Clear();
            GrayJPEGSettings.Clear();
            JBIG2Settings.Clear();
            ColorJPEG2000Settings.Clear();
            GrayJPEG2000Settings.Clear();
        }

        /// <summary>
        /// Copies compression settings to specified compression settings.
        /// </summary>
        /// <param name="newSettings">Settings where content of the current settings will be copied.</param>
        public void CopyTo(PDFCompressionSettings newSettings)
        {
            newSettings.JPEGQuality = this.JPEGQuality;
            newSettings.JPEGSaveAsGrayscale = this.JPEGSaveAsGrayscale;
            newSettings.ZIPCompressionLevel = this.ZIPCompressionLevel;
            newSettings.JBIG2UseGlobals = this.JBIG2UseGlobals;
            newSettings.GenerateAlphaChannelForTransparentImages = this.GenerateAlphaChannelForTransparentImages;
            // Nested settings are copied into the target's existing objects, not shared, so later
            // edits to one side do not affect the other.
            this.ColorJPEGSettings.CopyTo(newSettings.ColorJPEGSettings);
            this.GrayJPEGSettings.CopyTo(newSettings.GrayJPEGSettings);
            this.JBIG2Settings.CopyTo(newSettings.JBIG2Settings);
            this.ColorJPEG2000Settings.CopyTo(newSettings.ColorJPEG2000Settings);
            this.GrayJPEG2000Settings.CopyTo(newSettings.GrayJPEG2000Settings);
        }
        
        /// <summary>
        /// Loads settings from xml element.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Load(XmlElement xe)
        {
            JPEGQuality = PDFOptimizerSettings.GetAttribute(xe, "jpeg-quality", 70);
            JPEGSaveAsGrayscale = PDFOptimizerSettings.GetAttribute(xe, "jpeg-save-gray-scale", false);
            // A missing attribute gives level 6, not the 9 used by Clear and the initializer.
            ZIPCompressionLevel = PDFOptimizerSettings.GetAttribute(xe, "zip-compression-level", 6);
            JBIG2UseGlobals = PDFOptimizerSettings.GetAttribute(xe, "jbig2-use-globals", true);
            // The attribute name is kept exactly as spelled so Load and Save keep matching each
            // other and stored files.
            GenerateAlphaChannelForTransparentImages = PDFOptimizerSettings.GetAttribute(xe, "generate-alpha-channel-for-transparent-tmages", true);

            // Each nested element is optional; when it is missing, the nested settings are reset
            // rather than left as they were.
            XmlElement xe2 = xe["color-jpeg-settings"];
            if (xe2 == null)
                ColorJPEGSettings.Clear();
            else
                ColorJPEGSettings.Load(xe2);

            xe2 = xe["gray-jpeg-settings"];
            if (xe2 == null)
                GrayJPEGSettings.Clear();
            else
                GrayJPEGSettings.Load(xe2);

            // The JBIG2 element is named "jbig-settings"; Save uses the same name.
            XmlElement xe3 = xe["jbig-settings"];
            if (xe3 == null)
                JBIG2Settings.Clear();
            else
                JBIG2Settings.Load(xe3);

            XmlElement xe4 = xe["color-jpeg2000-settings"];
            if (xe4 == null)
                ColorJPEG2000Settings.Clear();
            else
                ColorJPEG2000Settings.Load(xe4);

            xe4 = xe["gray-jpeg2000-settings"];
            if (xe4 == null)
                GrayJPEG2000Settings.Clear();
            else
                GrayJPEG2000Settings.Load(xe4);
        }

        /// <summary>
        /// Saves settings to xml element.
        /// </summary>
        /// <param name="xe">The Xml element.</param>
        public void Save(XmlElement xe)
        {
            PDFOptimizerSettings.SetAttribute(xe, "jpeg-quality", JPEGQuality);
            PDFOptimizerSettings.SetAttribute(xe, "jpeg-save-gray-scale", JPEGSaveAsGrayscale);
            PDFOptimizerSettings.SetAttribute(xe, "zip-compression-level", ZIPCompressionLevel);
            PDFOptimizerSettings.SetAttribute(xe, "jbig2-use-globals", JBIG2UseGlobals);
            PDFOptimizerSettings.SetAttribute(xe, "generate-alpha-channel-for-transparent-tmages", GenerateAlphaChannelForTransparentImages);

            // An existing child element is reused and only its attributes overwritten, so saving
            // twice does not add duplicate children.
            XmlElement xe2 = xe["color-jpeg-settings"];
            if (xe2 == null)
            {
                // New child elements must be created through the owner document before they can be
                // appended to this element.
                xe2 = xe.OwnerDocument.CreateElement("color-jpeg-settings");
                xe.AppendChild(xe2);
            }
            ColorJPEGSettings.Save(xe2);

            xe2 = xe["gray-jpeg-settings"];
            if (xe2 == null)
            {
                xe2 = xe.OwnerDocument.CreateElement("gray-jpeg-settings");
                xe.AppendChild(xe2);
            }
            GrayJPEGSettings.Save(xe2);

            XmlElement xe3 = xe["jbig-settings"];
            if (xe3 == null)
            {
                xe3 = xe.OwnerDocument.CreateElement("jbig-settings");
                xe.AppendChild(xe3);
            }
            JBIG2Settings.Save(xe3);

            XmlElement xe4 = xe["color-jpeg2000-settings"];
            if (xe4 == null)
            {
                xe4 = xe.OwnerDocument.CreateElement("color-jpeg2000-settings");
                xe.AppendChild(xe4);
            }
            ColorJPEG2000Settings.Save(xe4);

            xe4 = xe["gray-jpeg2000-settings"];
            if (xe4 == null)
            {
                xe4 = xe.OwnerDocument.CreateElement("gray-jpeg2000-settings");
                xe.AppendChild(xe4);
            }
            GrayJPEG2000Settings.Save(xe4);
        }




        /// <summary>
        /// The image should be decoded after ZIP decoding and saved with JPEG (if the image is not a mask).
        /// </summary>
        /// <remarks>
        /// The JPEG content should be decoded with PDF ZIP decoder before the JPEG data is sent to JPEG decoder.
        /// </remarks>
        public int JPEGQuality {get; set;} = 70;
        /// <summary>
        /// Value containing the settings of compression for the color images in JPEG-format
        /// </summary>
        public JPEGEncoderSettings ColorJPEGSettings {get; set;} = new JPEGEncoderSettings();
        /// <summary>
        /// Value containing the settings of compression for the grayscale images in JPEG-format
        /// </summary>
        public JPEGEncoderSettings GrayJPEGSettings { get; set; } = new JPEGEncoderSettings();

        /// <summary>
        /// JPEG image should be saved as grayscale, can affect only images with "DeviceRGB", "Lab", "DeviceCMYK" color space.
        /// </summary>
        /// <remarks>
        /// The JPEG content should be decoded with PDF ZIP decoder before the JPEG data is sent to JPEG decoder.
        /// </remarks>
        public bool JPEGSaveAsGrayscale { get; set; } = false;
        
        /// <summary>
        /// Compression level for ZIP filter.
        /// </summary>
        /// <remarks>
        /// Valid values for the ZIP content encoder are 1 to 9, where 1 == fastest and least compressed,
        /// 9 == slowest and most compressed.
        /// </remarks>
        public int ZIPCompressionLevel { get; set; } = 9;

        /// <summary>
        /// JBIG2 global data can be used for compression of all images.
        /// </summary>
        /// <remarks>
        /// To use global data, you should set "JBig2UseGlobals" equals true.
        /// </remarks>
        public bool JBIG2UseGlobals { get; set; } = true;
        /// <summary>
        /// Gets/sets a JBIG2 encoding parameters
        /// </summary>
        public JBIG2EncoderSettings JBIG2Settings { get; set; } = new JBIG2EncoderSettings();

        /// <summary>
        /// SMask must be generated for transparent images.
        /// </summary>
        public bool GenerateAlphaChannelForTransparentImages { get; set; } = true;

        /// <summary>
        /// Value containing the settings of compression for the color images in Jpeg2000-format
        /// </summary>
        public JPEG2000EncoderSettings ColorJPEG2000Settings { get; set; } = new JPEG2000EncoderSettings(true);
        /// <summary>
        /// Value containing the settings of compression for the grayscale images in Jpeg2000-format
        /// </summary>
        public JPEG2000EncoderSettings GrayJPEG2000Settings { get; set; } = new JPEG2000EncoderSettings(false);
    }
}
