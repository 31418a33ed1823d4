using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;

namespace PDFmdx
{
   /// <summary>
   /// Class RunnerTemplate
   /// </summary>
   public class RunnerTemplate
   {
      /// <summary>
      /// The date format
      /// </summary>
      private string dateFormat = "";

      /// <summary>
      /// The time format
      /// </summary>
      private string timeFormat = "";

      /// <summary>
      /// The barcodes
      /// </summary>
      private BarcodeData barcodes = null;

      /// <summary>
      /// The columns values
      /// </summary>
      private Dictionary<string, string> columnsValues = new Dictionary<string, string>();

      /// <summary>
      /// The ocr language
      /// </summary>
      private string[] ocrLanguage = new string[] { "eng" };

      /// <summary>
      /// The compress
      /// </summary>
      private bool compress = false;

      /// <summary>
      /// The filter
      /// </summary>
      private BrimelorFilter filter = new BrimelorFilter(false, "Root", "", "", 1, "", 0, true);

      /// <summary>
      /// The enable filters
      /// </summary>
      private bool enableFilters = false;

      /// <summary>
      /// The compress profile
      /// </summary>
      private string compressProfile = "";

      /// <summary>
      /// Gets the date format.
      /// </summary>
      /// <value>The date format.</value>
      public string DateFormat
      {
         get
         {
            return dateFormat;
         }
         set
         {
            dateFormat = value;
         }
      }

      /// <summary>
      /// Gets the time format.
      /// </summary>
      /// <value>The time format.</value>
      public string TimeFormat
      {
         get
         {
            return timeFormat;
         }
         set
         {
            timeFormat = value;
         }
      }

      /// <summary>
      /// Gets or sets the barcodes.
      /// </summary>
      /// <value>The barcodes.</value>
      public BarcodeData BarcodeData
      {
         get
         {
            return barcodes;
         }
         set
         {
            barcodes = value;
         }
      }

      /// <summary>
      /// Gets or sets the columns values.
      /// </summary>
      /// <value>The columns values.</value>
      public Dictionary<string, string> ColumnsValues
      {
         get
         {
            return columnsValues;
         }
         set
         {
            columnsValues = value;
         }
      }

