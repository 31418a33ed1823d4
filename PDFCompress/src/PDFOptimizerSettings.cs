/*
 * Holds PDF optimizer options and the routines that apply them to a document reached through a
 * PdfDocumentAnalyzer. Options are stored as attributes of one XML element plus five child
 * elements for the compression settings and the per-image-kind settings. Booleans are written as
 * "yes"/"no" and floating values in invariant culture, so Save output reads back through Load.
 * Each Internal method performs one optimization pass on the analyzer's document, and several call
 * the analyzer's Clear after they change the document. The image passes share GetImageResources,
 * which sorts images into bitonal, gray, indexed and color kinds and filters them by a flag mask.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using System.Globalization;
using Vintasoft.Imaging;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.ImageProcessing;
using Vintasoft.Imaging.ImageProcessing.Info;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Fonts;
using Vintasoft.Imaging.Pdf.Tree.Annotations;
using Vintasoft.Imaging.Pdf.Content.ImageExtraction;

namespace PDFCompress
{
    /// <summary>
    /// Bundles every option of one optimization run: Clear resets the values, CopyTo transfers them
    /// to another instance, and Load and Save round-trip them through XML.
    /// </summary>
    public class PDFOptimizerSettings
    {
        // Serialization helper functions
        // -----------------------------------------------
        internal static void SetAttribute(XmlElement xe, string name, string value)
        {
            // Reuses an existing attribute when there is one, so repeated saves into the same
            // element overwrite values instead of adding duplicates. OwnerDocument is needed
            // because attributes are created by the document, not by the element.
            XmlAttribute xa = xe.Attributes[name];
            if (xa == null)
            {
                xa = xe.OwnerDocument.CreateAttribute(name);
                xe.Attributes.Append(xa);
            }

            xa.Value = value;
        }

        internal static void SetAttribute(XmlElement xe, string name, int value)
        {
            SetAttribute(xe, name, value.ToString());
        }

        internal static void SetAttribute(XmlElement xe, string name, bool value)
        {
            // Booleans are stored as the words "yes" and "no", matching the bool GetAttribute
            // overload, which treats only the exact text "yes" as true.
            SetAttribute(xe, name, value ? "yes" : "no");
        }

        internal static void SetAttribute(XmlElement xe, string name, double value)
        {
            // Invariant culture keeps the decimal point as "." on any machine locale, so 5.5 is
            // written as "5.5" and parsed back by the double GetAttribute overload, which also
            // uses invariant culture.
            SetAttribute(xe, name, value.ToString(CultureInfo.InvariantCulture));
        }

        // Deserialization helper functions
        // ------------------------------
        internal static string GetAttribute(XmlElement xe, string name, string def)
        {
            // Returns the caller's default only when the attribute is absent; a present but empty
            // attribute returns the empty string.
            if (xe.HasAttribute(name))
                def = xe.Attributes[name].Value;

            return def;
        }

        internal static bool GetAttribute(XmlElement xe, string name, bool def)
        {
            // The default is turned into "yes"/"no" first, so a missing attribute returns it
            // unchanged; any other text, such as "true" or "Yes", reads as false.
            return GetAttribute(xe, name, def ? "yes" : "no") == "yes";
        }

        internal static int GetAttribute(XmlElement xe, string name, int def)
        {
            string value = GetAttribute(xe, name, "");
            // Empty or missing text keeps the default. When the text is present but is not a valid
            // integer, TryParse writes 0 into def, so the result is 0 rather than the default.
            if (value.Length > 0)
            {
                int.TryParse(value, out def);
            }

            return def;
        }

        /// <summary>
        /// Child elements are looked up by name, so their order in the XML does not matter, and a
        /// missing one leaves the matching sub-settings object as it was. Each top-level value
        /// falls back to the default given in its GetAttribute call when its attribute is absent.
        /// </summary>
        public void Load(XmlElement xe)
        {
            XmlElement setting;

            setting = xe["compression-settings"];
            if (setting != null)
                CompressionSettings.Load(setting);

            setting = xe["color-image-settings"];
            if (setting != null)
                ColorImageSettings.Load(setting);

            setting = xe["palette256-image-settings"];
            if (setting != null)
                Palette256ImageSettings.Load(setting);

            setting = xe["gray-image-settings"];
            if (setting != null)
                GrayImageSettings.Load(setting);

            setting = xe["bw-image-settings"];
            if (setting != null)
                BWImageSettings.Load(setting);

            PDFFormat = "1.5";
            CompressXref = true;
            Binary = false;

            // Enums are stored as their integer values; this fallback combines none, zip and rle,
            // which is 1 + 16 + 32 = 49.
            ResourcesCompression = (PDFCompressionTypes)GetAttribute(xe, "resources-compression", (int)PDFCompressionTypes.none | (int)PDFCompressionTypes.zip | (int)PDFCompressionTypes.rle);
            ResourcesCompressionImageTypes = (ImageResourceType)GetAttribute(xe, "resources-compression-image-types", 15);
            ResourcesCompressionImageDetection = (ImageResourceType)GetAttribute(xe, "resources-compression-image-detection", 6);
            // Floating values are read through the double overload and narrowed to float. The
            // attribute name must match the one Save writes character for character.
            DetectionInaccuracy = (float)GetAttribute(xe, "detection_innacuracy", 5d);
            OptimizeResolutionImageTypes = (ImageResourceType)GetAttribute(xe, "optimize-resolution-image-types", 15);
            OptimizeResolutionImageTypesDefault = (ImageResourceType)GetAttribute(xe, "optimize-resolution-image-types-default", 0);
            OptimizeResolutionImageInacurracy = (float)GetAttribute(xe, "optimize-resolution-image-inacurracy", 0d);
            RemoveMetadata = GetAttribute(xe, "remove-metadata", false);
            RemoveBookmarks = GetAttribute(xe, "remove-bookmarks", false);
            RemoveEmbeddedThumbnails = GetAttribute(xe, "remove-embedded-thumbnails", true);
            ChangeResourcesCompression = GetAttribute(xe, "change-resources-compression", true);
            RemoveUnusedResources = GetAttribute(xe, "remove-unused-resources", true);
            RemoveDuplicateResources = GetAttribute(xe, "remove-duplicate-resources", true);
            RemoveAnnotations = GetAttribute(xe, "remove-annotations", false);
            CompressImages = GetAttribute(xe, "compress-images", true);
            DefaultCompressImages = GetAttribute(xe, "default-compress-images", false);
            RemoveUnusedNames = GetAttribute(xe, "remove-unused-names", true);
            RemoveInvalidBookmarks = GetAttribute(xe, "remove-invalid-bookmarks", true);
            RemoveInvalidLinks = GetAttribute(xe, "remove-invalid-links", true);
            OptimizeImagesColorDepth = GetAttribute(xe, "optimize-images-color-depth", true);
            DefaultImagesColorDepth = GetAttribute(xe, "default-images-color-depth", true);
            RemoveDocumentInformation = GetAttribute(xe, "remove-document-information", false);
            SubsetFonts = GetAttribute(xe, "subset-fonts", true);
            RemoveFileAttachments = GetAttribute(xe, "remove-file-attachments", false);
            RemoveUnusedPages = GetAttribute(xe, "remove-unused-pages", true);

            // These four are read as raw strings, so the same exact-"yes" rule as the bool
            // overload applies; pdf-format is kept verbatim, for example "1.5".
            UseDefault = GetAttribute(xe, "use-default", "no") == "yes";
            PDFFormat = GetAttribute(xe, "pdf-format", "1.5");
            CompressXref = GetAttribute(xe, "compress-xref", "yes") == "yes";
            Binary = GetAttribute(xe, "binary-format", "no") == "yes";
        }

        /// <summary>
        /// Writes into xe in place: existing child elements are reused and existing attributes are
        /// overwritten, so saving twice into the same element leaves one copy of each setting.
        /// </summary>
        public void Save(XmlElement xe)
        {
            XmlElement setting;

            setting = xe["compression-settings"];
            if (setting == null)
            {
                setting = xe.OwnerDocument.CreateElement("compression-settings");
                xe.AppendChild(setting);
            }
            CompressionSettings.Save(setting);

            setting = xe["palette256-image-settings"];
            if (setting == null)
            {
                setting = xe.OwnerDocument.CreateElement("palette256-image-settings");
                xe.AppendChild(setting);
            }
            Palette256ImageSettings.Save(setting);

            setting = xe["color-image-settings"];
            if (setting == null)
            {
                setting = xe.OwnerDocument.CreateElement("color-image-settings");
                xe.AppendChild(setting);
            }
            ColorImageSettings.Save(setting);

            setting = xe["gray-image-settings"];
            if (setting == null)
            {
                setting = xe.OwnerDocument.CreateElement("gray-image-settings");
                xe.AppendChild(setting);
            }
            GrayImageSettings.Save(setting);

            setting = xe["bw-image-settings"];
            if (setting == null)
            {
                setting = xe.OwnerDocument.CreateElement("bw-image-settings");
                xe.AppendChild(setting);
            }
            BWImageSettings.Save(setting);

            // Flag enums are cast to int, so a combination such as none | lzw is saved as 9 and
            // restored by the int GetAttribute overload in Load.
            SetAttribute(xe, "resources-compression", (int)ResourcesCompression);
            SetAttribute(xe, "resources-compression-image-types", (int)ResourcesCompressionImageTypes);
            SetAttribute(xe, "detection_innacuracy", (double)DetectionInaccuracy);
            SetAttribute(xe, "resources-compression-image-detection", (int)ResourcesCompressionImageDetection);
            SetAttribute(xe, "optimize-resolution-image-types", (int)OptimizeResolutionImageTypes);
            SetAttribute(xe, "optimize-resolution-image-types-default", (int)OptimizeResolutionImageTypesDefault);
            SetAttribute(xe, "optimize-resolution-image-inacurracy", (double)OptimizeResolutionImageInacurracy);
            SetAttribute(xe, "remove-metadata", RemoveMetadata);
            SetAttribute(xe, "remove-bookmarks", RemoveBookmarks);
            SetAttribute(xe, "remove-embedded-thumbnails", RemoveEmbeddedThumbnails);
            SetAttribute(xe, "change-resources-compression", ChangeResourcesCompression);
            SetAttribute(xe, "remove-unused-resources", RemoveUnusedResources);
            SetAttribute(xe, "remove-duplicate-resources", RemoveDuplicateResources);
            SetAttribute(xe, "remove-annotations", RemoveAnnotations);
            SetAttribute(xe, "compress-images", CompressImages);
            SetAttribute(xe, "default-compress-images", DefaultCompressImages);
            SetAttribute(xe, "remove-unused-names", RemoveUnusedNames);
            SetAttribute(xe, "remove-invalid-bookmarks", RemoveInvalidBookmarks);
            SetAttribute(xe, "remove-invalid-links", RemoveInvalidLinks);
            SetAttribute(xe, "optimize-images-color-depth", OptimizeImagesColorDepth);
            SetAttribute(xe, "default-images-color-depth", DefaultImagesColorDepth);
            SetAttribute(xe, "remove-document-information", RemoveDocumentInformation);
            SetAttribute(xe, "subset-fonts", SubsetFonts);
            SetAttribute(xe, "remove-file-attachments", RemoveFileAttachments);
            SetAttribute(xe, "remove-unused-pages", RemoveUnusedPages);

            SetAttribute(xe, "use-default", UseDefault ? "yes" : "no");
            SetAttribute(xe, "pdf-format", PDFFormat);
            SetAttribute(xe, "compress-xref", CompressXref ? "yes" : "no");
            SetAttribute(xe, "binary-format", Binary ? "yes" : "no");
        }

        /// <summary>
        /// Parses with NumberStyles.Float and invariant culture to match how SetAttribute writes
        /// doubles. Empty or missing text keeps def; unparsable text yields 0 because TryParse
        /// overwrites def on failure.
        /// </summary>
        internal static double GetAttribute(XmlElement xe, string name, double def)
        {
            string value = GetAttribute(xe, name, "");
            if (value.Length > 0)
            {
                double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out def);
            }

            return def;
        }

        /// <summary>
        /// Resets the top-level values and asks each nested settings object to reset itself; the
        /// nested objects are kept, not replaced.
        /// </summary>
        public void Clear()
        {
            UseDefault = false;
            PDFFormat = "1.5";
            CompressXref = true;
            Binary = false;

            CompressionSettings.Clear();
            ColorImageSettings.Clear();
            Palette256ImageSettings.Clear();
            GrayImageSettings.Clear();
            BWImageSettings.Clear();

            // The resource compression mask becomes none | zip | rle, the same value Load falls
            // back to when its attribute is missing.
            ResourcesCompression = PDFCompressionTypes.none | PDFCompressionTypes.zip | PDFCompressionTypes.rle;
            ResourcesCompressionImageTypes = ImageResourceType.all;
            ResourcesCompressionImageDetection = (ImageResourceType)6;
            OptimizeResolutionImageTypes = ImageResourceType.all;
            OptimizeResolutionImageTypesDefault = 0;
            OptimizeResolutionImageInacurracy = 0.0f;
            DetectionInaccuracy = 5;
            RemoveMetadata = false;
            RemoveBookmarks = false;
            RemoveEmbeddedThumbnails = true;
            ChangeResourcesCompression = true;
            RemoveUnusedResources = true;
            RemoveAnnotations = false;
            CompressImages = true;
            RemoveUnusedNames = true;
            RemoveInvalidBookmarks = true;
            RemoveInvalidLinks = true;
            OptimizeImagesColorDepth = true;
            DefaultImagesColorDepth = false;
            RemoveDocumentInformation = false;
            SubsetFonts = true;
            RemoveFileAttachments = false;
            RemoveUnusedPages = true;
        }

        /// <summary>
        /// Nested settings are transferred by calling CopyTo on the target's own ImageSettings and
        /// PDFCompressionSettings objects rather than by assigning references. The target must
        /// therefore already hold non-null instances of all five.
        /// </summary>
        public void CopyTo(PDFOptimizerSettings newOptimizer)
        {
            newOptimizer.UseDefault = UseDefault;
            newOptimizer.Binary = Binary;
            BWImageSettings.CopyTo(newOptimizer.BWImageSettings);
            newOptimizer.ChangeResourcesCompression = ChangeResourcesCompression;
            ColorImageSettings.CopyTo(newOptimizer.ColorImageSettings);
            newOptimizer.CompressImages = CompressImages;
            CompressionSettings.CopyTo(newOptimizer.CompressionSettings);
            newOptimizer.CompressXref = CompressXref;
            GrayImageSettings.CopyTo(newOptimizer.GrayImageSettings);
            newOptimizer.ResourcesCompression = ResourcesCompression;
            newOptimizer.ResourcesCompressionImageTypes = ResourcesCompressionImageTypes;
            newOptimizer.ResourcesCompressionImageDetection = ResourcesCompressionImageDetection;
            newOptimizer.DetectionInaccuracy = DetectionInaccuracy;
            newOptimizer.DefaultCompressImages = DefaultCompressImages;
            newOptimizer.DefaultImagesColorDepth = DefaultImagesColorDepth;
            newOptimizer.SubsetFonts = SubsetFonts;
            newOptimizer.RemoveDuplicateResources = RemoveDuplicateResources;
            newOptimizer.OptimizeImagesColorDepth = OptimizeImagesColorDepth;
            newOptimizer.OptimizeResolutionImageInacurracy = OptimizeResolutionImageInacurracy;
            newOptimizer.OptimizeResolutionImageTypes = OptimizeResolutionImageTypes;
            newOptimizer.OptimizeResolutionImageTypesDefault = OptimizeResolutionImageTypesDefault;
            Palette256ImageSettings.CopyTo(newOptimizer.Palette256ImageSettings);
            newOptimizer.PDFFormat = PDFFormat;
            newOptimizer.RemoveAnnotations = RemoveAnnotations;
            newOptimizer.RemoveBookmarks = RemoveBookmarks;
            newOptimizer.RemoveDocumentInformation = RemoveDocumentInformation;
            newOptimizer.RemoveEmbeddedThumbnails = RemoveEmbeddedThumbnails;
            newOptimizer.RemoveFileAttachments = RemoveFileAttachments;
            newOptimizer.RemoveInvalidBookmarks = RemoveInvalidBookmarks;
            newOptimizer.RemoveInvalidLinks = RemoveInvalidLinks;
            newOptimizer.RemoveMetadata = RemoveMetadata;
            newOptimizer.RemoveUnusedPages = RemoveUnusedPages;
            newOptimizer.RemoveUnusedNames = RemoveUnusedNames;
            newOptimizer.RemoveUnusedResources = RemoveUnusedResources;
        }

        /// <summary>
        /// Every value other than all is a distinct power of two, so values can be combined with |
        /// and tested with &amp;. Because all is 0, it adds nothing when combined and any &amp;
        /// test against it gives 0.
        /// </summary>
        public enum PDFCompressionTypes
        {
            all = 0,
            none = 1,
            asciiHex = 2,
            ascii85 = 4,
            lzw = 8,
            zip = 16,
            rle = 32,
            fax = 64,
            jbig2 = 128,
            jpeg = 256,
            jpeg2000 = 512
        }

        public bool UseDefault { get; set; } = false;

        /// <summary>
        /// Kept as text and written to XML unchanged; Clear and Load both set it to "1.5".
        /// </summary>
        public string PDFFormat { get; set; } = "inherited";

        public bool CompressXref { get; set; } = true;

        public bool Binary { get; set; } = true;

        public ImageSettings ColorImageSettings { get; set; } = new ImageSettings(ImageSettings.SettingsType.color, false);

        /// <summary>
        /// Palette images use the color settings type with the second constructor argument set to
        /// true, which is what separates them from ColorImageSettings.
        /// </summary>
        public ImageSettings Palette256ImageSettings { get; set; } = new ImageSettings(ImageSettings.SettingsType.color, true);

        public ImageSettings GrayImageSettings { get; set; } = new ImageSettings(ImageSettings.SettingsType.gray, false);

        public ImageSettings BWImageSettings { get; set; } = new ImageSettings(ImageSettings.SettingsType.bw, false);

        public PDFCompressionSettings CompressionSettings { get; set; } = new PDFCompressionSettings();

        /// <summary>
        /// A bitwise combination of PDFCompressionTypes values; the initial value none | lzw is 1 +
        /// 8 = 9.
        /// </summary>
        public PDFCompressionTypes ResourcesCompression { get; set; } = PDFCompressionTypes.none | PDFCompressionTypes.lzw;

        public ImageResourceType ResourcesCompressionImageTypes { get; set; } = ImageResourceType.all;

        public ImageResourceType ResourcesCompressionImageDetection { get; set; } = (ImageResourceType)6;

        /// <summary>
        /// Serialized as a double under the attribute name detection_innacuracy and narrowed back
        /// to float on load.
        /// </summary>
        public float DetectionInaccuracy { get; set; } = 5;

        public ImageResourceType OptimizeResolutionImageTypes { get; set; } = ImageResourceType.all;

        public ImageResourceType OptimizeResolutionImageTypesDefault { get; set; } = ImageResourceType.all;

        public float OptimizeResolutionImageInacurracy { get; set; } = 0.0f;

        public bool RemoveMetadata { get; set; } = false;

        public bool RemoveBookmarks { get; set; } = false;

        public bool RemoveEmbeddedThumbnails { get; set; } = true;

        public bool ChangeResourcesCompression { get; set; } = true;

        public bool RemoveUnusedResources { get; set; } = true;

        public bool RemoveDuplicateResources { get; set; } = true;

        public bool RemoveAnnotations { get; set; } = false;

        public bool CompressImages { get; set; } = true;

        public bool DefaultCompressImages { get; set; } = false;

        public bool RemoveUnusedNames { get; set; } = true;

        public bool RemoveInvalidBookmarks { get; set; } = true;

        public bool RemoveInvalidLinks { get; set; } = true;

        public bool OptimizeImagesColorDepth { get; set; } = true;

        public bool DefaultImagesColorDepth { get; set; } = false;

        public bool RemoveDocumentInformation { get; set; } = false;

        public bool SubsetFonts { get; set; } = true;

        public bool RemoveFileAttachments { get; set; } = false;

        public bool RemoveUnusedPages { get; set; } = true;

        /// <summary>
        /// Removes metadata at three levels: the document, every page and every resource the
        /// analyzer reports. needClear records whether anything was removed, so the analyzer's
        /// Clear runs only when the document actually changed.
        /// </summary>
        internal void InternalRemoveMetadata(PdfDocumentAnalyzer documentAnalyzer)
        {
            bool needClear = false;
            PdfDocument doc = documentAnalyzer.Document;
            // Remove document's metadata
            if (documentAnalyzer.Document.Metadata != null)
            {
                documentAnalyzer.Document.Metadata = null;
                needClear = true;
            }
            // Remove page's metadata
            foreach (PdfPage page in doc.Pages)
                if (page.Metadata != null)
                {
                    page.Metadata = null;
                    needClear = true;
                }
            // Remove metadata of all resources
            PdfResource[] resources = documentAnalyzer.GetResources();
            foreach (PdfResource resource in resources)
                if (resource.Metadata != null)
                {
                    resource.Metadata = null;
                    needClear = true;
                }

            if (needClear)
            {
                documentAnalyzer.Clear();
            }
        }

        /// <summary>
        /// Setting Bookmarks to null drops the whole outline, nested bookmarks included, without
        /// resetting the analyzer.
        /// </summary>
        internal void InternalRemoveBookmarks(PdfDocumentAnalyzer documentAnalyzer)
        {
            PdfDocument doc = documentAnalyzer.Document;
            if (doc.Bookmarks != null)
                doc.Bookmarks = null;
        }

        /// <summary>
        /// Drops the embedded thumbnail of each page and resets the analyzer only when at least one
        /// page had a thumbnail.
        /// </summary>
        internal void InternalRemoveEmbeddedThumbnails(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Remove embedded thumbnails", 0);
            bool needClear = false;
            PdfDocument doc = documentAnalyzer.Document;
            foreach (PdfPage page in doc.Pages)
            {
                if (page.Thumbnail != null)
                {
                    page.Thumbnail = null;
                    needClear = true;
                }
            }
            if (needClear)
            {
                documentAnalyzer.Clear();
            }
        }

        /// <summary>
        /// Re-encodes every non-image resource losslessly. oldCompression acts as a filter:
        /// Undefined matches every resource, and any other value matches resources whose
        /// compression shares a flag with it. A newCompression of Undefined keeps each resource's
        /// current compression, so the resource is only re-encoded.
        /// </summary>
        internal void InternalChangeResourcesCompression(PdfDocumentAnalyzer documentAnalyzer, PdfCompression oldCompression,
            PdfCompression newCompression, PdfCompressionSettings compressionSettings)
        {
            PdfResource[] resources = documentAnalyzer.GetResources();
            for (int i = 0; i < resources.Length; i++)
            {
                PdfResource resource = resources[i];
                // Image resources are left to the image passes, so this lossless pass never
                // touches them.
                if (resource is PdfImageResource)
                    continue;
                if (oldCompression == PdfCompression.Undefined || (oldCompression & resource.Compression) != 0)
                {
                    PdfCompression compression = newCompression;
                    if (compression == PdfCompression.Undefined)
                        compression = resource.Compression;
                    // A failure on one resource is ignored so the remaining resources are still
                    // processed.
                    try
                    {
                        resource.CompressLossless(compression, compressionSettings, true);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Delegates to the document's RemoveUnusedNamedResources and only logs the step; the
        /// analyzer is not cleared here.
        /// </summary>
        internal void InternalRemoveUnusedResources(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Remove unusued resources", 0);
            PdfDocument doc = documentAnalyzer.Document;
            doc.RemoveUnusedNamedResources();
        }

        /// <summary>
        /// Delegates duplicate removal to the document and only logs the step.
        /// </summary>
        internal void InternalRemoveDuplicateResources(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Remove duplicated resources", 0);
            PdfDocument doc = documentAnalyzer.Document;
            doc.RemoveDuplicateResources();
        }

        /// <summary>
        /// Empties each page's annotation list in place; pages without a list are skipped.
        /// </summary>
        internal void InternalRemoveAnnotations(PdfDocumentAnalyzer documentAnalyzer)
        {
            PdfDocument doc = documentAnalyzer.Document;
            foreach (PdfPage page in doc.Pages)
            {
                if (page.Annotations != null)
                {
                    page.Annotations.Clear();
                }
            }
        }

        /// <summary>
        /// Sorts each image into exactly one kind and keeps it only when that kind is in the
        /// resourceType mask. The checks run in order, so a 1-bit image counts as bwImage even if
        /// it is also grayscale. Non-gray images with one 8-bit component count as indexed8Image,
        /// and everything else is colorImage. For example, a mask of bwImage | grayImage keeps
        /// 1-bit and grayscale images and drops palette and RGB ones.
        /// </summary>
        ReadOnlyCollection<PdfImageResource> GetImageResources(PdfDocumentAnalyzer documentAnalyzer, ImageResourceType resourceType)
        {
            PdfImageResource[] images = documentAnalyzer.GetImages();
            List<PdfImageResource> imagesToProcess = new List<PdfImageResource>();
            foreach (PdfImageResource image in images)
            {
                ImageResourceType imageType;
                if (image.BitsPerPixel == 1)
                    imageType = ImageResourceType.bwImage;
                else if (image.IsGrayscale)
                    imageType = ImageResourceType.grayImage;
                else if (image.SourceBitPerComponent == 8 && image.SourceComponentCount == 1)
                    imageType = ImageResourceType.indexed8Image;
                else
                    imageType = ImageResourceType.colorImage;
                if ((resourceType & imageType) != 0)
                    imagesToProcess.Add(image);
            }
            return imagesToProcess.AsReadOnly();
        }

        /// <summary>
        /// Maps each matching image resource to every place it is drawn. Returns null when no image
        /// matches. Otherwise every matching image has an entry, with an empty list when no page
        /// draws it, so callers can index the result with any image GetImageResources returns for
        /// the same mask.
        /// </summary>
        Dictionary<PdfImageResource, List<ContentImage>> GetInfoAboutContentImages(PdfDocumentAnalyzer documentAnalyzer, ImageResourceType imageResourceTypes)
        {
            ReadOnlyCollection<PdfImageResource> imagesToProcess = GetImageResources(documentAnalyzer, imageResourceTypes);
            if (imagesToProcess.Count == 0)
            {
                return null;
            }
            PdfDocument document = documentAnalyzer.Document;

            // Collect information about each image:
            // 1) where the image is used (through ContentImage)
            // 2) position and resolution of content image (BoundingBox and UserSpaceRectangle)

            Dictionary<PdfImageResource, List<ContentImage>> imageUsages = new Dictionary<PdfImageResource, List<ContentImage>>();
            for (int i = 0; i < imagesToProcess.Count; i++)
            {
                imageUsages.Add(imagesToProcess[i], new List<ContentImage>());
            }
            for (int i = 0; i < document.Pages.Count; i++)
            {
                ContentImage[] contentImages = documentAnalyzer.GetContentImages(document.Pages[i]);
                if (contentImages.Length == 0)
                    continue;
                for (int k = 0; k < contentImages.Length; k++)
                {
                    ContentImage contentImage = contentImages[k];
                    // Skip images that are not in document's image dictionaries
                    if (contentImage.ImageResource.ObjectNumber < 0)
                        continue;
                    // Usages of images outside the mask are ignored, since only the images added
                    // above have keys.
                    if (imageUsages.ContainsKey(contentImage.ImageResource))
                        imageUsages[contentImage.ImageResource].Add(contentImage);
                }
            }

            return imageUsages;
        }

        internal void InternalCompressImageResources(PdfDocumentAnalyzer documentAnalyzer, ImageResourceType imageResourceTypes,
            PdfCompression compression, PdfCompressionSettings compressionSettings)
        {
            ReadOnlyCollection<PdfImageResource> imagesToProcess = GetImageResources(documentAnalyzer, imageResourceTypes);

            for (int i = 0; i < imagesToProcess.Count; i++)
            {
                PdfImageResource image = imagesToProcess[i];

                if (((int)compression & 0x80) != 0 || ((int)compression & 0x40) != 0)
                {
                    // bitless image
                    if (image.SourceBitPerPixel != 1)
                        continue;
                }
                else
                if (((int)compression & 0x0100) != 0 || ((int)compression & 0x200) != 0)
                {
                    // color image
                    if (image.SourceBitPerComponent < 8)
                        continue;
                }

                PdfCompression toCompression = compression;
                if (toCompression == PdfCompression.Undefined)
                    toCompression = image.Compression;
            }
        }

        /// <summary>
        /// Logs how many names the document removed, indented one level under the step heading.
        /// </summary>
        internal void InternalRemoveUnusedNames(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Remove unusued names", 0);
            PdfDocument doc = documentAnalyzer.Document;
            int count = doc.RemoveUnusedNames();
            if (count > 0)
                Progress(count.ToString() + " names removed", 1);
        }

        /// <summary>
        /// A destination is bad when it has no target page or points at a page that is no longer in
        /// its document's page collection.
        /// </summary>
        bool IsPdfDestinationBad(PdfDestinationBase dest)
        {
            return dest.Page == null || !dest.Document.Pages.Contains(dest.Page);
        }

        /// <summary>
        /// Walks one level of the outline and recurses into the children before judging the parent.
        /// A parent whose children were all removed ends up with none, and if it also lacks an
        /// action and a destination it is removed as well. Only Goto actions are checked; other
        /// action types never mark a bookmark bad.
        /// </summary>
        internal void InternalRemoveInvalidBookmarks(string titlePrefix, PdfBookmarkCollection bookmarks)
        {
            int i = 0;
            while (i < bookmarks.Count)
            {
                PdfBookmark bookmark = bookmarks[i];
                // The prefix grows by one title per level, for example "Chapter->Section->", and
                // is passed to the nested call.
                InternalRemoveInvalidBookmarks(string.Format("{0}{1}->", titlePrefix, bookmark.Title), bookmark.ChildBookmarks);
                bool bad = false;
                if (bookmark.Action == null && bookmark.Destination == null && bookmark.ChildBookmarks.Count == 0)
                {
                    bad = true;
                }
                else
                {
                    if (bookmark.Destination != null && IsPdfDestinationBad(bookmark.Destination))
                        bad = true;
                    if (bookmark.Action != null)
                    {
                        if (bookmark.Action.ActionType == PdfActionType.Goto)
                        {
                            PdfGotoAction gotoAction = (PdfGotoAction)bookmark.Action;
                            if (IsPdfDestinationBad(gotoAction.Destination))
                                bad = true;
                        }
                    }
                }
                // After Remove, the next bookmark moves into index i, so i advances only when the
                // current bookmark is kept; advancing after a removal would skip an entry.
                if (bad)
                {
                    bookmark.Remove();
                    Progress(bookmark.Title + " - removed", 1);
                }
                else
                    i++;
            }
        }

        /// <summary>
        /// Clears the document's open action when it jumps to a missing page, then prunes the
        /// outline from its root with an empty prefix.
        /// </summary>
        internal void InternalRemoveInvalidBookmarks(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Remove invalid bookmarks", 0);
            PdfDocument doc = documentAnalyzer.Document;
            if (doc.OpenAction is PdfGotoAction)
            {
                PdfGotoAction gotoAction = (PdfGotoAction)doc.OpenAction;
                if (IsPdfDestinationBad(gotoAction.Destination))
                {
                    doc.OpenAction = null;
                }
            }
            if (doc.Bookmarks != null)
                InternalRemoveInvalidBookmarks("", doc.Bookmarks);
        }

        /// <summary>
        /// Runs the same open-action check as the bookmark pass, then removes link annotations
        /// whose destination or Goto action points at a missing page. Non-link annotations and
        /// links with other action types are kept.
        /// </summary>
        internal void InternalRemoveInvalidLinks(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Remove invalid links", 0);
            PdfDocument doc = documentAnalyzer.Document;
            if (doc.OpenAction is PdfGotoAction)
            {
                PdfGotoAction gotoAction = (PdfGotoAction)doc.OpenAction;
                if (IsPdfDestinationBad(gotoAction.Destination))
                {
                    doc.OpenAction = null;
                }
            }

            for (int i = 0; i < doc.Pages.Count; i++)
            {
                PdfAnnotationList annotations = doc.Pages[i].Annotations;
                if (annotations != null)
                {
                    int j = 0;
                    while (j < annotations.Count)
                    {
                        if (annotations[j] is PdfLinkAnnotation)
                        {
                            bool bad = false;
                            PdfLinkAnnotation link = (PdfLinkAnnotation)annotations[j];
                            if (link.Destination != null && IsPdfDestinationBad(link.Destination))
                                bad = true;
                            if (link.ActivateAction != null)
                            {
                                if (link.ActivateAction.ActionType == PdfActionType.Goto)
                                {
                                    PdfGotoAction gotoAction = (PdfGotoAction)link.ActivateAction;
                                    if (IsPdfDestinationBad(gotoAction.Destination))
                                        bad = true;
                                }
                            }
                            if (bad)
                            {
                                Progress(((PdfLinkAnnotation)annotations[j]).Title + " - removed", 1);
                                annotations.RemoveAt(j);
                                // RemoveAt shifts the next annotation into index j, so the loop
                                // continues without advancing j.
                                continue;
                            }
                        }
                        j++;
                    }
                }
            }
        }

        /// <summary>
        /// Downsamples images in the mask toward compressionResolution when their drawn resolution
        /// exceeds compressionMinResolution on some axis. processedIds carries object numbers
        /// between calls, so an image handled under one mask is skipped when a later call uses
        /// another mask. Images of 1024 bytes or less, and images that are never drawn, are left as
        /// they are.
        /// </summary>
        internal void InternalOptimizeImagesResolution(PdfDocumentAnalyzer documentAnalyzer, ImageResourceType imageResourceTypes, 
            PdfCompression compression, PdfCompressionSettings compressionSettings, 
            Resolution compressionResolution, Resolution compressionMinResolution, 
            System.Drawing.Drawing2D.InterpolationMode downscaleInterpolationMode, List<int> processedIds)
        {
            Dictionary<PdfImageResource, List<ContentImage>> imageUsages = GetInfoAboutContentImages(documentAnalyzer, imageResourceTypes);
            if (imageUsages == null)
                return;

            // The same mask is used as for imageUsages, so every image here has a key in that
            // dictionary.
            ReadOnlyCollection<PdfImageResource> imagesToProcess = GetImageResources(documentAnalyzer, imageResourceTypes);
            for (int i = 0; i < imagesToProcess.Count; i++)
            {
                PdfImageResource image = imagesToProcess[i];
                if (processedIds.Contains(image.ObjectNumber))
                    continue;
                if (image.Length <= 1024)
                    continue;

                // Calculate maximum content's image resolution
                List<ContentImage> contentImages = imageUsages[image];
                if (contentImages.Count > 0)
                {
                    // Find maximum image resolution in the list of image usages
                    Resolution maximumResolution = contentImages[0].Resolution;
                    // The loop keeps the lowest resolution per axis across all usages, which is
                    // where the image is drawn largest. Usages of 300x300 and 200x250 DPI give
                    // 200x250, so downsampling never goes below what the largest drawing needs.
                    for (int k = 1; k < contentImages.Count; k++)
                    {
                        Resolution contentResolution = contentImages[k].Resolution;
                        if (contentResolution.Horizontal < maximumResolution.Horizontal)
                            maximumResolution = new Resolution(contentResolution.Horizontal, maximumResolution.Vertical);
                        if (contentResolution.Vertical < maximumResolution.Vertical)
                            maximumResolution = new Resolution(maximumResolution.Horizontal, contentResolution.Vertical);
                    }

                    // Calculate 'best' resolution
                    Resolution bestResolution = new Resolution(
                        Math.Min(maximumResolution.Horizontal, compressionResolution.Horizontal),
                        Math.Min(maximumResolution.Vertical, compressionResolution.Vertical));

                    // Each axis first takes the lower of the usage resolution and the target.
                    // Downsampling then needs a positive target on both axes and a usage above the
                    // minimum on at least one axis. With a minimum of 100, a usage of 200
                    // qualifies, and a target of 150 gives a scale of 0.75.
                    if (compressionResolution.Horizontal > 0 && compressionResolution.Vertical > 0 &&
                        (maximumResolution.Horizontal > compressionMinResolution.Horizontal
                        || maximumResolution.Vertical > compressionMinResolution.Vertical))
                    {
                        // The scale is the best resolution over the usage resolution. For
                        // example, a 150 target against a 300 usage gives 0.5, which halves that
                        // axis; a usage below the target gives a scale of 1.
                        float scaleX = (float)(bestResolution.Horizontal / maximumResolution.Horizontal);
                        float scaleY = (float)(bestResolution.Vertical / maximumResolution.Vertical);
                        PdfCompression compressionMethod = compression;
                        if (compressionMethod == PdfCompression.Undefined)
                            compressionMethod = image.Compression;
                        // A failure while converting or compressing one image is ignored so the
                        // remaining images are still processed.
                        try
                        {
                            // For JPEG output with SaveAsGrayscale, the pixels are converted to
                            // grayscale and stored back first, and the object number is recorded.
                            // The Compress call that follows still runs on the converted image.
                            if (compressionMethod == PdfCompression.Jpeg && (compressionSettings.JpegSettings.SaveAsGrayscale))
                            {

                                ChangePixelFormatToGrayscaleCommand cmd = new ChangePixelFormatToGrayscaleCommand();
                                PDFCompressionSettings pdfCompressionSettings = new PDFCompressionSettings();
                                using (VintasoftImage vintaBitmap = image.GetImage())
                                {
                                    cmd.ExecuteInPlace(vintaBitmap);
                                    image.SetImage(vintaBitmap, compressionMethod, new PdfCompressionSettings());
                                    processedIds.Add(image.ObjectNumber);
                                }
                            }

                            // Try to optimize the image
                            image.Compress(compressionMethod, compressionSettings, scaleX, scaleY, downscaleInterpolationMode, true);
                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        // When no downsampling applies, the image is recompressed only if an
                        // explicit method was requested; Undefined leaves it untouched.
                        if (compression != PdfCompression.Undefined)
                        {
                            try
                            {
                                int original_length = image.Length;
                                image.Compress(compression, compressionSettings);
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tests each suitable image for a smaller pixel format with GetImageColorDepthCommand.
        /// When one is found, it converts the pixels and stores them back with a compression suited
        /// to the new format. detectBitonal enables both black-white and 1-bit palette detection,
        /// 4-bit palettes are never detected, and maxInaccuracy is the command's tolerance.
        /// </summary>
        internal void InternalOptimizeImageColorDepth(PdfDocumentAnalyzer documentAnalyzer, 
            bool detectBitonal, bool detectGrayscale, bool detectIndexed8, float maxInaccuracy)
        {
            PdfImageResource[] images = documentAnalyzer.GetImages();
            GetImageColorDepthCommand cmd = new GetImageColorDepthCommand();
            cmd.DetectBlackWhite = detectBitonal;
            cmd.DetectGrayscale = detectGrayscale;
            cmd.DetectIndexed1 = detectBitonal;
            cmd.DetectIndexed4 = false;
            cmd.DetectIndexed8 = detectIndexed8;
            cmd.MaxInaccuracy = maxInaccuracy;
            foreach (PdfImageResource image in images)
            {
                // Images with a negative object number are skipped, as are images of 1024 pixels
                // or fewer, such as 32x32.
                if (image.ObjectNumber < 0)
                    continue;
                if (image.Width * image.Height <= 1024)
                    continue;
                PixelFormat pixelFormat = image.PixelFormat;
                switch (pixelFormat)
                {
                    case PixelFormat.Indexed8:
                    case PixelFormat.Gray8:
                    case PixelFormat.Bgr24:
                        string csInfo = image.ColorSpaceInformation;
                        // Only the listed color-space chains are converted; any other chain ends
                        // processing of this image.
                        if (csInfo != "DeviceRGB" && csInfo != "ICCBased->DeviceRGB" &&
                            csInfo != "DeviceGray" && csInfo != "Indexed->DeviceRGB" &&
                            csInfo != "Indexed->DeviceGray" && csInfo != "Indexed->ICCBased->DeviceRGB")
                            break;
                        // Errors during analysis or conversion are ignored per image, so one
                        // failing image does not stop the loop.
                        try
                        {
                            using (VintasoftImage pdfVintaBitmap = image.GetImage())
                            {
                                cmd.ExecuteInPlace(pdfVintaBitmap);
                                PixelFormat newPixelFormat = cmd.Result.PixelFormat;
                                // An Indexed4 result is promoted to Indexed8, since the switch
                                // below has no 4-bit case.
                                if (newPixelFormat == PixelFormat.Indexed4)
                                    newPixelFormat = PixelFormat.Indexed8;
                                // Undefined means no smaller format was found within the
                                // tolerance, so the image is left alone.
                                if (newPixelFormat != PixelFormat.Undefined)
                                {
                                    ProcessingCommandBase changePixelFormatCommand;
                                    PdfCompression newCompression = image.Compression;
                                    // 1-bit results are stored with CCITT fax compression, 8-bit
                                    // palettes built by Wu quantization with Zip, and grayscale
                                    // keeps the image's current compression.
                                    switch (newPixelFormat)
                                    {
                                        case PixelFormat.Indexed1:
                                            changePixelFormatCommand = new ChangePixelFormatToPaletteCommand(newPixelFormat, ColorQuantizationMethod.None);
                                            newCompression = PdfCompression.CcittFax;
                                            break;
                                        case PixelFormat.BlackWhite:
                                            changePixelFormatCommand = new ChangePixelFormatToBlackWhiteCommand(384);
                                            newCompression = PdfCompression.CcittFax;
                                            break;
                                        case PixelFormat.Gray8:
                                            changePixelFormatCommand = new ChangePixelFormatToGrayscaleCommand(newPixelFormat);
                                            break;
                                        case PixelFormat.Indexed8:
                                            changePixelFormatCommand = new ChangePixelFormatToPaletteCommand(newPixelFormat, ColorQuantizationMethod.Wu);
                                            newCompression = PdfCompression.Zip;
                                            break;
                                        default:
                                            // continue inside the using block disposes the bitmap
                                            // and moves on to the next image.
                                            continue;
                                    }
                                    changePixelFormatCommand.ExecuteInPlace(pdfVintaBitmap);
                                    // Check image
                                    int l = image.Length;
                                    // Set the optimized image to the PDF image
                                    image.SetImage(pdfVintaBitmap, newCompression, PdfCompressionSettings.DefaultSettings);
                                }
                            }
                        }
                        catch { }
                        break;
                }
            }
        }

        /// <summary>
        /// Sets DocumentInformation to null and does not reset the analyzer.
        /// </summary>
        internal void InternalRemoveDocumentInformation(PdfDocumentAnalyzer documentAnalyzer)
        {
            PdfDocument doc = documentAnalyzer.Document;
            doc.DocumentInformation = null;
        }

        /// <summary>
        /// Prefixes four spaces per level, so level 1 lines appear nested under a level 0 step
        /// heading. Debug.Print is compiled only into DEBUG builds, so release builds produce no
        /// output.
        /// </summary>
        internal void Progress(string message, int level)
        {
            for (int i = 0; i < level; i++)
            {
                message = "    " + message;
            }
            Debug.Print(message);
        }

        /// <summary>
        /// Packs each fully defined Type1, TrueType, CIDFontType0 or CIDFontType2 font through the
        /// document's font manager. It logs one line per font, for example "[12] F1 (TrueType) -
        /// succeeded" when PackFont returns true. Fonts of other types, or fonts that are not fully
        /// defined, are only logged.
        /// </summary>
        internal void InternalSubsetFonts(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Subset fonts", 0);
            PdfFont[] fonts = documentAnalyzer.GetFonts();
            if (fonts.Length > 0)
            {
                PdfFontManager fontManager = documentAnalyzer.Document.FontManager;
                for (int i = 0; i < fonts.Length; i++)
                {
                    PdfFont font = fonts[i];
                    PdfFontType fontType = font.FontType; ;
                    string mes = string.Format("[{1}] {0} ({2})", font.FontName, font.ObjectNumber, fontType);
                    if (font.IsFullyDefined)
                    {
                        switch (font.FontType)
                        {
                            case PdfFontType.Type1:
                            case PdfFontType.TrueType:
                            case PdfFontType.CIDFontType0:
                            case PdfFontType.CIDFontType2:
                                if (fontManager.PackFont(font))
                                    mes += " - succeeded";
                                break;
                            default:
                                break;
                        }
                    }
                    Progress(mes, 1);
                }
            }
        }

        /// <summary>
        /// The loop only tests whether EmbeddedFiles has any entry. The collection is cleared
        /// either way, and the analyzer is reset only when something was removed.
        /// </summary>
        internal void InternalRemoveFileAttachments(PdfDocumentAnalyzer documentAnalyzer)
        {
            PdfDocument doc = documentAnalyzer.Document;
            bool needClear = false;
            if (doc.EmbeddedFiles != null)
            {
                foreach (PdfEmbeddedFileSpecification efs in doc.EmbeddedFiles.Values)
                {
                    needClear = true;
                    break;
                }
                doc.EmbeddedFiles.Clear();
            }
            if (needClear)
            {
                documentAnalyzer.Clear();
            }
        }

        /// <summary>
        /// Delegates to the document's RemoveUnusedPages and logs how many pages it dropped, when
        /// there were any.
        /// </summary>
        internal void InternalRemoveUnusedPages(PdfDocumentAnalyzer documentAnalyzer)
        {
            Progress("Remove unusued pages", 0);
            PdfDocument doc = documentAnalyzer.Document;
            int count = doc.RemoveUnusedPages();
            if (count > 0)
                Progress(count.ToString() + " pages removed", 1);
        }
    }
}
