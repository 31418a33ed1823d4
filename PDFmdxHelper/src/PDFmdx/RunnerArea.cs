using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Vintasoft.Imaging.Pdf.Tree;

namespace PDFmdx
{
   /// <summary>
   /// RunnerArea
   /// </summary>
   public class RunnerArea : Area
   {
      /// <summary>
      /// The offsets
      /// </summary>
      Dictionary<int, PointF> offsets = new Dictionary<int, PointF>();
      /// <summary>
      /// The zooms
      /// </summary>
      Dictionary<int, float> zooms = new Dictionary<int, float>();

      /// <summary>
      /// The centers
      /// </summary>
      Dictionary<int, PointF> centers = new Dictionary<int, PointF>();

      /// <summary>
      /// The identifier
      /// </summary>
      private int id = -1;
      /// <summary>
      /// The force OCR
      /// </summary>
      private bool forceOCR = false;
      /// <summary>
      /// The invert
      /// </summary>
      private bool invert = false;
      /// <summary>
      /// The anchor page
      /// </summary>
      private int anchorPage = -1;
      /// <summary>
      /// The anchor rect
      /// </summary>
      private RectangleF anchorRect = RectangleF.Empty;
      /// <summary>
      /// The anchor text
      /// </summary>
      private string anchorText = "";
      /// <summary>
      /// The anchor wild
      /// </summary>
      private bool anchorWild = false;
      /// <summary>
      /// The anchor zoom
      /// </summary>
      private bool anchorZoom = false;
      /// <summary>
      /// The anchor perc
      /// </summary>
      private int anchorPerc = 10;
      /// <summary>
      /// The anchor toler
      /// </summary>
      private bool anchorToler = false;
      /// <summary>
      /// The toler
      /// </summary>
      private int toler = 2;
      /// <summary>
      /// The anchor inst
      /// </summary>
      private int anchorInst = 0;
      /// <summary>
      /// The layout values
      /// </summary>
      private Dictionary<string, string> layoutValues = new Dictionary<string, string>();

      /// <summary>
      /// The default value
      /// </summary>
      private string defaultValue = "";
      /// <summary>
      /// The custom value
      /// </summary>
      private string customValue = "";

      /// <summary>
      /// Gets or sets the persistent value.
      /// </summary>
      /// <value>The persistent value.</value>
      public string PersistentValue { get; set; } = "";

      ///  <summary>
      /// Gets or sets the persistent loaded.
      ///  </summary>
      /// <value>The persistent loaded.</value>
      public bool PersistentLoaded { get; set; } = false;

      ///  <summary>
      /// Gets or sets the expandable.
      ///  </summary>
      /// <value>The expandable.</value>
      public bool Expandable { get; set; } = false;

      ///  <summary>
      /// Gets or sets the separator.
      ///  </summary>
      /// <value>The separator.</value>
      public int Separator { get; set; } = 0;

