using System.Collections.Generic;
using System.Linq;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Content.ImageExtraction;
using Vintasoft.Imaging.Pdf.Tree;
using Vintasoft.Imaging.Pdf.Tree.Fonts;

namespace PDFCompress
{
    /// <summary>
    /// This class implements an analyzer of a PDF document.
    /// </summary>
    public class PdfDocumentAnalyzer
    {
        //**************************************
        #region Fields

        /// <summary>
        /// The resources of type PdfImageResource from the PDF document.
        /// </summary>
        PdfImageResource[] ImageResources = null;

        /// <summary>
        /// The resources of type PdfResource from the PDF document.
        /// </summary>
        PdfResource[] Resources = null;

        /// <summary>
        /// The fonts of the PDF document.
        /// </summary>
        PdfFont[] Fonts = null;

        /// <summary>
        /// The PDF document.
        /// </summary>
        PdfDocument document = null;

        /// <summary>
        /// Content images of the pages.
        /// </summary>
        Dictionary<PdfPage, ContentImage[]> ContentImages = new Dictionary<PdfPage, ContentImage[]>();

        #endregion


        //**************************************
        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfDocumentAnalyzer"/> class.
        /// </summary>
        public PdfDocumentAnalyzer(PdfDocument document)
        {
            // The analyzer keeps this document for its whole life; every cache below is filled
            // from it, so Clear must be called if the document's content changes.
            this.document = document;
        }

        #endregion


        //**************************************
        #region Properties

        /// <summary>
        /// Gets the document.
        /// </summary>
        public PdfDocument Document
        {
            get
            {
                return document;
            }
        }

        #endregion

        
        //**************************************
        #region Methods

        /// <summary>
        /// Returns the resources of type PdfImageResource from the PDF document.
        /// </summary>
        /// <returns>
        /// Resources of type <see cref="PdfImageResource"/> from a PDF document.
        /// </returns>
        public PdfImageResource[] GetImages()
        {
            // The image list is fetched once and reused; a null field means "not read yet", so
            // Clear forces the next call to read the document again.
            if (ImageResources == null)
                ImageResources = document.GetImages();
            return ImageResources;
        }

        /// <summary>
        /// Returns the resources of type PdfResource from the PDF document.
        /// </summary>
        /// <returns>
        /// Resources of type <see cref="PdfResource"/> from a PDF document.
        /// </returns>
        public PdfResource[] GetResources()
        {
            // Same lazy cache as the images: the first call reads all resources, later calls
            // return that same array.
            if (Resources == null)
                Resources = document.GetResources();
            return Resources;
        }

        /// <summary>
        /// Returns a list of fonts that are used in the document.
        /// </summary>
        /// <returns>
        /// A list of fonts that are used in the document.
        /// </returns>
        public PdfFont[] GetFonts()
        {
            // Fonts are cached on first use; callers share one array, so changing its items
            // changes what every later caller sees.
            if (Fonts == null)
                Fonts = document.GetFonts();
            return Fonts;
        }

        /// <summary>
        /// Returns the contents of type ContentImage from the page of PDF document.
        /// </summary>
        /// <param name="page">A page of PDF document.</param>
        /// <returns>
        /// Content of type <see cref="ContentImage"/> from the page of PDF document.
        /// </returns>
        public ContentImage[] GetContentImages(PdfPage page)
        {
            // Images are cached per page object, so the same page asked twice runs the extractor
            // only once.
            if (ContentImages.ContainsKey(page))
                return ContentImages[page];
            else
            {
                // A page not yet seen gets its own extractor; its image list is stored under the
                // page before being returned.
                ImageExtractor pageImageExtractor = page.GetContentImageExtractor();
                ContentImages[page] = pageImageExtractor.Images;
                return ContentImages[page];
            }
        }

        # endregion

        /// <summary>
        /// Clears the current cache of PDF document.
        /// </summary>
        public void Clear()
        {
            // Every cache is reset together so no list from an earlier state of the document
            // outlives the others.
            ContentImages.Clear();
            ImageResources = null;
            Resources = null;
            Fonts = null;
        }
    }
}
