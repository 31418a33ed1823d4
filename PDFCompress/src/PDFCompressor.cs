/*
 * Compresses PDF documents with the Vintasoft PDF library and manages named settings profiles
 * stored as XML files. Every compression path loads the whole input into a MemoryStream, builds a
 * PdfDocument, stamps a watermark on page 1 unless the static flag set by Unlock is 1, and hands
 * the document to InternalCompress. InternalCompress applies the enabled steps from a
 * PDFOptimizerSettings and packs the result into a second MemoryStream. Output is written only
 * when the packed size is positive, and the result is reported as the fraction of size saved.
 * Asynchronous calls run AsyncProcessing on a new thread per job, gated by a per-instance job
 * counter, and report through an AsyncData object.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.IO.Compression;
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging;
using System.Xml;
using Microsoft.Win32;
using System.Drawing;
using System.Security.AccessControl;
using System.Security.Principal;

namespace PDFCompress
{
    /// <summary>
    /// Suffix and Errors are inherited from CompressData; Errors is the instance's message list
    /// that InternalCompress appends to when it fails.
    /// </summary>
    public class PDFCompressor : CompressData
    {
        /// <summary>
        /// How to save an output file.
        /// </summary>
        public enum Savemode
        {
            /// <summary>
            /// Overwrite the input file.
            /// </summary>
            overwrite = 0,
            /// <summary>
            /// Adds specified suffix to the file name.
            /// </summary>
            suffix = 1,
            /// <summary>
            /// Save in the specified folder.
            /// </summary>
            outputFolder = 2
        }


        /// <summary>
        /// Holds additional data for application.
        /// </summary>
        /// <remarks>This property will not be used in compression process. This is necessary to keep additional application data in profile.</remarks>
        public Dictionary<String, String> ApplicationData { get; private set; }

        /// <summary>
        /// Holds settings for document optimization.
        /// </summary>
        public PDFOptimizerSettings CompressionData { get; set; }

        /// <summary>
        /// Folder where the profiles are stored.
        /// </summary>
        public String ProfilesFolder { get; set; }

        /// <summary>
        /// File extension of the profiles.
        /// </summary>
        public String ProfilesExtension { get; set; }

        /// <summary>
        /// How to save an output file.
        /// </summary>
        public Savemode SaveMode { get; set; }

        /// <summary>
        /// Folder where output files are saved.
        /// </summary>
        public String OutputFolder { get; set; }

        /// <summary>
        /// Tokens that Unlock accepts; each is compared case-insensitively with the text after the
        /// last '=' in the calling assembly's full name.
        /// </summary>
        private static String[] debugStrings = new string[] { "d9904dea49b6b50e", "52b25e5c065697a2", "cbecde571cb0bb5d", "b4b462a4b3e189cb", "b09f3c1176274a52", "848511ddd0feac9c" };
        /// <summary>
        /// License state shared by every instance because it is static: 0 makes every compression
        /// path stamp the watermark, 1 skips it. It starts at 0 and only Unlock changes it.
        /// </summary>
        private static int flag = 0;

        /// <summary>
        /// Per-instance guard so the debug log is initialised once; set by whichever of
        /// InternalCompress, the file-path CompressAsync or the file-path Compress runs first.
        /// </summary>
        private bool initCalled = false;

        /// <summary>
        /// Uncompress dll after version unlock.
        /// </summary>
        /// <param name="param">Determine if it should attempt to unlock.</param>
        public static void Unlock(bool param)
        {
            // Reset first, so a call with false, or a failed check, leaves the watermark on even
            // after an earlier successful unlock.
            flag = 0; //by default it's locked

            if (param)
            {
                try
                {
                    // GetCallingAssembly is the assembly that called Unlock, not this one. Its
                    // display name ends with PublicKeyToken=..., so the substring after the last
                    // '=' is the token, or the text null for an unsigned assembly, which matches
                    // no entry.
                    String name = System.Reflection.Assembly.GetCallingAssembly().GetName().ToString();
                    String pkey = name.Substring(name.LastIndexOf('=') + 1).ToLower();

                    foreach (String s in debugStrings)
                    {
                        if (s.ToLower() == pkey)
                        {
                            flag = 1;
                            break;
                        }
                    }
                }
                catch
                {
                    // Any failure while reading the name keeps the locked state.
                    flag = 0;
                }
            }
        }

        
        /// <summary>
        /// Extracts the specified resource.
        /// </summary>
        /// <param name="filename">Resource name.</param>
        /// <returns>Stream representation of resource.</returns>
        private static byte[] ExtractResource(String filename)
        {
            // Returns the raw bytes of an embedded manifest resource, or null when no resource has
            // that name.
            System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            using (Stream resFilestream = a.GetManifestResourceStream(filename))
            {
                if (resFilestream == null) return null;
                byte[] ba = new byte[resFilestream.Length];
                resFilestream.Read(ba, 0, ba.Length);
                return ba;
            }
        }

        /// <summary>
        /// Resets the data.
        /// </summary>
        private void Clear()
        {
            SaveMode = Savemode.suffix;
            Suffix = "_compressed";
            OutputFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFCompressor\\Output";
            // Resets the existing settings object in place, so CompressionData must already be
            // non-null; the constructor assigns it before calling Clear.
            CompressionData.Clear();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCompressor"/> class.
        /// </summary>
        public PDFCompressor()
        {
            // Starts empty; only Load(XmlElement) and CopyTo replace its contents.
            ApplicationData = new Dictionary<string, string>();

            CompressionData = new PDFOptimizerSettings();
            // Applies the defaults: suffix mode with _compressed, output under the common
            // application data folder, cleared optimizer settings.
            Clear();

            // Profiles live directly in the PDFCompressor folder under common application data,
            // while outputs default to its Output subfolder.
            ProfilesFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFCompressor";

            ProfilesExtension = ".ppc";
            // Records managed heap size in whole megabytes after a forced full collection, because
            // GetTotalMemory(true) collects first; e.g. 52,428,800 bytes gives 50.
            crtMem = (int)(GC.GetTotalMemory(true) / 1024 / 1024);
        }

        /// <summary>
        /// Copies current compression data into new PDFCompressor object.
        /// </summary>
        /// <param name="newCompressor">New PDFCompressor object.</param>
        public void CopyTo(PDFCompressor newCompressor)
        {
            // The dictionary is shared by reference, so later edits through either compressor
            // affect both; the remaining members are strings or enum values.
            newCompressor.ApplicationData = ApplicationData;
            // Copies into the target's existing settings object, so newCompressor must have been
            // constructed normally.
            CompressionData.CopyTo(newCompressor.CompressionData);
            newCompressor.OutputFolder = this.OutputFolder;
            newCompressor.ProfilesExtension = this.ProfilesExtension;
            newCompressor.ProfilesFolder = this.ProfilesFolder;
            newCompressor.SaveMode = this.SaveMode;
            newCompressor.Suffix = this.Suffix;
        }

        /// <summary>
        /// Looks up a TrueType font file among the machine's registered fonts. The style words
        /// build the value name, e.g. Arial with bold and italic becomes Arial Bold Italic
        /// (TrueType); if that value is missing, the plain family name is tried.
        /// </summary>
        private String GetFontFile(String familyName, bool bold, bool italic)
        {
            using (RegistryKey ourKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts"))
            {
                String FontName = familyName;
                if (bold) { FontName = FontName + " Bold"; }
                if (italic) { FontName = FontName + " Italic"; }
                FontName = FontName + " (TrueType)";

                // The empty default makes a missing value give an empty string rather than null,
                // which is what the length checks test.
                String file = ourKey.GetValue(FontName, "").ToString();
                if (file.Length == 0)
                {
                    file = ourKey.GetValue(familyName + " (TrueType)", "").ToString();
                }

                if (file.Length > 0)
                {
                    // A found file name is prefixed with the system Fonts folder; when neither
                    // name exists the empty string is returned unchanged.
                    file = Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts) + @"\" + file;
                }
                return file;
            }
        }

        /// <summary>
        /// Builds a library PdfCompressionSettings from the application's PDFCompressionSettings.
        /// JBIG2, ZIP, alpha-channel and the top-level JPEG quality fields are shared; only the
        /// JPEG 2000 and JPEG encoder blocks differ, taken from the color settings when color is
        /// true and the gray ones otherwise. Callers pass true for color, indexed and resource
        /// recompression, false for gray and black-and-white images.
        /// </summary>
        private PdfCompressionSettings ConvertCompression(PDFCompressionSettings src, Boolean color)
        {
            JPEG2000EncoderSettings j2k = color ? src.ColorJPEG2000Settings : src.GrayJPEG2000Settings;
            JPEGEncoderSettings j = color ? src.ColorJPEGSettings : src.GrayJPEGSettings;

            PdfCompressionSettings jbig2 = new PdfCompressionSettings();
            jbig2.GenerateAlphaChannelForTransparentImages = src.GenerateAlphaChannelForTransparentImages;
            jbig2.Jbig2Settings.Inaccuracy = src.JBIG2Settings.Inaccuracy;
            jbig2.Jbig2Settings.Lossy = src.JBIG2Settings.Lossy;
            jbig2.Jbig2Settings.RandomAccessFileOrganization = src.JBIG2Settings.RandomAccessFileOrganization;
            jbig2.Jbig2Settings.SymbolDictionarySize = src.JBIG2Settings.SymbolDictionarySize;
            jbig2.Jbig2Settings.UseMmr = src.JBIG2Settings.UseMmr;
            jbig2.Jbig2Settings.UseSymbolDictionary = src.JBIG2Settings.UseSymbolDictionary;
            jbig2.Jbig2Settings.UseTypicalPrediction = src.JBIG2Settings.UseTypicalPrediction;
            jbig2.Jbig2UseGlobals = src.JBIG2UseGlobals;
            jbig2.Jpeg2000Settings.CompressionRatio = j2k.CompressionRatio;
            jbig2.Jpeg2000Settings.CompressionType = j2k.CompressionType;
            jbig2.Jpeg2000Settings.EncodeAlphaChannelInPalette = j2k.EncodeAlphaChannelInPalette;
            jbig2.Jpeg2000Settings.FileFormat = j2k.FileFormat;
            jbig2.Jpeg2000Settings.FileSize = j2k.FileSize;
            jbig2.Jpeg2000Settings.ProgressionOrder = j2k.ProgressionOrder;
            jbig2.Jpeg2000Settings.TileHeight = j2k.TileHeight;
            jbig2.Jpeg2000Settings.TileWidth = j2k.TileWidth;
            jbig2.Jpeg2000Settings.WaveletLevels = j2k.WaveletLevels;
            jbig2.JpegQuality = src.JPEGQuality;
            jbig2.JpegSaveAsGrayscale = src.JPEGSaveAsGrayscale;
            jbig2.JpegSettings.AnnotationsFormat = j.AnnotationsFormat;
            jbig2.JpegSettings.CopyExifMetadata = j.CopyExifMetadata;
            jbig2.JpegSettings.CopyUnknownApplicationMetadata = j.CopyUnknownApplicationMetadata;
            jbig2.JpegSettings.CreateThumbnail = j.CreateThumbnail;
            jbig2.JpegSettings.GenerateOptimalHuffmanTables = j.GenerateOptimalHuffmanTables;
            jbig2.JpegSettings.InvertCmykColorChannels = j.InvertCmykColorChannels;
            jbig2.JpegSettings.IsSubsamplingDisabled = j.IsSubsamplingDisabled;
            jbig2.JpegSettings.Quality = j.Quality;
            jbig2.JpegSettings.SaveAsGrayscale = j.SaveAsGrayscale;
            jbig2.JpegSettings.SaveComments = j.SaveComments;
            jbig2.JpegSettings.ThumbnailSize = j.ThumbnailSize;
            jbig2.ZipCompressionLevel = src.ZIPCompressionLevel;
            return jbig2;
        }

        /// <summary>
        /// Runs the enabled optimization steps on pdf and packs it into outStream with the chosen
        /// format, returning the packed length. On any exception the message goes to Errors and 0
        /// is returned, which every caller treats as failure, so no output is written.
        /// </summary>
        private Int64 InternalCompress(ref PdfDocument pdf, MemoryStream outStream, long docSize)
        {
            if (!initCalled)
            {
                Log2.Common.LogFileEx.Init("debug_log2");
                initCalled = true;
            }

            Int64 rv = 0;

            try
            {
                PDFOptimizerSettings set = CompressionData;
                // With UseDefault, a freshly cleared settings object replaces CompressionData for
                // this run, so none of the user's step flags or image settings on CompressionData
                // apply.
                if (set.UseDefault)
                {
                    // default settings are selected, assigning them no matter how much in memory they use. Please use specified settings to improve performance.
                    set = new PDFOptimizerSettings();
                    set.Clear();
                }

                #region Set output PDF format

                // A PDFFormat longer than three characters means keep the input document's own
                // version; a value such as 1.4 has length 3 and is used as is.
                string format = set.PDFFormat;
                if (format.Length > 3)
                {
                    format = pdf.Format.Version;
                }

                // Rewind so packing starts at the beginning of the output buffer.
                outStream.Seek(0, SeekOrigin.Begin);
                // Compressed cross-reference streams are switched off when the input document's
                // version sorts below 1.5 as a string, e.g. 1.4 turns it off and 1.7 keeps the
                // setting. The check uses the source version, not the chosen output format.
                bool xref = set.CompressXref;
                if (pdf.Format.Version.CompareTo("1.5") < 0)
                {
                    xref = false;
                }

                //Remove metadata from header
                pdf.Metadata = null;

                // The output format combines the chosen version, the xref flag and the Binary
                // setting; the document-level metadata is dropped just before this.
                PdfFormat pdfFormat = new PdfFormat(format, xref, set.Binary);

                #endregion

                #region Optimize
                // Each enabled step below receives this same analyzer over pdf, in the order
                // written here.
                PdfDocumentAnalyzer analyzer = new PdfDocumentAnalyzer(pdf);

				if (set.SubsetFonts)
			    {
                    set.InternalSubsetFonts(analyzer);                  
			    }			    

			    if (set.RemoveInvalidBookmarks)
			    {
                    set.InternalRemoveInvalidBookmarks(analyzer);
                }

			    if (set.RemoveInvalidLinks)
			    {
                    set.InternalRemoveInvalidLinks(analyzer);
			    }    	    			    

			    if (set.RemoveUnusedPages)
			    {
                    set.InternalRemoveUnusedPages(analyzer);
                }
                
                if (set.RemoveUnusedNames)
			    {
                    set.InternalRemoveUnusedNames(analyzer);
			    }

			    if (set.RemoveUnusedResources)			    
                {
                    set.InternalRemoveUnusedResources(analyzer);
                }

                if (set.RemoveDuplicateResources)
                {
                    set.InternalRemoveDuplicateResources(analyzer);
                }

			    if (set.RemoveEmbeddedThumbnails)
			    {
                    set.InternalRemoveEmbeddedThumbnails(analyzer);
			    }

			    if (set.OptimizeImagesColorDepth)
			    {
			        set.Progress("Optimize images color depth", 0);
				    // DefaultImagesColorDepth replaces the mask with color, gray and
				    // black-and-white. The call below reads only the bw, gray and indexed8 bits,
				    // so indexed images are included only through the explicit mask.
				    ImageResourceType imgRsc = set.ResourcesCompressionImageDetection;
				    if (set.DefaultImagesColorDepth)
					    imgRsc = ImageResourceType.colorImage | ImageResourceType.grayImage | ImageResourceType.bwImage;

                    set.InternalOptimizeImageColorDepth(analyzer,
						    (imgRsc & ImageResourceType.bwImage) == ImageResourceType.bwImage,
						    (imgRsc & ImageResourceType.grayImage) == ImageResourceType.grayImage,
						    (imgRsc & ImageResourceType.indexed8Image) == ImageResourceType.indexed8Image,
                            set.DetectionInaccuracy);
			    }

                if (set.CompressImages)
			    {

				    set.Progress("Compress images", 0);				
                    // One list is passed to every resolution pass below, shared across the image
                    // types.
                    List<int> cimgs = new List<int>();

                    // OptimizeResolutionImageTypes is compared for equality, not as flags: all
                    // runs the four passes, a single type runs only its own pass, and a combined
                    // value runs none.
                    if ((set.OptimizeResolutionImageTypes == ImageResourceType.all) ||
                        (set.OptimizeResolutionImageTypes == ImageResourceType.colorImage))
                    {
                        // The target resolution is empty when the configured size is empty. The
                        // second Resolution is the target raised by the minimum-resolution
                        // percentage, e.g. 150 dpi with 20 percent gives 180.
                        set.InternalOptimizeImagesResolution(analyzer, ImageResourceType.colorImage, (PdfCompression)set.ColorImageSettings.OptimizeResolutionCompression,
                            ConvertCompression(set.CompressionSettings, true),
                            set.ColorImageSettings.OptimizeResolutionResolution.IsEmpty ? Resolution.Empty : new Resolution(set.ColorImageSettings.OptimizeResolutionResolution.Width, set.ColorImageSettings.OptimizeResolutionResolution.Height),
                            new Resolution(set.ColorImageSettings.OptimizeResolutionResolution.Width * (1.0f + set.ColorImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f), set.ColorImageSettings.OptimizeResolutionResolution.Height * (1.0f + set.ColorImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f)),
                            set.ColorImageSettings.DownscaleInterpolationMode, cimgs);
                    }

                    if ((set.OptimizeResolutionImageTypes == ImageResourceType.all) ||
                        (set.OptimizeResolutionImageTypes == ImageResourceType.indexed8Image))
                    {
                        // Indexed 8-bit images reuse the color image settings and the color codec
                        // blocks.
                        set.InternalOptimizeImagesResolution(analyzer, ImageResourceType.indexed8Image, (PdfCompression)set.ColorImageSettings.OptimizeResolutionCompression,
                            ConvertCompression(set.CompressionSettings, true),
                            set.ColorImageSettings.OptimizeResolutionResolution.IsEmpty ? Resolution.Empty : new Resolution(set.ColorImageSettings.OptimizeResolutionResolution.Width, set.ColorImageSettings.OptimizeResolutionResolution.Height),
                            new Resolution(set.ColorImageSettings.OptimizeResolutionResolution.Width * (1.0f + set.ColorImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f), set.ColorImageSettings.OptimizeResolutionResolution.Height * (1.0f + set.ColorImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f)),
                            set.ColorImageSettings.DownscaleInterpolationMode, cimgs);
                    }

                    if ((set.OptimizeResolutionImageTypes == ImageResourceType.all) ||
                        (set.OptimizeResolutionImageTypes == ImageResourceType.grayImage))
                    {
                        // Gray images use their own settings and the gray codec blocks.
                        set.InternalOptimizeImagesResolution(analyzer, ImageResourceType.grayImage, (PdfCompression)set.GrayImageSettings.OptimizeResolutionCompression,
                            ConvertCompression(set.CompressionSettings, false),
                            set.GrayImageSettings.OptimizeResolutionResolution.IsEmpty ? Resolution.Empty : new Resolution(set.GrayImageSettings.OptimizeResolutionResolution.Width, set.GrayImageSettings.OptimizeResolutionResolution.Height),
                            new Resolution(set.GrayImageSettings.OptimizeResolutionResolution.Width * (1.0f + set.GrayImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f), set.GrayImageSettings.OptimizeResolutionResolution.Height * (1.0f + set.GrayImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f)),
                            set.GrayImageSettings.DownscaleInterpolationMode, cimgs);
                    }

                    if ((set.OptimizeResolutionImageTypes == ImageResourceType.all) ||
                        (set.OptimizeResolutionImageTypes == ImageResourceType.bwImage))
                    {
                        // Black-and-white images use their own settings but the gray codec blocks,
                        // since ConvertCompression is called with false.
                        set.InternalOptimizeImagesResolution(analyzer, ImageResourceType.bwImage, (PdfCompression)set.BWImageSettings.OptimizeResolutionCompression,
                            ConvertCompression(set.CompressionSettings, false),
                            set.BWImageSettings.OptimizeResolutionResolution.IsEmpty ? Resolution.Empty : new Resolution(set.BWImageSettings.OptimizeResolutionResolution.Width, set.BWImageSettings.OptimizeResolutionResolution.Height),
                            new Resolution(set.BWImageSettings.OptimizeResolutionResolution.Width * (1.0f + set.BWImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f), set.BWImageSettings.OptimizeResolutionResolution.Height * (1.0f + set.BWImageSettings.OptimizeResolutionMinResolutionPerc / 100.0f)),
                            set.BWImageSettings.DownscaleInterpolationMode, cimgs);
                    }
                }

				if (set.ChangeResourcesCompression)
				{
					set.Progress("Change resources compression", 0);					
                    // ResourcesCompression is a flag set. Each set flag triggers its own pass with
                    // the matching PdfCompression value, in the order zip, none, run-length, with
                    // Zip as the second argument in all three.
                    if ((set.ResourcesCompression & PDFOptimizerSettings.PDFCompressionTypes.zip) == PDFOptimizerSettings.PDFCompressionTypes.zip)
					{
                        set.InternalChangeResourcesCompression(analyzer, PdfCompression.Zip, PdfCompression.Zip,
                            ConvertCompression(set.CompressionSettings, true));
					}

                    if ((set.ResourcesCompression & PDFOptimizerSettings.PDFCompressionTypes.none) == PDFOptimizerSettings.PDFCompressionTypes.none)
					{
                        set.InternalChangeResourcesCompression(analyzer, PdfCompression.None, PdfCompression.Zip,
                            ConvertCompression(set.CompressionSettings, true));
					}

                    if ((set.ResourcesCompression & PDFOptimizerSettings.PDFCompressionTypes.rle) == PDFOptimizerSettings.PDFCompressionTypes.rle)
					{
                        set.InternalChangeResourcesCompression(analyzer, PdfCompression.RunLength, PdfCompression.Zip,
                            ConvertCompression(set.CompressionSettings, true));
					}
				}

				if (set.RemoveBookmarks)
				{
                    set.InternalRemoveBookmarks(analyzer);
                }

				if (set.RemoveMetadata)
				{
                    set.InternalRemoveMetadata(analyzer);
				}
				
				if (set.RemoveAnnotations)
				{
                    set.InternalRemoveAnnotations(analyzer);
                }

				if (set.RemoveDocumentInformation)
				{						
                    set.InternalRemoveDocumentInformation(analyzer);                    
                }

			    if (set.RemoveFileAttachments)
			    {
                    set.InternalRemoveFileAttachments(analyzer);
                }
               
				// The producer entry is overwritten only when the document already has an
				// information dictionary; none is created here.
				if (pdf.DocumentInformation != null)
					pdf.DocumentInformation.Producer = "PDFCompressor - www.docshrinker.example";
                #endregion

                pdf.Pack(outStream, pdfFormat);
                rv = outStream.Length;
            }
            catch (Exception ex)
            {
                // 0 tells callers the run failed; the message stays in Errors for them to read.
                Errors.Add(ex.Message);
                return 0;
            }

            return rv;
         }

        /// <summary>
        /// Shared by all instances; 0 or less disables waiting in IncrementThreads.
        /// </summary>
        public static int MaxThreads { get; set; } // = 0 unlimited;

        /// <summary>
        /// Managed memory in megabytes measured at construction.
        /// </summary>
        private int crtMem = 0;
        /// <summary>
        /// Jobs of this instance that have passed IncrementThreads and not yet DecrementThreads.
        /// </summary>
        private int workingThreads = 0;

        private void FreeMemory()
        {
            // Forces a full collection and waits for finalizers; runs at the end of each
            // asynchronous job.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        
        /// <summary>
        /// Starts compressing inFile into outFile on a new thread and returns at once; the returned
        /// AsyncData carries status, errors and the finished event. base.CopyTo passes this
        /// instance's CompressData state into ad before the thread starts.
        /// </summary>
        public AsyncData CompressAsync(String inFile, String outFile)
        {
            if (!initCalled)
            {
                Log2.Common.LogFileEx.Init("debug_log2");
                initCalled = true;
            }

            AsyncData ad = new AsyncData(inFile, outFile);            
            base.CopyTo(ad);
            // starting new thread for processing
            Thread thr = new Thread(AsyncProcessing);
            thr.Start(ad);

            return ad;
        }

        /// <summary>
        /// Stream variant: the worker thread reads inputStream and writes outputStream later, so
        /// both must stay open until ad reports finished. This overload does not initialise the
        /// debug log itself.
        /// </summary>
        public AsyncData CompressAsync(System.IO.Stream inputStream, System.IO.Stream outputStream)
        {
            AsyncData ad = new AsyncData(inputStream, outputStream);

            base.CopyTo(ad);
            // starting new thread for processing
            Thread thr = new Thread(AsyncProcessing);
            thr.Start(ad);

            return ad;
        }

        /// <summary>
        /// Polls every 100 ms while MaxThreads is positive and more than max(MaxThreads, 5) jobs
        /// are running, so the threshold is never below 5. E.g. MaxThreads 2 waits only once 6 or
        /// more are running, and MaxThreads 8 once 9 or more are.
        /// </summary>
        private void IncrementThreads()
        {
            while ((MaxThreads > 0) && (workingThreads > Math.Max(MaxThreads, 5)))
                Thread.Sleep(100);

            workingThreads++;
        }

        /// <summary>
        /// Collects garbage before lowering the count, so a job waiting in IncrementThreads is
        /// released only after the finished job's memory has been reclaimed.
        /// </summary>
        private void DecrementThreads()
        {
            FreeMemory();
            workingThreads--;
        }

  

        /// <summary>
        /// Returns the fraction of size saved, not a percentage: initial 1000 and final 400 give
        /// 0.6, a larger output gives a negative value, and a final size below 1, which means a
        /// failed run, gives 0.
        /// </summary>
        private float GetPercent(long initial, long final)
        {
            if (final < 1) return 0;
            return (1.0f) - ((float)final / (float)initial);
        }

        /// <summary>
        /// Worker body for both CompressAsync overloads. A non-empty InputFile selects the file
        /// branch; otherwise a non-null InputStream selects the stream branch. Each exit of those
        /// branches sets a final status, raises the finished event and calls DecrementThreads once.
        /// With neither input the thread only releases its slot, leaving status and event
        /// untouched.
        /// </summary>
        private void AsyncProcessing(object param)
        {
            IncrementThreads();
            // initializing data for current task
            AsyncData ad = (AsyncData)param;

            if (ad.InputFile.Length > 0)
            {   
                #region Initializing processing

                ad.ProcessingStatus = AsyncData.Status.working;

                // loading document file
                byte[] docBytes;
                try
                {
                    // The whole file is read up front; a read failure ends the job with status
                    // error before any PDF work.
                    docBytes = File.ReadAllBytes(ad.InputFile);
                }
                catch (Exception ex)
                {
                    // wrong inputs, inside error
                    ad.Errors.Add(ex.Message);
                    ad.ProcessingStatus = AsyncData.Status.error;

                    // alerting anyone who listening
                    ad.RiseFinished();
                    DecrementThreads();
                    return;
                }
                using (MemoryStream docStream = new MemoryStream(docBytes))
                {
                    try
                    {
                        // Parsing and stamping sit inside the try, so a corrupt file or a document
                        // without pages ends as error.
                        PdfDocument document = new PdfDocument(docStream);
                        if (flag == 0)
                        {
                            // Page size is in points, 72 to the inch, converted to millimetres,
                            // e.g. 612 x 792 becomes 215.9 x 279.4; the stamp rectangle then
                            // covers the whole first page.
                            SizeF sz = document.Pages[0].Size;
                            sz.Width = sz.Width / 72 * 25.4f;
                            sz.Height = sz.Height / 72 * 25.4f;

                            //add watermark
                            Stamp.StampDocument(document, 1, "DEMO VERSION", "Arial", 0, new RectangleF(0, 0, sz.Width, sz.Height), 1, 1, 45, Color.Red, true, true, false, false, false);
                        }

                        // using temporary stream for processing
                        using (MemoryStream outStream = new MemoryStream())
                        {
                            // Messages from InternalCompress go to this instance's Errors list;
                            // only the stream branch below copies them into ad.Errors.
                            long optimizedSize = InternalCompress(ref document, outStream, docStream.Length);
                            if (optimizedSize > 0)
                            {
                                // Output is written only on success, so a failed run leaves an
                                // existing output file as it was.
                                File.WriteAllBytes(ad.OutputFile, outStream.ToArray());
                            }
                            
                            document.Dispose();

                            // task finished
                            ad.ProcessingStatus = optimizedSize > 0 ? AsyncData.Status.succeeded : AsyncData.Status.error;

                            // Based on the input buffer length, e.g. 2,000,000 bytes in and
                            // 500,000 out gives 0.75.
                            ad.Compression = GetPercent(docStream.Length, optimizedSize);

                            // alerting anyone who listening
                            ad.RiseFinished();
                            DecrementThreads();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {                
                        // wrong inputs, inside error
                        ad.Errors.Add(ex.Message);
                        ad.ProcessingStatus = AsyncData.Status.error;
                        
                        // alerting anyone who listening
                        ad.RiseFinished();
                        DecrementThreads();
                        return;
                    }
                }
                
                #endregion
            }
            else if (ad.InputStream != null)
            {
                #region Initializing processing

                ad.ProcessingStatus = AsyncData.Status.working;
                // Clears ad's messages so only this run's errors are reported.
                ad.Errors.Clear();
                try
                {
                    // loading document file
                    using (MemoryStream docLnStr = new MemoryStream())
                    {
                        // Rewinds the caller's stream, so the whole stream is read regardless of
                        // its current position.
                        ad.InputStream.Seek(0, SeekOrigin.Begin);
                        ad.InputStream.CopyTo(docLnStr);
                        // Parsing happens inside the outer try, so any failure from here on ends
                        // as error with the message in ad.Errors.
                        PdfDocument document = new PdfDocument(docLnStr);
                        if (flag == 0)
                        {
                            SizeF sz = document.Pages[0].Size;
                            sz.Width = sz.Width / 72 * 25.4f;
                            sz.Height = sz.Height / 72 * 25.4f;

                            //add watermark
                            Stamp.StampDocument(document, 1, "DEMO VERSION", "Arial", 0, new RectangleF(0, 0, sz.Width, sz.Height), 1, 1, 45, Color.Red, true, true, false, false, false);
                        }
                        // using temporary stream for processing
                        using (MemoryStream outStream = new MemoryStream())
                        {                        
                            // The shared list is cleared before and after, so ad receives only the
                            // messages from this InternalCompress call.
                            Errors.Clear();
                            Int64 optimizedSize = InternalCompress(ref document, outStream, docLnStr.Length);
                            ad.Errors.AddRange(Errors);
                            Errors.Clear();
                            if (optimizedSize > 0)
                            {
                                // Both streams are rewound so the whole packed document is copied
                                // to the start of the caller's stream.
                                ad.OutputStream.Seek(0, SeekOrigin.Begin);
                                outStream.Seek(0, SeekOrigin.Begin);
                                outStream.CopyTo(ad.OutputStream);
                            }
                            // Computed even on failure, where GetPercent returns 0.
                            ad.Compression = GetPercent(docLnStr.Length, optimizedSize);
                            
                            document.Dispose();

                            // task finished
                            ad.ProcessingStatus = optimizedSize > 0 ? AsyncData.Status.succeeded : AsyncData.Status.error;

                            // alerting anyone who listening
                            ad.RiseFinished();
                            DecrementThreads();
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // wrong inputs, inside error
                    ad.Errors.Add(ex.Message);
                    ad.ProcessingStatus = AsyncData.Status.error;
                
                    // alerting anyone who listening
                    ad.RiseFinished();
                    DecrementThreads();
                    return;
                }
                
                #endregion
            }

            // Reached only when there is neither an input file nor an input stream.
            DecrementThreads();
            // Nothing to do. Finish working.
        }

        /// <summary>
        /// Compress PDF file synchronously.
        /// </summary>
        /// <param name="inFile">Input PDF file.</param>
        /// <param name="outFile">Output PDF file.</param>
        /// <returns>Percent compressed.</returns>
        public float Compress(String inFile, String outFile)
        {
            // Synchronous file variant: returns the saved fraction from GetPercent, or 0 on
            // failure with the message in Errors.
            if (!initCalled)
            {
                Log2.Common.LogFileEx.Init("debug_log2");
                initCalled = true;
            }

            #region Initializing processing

            // Cleared per call, so after return Errors holds only this call's messages.
            Errors.Clear();

            // loading document file
            using (MemoryStream docStream = new MemoryStream(File.ReadAllBytes(inFile)))
            {                

                // File.ReadAllBytes runs outside this try, so a missing or unreadable inFile
                // throws to the caller instead of returning 0.
                try
                {
                    PdfDocument document = new PdfDocument(docStream);
                    if (flag == 0)
                    {
                        SizeF sz = document.Pages[0].Size;
                        sz.Width = sz.Width / 72 * 25.4f;
                        sz.Height = sz.Height / 72 * 25.4f;

                        //add watermark
                        Stamp.StampDocument(document, 1, "DEMO VERSION", "Arial", 0, new RectangleF(0, 0, sz.Width, sz.Height), 1, 1, 45, Color.Red, true, true, false, false, false);
                    }
                    // using temporary stream for processing
                    using (MemoryStream outStream = new MemoryStream())
                    {
                        
                        Int64 optimizedSize = InternalCompress(ref document, outStream, docStream.Length);
                        if (optimizedSize > 0)
                        {
                            // Written only when packing succeeded; a failure leaves outFile as it
                            // was.
                            File.WriteAllBytes(outFile, outStream.ToArray());
                        }

                        document.Dispose();

                        return GetPercent(docStream.Length, optimizedSize);
                    }
                }
                catch (Exception ex)
                {
                    // wrong inputs, inside error
                    Errors.Add(ex.Message);
                    return 0;                    
                }

            }

            #endregion
        }

        /// <summary>
        /// Adds an allow rule giving the well-known Everyone group full control of the file. Any
        /// failure, such as lacking rights to change the access list, is ignored and the file keeps
        /// its current permissions.
        /// </summary>
        private static void AllowFileEveryone(string filePath)
        {
            try
            {
                FileSecurity fSecurity = File.GetAccessControl(filePath);
                SecurityIdentifier sidEveryone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // The SID is translated to an account name because the rule is built from a name
                // string.
                NTAccount acctEveryone = sidEveryone.Translate(typeof(NTAccount)) as NTAccount;

                fSecurity.AddAccessRule(new FileSystemAccessRule(acctEveryone.ToString(), FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(filePath, fSecurity);
            }
            catch { }
        }

        /// <summary>
        /// Imports the specified profiles from a ZIP file.
        /// </summary>
        /// <param name="filePath">The path to ZIP file.</param>
        /// <param name="profiles">The list of profile names to import.</param>
        public void Import(String filePath, String[] profiles)
        {
            // Extracts the chosen profiles from a ZIP archive into ProfilesFolder, creating it if
            // needed. An entry is taken only when its extension is .ppc and its base name matches
            // one of profiles case-sensitively; e.g. fast.ppc is written as
            // ProfilesFolder\fast.ppc, replacing any existing file, and then opened to everyone.
            String newpath = this.ProfilesFolder;
            newpath = newpath.TrimEnd(new char[] { '\\' });
            Directory.CreateDirectory(newpath);
            using (ZipStorer zips = ZipStorer.Open(filePath, FileAccess.Read))
            {
                List<ZipStorer.ZipFileEntry> dir = zips.ReadCentralDir();
                foreach (ZipStorer.ZipFileEntry entr in dir)
                {
                    String extens = Path.GetExtension(entr.FilenameInZip);
                    // The extension here is fixed to .ppc rather than ProfilesExtension.
                    if (extens == ".ppc")
                    {
                        String name = Path.GetFileNameWithoutExtension(entr.FilenameInZip);
                        bool bext = false;
                        foreach (String str in profiles)
                        {
                            if (str == name)
                            {
                                bext = true;
                                break;
                            }
                        }
                        if (!bext) continue;
                        // Only the file-name part of the entry is kept, so folders inside the
                        // archive are flattened.
                        String target = newpath + "\\" + Path.GetFileName(entr.FilenameInZip);
                        using (MemoryStream ms = new MemoryStream())
                        {
                            zips.ExtractFile(entr, ms);
                            File.WriteAllBytes(target, ms.ToArray());

                            AllowFileEveryone(target);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Exports the specified profiles to a .pfx file.
        /// </summary>
        /// <param name="profiles">The list of profile names to export.</param>
        /// <param name="filePath">The path where to save .pfx file.</param>
        public void Export(String[] profiles, String filePath)
        {
            // Writes a ZIP archive at filePath with one Deflate entry per profile name, each read
            // from ProfilesFolder\name.ppc; the extension is fixed to .ppc.
            String path = this.ProfilesFolder;
            path = path.TrimEnd(new char[] { '\\' });

            Directory.CreateDirectory(path);
            using (ZipStorer zips = ZipStorer.Create(filePath, "PDFCompressor profiles"))
            {
                foreach (String name in profiles)
                {                    
                    zips.AddFile(ZipStorer.Compression.Deflate, path + "\\" + name + ".ppc", name + ".ppc", "");                    
                }
            }
        }

        /// <summary>
        /// Gets all profiles from current folder.
        /// </summary>
        /// <returns>List of profiles.</returns>
        public String[] GetProfiles()
        {
            // Creates the folder when missing, so a fresh setup returns an empty array; names come
            // back without folder or extension.
            List<String> profiles = new List<string>();
            String path = ProfilesFolder;
            path = path.TrimEnd(new char[] { '\\' });
            Directory.CreateDirectory(path);
            // The search pattern is an asterisk followed by ProfilesExtension, e.g. *.ppc.
            String [] list = Directory.GetFiles(path, "*" + ProfilesExtension);
            foreach (String str in list)
            {
                profiles.Add(Path.GetFileNameWithoutExtension(str));
            }
            return profiles.ToArray();
        }

        /// <summary>
        /// Loads specified profile.
        /// </summary>
        /// <param name="name">Profile name.</param>
        public void LoadProfile(String name)
        {
            // A non-empty name becomes ProfilesFolder, a backslash if needed, the name and
            // ProfilesExtension, e.g. C:\Data and fast give C:\Data\fast.ppc. An empty name
            // reaches Load unchanged, which then does nothing.
            if (name.Length > 0)
            {
                String path = this.ProfilesFolder;
                if (!path.EndsWith(@"\")) path += @"\";
                name = path + name + this.ProfilesExtension;
            }
            Load(name);
        }

        #region Load/Save configuration methods

        /// <summary>
        /// Sets an attribute on el, overwriting an existing value instead of adding a duplicate.
        /// </summary>
        internal static void AddAttribute(XmlElement el, String name, String value)
        {
            XmlAttribute xa;
            if (el.HasAttribute(name))
            {
                xa = el.Attributes[name];
            }
            else
            {
                xa = el.OwnerDocument.CreateAttribute(name);
                el.Attributes.Append(xa);
            }
            xa.Value = value;
        }

        /// <summary>
        /// Returns def only when the attribute is absent; a present but empty attribute returns an
        /// empty string.
        /// </summary>
        internal static String GetAttributeValue(XmlElement el, String name, String def = "")
        {
            String rv = def;
            if (el.HasAttribute(name))
            {
                rv = el.Attributes[name].Value;
            }
            return rv;
        }

        /// <summary>
        /// Loads the settings from specified XmlElement.
        /// </summary>
        /// <param name="xe">The XmlElement.</param>
        public void Load(XmlElement xe)
        {
            // A missing save-mode means overwrite, unlike the suffix mode set by Clear; an unknown
            // name makes Enum.Parse throw.
            this.SaveMode = (Savemode) Enum.Parse(typeof(Savemode), GetAttributeValue(xe, "save-mode", Savemode.overwrite.ToString()));
            this.Suffix = GetAttributeValue(xe, "suffix", "_compressed");
            this.OutputFolder = GetAttributeValue(xe, "output-folder", System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFCompressor\\Output");
            // A blank or whitespace-only folder falls back to the default output folder.
            if (OutputFolder.Trim().Length == 0) OutputFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFCompressor\\Output";

            // CompressionData reads its own settings from the same element.
            CompressionData.Load(xe);

            // Cleared first so keys from a previously loaded profile do not linger; with no
            // user-data child the dictionary stays empty.
            ApplicationData.Clear();
            XmlElement userData = xe["user-data"];
            if (userData != null)
            {
                foreach (XmlAttribute atr in userData.Attributes)
                {
                    ApplicationData[atr.Name] = atr.Value;
                }
            }
        }

        /// <summary>
        /// Saves the settings from specified XmlElement.
        /// </summary>
        /// <param name="xe">The XmlElement.</param>
        public void Save(XmlElement xe)
        {            
            // These attributes are the ones Load(XmlElement) reads back.
            AddAttribute(xe, "save-mode", SaveMode.ToString());
            AddAttribute(xe, "suffix", Suffix);
            AddAttribute(xe, "output-folder", OutputFolder);
            CompressionData.Save(xe);

            // saving application data
            if (ApplicationData.Count > 0)
            {
                // A user-data child is created only when there is data; each key becomes an
                // attribute name, so keys must be valid XML attribute names.
                XmlElement userdataEl = xe.OwnerDocument.CreateElement("user-data");
                foreach (String key in ApplicationData.Keys)
                {
                    AddAttribute(userdataEl, key, ApplicationData[key]);
                }
                // Appended each time, so saving twice into the same element adds a second
                // user-data child, and Load reads only the first.
                xe.AppendChild(userdataEl);                
            }
        }

        /// <summary>
        /// Loads the specified profile.
        /// </summary>
        /// <param name="profilePath">File path of profile to load.</param>
        public void Load(string profilePath)
        {
            // An empty path is ignored and leaves the current settings unchanged.
            if (profilePath.Length > 0)
            {
                XmlDocument xd = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the profile are not
                // fetched.
                xd.XmlResolver = null;
                xd.Load(profilePath);
                Load(xd.DocumentElement);
            }
        }

        /// <summary>
        /// Saves the current profile.
        /// </summary>
        /// <param name="profilePath">File path to save the profile.</param>
        public void Save(string profilePath)
        {
            if (profilePath.Length > 0)
            {
                XmlDocument xd = new XmlDocument();
                // The root element is named PDFCompressor; Load reads whatever the document
                // element is.
                XmlElement root = xd.CreateElement("PDFCompressor");
                xd.AppendChild(root);
                Save(root);

                xd.Save(profilePath);
                // Opened to everyone after writing; failures there are ignored.
                AllowFileEveryone(profilePath);
            }
        }

        /// <summary>
        /// Saves the profile with specified name.
        /// </summary>
        /// <param name="name">The name of profile.</param>
        public void SaveProfile(string name)
        {
            // Same name-to-path mapping as LoadProfile; an empty name reaches Save unchanged,
            // which then does nothing.
            if (name.Length > 0)
            {
                String path = this.ProfilesFolder;
                if (!path.EndsWith(@"\")) path += @"\";
                name = path + name + this.ProfilesExtension;
            }
            Save(name);
        }

        /// <summary>
        /// Removes profile with specified name.
        /// </summary>
        /// <param name="name">The name of profile.</param>
        public void DeleteProfile(string name)
        {
            // File.Delete does not throw when the profile file is absent; an empty name does
            // nothing.
            if (name.Length > 0)
            {
                String path = this.ProfilesFolder;
                if (!path.EndsWith(@"\")) path += @"\";
                name = path + name + this.ProfilesExtension;
                File.Delete(name);
            }
        }

        /// <summary>
        /// Renames a profile with specified name.
        /// </summary>
        /// <param name="oldName">The name of profile to rename.</param>
        /// <param name="newName">The name of profile for new name.</param>
        public void RenameProfile(string oldName, string newName)
        {
            // File.Move throws if the old profile is missing or the new name already exists; an
            // empty name on either side does nothing.
            if (oldName.Length > 0 && newName.Length > 0)
            {
                String path = this.ProfilesFolder;
                if (!path.EndsWith(@"\")) path += @"\";
                File.Move(path + oldName + this.ProfilesExtension, path + newName + this.ProfilesExtension);
            }
        }

        /// <summary>
        /// Extracts profiles from .pfx file.
        /// </summary>
        /// <param name="filePath">Path to .pfx file.</param>
        /// <returns>List of profiles from file.</returns>
        public String[] GetProfilesFromPfx(String filePath)
        {
            // Lists profile names in a ZIP archive without extracting them; unlike Import, entries
            // are matched against ProfilesExtension.
            List<String> rez = new List<string>();
            using (ZipStorer zips = ZipStorer.Open(filePath, FileAccess.Read))
            {
                List<ZipStorer.ZipFileEntry> dir = zips.ReadCentralDir();
                foreach (ZipStorer.ZipFileEntry entr in dir)
                {
                    String extens = Path.GetExtension(entr.FilenameInZip);
                    if (extens == this.ProfilesExtension)
                    {
                        rez.Add(Path.GetFileNameWithoutExtension(entr.FilenameInZip));
                    }

                }
            }
            return rez.ToArray();
        }

        #endregion

        private void CloneCompressionSettings(PdfCompressionSettings src, PdfCompressionSettings dst)
        {
        }

        /// <summary>
        /// Synchronous stream variant. There is no try here, so parse and stamping failures reach
        /// the caller, while failures inside InternalCompress give 0 with the message in Errors.
        /// </summary>
        private float Compress(System.IO.Stream inputStream, System.IO.Stream outputStream)
        {
            #region Initializing processing

            Errors.Clear();

            // loading document file
            using (MemoryStream docStream = new MemoryStream())
            {
                // Rewinds the caller's input so the whole stream is read.
                inputStream.Seek(0, SeekOrigin.Begin);
                inputStream.CopyTo(docStream);

                PdfDocument document = new PdfDocument(docStream);
                if (flag == 0)
                {
                    SizeF sz = document.Pages[0].Size;
                    sz.Width = sz.Width / 72 * 25.4f;
                    sz.Height = sz.Height / 72 * 25.4f;

                    //add watermark
                    Stamp.StampDocument(document, 1, "DEMO VERSION", "Arial", 0, new RectangleF(0, 0, sz.Width, sz.Height), 1, 1, 45, Color.Red, true, true, false, false, false);
                }
                // using temporary stream for processing
                using (MemoryStream outStream = new MemoryStream())
                {
                    
                    Int64 optimizedSize = InternalCompress(ref document, outStream, docStream.Length);
                    if (optimizedSize > 0)
                    {
                        // Copies the packed bytes to the start of outputStream only on success.
                        outputStream.Seek(0, SeekOrigin.Begin);
                        outStream.Seek(0, SeekOrigin.Begin);
                        outStream.CopyTo(outputStream);
                    }

                    document.Dispose();

                    return GetPercent(docStream.Length, optimizedSize);
                }
            }

            #endregion
        }

    }
}
