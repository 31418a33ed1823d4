using System.Collections.Generic;

namespace PdfNET
{
	/// <summary>
	/// How PdfDocument.AddOverlay lays a page of another PDF on the pages of a document.
	/// </summary>
	public class OverlayOptions
	{
		readonly List<int> skipped = new List<int>();

		/// <summary>
		/// The opacity is taken and not applied: the overlay is drawn opaque.
		/// </summary>
		public OverlayOptions(bool underlay, int opacity)
		{
			Underlay = underlay;
		}

		/// <summary>
		/// Draws the page behind the document's content instead of over it.
		/// </summary>
		public bool Underlay { get; set; }

		/// <summary>
		/// Millimetres from the left edge of the target page.
		/// </summary>
		public float X { get; set; }

		/// <summary>
		/// Millimetres from the top edge of the target page.
		/// </summary>
		public float Y { get; set; }

		/// <summary>
		/// The 1-based target pages; null for all.
		/// </summary>
		public int[] PageRange { get; set; }

		public bool SkipDifferentOrientation { get; set; }

		/// <summary>
		/// A PDF whose pages are used for target pages of the other orientation.
		/// </summary>
		public string AlternateStatFile { get; set; }

		/// <summary>
		/// The pages left without overlay because their orientation differed, over all calls.
		/// </summary>
		public int[] GetSkippedDifferentOrientation()
		{
			return skipped.ToArray();
		}

		internal List<int> Skipped
		{
			get { return skipped; }
		}
	}
}
