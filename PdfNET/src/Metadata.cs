using PdfSharp.Pdf;

namespace PdfNET
{
	/// <summary>
	/// The document information of a PDF. A value left null is not written.
	/// </summary>
	public class Metadata
	{
		public string Title { get; set; }
		public string Subject { get; set; }
		public string Author { get; set; }
		public string Keywords { get; set; }
		public string Creator { get; set; }

		internal string Producer { get; private set; }

		void SetProducer(string producer)
		{
			Producer = producer;
		}

		internal static Metadata From(PdfDocumentInformation info)
		{
			Metadata m = new Metadata();
			m.Title = info.Title;
			m.Subject = info.Subject;
			m.Author = info.Author;
			m.Keywords = info.Keywords;
			m.Creator = info.Creator;
			m.Producer = info.Producer;
			return m;
		}

		internal void WriteTo(PdfDocumentInformation info)
		{
			if (Title != null) info.Title = Title;
			if (Subject != null) info.Subject = Subject;
			if (Author != null) info.Author = Author;
			if (Keywords != null) info.Keywords = Keywords;
			if (Creator != null) info.Creator = Creator;
			if (Producer != null) info.Elements.SetString("/Producer", Producer);
		}
	}

	/// <summary>
	/// What a document or merge writes besides its pages.
	/// </summary>
	public class PdfExportSettings
	{
		public PdfExportSettings()
		{
			Metadata = new Metadata();
			KeepOriginalMetadata = true;
		}

		public Metadata Metadata { get; set; }

		/// <summary>
		/// When false, a saved document takes Metadata in place of its own information.
		/// </summary>
		public bool KeepOriginalMetadata { get; set; }
	}
}