      /// <summary>
      /// Gets or sets the ocr language.
      /// </summary>
      /// <value>The ocr language.</value>
      public string[] OcrLanguages
      {
         get
         {
            return ocrLanguage;
         }
         set
         {
            ocrLanguage = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [compress].
      /// </summary>
      /// <value><c>true</c> if [compress]; otherwise, <c>false</c>.</value>
      public bool Compress
      {
         get
         {
            return compress;
         }
         set
         {
            compress = value;
         }
      }

      /// <summary>
      /// Gets the filter.
      /// </summary>
      /// <value>The filter.</value>
      public BrimelorFilter Filter
      {
         get
         {
            return filter;
         }
         set
         {
            filter = value;
         }
      }

      /// <summary>
      /// Gets a value indicating whether [enable filters].
      /// </summary>
      /// <value><c>true</c> if [enable filters]; otherwise, <c>false</c>.</value>
      public bool EnableFilters
      {
         get
         {
            return enableFilters;
         }
         set
         {
            enableFilters = value;
         }
      }

      /// <summary>
      /// Gets the compress profile.
      /// </summary>
      /// <value>The compress profile.</value>
      public string CompressProfile
      {
         get
         {
            return compressProfile;
         }
         set
         {
            compressProfile = value;
         }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="RunnerTemplate"/> class.
      /// </summary>
      /// <param name="templateName">Name of the template.</param>
      /// <param name="layoutName">Name of the layout.</param>
      public RunnerTemplate(string templateName, string layoutName)
      {
         // On a German culture the default OCR language becomes "deu" instead of "eng". This only
         // takes effect if OcrLanguages is not set later.
         if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "de")
         {
            ocrLanguage = new string[] { "deu" };
         }
         this.templateName = templateName;
         this.layoutName = layoutName;
      }

      /// <summary>
      /// The template name
      /// </summary>
      private string templateName = "";
      /// <summary>
      /// The layout name
      /// </summary>
      private string layoutName = "";
      /// <summary>
      /// The skip group
      /// </summary>
      private bool skipGroup = false;
      /// <summary>
      /// The skip sub group
      /// </summary>
      private bool skipSubGroup = false;
      /// <summary>
      /// The skip sub sub group
      /// </summary>
      private bool skipSubSubGroup = false;
      /// <summary>
      /// The ocr resolution
      /// </summary>
      private int ocrResolution = 300;
      /// <summary>
      /// The ocr quality
      /// </summary>
      private int ocrQuality = 0;
      /// <summary>
      /// The confidence
      /// </summary>
      private int confidence = 60;
      /// <summary>
      /// The anchorage
      /// </summary>
      private Anchorage anchorage = new Anchorage();
      /// <summary>
      /// The data folder
      /// </summary>
      private string dataFolder = "";
      /// <summary>
      /// The output XML
      /// </summary>
      private bool outputXml = false;
      /// <summary>
      /// The output to database
      /// </summary>
      private bool outputDb = false;
      /// <summary>
      /// The database table
      /// </summary>
      private string dbTable = "";

      /// <summary>
      /// The white
      /// </summary>
      private bool white = false;
      /// <summary>
      /// The perc
      /// </summary>
      private float perc = 95;

      /// <summary>
      /// The output link
      /// </summary>
      private string outputLink = "XLS";
      /// <summary>
      /// The idx syntax
      /// </summary>
      private string idxSyntax = "";
      /// <summary>
      /// The sheet name
      /// </summary>
      private string sheetName = "PDFmdx";
      /// <summary>
      /// The idx extension
      /// </summary>
      private string idxExt = "csv";
      /// <summary>
      /// The idx sep
      /// </summary>
      private string idxSep = ";";
      /// <summary>
      /// The idx delimiter
      /// </summary>
      private string idxDelim = "\"";
      /// <summary>
      /// The idx header
      /// </summary>
      private bool idxHeader = true;
      /// <summary>
      /// The CSV name
      /// </summary>
      private string csvName = "";
      /// <summary>
      /// The single CSV
      /// </summary>
      private bool singleCsv = false;

      /// <summary>
      /// The split document
      /// </summary>
      private bool splitDocument = false;
      /// <summary>
      /// The remove blank
      /// </summary>
      private bool removeBlank = false;
      /// <summary>
      /// The check text
      /// </summary>
      private bool checkText = false;

      /// <summary>
      /// The autorotate
      /// </summary>
      private bool autorotate = false;
      /// <summary>
      /// The remove pages
      /// </summary>
      private bool removePages = false;
      /// <summary>
      /// The pages
      /// </summary>
      private int pages = 1;
      /// <summary>
      /// The split pages
      /// </summary>
      private bool splitPages = false;

      /// <summary>
      /// The split on change
      /// </summary>
      private bool splitOnChange = false;
      /// <summary>
      /// The split on condition
      /// </summary>
      private bool splitOnCondition = false;
      /// <summary>
      /// The split count
      /// </summary>
      private int splitCount = 1;
      /// <summary>
      /// The split area
      /// </summary>
      private string splitArea = "";

      /// <summary>
      /// The decimal separator
      /// </summary>
      private string decimalSeparator = ".";

      /// <summary>
      /// The thousands separator
      /// </summary>
      private string thousandsSeparator = "";

      /// <summary>
      /// The output folder
      /// </summary>
      private string outputFolder = "";

      /// <summary>
      /// The merge results
      /// </summary>
      private MergeSettings mergeResults = new MergeSettings();

      /// <summary>
      /// Gets the template name.
      /// </summary>
      /// <value>The template name.</value>
      public string TemplateName
      {
         get
         {
            return templateName;
         }
      }

      /// <summary>
      /// Gets the layout name.
      /// </summary>
      /// <value>The layout name.</value>
      public string LayoutName
      {
         get
         {
            return layoutName;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [skip group].
      /// </summary>
      /// <value><c>true</c> if [skip group]; otherwise, <c>false</c>.</value>
      public bool SkipGroup
      {
         get
         {
            return skipGroup;
         }
         set
         {
            skipGroup = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [skip sub group].
      /// </summary>
      /// <value><c>true</c> if [skip sub group]; otherwise, <c>false</c>.</value>
      public bool SkipSubGroup
      {
         get
         {
            return skipSubGroup;
         }
         set
         {
            skipSubGroup = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [skip sub sub group].
      /// </summary>
      /// <value><c>true</c> if [skip sub sub group]; otherwise, <c>false</c>.</value>
      public bool SkipSubSubGroup
      {
         get
         {
            return skipSubSubGroup;
         }
         set
         {
            skipSubSubGroup = value;
         }
      }

      /// <summary>
      /// Gets or sets the ocr resolution.
      /// </summary>
      /// <value>The ocr resolution.</value>
      public int OcrResolution
      {
         get
         {
            return ocrResolution;
         }
         set
         {
            ocrResolution = value;
         }
      }

      /// <summary>
      /// Gets or sets the ocr quality.
      /// </summary>
      /// <value>The ocr quality.</value>
      public int OcrQuality
      {
         get
         {
            return ocrQuality;
         }
         set
         {
            ocrQuality = value;
         }
      }

      /// <summary>
      /// Gets or sets the confidence.
      /// </summary>
      /// <value>The confidence.</value>
      public int Confidence
      {
         get
         {
            return confidence;
         }
         set
         {
            confidence = value;
         }
      }

      /// <summary>
      /// Gets or sets the anchors.
      /// </summary>
      /// <value>The anchors.</value>
      public Anchorage Anchors
      {
         get
         {
            return anchorage;
         }
         set
         {
            anchorage = value;
         }
      }

      /// <summary>
      /// Gets or sets the data folder.
      /// </summary>
      /// <value>The data folder.</value>
      public string DataFolder
      {
         get
         {
            return dataFolder;
         }
         set
         {
            dataFolder = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [output XML].
      /// </summary>
      /// <value><c>true</c> if [output XML]; otherwise, <c>false</c>.</value>
      public bool OutputXml
      {
         get
         {
            return outputXml;
         }
         set
         {
            outputXml = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [output to database].
      /// </summary>
      /// <value><c>true</c> if [output to database]; otherwise, <c>false</c>.</value>
      public bool OutputDb
      {
         get
         {
            return outputDb;
         }
         set
         {
            outputDb = value;
         }
      }

      /// <summary>
      /// Gets or sets the database table.
      /// </summary>
      /// <value>The database table.</value>
      public string DbTable
      {
         get
         {
            return dbTable;
         }
         set
         {
            dbTable = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether this <see cref="RunnerTemplate" /> is white.
      /// </summary>
      /// <value><c>true</c> if white; otherwise, <c>false</c>.</value>
      public bool White
      {
         get
         {
            return white;
         }
         set
         {
            white = value;
         }
      }

      /// <summary>
      /// Gets or sets the perc.
      /// </summary>
      /// <value>The perc.</value>
      public float Perc
      {
         get
         {
            return perc;
         }
         set
         {
            perc = value;
         }
      }

      /// <summary>
      /// Gets or sets the output link.
      /// </summary>
      /// <value>The output link.</value>
      public string OutputLink
      {
         get
         {
            return outputLink;
         }
         set
         {
            outputLink = value;
         }
      }

      /// <summary>
      /// Gets or sets the idx syntax.
      /// </summary>
      /// <value>The idx syntax.</value>
      public string IdxSyntax
      {
         get
         {
            return idxSyntax;
         }
         set
         {
            idxSyntax = value;
         }
      }

      /// <summary>
      /// Gets or sets the sheet name.
      /// </summary>
      /// <value>The sheet name.</value>
      public string SheetName
      {
         get
         {
            return sheetName;
         }
         set
         {
            sheetName = value;
         }
      }

      /// <summary>
      /// Gets or sets the idx extension.
      /// </summary>
      /// <value>The idx extension.</value>
      public string IdxExt
      {
         get
         {
            return idxExt;
         }
         set
         {
            idxExt = value;
         }
      }

      /// <summary>
      /// Gets or sets the idx sep.
      /// </summary>
      /// <value>The idx sep.</value>
      public string IdxSep
      {
         get
         {
            return idxSep;
         }
         set
         {
            idxSep = value;
         }
      }

      /// <summary>
      /// Gets or sets the idx delimiter.
      /// </summary>
      /// <value>The idx delimiter.</value>
      public string IdxDelim
      {
         get
         {
            return idxDelim;
         }
         set
         {
            idxDelim = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [idx header].
      /// </summary>
      /// <value><c>true</c> if [idx header]; otherwise, <c>false</c>.</value>
      public bool IdxHeader
      {
         get
         {
            return idxHeader;
         }
         set
         {
            idxHeader = value;
         }
      }

      /// <summary>
      /// Gets or sets the CSV name.
      /// </summary>
      /// <value>The CSV name.</value>
      public string CsvName
      {
         get
         {
            return csvName;
         }
         set
         {
            csvName = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [single CSV].
      /// </summary>
      /// <value><c>true</c> if [single CSV]; otherwise, <c>false</c>.</value>
      public bool SingleCsv { get => singleCsv; set => singleCsv = value; }

      /// <summary>
      /// Gets or sets a value indicating whether [split document].
      /// </summary>
      /// <value><c>true</c> if [split document]; otherwise, <c>false</c>.</value>
      public bool SplitDocument
      {
         get
         {
            return splitDocument;
         }
         set
         {
            splitDocument = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [remove blank].
      /// </summary>
      /// <value><c>true</c> if [remove blank]; otherwise, <c>false</c>.</value>
      public bool RemoveBlank
      {
         get
         {
            return removeBlank;
         }
         set
         {
            removeBlank = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [check text].
      /// </summary>
      /// <value><c>true</c> if [check text]; otherwise, <c>false</c>.</value>
      public bool CheckText
      {
         get
         {
            return checkText;
         }
         set
         {
            checkText = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [autorotate].
      /// </summary>
      /// <value><c>true</c> if [autorotate]; otherwise, <c>false</c>.</value>
      public bool Autorotate
      {
         get
         {
            return autorotate;
         }
         set
         {
            autorotate = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [remove pages].
      /// </summary>
      /// <value><c>true</c> if [remove pages]; otherwise, <c>false</c>.</value>
      public bool RemovePages
      {
         get
         {
            return removePages;
         }
         set
         {
            removePages = value;
         }
      }

      /// <summary>
      /// Gets or sets the pages.
      /// </summary>
      /// <value>The pages.</value>
      public int Pages
      {
         get
         {
            return pages;
         }
         set
         {
            pages = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [split pages].
      /// </summary>
      /// <value><c>true</c> if [split pages]; otherwise, <c>false</c>.</value>
      public bool SplitPages
      {
         get
         {
            return splitPages;
         }
         set
         {
            splitPages = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [split on change].
      /// </summary>
      /// <value><c>true</c> if [split on change]; otherwise, <c>false</c>.</value>
      public bool SplitOnChange
      {
         get
         {
            return splitOnChange;
         }
         set
         {
            splitOnChange = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [split on condition].
      /// </summary>
      /// <value><c>true</c> if [split on condition]; otherwise, <c>false</c>.</value>
      public bool SplitOnCondition
      {
         get
         {
            return splitOnCondition;
         }
         set
         {
            splitOnCondition = value;
         }
      }

      /// <summary>
      /// Gets or sets the split count.
      /// </summary>
      /// <value>The split count.</value>
      public int SplitCount
      {
         get
         {
            return splitCount;
         }
         set
         {
            splitCount = value;
         }
      }

      /// <summary>
      /// Gets or sets the split area.
      /// </summary>
      /// <value>The split area.</value>
      public string SplitArea
      {
         get
         {
            return splitArea;
         }
         set
         {
            splitArea = value;
         }
      }

      /// <summary>
      /// Gets or sets the decimal separator.
      /// </summary>
      /// <value>The decimal separator.</value>
      public string DecimalSeparator
      {
         get
         {
            return decimalSeparator;
         }
         set
         {
            decimalSeparator = value;
         }
      }

      /// <summary>
      /// Gets or sets the thousands separator.
      /// </summary>
      /// <value>The thousands separator.</value>
      public string ThousandsSeparator
      {
         get
         {
            return thousandsSeparator;
         }
         set
         {
            thousandsSeparator = value;
         }
      }

      /// <summary>
      /// Gets or sets the output folder.
      /// </summary>
      /// <value>The output folder.</value>
      public string OutputFolder
      {
         get
         {
            return outputFolder;
         }
         set
         {
            outputFolder = value;
         }
      }

      /// <summary>
      /// Gets or sets the merge result.
      /// </summary>
      /// <value>The merge result.</value>
      public MergeSettings MergeResult
      {
         get
         {
            return mergeResults;
         }
         set
         {
            mergeResults = value;
         }
      }

      /// <summary>
      /// The file name
      /// </summary>
      private string fileName = "%FILENAME%";

      /// <summary>
      /// Gets or sets the file name.
      /// </summary>
      /// <value>The name of the file.</value>
      public string FileName
      {
         get
         {
            return fileName;
         }
         set
         {
            fileName = value;
         }
      }

      /// <summary>
      /// The horz position
      /// </summary>
      private TemplatePosition horzPosition = TemplatePosition.center;
      /// <summary>
      /// The vert position
      /// </summary>
      private TemplatePosition vertPosition = TemplatePosition.center;

      /// <summary>
      /// The tolerance
      /// </summary>
      private float tolerance = 1;
      /// <summary>
      /// The stop on error
      /// </summary>
      private bool stopOnError = false;
      /// <summary>
      /// The skip error splitting page
      /// </summary>
      private bool skipErrorSplittingPage = false;

      /// <summary>
      /// The minimum height
      /// </summary>
      private float minHeight = 0;

      /// <summary>
      /// The conditions
      /// </summary>
      private BrimelorCondition conditions = new BrimelorCondition(false, "", "Root", "", "", "", false, "", false, 2);
      /// <summary>
      /// The split conditions
      /// </summary>
      private BrimelorCondition splitConditions = new BrimelorCondition(false, "", "Root", "", "", "", false, "", false, 2);
      /// <summary>
      /// The group conditions
      /// </summary>
      private BrimelorCondition groupConditions = new BrimelorCondition(false, "", "Root", "", "", "", false, "", false, 2);
      /// <summary>
      /// The data conditions
      /// </summary>
      private BrimelorCondition dataConditions = new BrimelorCondition(false, "", "Root", "", "", "", false, "", false, 2);

      /// <summary>
      /// Gets the horz position.
      /// </summary>
      /// <value>The horz position.</value>
      public TemplatePosition HorzPosition
      {
         get
         {
            return horzPosition;
         }
         set
         {
            horzPosition = value;
         }
      }

      /// <summary>
      /// Gets the vert position.
      /// </summary>
      /// <value>The vert position.</value>
      public TemplatePosition VertPosition
      {
         get
         {
            return vertPosition;
         }
         set
         {
            vertPosition = value;
         }
      }

      /// <summary>
      /// Gets or sets the tolerance.
      /// </summary>
      /// <value>The tolerance.</value>
      public float Tolerance
      {
         get
         {
            return tolerance;
         }
         set
         {
            tolerance = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [stop on error].
      /// </summary>
      /// <value><c>true</c> if [stop on error]; otherwise, <c>false</c>.</value>
      public bool StopOnError
      {
         get
         {
            return stopOnError;
         }
         set
         {
            stopOnError = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [skip error splitting page].
      /// </summary>
      /// <value><c>true</c> if [skip error splitting page]; otherwise, <c>false</c>.</value>
      public bool SkipErrorSplittingPage
      {
         get
         {
            return skipErrorSplittingPage;
         }
         set
         {
            skipErrorSplittingPage = value;
         }
      }

      /// <summary>
      /// Gets or sets the minimum height.
      /// </summary>
      /// <value>The minimum height.</value>
      public float MinHeight
      {
         get
         {
            return minHeight;
         }
         set
         {
            minHeight = value;
         }
      }

      /// <summary>
      /// Gets or sets the conditions.
      /// </summary>
      /// <value>The conditions.</value>
      public BrimelorCondition Conditions
      {
         get
         {
            return conditions;
         }
         set
         {
            conditions = value;
         }
      }

      /// <summary>
      /// Gets or sets the split conditions.
      /// </summary>
      /// <value>The split conditions.</value>
      public BrimelorCondition SplitConditions
      {
         get
         {
            return splitConditions;
         }
         set
         {
            splitConditions = value;
         }
      }

      /// <summary>
      /// Gets or sets the group conditions.
      /// </summary>
      /// <value>The group conditions.</value>
      public BrimelorCondition GroupConditions
      {
         get
         {
            return groupConditions;
         }
         set
         {
            groupConditions = value;
         }
      }

      /// <summary>
      /// Gets or sets the data conditions.
      /// </summary>
      /// <value>The data conditions.</value>
      public BrimelorCondition DataConditions
      {
         get
         {
            return dataConditions;
         }
         set
         {
            dataConditions = value;
         }
      }

      /// <summary>
      /// The area list
      /// </summary>
      private List<RunnerArea> areaList = new List<RunnerArea>();

      /// <summary>
      /// Gets the area list.
      /// </summary>
      /// <value>The area list.</value>
      public List<RunnerArea> AreaList
      {
         get
         {
            return areaList;
         }
      }

      /// <summary>
      /// Gets the custom fields.
      /// </summary>
      /// <returns>List&lt;System.String&gt;.</returns>
      public List<string> GetCustomFields()
      {
         List<string> fields = new List<string>();
         foreach (RunnerArea area in areaList)
         {
            // Every area in AreaList must have an entry in Types under its Id. A missing Id throws
            // KeyNotFoundException.
            if (types[area.Id] == BrimelorFieldType.CUSTOM)
            {
               // Names are returned in AreaList order, and duplicate names are kept.
               fields.Add(area.Name);
            }
         }
         return fields;
      }

      /// <summary>
      /// The stamp list
      /// </summary>
      private List<RunnerArea> stampList = new List<RunnerArea>();

      /// <summary>
      /// Gets the stamp list.
      /// </summary>
      /// <value>The stamp list.</value>
      public List<RunnerArea> StampList
      {
         get
         {
            return stampList;
         }
      }

      /// <summary>
      /// The page sizes
      /// </summary>
      private Dictionary<int, SizeF> pageSizes = new Dictionary<int, SizeF>();

      /// <summary>
      /// Gets the page sizes.
      /// </summary>
      /// <value>The page sizes.</value>
      public Dictionary<int, SizeF> PageSizes
      {
         get
         {
            return pageSizes;
         }
      }

      /// <summary>
      /// The send email
      /// </summary>
      private bool sendEmail = false;

      /// <summary>
      /// The embed all
      /// </summary>
      private bool embedAll = false;

      /// <summary>
      /// The email settings
      /// </summary>
      private EmailSettings emailSettings = null;

      /// <summary>
      /// Gets or sets a value indicating whether [send email].
      /// </summary>
      /// <value><c>true</c> if [send email]; otherwise, <c>false</c>.</value>
      public bool SendEmail
      {
         get
         {
            return sendEmail;
         }
         set
         {
            sendEmail = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [embed all].
      /// </summary>
      /// <value><c>true</c> if [embed all]; otherwise, <c>false</c>.</value>
      public bool EmbedAll
      {
         get
         {
            return embedAll;
         }
         set
         {
            embedAll = value;
         }
      }

      /// <summary>
      /// Gets or sets the email settings.
      /// </summary>
      /// <value>The e mail settings.</value>
      public EmailSettings EMailSettings
      {
         get
         {
            return emailSettings;
         }
         set
         {
            emailSettings = value;
         }
      }

      /// <summary>
      /// The define group
      /// </summary>
      private bool defineGroup = false;

      /// <summary>
      /// The define data
      /// </summary>
      private bool defineData = false;

      /// <summary>
      /// The top group
      /// </summary>
      private float topGroup = 20;

      /// <summary>
      /// The bottom group
      /// </summary>
      private float bottomGroup = 120;

      /// <summary>
      /// Gets or sets a value indicating whether [define group].
      /// </summary>
      /// <value><c>true</c> if [define group]; otherwise, <c>false</c>.</value>
      public bool DefineGroup
      {
         get
         {
            return defineGroup;
         }
         set
         {
            defineGroup = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [define data].
      /// </summary>
      /// <value><c>true</c> if [define data]; otherwise, <c>false</c>.</value>
      public bool DefineData
      {
         get
         {
            return defineData;
         }
         set
         {
            defineData = value;
         }
      }

      /// <summary>
      /// Gets or sets the top group.
      /// </summary>
      /// <value>The top group.</value>
      public float TopGroup
      {
         get
         {
            return topGroup;
         }
         set
         {
            topGroup = value;
         }
      }

      /// <summary>
      /// Gets or sets the bottom group.
      /// </summary>
      /// <value>The bottom group.</value>
      public float BottomGroup
      {
         get
         {
            return bottomGroup;
         }
         set
         {
            bottomGroup = value;
         }
      }
      /// <summary>
      /// The use underlay
      /// </summary>
      private bool useUnderlay = false;

      /// <summary>
      /// The multi stationery
      /// </summary>
      private bool multiStationery = false;

      /// <summary>
      /// The multi error
      /// </summary>
      private string multiError = "";

      /// <summary>
      /// The multi ignore
      /// </summary>
      private bool multiIgnore = false;

      /// <summary>
      /// The multi stationaries
      /// </summary>
      private List<MultiStationery> multiStationaries = new List<MultiStationery>();

      /// <summary>
      /// The underlay path
      /// </summary>
      private string underlayPath = "";

      /// <summary>
      /// The use overlay
      /// </summary>
      private bool useOverlay = false;

      /// <summary>
      /// The overlay path
      /// </summary>
      private string overlayPath = "";

      /// <summary>
      /// The stationery method
      /// </summary>
      private int stationeryMethod = 0;

      /// <summary>
      /// The stationery pages
      /// </summary>
      private int stationeryPages = 1;

      /// <summary>
      /// The sign document
      /// </summary>
      private bool signDocument = false;

      /// <summary>
      /// The sign profile
      /// </summary>
      private string signProfile = "";

      /// <summary>
      /// Gets or sets a value indicating whether [use underlay].
      /// </summary>
      /// <value><c>true</c> if [use underlay]; otherwise, <c>false</c>.</value>
      public bool UseUnderlay
      {
         get
         {
            return useUnderlay;
         }
         set
         {
            useUnderlay = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [multi stationery].
      /// </summary>
      /// <value><c>true</c> if [multi stationery]; otherwise, <c>false</c>.</value>
      public bool MultiStationery
      {
         get
         {
            return multiStationery;
         }
         set
         {
            multiStationery = value;
         }
      }

      /// <summary>
      /// Gets or sets the multi error.
      /// </summary>
      /// <value>The multi error.</value>
      public string MultiError
      {
         get
         {
            return multiError;
         }
         set
         {
            multiError = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [multi ignore].
      /// </summary>
      /// <value><c>true</c> if [multi ignore]; otherwise, <c>false</c>.</value>
      public bool MultiIgnore
      {
         get
         {
            return multiIgnore;
         }
         set
         {
            multiIgnore = value;
         }
      }

      /// <summary>
      /// Gets or sets the multi stationaries.
      /// </summary>
      /// <value>The multi stationaries.</value>
      public List<MultiStationery> MultiStationaries
      {
         get
         {
            return multiStationaries;
         }
         set
         {
            multiStationaries = value;
         }
      }

      /// <summary>
      /// Gets or sets the underlay path.
      /// </summary>
      /// <value>The underlay path.</value>
      public string UnderlayPath
      {
         get
         {
            return underlayPath;
         }
         set
         {
            underlayPath = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [use overlay].
      /// </summary>
      /// <value><c>true</c> if [use overlay]; otherwise, <c>false</c>.</value>
      public bool UseOverlay
      {
         get
         {
            return useOverlay;
         }
         set
         {
            useOverlay = value;
         }
      }

      /// <summary>
      /// Gets or sets the overlay path.
      /// </summary>
      /// <value>The overlay path.</value>
      public string OverlayPath
      {
         get
         {
            return overlayPath;
         }
         set
         {
            overlayPath = value;
         }
      }

      /// <summary>
      /// Gets or sets the stationery method.
      /// </summary>
      /// <value>The stationery method.</value>
      public int StationeryMethod
      {
         get
         {
            return stationeryMethod;
         }
         set
         {
            stationeryMethod = value;
         }
      }

      /// <summary>
      /// Gets or sets the stationery pages.
      /// </summary>
      /// <value>The stationery pages.</value>
      public int StationeryPages
      {
         get
         {
            return stationeryPages;
         }
         set
         {
            stationeryPages = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [sign document].
      /// </summary>
      /// <value><c>true</c> if [sign document]; otherwise, <c>false</c>.</value>
      public bool SignDocument
      {
         get
         {
            return signDocument;
         }
         set
         {
            signDocument = value;
         }
      }

      /// <summary>
      /// Gets or sets the sign profile.
      /// </summary>
      /// <value>The sign profile.</value>
      public string SignProfile
      {
         get
         {
            return signProfile;
         }
         set
         {
            signProfile = value;
         }
      }

      /// <summary>
      /// The PDFA
      /// </summary>
      private int pdfa = 0;

      /// <summary>
      /// The keep information
      /// </summary>
      private bool keepInfo = false;

      /// <summary>
      /// The keep date
      /// </summary>
      private bool keepDate = false;

      /// <summary>
      /// The overwrite
      /// </summary>
      private bool overwrite = false;

      /// <summary>
      /// The meta title
      /// </summary>
      private string metaTitle = "%SOURCE-METADATA%";

      /// <summary>
      /// The meta author
      /// </summary>
      private string metaAuthor = "%SOURCE-METADATA%";

      /// <summary>
      /// The meta subject
      /// </summary>
      private string metaSubject = "%SOURCE-METADATA%";

      /// <summary>
      /// The meta keywords
      /// </summary>
      private string metaKeywords = "%SOURCE-METADATA%";

      /// <summary>
      /// The file date
      /// </summary>
      private DateTime fileDate = DateTime.MinValue;

      /// <summary>
      /// The meta creator
      /// </summary>
      private string metaCreator = "%SOURCE-METADATA%";

      /// <summary>
      /// The page shifts
      /// </summary>
      private int[] pageShifts = null;

      /// <summary>
      /// The exports
      /// </summary>
      private PDFExport exports = new PDFExport();

      /// <summary>
      /// Gets or sets the PDFA.
      /// </summary>
      /// <value>The PDFA.</value>
      public int Pdfa
      {
         get
         {
            return pdfa;
         }
         set
         {
            pdfa = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [keep information].
      /// </summary>
      /// <value><c>true</c> if [keep information]; otherwise, <c>false</c>.</value>
      public bool KeepInfo
      {
         get
         {
            return keepInfo;
         }
         set
         {
            keepInfo = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [keep date].
      /// </summary>
      /// <value><c>true</c> if [keep date]; otherwise, <c>false</c>.</value>
      public bool KeepDate
      {
         get
         {
            return keepDate;
         }
         set
         {
            keepDate = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether this <see cref="RunnerTemplate" /> is overwrite.
      /// </summary>
      /// <value><c>true</c> if overwrite; otherwise, <c>false</c>.</value>
      public bool Overwrite
      {
         get
         {
            return overwrite;
         }
         set
         {
            overwrite = value;
         }
      }

      /// <summary>
      /// Gets or sets the meta title.
      /// </summary>
      /// <value>The meta title.</value>
      public string MetaTitle
      {
         get
         {
            return metaTitle;
         }
         set
         {
            metaTitle = value;
         }
      }

      /// <summary>
      /// Gets or sets the meta author.
      /// </summary>
      /// <value>The meta author.</value>
      public string MetaAuthor
      {
         get
         {
            return metaAuthor;
         }
         set
         {
            metaAuthor = value;
         }
      }

      /// <summary>
      /// Gets or sets the meta subject.
      /// </summary>
      /// <value>The meta subject.</value>
      public string MetaSubject
      {
         get
         {
            return metaSubject;
         }
         set
         {
            metaSubject = value;
         }
      }

      /// <summary>
      /// Gets or sets the meta keywords.
      /// </summary>
      /// <value>The meta keywords.</value>
      public string MetaKeywords
      {
         get
         {
            return metaKeywords;
         }
         set
         {
            metaKeywords = value;
         }
      }

      /// <summary>
      /// Gets or sets the file date.
      /// </summary>
      /// <value>The file date.</value>
      public DateTime FileDate
      {
         get
         {
            return fileDate;
         }
         set
         {
            fileDate = value;
         }
      }

      /// <summary>
      /// Gets or sets the meta creator.
      /// </summary>
      /// <value>The meta creator.</value>
      public string MetaCreator
      {
         get
         {
            return metaCreator;
         }
         set
         {
            metaCreator = value;
         }
      }

      /// <summary>
      /// Gets or sets the page shifts.
      /// </summary>
      /// <value>The page shifts.</value>
      public int[] PageShifts
      {
         get
         {
            return pageShifts;
         }
         set
         {
            pageShifts = value;
         }
      }

      /// <summary>
      /// Gets or sets the exports.
      /// </summary>
      /// <value>The exports.</value>
      public PDFExport Exports
      {
         get
         {
            return exports;
         }
         set
         {
            exports = value;
         }
      }

      /// <summary>
      /// The types
      /// </summary>
      private Dictionary<int, BrimelorFieldType> types = new Dictionary<int, BrimelorFieldType>();

      /// <summary>
      /// Gets the types.
      /// </summary>
      /// <value>The types.</value>
      public Dictionary<int, BrimelorFieldType> Types
      {
         get
         {
            return types;
         }
      }

      /// <summary>
      /// The allowed
      /// </summary>
      private Dictionary<int, string> allowed = new Dictionary<int, string>();

      /// <summary>
      /// The removed
      /// </summary>
      private Dictionary<int, string> removed = new Dictionary<int, string>();

      /// <summary>
      /// The regex
      /// </summary>
      private Dictionary<int, string> regex = new Dictionary<int, string>();

      /// <summary>
      /// The matches
      /// </summary>
      private Dictionary<int, int> matches = new Dictionary<int, int>();

      /// <summary>
      /// The trim start
      /// </summary>
      private Dictionary<int, string> trimStart = new Dictionary<int, string>();

      /// <summary>
      /// The trim end
      /// </summary>
      private Dictionary<int, string> trimEnd = new Dictionary<int, string>();

      /// <summary>
      /// The block start
      /// </summary>
      private Dictionary<int, bool> blockStart = new Dictionary<int, bool>();

      /// <summary>
      /// The block end
      /// </summary>
      private Dictionary<int, bool> blockEnd = new Dictionary<int, bool>();

      /// <summary>
      /// The ignore case
      /// </summary>
      private Dictionary<int, bool> ignoreCase = new Dictionary<int, bool>();

      /// <summary>
      /// The remove case
      /// </summary>
      private Dictionary<int, bool> removeCase = new Dictionary<int, bool>();

      /// <summary>
      /// The remove zero
      /// </summary>
      private Dictionary<int, bool> removeZero = new Dictionary<int, bool>();

      /// <summary>
      /// The persistent
      /// </summary>
      private Dictionary<int, bool> persistent = new Dictionary<int, bool>();

      /// <summary>
      /// The remove spaces
      /// </summary>
      private Dictionary<int, bool> removeSpaces = new Dictionary<int, bool>();

      /// <summary>
      /// The replace
      /// </summary>
      private Dictionary<int, Dictionary<string, string>> replace = new Dictionary<int, Dictionary<string, string>>();

      /// <summary>
      /// The substring
      /// </summary>
      private Dictionary<int, bool> substring = new Dictionary<int, bool>();

      /// <summary>
      /// The substring from
      /// </summary>
      private Dictionary<int, int> substringFrom = new Dictionary<int, int>();

      /// <summary>
      /// The substring to
      /// </summary>
      private Dictionary<int, int> substringTo = new Dictionary<int, int>();

      /// <summary>
      /// The substring reverse
      /// </summary>
      private Dictionary<int, bool> substringReverse = new Dictionary<int, bool>();

      /// <summary>
      /// The date in
      /// </summary>
      private Dictionary<int, string> dateIn = new Dictionary<int, string>();

      /// <summary>
      /// The date out
      /// </summary>
      private Dictionary<int, string> dateOut = new Dictionary<int, string>();

      /// <summary>
      /// The layout values
      /// </summary>
      private Dictionary<int, Dictionary<string, string>> layoutValues = new Dictionary<int, Dictionary<string, string>>();

      /// <summary>
      /// Gets the layout values.
      /// </summary>
      /// <value>The layout values.</value>
      public Dictionary<int, Dictionary<string, string>> LayoutValues
      {
         get
         {
            return layoutValues;
         }
      }
      /// <summary>
      /// Gets the allowed.
      /// </summary>
      /// <value>The allowed.</value>
      public Dictionary<int, string> Allowed
      {
         get
         {
            return allowed;
         }
      }

      /// <summary>
      /// Gets the removed.
      /// </summary>
      /// <value>The removed.</value>
      public Dictionary<int, string> Removed
      {
         get
         {
            return removed;
         }
      }

      /// <summary>
      /// Gets the regex.
      /// </summary>
      /// <value>The regex.</value>
      public Dictionary<int, string> Regex
      {
         get
         {
            return regex;
         }
      }

      /// <summary>
      /// Gets the match.
      /// </summary>
      /// <value>The match.</value>
      public Dictionary<int, int> Match
      {
         get
         {
            return matches;
         }
      }

      /// <summary>
      /// Gets the trim start.
      /// </summary>
      /// <value>The trim start.</value>
      public Dictionary<int, string> TrimStart
      {
         get
         {
            return trimStart;
         }
      }

      /// <summary>
      /// Gets the trim end.
      /// </summary>
      /// <value>The trim end.</value>
      public Dictionary<int, string> TrimEnd
      {
         get
         {
            return trimEnd;
         }
      }

      /// <summary>
      /// Gets the block start.
      /// </summary>
      /// <value>The block start.</value>
      public Dictionary<int, bool> BlockStart
      {
         get
         {
            return blockStart;
         }
      }

      /// <summary>
      /// Gets the block end.
      /// </summary>
      /// <value>The block end.</value>
      public Dictionary<int, bool> BlockEnd
      {
         get
         {
            return blockEnd;
         }
      }

      /// <summary>
      /// Gets the ignore case.
      /// </summary>
      /// <value>The ignore case.</value>
      public Dictionary<int, bool> IgnoreCase
      {
         get
         {
            return ignoreCase;
         }
      }

      /// <summary>
      /// Gets the remove case.
      /// </summary>
      /// <value>The remove case.</value>
      public Dictionary<int, bool> RemoveCase
      {
         get
         {
            return removeCase;
         }
      }

      /// <summary>
      /// Gets the remove zero.
      /// </summary>
      /// <value>The remove zero.</value>
      public Dictionary<int, bool> RemoveZero
      {
         get
         {
            return removeZero;
         }
      }

      /// <summary>
      /// Gets the persistent.
      /// </summary>
      /// <value>The persistent.</value>
      public Dictionary<int, bool> Persistent
      {
         get
         {
            return persistent;
         }
      }

      /// <summary>
      /// Gets the remove spaces.
      /// </summary>
      /// <value>The remove spaces.</value>
      public Dictionary<int, bool> RemoveSpaces
      {
         get
         {
            return removeSpaces;
         }
      }

      /// <summary>
      /// The OCR settings
      /// </summary>
      private int ocrSettings = 0;

      /// <summary>
      /// Gets or sets the OCR settings.
      /// </summary>
      /// <value>The OCR settings.</value>
      public int OcrSettings
      {
         get
         {
            return ocrSettings;
         }
         set
         {
            ocrSettings = value;
         }
      }

      /// <summary>
      /// Gets the replace.
      /// </summary>
      /// <value>The replace.</value>
      public Dictionary<int, Dictionary<string, string>> Replace
      {
         get
         {
            return replace;
         }
      }

      /// <summary>
      /// Gets the substring.
      /// </summary>
      /// <value>The substring.</value>
      public Dictionary<int, bool> Substring
      {
         get
         {
            return substring;
         }
      }

      /// <summary>
      /// Gets the substring from.
      /// </summary>
      /// <value>The substring from.</value>
      public Dictionary<int, int> SubstringFrom
      {
         get
         {
            return substringFrom;
         }
      }

      /// <summary>
      /// Gets the substring to.
      /// </summary>
      /// <value>The substring to.</value>
      public Dictionary<int, int> SubstringTo
      {
         get
         {
            return substringTo;
         }
      }

      /// <summary>
      /// Gets the substring reverse.
      /// </summary>
      /// <value>The substring reverse.</value>
      public Dictionary<int, bool> SubstringReverse
      {
         get
         {
            return substringReverse;
         }
      }

      /// <summary>
      /// Gets the date in.
      /// </summary>
      /// <value>The date in.</value>
      public Dictionary<int, string> DateIn
      {
         get
         {
            return dateIn;
         }
      }

      /// <summary>
      /// Gets the date out.
      /// </summary>
      /// <value>The date out.</value>
      public Dictionary<int, string> DateOut
      {
         get
         {
            return dateOut;
         }
      }

      /// <summary>
      /// Gets or sets the group top.
      /// </summary>
      /// <value>The group top.</value>
      public float GroupTop
      {
         // GroupTop, GroupBottom, GroupLeft and GroupRight start at 0. They are separate from
         // TopGroup and BottomGroup, which default to 20 and 120.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the group bottom.
      /// </summary>
      /// <value>The group bottom.</value>
      public float GroupBottom
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the group left.
      /// </summary>
      /// <value>The group left.</value>
      public float GroupLeft
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the group right.
      /// </summary>
      /// <value>The group right.</value>
      public float GroupRight
      {
         get;
         set;
      }
   }
}
