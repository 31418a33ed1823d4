using System.Collections.Generic;
using System.Xml;

namespace PDFmdx
{
    /// <summary>
    /// A search anchor: the text looked for in Area on the pages in Pages; the Anchored areas
    /// move with the place it is found.
    /// </summary>
    public class Anchor
    {
        public string Area = "";
        public string Text = "";
        public bool AnchorWild = false;
        public bool AnchorZoom = false;
        public bool AnchorToler = false;
        public int Distance = 0;
        public int AnchorPerc = 0;
        public int AnchorInst = 0;
        public string Pages = "1-$";
        public string[] Anchored = new string[0];

        /// <summary>
        /// Set by a run once the anchor was found (filled) or shown in a test (testFilled).
        /// </summary>
        public bool filled = false;
        public bool testFilled = false;
    }

    /// <summary>
    /// The anchors of a layout: one page anchor (its area and text find the page's offset) and
    /// the search anchors.
    /// </summary>
    public class Anchorage
    {
        public string PageArea = "";
        public string PageText = "";
        public bool PageWild = false;
        public bool PageZoom = false;
        public bool PageToler = false;
        public int PageDistance = 0;
        public int PagePerc = 0;
        public int PageInst = 0;

        public bool SearchAnchorage = false;
        public Anchor[] SearchAnchors = new Anchor[0];

        /// <summary>
        /// Reads the "anchorage" element of a legacy template: the page anchor in its attributes,
        /// each search anchor in an "anchor" child, the areas tied to it in "anchored" children.
        /// </summary>
        public void Load(XmlElement e)
        {
            PageArea = e.GetAttribute("page-area");
            PageText = e.GetAttribute("page-text");
            PageWild = e.GetAttribute("page-wild") == "yes";
            PageZoom = e.GetAttribute("page-zoom") == "yes";
            PageToler = e.GetAttribute("page-tolerance") == "yes";
            int.TryParse(e.GetAttribute("page-distance"), out PageDistance);
            int.TryParse(e.GetAttribute("page-perc"), out PagePerc);
            int.TryParse(e.GetAttribute("page-instance"), out PageInst);

            List<Anchor> anchors = new List<Anchor>();
            foreach (XmlNode node in e.ChildNodes)
            {
                XmlElement a = node as XmlElement;
                if (a == null || a.Name != "anchor")
                    continue;
                Anchor anchor = new Anchor();
                anchor.Area = a.GetAttribute("area");
                anchor.Text = a.GetAttribute("text");
                anchor.AnchorWild = a.GetAttribute("wild") == "yes";
                anchor.AnchorZoom = a.GetAttribute("zoom") == "yes";
                anchor.AnchorToler = a.GetAttribute("tolerance") == "yes";
                int.TryParse(a.GetAttribute("distance"), out anchor.Distance);
                int.TryParse(a.GetAttribute("perc"), out anchor.AnchorPerc);
                int.TryParse(a.GetAttribute("instance"), out anchor.AnchorInst);
                if (a.HasAttribute("pages"))
                    anchor.Pages = a.GetAttribute("pages");
                List<string> anchored = new List<string>();
                foreach (XmlNode child in a.ChildNodes)
                {
                    XmlElement c = child as XmlElement;
                    if (c != null && c.Name == "anchored")
                        anchored.Add(c.GetAttribute("area"));
                }
                anchor.Anchored = anchored.ToArray();
                anchors.Add(anchor);
            }
            SearchAnchors = anchors.ToArray();
            SearchAnchorage = SearchAnchors.Length > 0;
        }
    }
}