      /// <summary>
      /// Initializes a new instance of the <see cref="RunnerArea"/> class.
      /// </summary>
      /// <param name="id">The identifier.</param>
      public RunnerArea(int id)
      {
         this.id = id;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="RunnerArea"/> class.
      /// </summary>
      /// <param name="area">The area.</param>
      /// <param name="id">The identifier.</param>
      public RunnerArea(XmlElement area, int id) : base(area)
      {
         this.id = id;
      }

      /// <summary>
      /// Sets the offset.
      /// </summary>
      /// <param name="page">The page.</param>
      /// <param name="offset">The offset.</param>
      /// <param name="zoom">The zoom.</param>
      /// <param name="center">The center.</param>
      public void SetOffset(int page, PointF offset, float zoom, PointF center)
      {
         // The offset, zoom and center for a page are always stored together, so the three
         // dictionaries share the same page keys.
         offsets[page] = offset;
         zooms[page] = zoom;
         centers[page] = center;
      }

      /// <summary>
      /// Gets the offset.
      /// </summary>
      /// <param name="page">The page.</param>
      /// <returns>PointF.</returns>
      public PointF GetOffset(int page)
      {
         // A page with no stored offset gets no shift, so the area stays at its defined position.
         if (offsets.ContainsKey(page))
         {
            return offsets[page];
         }

         return new PointF(0, 0);
      }

      /// <summary>
      /// Gets the zoom.
      /// </summary>
      /// <param name="page">The page.</param>
      /// <returns>PointF.</returns>
      public float GetZoom(int page)
      {
         // A page with no stored zoom gets a factor of 1, so the area is not scaled.
         if (zooms.ContainsKey(page))
         {
            return zooms[page];
         }

         return 1;
      }

      /// <summary>
      /// Gets the center.
      /// </summary>
      /// <param name="page">The page.</param>
      /// <returns>PointF.</returns>
      public PointF GetCenter(int page)
      {
         if (centers.ContainsKey(page))
         {
            return centers[page];
         }

         // A page with no stored center returns PointF.Empty, which callers cannot tell apart from
         // a real center at (0, 0).
         return PointF.Empty;
      }

      /// <summary>
      /// Clears the offsets.
      /// </summary>
      public void ClearOffsets()
      {
         // All three per-page maps are cleared together to keep their keys in step.
         offsets.Clear();
         zooms.Clear();
         centers.Clear();
      }

      /// <summary>
      /// Gets the identifier.
      /// </summary>
      /// <value>The identifier.</value>
      public int Id
      {
         get
         {
            // This is the key used by RunnerTemplate's per-field dictionaries, such as Types, for
            // this area.
            return id;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [force OCR].
      /// </summary>
      /// <value><c>true</c> if [force OCR]; otherwise, <c>false</c>.</value>
      public bool ForceOCR
      {
         get
         {
            return forceOCR;
         }
         set
         {
            forceOCR = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether this <see cref="RunnerArea" /> is invert.
      /// </summary>
      /// <value><c>true</c> if invert; otherwise, <c>false</c>.</value>
      public bool Invert
      {
         get
         {
            return invert;
         }
         set
         {
            invert = value;
         }
      }

      /// <summary>
      /// Gets or sets the anchor page.
      /// </summary>
      /// <value>The anchor page.</value>
      public int AnchorPage
      {
         get
         {
            return anchorPage;
         }
         set
         {
            anchorPage = value;
         }
      }

      /// <summary>
      /// Gets or sets the anchor rect.
      /// </summary>
      /// <value>The anchor rect.</value>
      public RectangleF AnchorRect
      {
         get
         {
            return anchorRect;
         }
         set
         {
            anchorRect = value;
         }
      }

      /// <summary>
      /// Gets or sets the anchor text.
      /// </summary>
      /// <value>The anchor text.</value>
      public string AnchorText
      {
         get
         {
            return anchorText;
         }
         set
         {
            anchorText = value;
         }
      }

      /// <summary>
      /// Gets or sets the anchor wild.
      /// </summary>
      /// <value>The anchor wild.</value>
      public bool AnchorWild
      {
         get
         {
            return anchorWild;
         }
         set
         {
            anchorWild = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [anchor zoom].
      /// </summary>
      /// <value><c>true</c> if [anchor zoom]; otherwise, <c>false</c>.</value>
      public bool AnchorZoom
      {
         get
         {
            return anchorZoom;
         }
         set
         {
            anchorZoom = value;
         }
      }

      /// <summary>
      /// Gets or sets the anchor perc.
      /// </summary>
      /// <value>The anchor perc.</value>
      public int AnchorPerc
      {
         get
         {
            return anchorPerc;
         }
         set
         {
            anchorPerc = value;
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether [anchor toler].
      /// </summary>
      /// <value><c>true</c> if [anchor toler]; otherwise, <c>false</c>.</value>
      public bool AnchorToler
      {
         get
         {
            return anchorToler;
         }
         set
         {
            anchorToler = value;
         }
      }

      /// <summary>
      /// Gets or sets the distance.
      /// </summary>
      /// <value>The distance.</value>
      public int Distance
      {
         // Distance reads and writes the field named toler, which defaults to 2.
         get
         {
            return toler;
         }
         set
         {
            toler = value;
         }
      }

      /// <summary>
      /// Gets or sets the anchor inst.
      /// </summary>
      /// <value>The anchor inst.</value>
      public int AnchorInst
      {
         get
         {
            return anchorInst;
         }
         set
         {
            anchorInst = value;
         }
      }

      /// <summary>
      /// Gets or sets the layout values.
      /// </summary>
      /// <value>The layout values.</value>
      public Dictionary<string, string> LayoutValues
      {
         get
         {
            return layoutValues;
         }
         set
         {
            layoutValues = value;
         }
      }

      /// <summary>
      /// Gets or sets the default value.
      /// </summary>
      /// <value>The default value.</value>
      public string DefaultValue
      {
         get
         {
            return defaultValue;
         }
         set
         {
            defaultValue = value;
         }
      }

      /// <summary>
      /// Gets or sets the custom text.
      /// </summary>
      /// <value>The custom text.</value>
      public string CustomText
      {
         get
         {
            return customValue;
         }
         set
         {
            customValue = value;
         }
      }
   }
}
