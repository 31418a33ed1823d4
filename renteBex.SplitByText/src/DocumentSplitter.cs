using PdfNET;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace renteBex.SplitByText
{
    /// <summary>
    /// Given an input file and set of options, produces a number 
    /// of output "results" i.e. page sections of the input document.
    /// </summary>
    public class DocumentSplitter : IDisposable
    {
        #region programmer interface

        /// <summary>
        /// Input file path.
        /// </summary>
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Output folder for document sections.
        /// </summary>
        public string OutputFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Options used to search within pages
        /// </summary>
        public TextSearchOptions SearchOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Output files, one for each section of input document.
        /// </summary>
        public string[] ResultFiles
        {
            get;
            private set;
        }

        /// <summary>
        /// are there any results
        /// </summary>
        public bool AreResults
        {
            get
            {
                return 
                    ResultFiles != null
                    && ResultFiles.Length > 0;
            }
        }

        /// <summary>
        /// default c'tor
        /// </summary>
        public DocumentSplitter()
        {
            // Empty strings rather than null, so Path calls on FilePath and OutputFolder get a
            // non-null argument.
            FilePath= OutputFolder = "";
            SearchOptions = new TextSearchOptions();
            ResultFiles = new string[] { };

            InitLicense();
        }

        /// <summary>
        /// As a static synchronized method, calls are serialized on a lock over the
        /// DocumentSplitter type.
        /// </summary>
        [MethodImpl( MethodImplOptions.Synchronized)]
        public static void InitLicense()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Splits the input document into sections: a new section starts at every page after the
        /// first whose text matches SearchOptions (only the lines inside its area, when one is set).
        /// </summary>
        public void Process()
        {
            List<int> startPages = new List<int> { 1 };
            using (var doc = PdfDocument.Open(FilePath, true))
            using (var reader = new PdfLL.PdfReader(FilePath))
            {
                RectangleF area = new RectangleF(SearchOptions.LeftIn, SearchOptions.TopIn, SearchOptions.WidthIn, SearchOptions.HeightIn);
                int page = 0;
                foreach (PdfLL.PdfPage p in reader.GetPages())
                {
                    page++;
                    // Lines are placed by their centre, in inches from the top left of the page.
                    float pageHeightIn = doc.GetPageSizeMM(page).Height / (float)25.4;
                    StringBuilder text = new StringBuilder();
                    foreach (PdfLL.TextChunk chunk in p.Contents.ExtractText(PdfLL.DecodeOptions.Default).TextChunks)
                    {
                        PointF centre = new PointF((chunk.Bounds.X + chunk.Bounds.Width / 2) / 72, pageHeightIn - (chunk.Bounds.Y + chunk.Bounds.Height / 2) / 72);
                        if (!SearchOptions.IsArea || area.Contains(centre))
                            text.Append(chunk.Text);
                    }
                    if (page > 1 && SearchOptions.IsMatch(text.ToString()))
                        startPages.Add(page);
                }
            }
            SplitDocument(startPages);
        }

        /// <summary>
        /// Splits the current document into section files.
        /// </summary>
        /// <param name="documentStartPages">List of pages where new documents should start</param>
        public void SplitDocument(List<int> documentStartPages)
        {
            string baseName = Path.GetFileNameWithoutExtension(FilePath);
            // The base name is followed directly by "page" with no separator, so "report.pdf" with
            // a section of pages 4 to 8 gives "reportpage4-8.pdf".
            string fileFormat = baseName + "page{0}-{1}.pdf";
            string outputDir = OutputFolder;
            List<string> resultFiles = new List<string>();

            // Setup output
            for (int sectionNo = 0; sectionNo < documentStartPages.Count; sectionNo++)
            {
                // The document is opened again for each section and disposed once that section has
                // been extracted.
                using (var doc = PdfDocument.Open(FilePath, false))
                {
                    // Get page numbers of the section
                    int firstPage = documentStartPages[sectionNo];
                    // Each section ends one page before the next start page. Start pages must be
                    // in ascending order. For example, starts [1, 4, 9] in a 12-page file give
                    // sections 1-3, 4-8 and 9-12.
                    int lastPage = sectionNo < documentStartPages.Count - 1
                        // if we are still in document, then last page is exclusion until the next part
                        ? documentStartPages[sectionNo + 1] - 1 
                        // if this is the last part - then until number of pages in file
                        : doc.PageCount;

                    // Calculate file to save section
                    string outputFile = Path.Combine(outputDir, string.Format(fileFormat, firstPage, lastPage));
                    // Save section
                    doc.ExtractPages(firstPage, lastPage, outputFile);
                    // Save file to list of resulting splitted files
                    resultFiles.Add(outputFile);
                }
            }

            // Save list of all results
            this.ResultFiles = resultFiles.ToArray();
            // Done
        }

        #endregion
    }
}
