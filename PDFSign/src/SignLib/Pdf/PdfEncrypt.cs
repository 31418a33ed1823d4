using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using iTextSharp.text.pdf;

namespace SignLib.Pdf
{
	/// <summary>
	/// Encrypts a PDF file.
	/// </summary>
	public class PdfEncrypt
	{
		/// <summary>
		/// Gets or sets the password, which is used to open PDF document if <see cref="LoadPdfDocument(byte[])"/>, 
		/// <see cref="LoadPdfDocument(string)"/> or <see cref="LoadPdfDocument(Uri)"/> methods were called.
		/// Default value is null reference indicating document has no user password.
		/// </summary>
		public string LoadedDocumentPassword { get; set; }

		/// <summary>
		/// Gets or sets a certificate, containing a public key that is used 
		/// in encept method of <see cref="PdfEncryptionMethod">PdfEncryptionMethod</see> 
		/// specified in a <see cref="PdfEncryptionMethod">EncryptionMethod</see> property.
		/// </summary>
		public X509Certificate2 EncryptionCertificate { get; set; }

		/// <summary>
		/// Gets a password to open an encrypted document.
		/// </summary>
		public string UserPassword { get; set; }

		/// <summary>
		/// Gets a password which allows to change permissions, passwords or to remove encryption. 
		/// If value is an empty string, no owner password will be specified.
		/// </summary>
		public string OwnerPassword { get; set; }

		/// <summary>
		/// Gets or sets an algorithm used to encrypt signed document.
		/// </summary>
		/// <value>A value from <see cref="PdfEncryptionAlgorithm"/>.</value>
		public PdfEncryptionAlgorithm EncryptionAlgorithm { get; set; }

		/// <summary>
		/// Gets or sets a value that determines a operations, 
		/// which can be performed with an encrypted PDF document.
		/// </summary>
		public PdfDocumentRestrictions DocumentRestrictions { get; set; }

		/// <summary>
		/// Gets a value indicating how a signed document will be encrypted.
		/// </summary>
		public PdfEncryptionMethod EncryptionMethod { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfEncrypt">PdfEncrypt</see> class.
		/// </summary>
		public PdfEncrypt()
		{
			// A new instance has EncryptionMethod set to NoEncryption; the algorithm and
			// restrictions set below are only starting values.
			EncryptionMethod = PdfEncryptionMethod.NoEncryption;

			EncryptionAlgorithm = PdfEncryptionAlgorithm.EnhancedEncryption128BitAES;

			// AllowNone means an encrypted document grants no operations unless
			// DocumentRestrictions is widened.
			DocumentRestrictions = PdfDocumentRestrictions.AllowNone;
		}

		/// <summary>
		/// Each LoadPdfDocument call replaces this reader, so only the last loaded document is
		/// held.
		/// </summary>
		private PdfReader reader;
		/// <summary>
		/// Loads a document from byte sequence.
		/// </summary>
		/// <param name="pdfArray">A array of bytes containing PDF data.</param>
		public void LoadPdfDocument(byte[] pdfArray)
		{
			try
			{
				// Set LoadedDocumentPassword before loading; null selects the reader constructor
				// that takes no password.
				if (LoadedDocumentPassword == null)
				{
					this.reader = new PdfReader(pdfArray);
				}
				else
				{
					// The password is encoded as ASCII, so any character above 0x7F becomes '?'
					// and will not match a password that contains it.
					ASCIIEncoding Encoding = new ASCIIEncoding();
					this.reader = new PdfReader(pdfArray, Encoding.GetBytes(this.LoadedDocumentPassword));
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Loads a document from the specified disk file.
		/// </summary>
		/// <param name="PdfFile">A file name to open for reading.</param>
		public void LoadPdfDocument(string PdfFile)
		{
			try
			{
				// File.Exists also returns false for a null, empty or inaccessible path, so all of
				// these end in a FileNotFoundException that carries no file name.
				if (!File.Exists(PdfFile))
					throw (new FileNotFoundException());

				if (this.LoadedDocumentPassword == null)
				{
					this.reader = new PdfReader(PdfFile);
				}
				else
				{
					ASCIIEncoding Encoding = new ASCIIEncoding();
					this.reader = new PdfReader(PdfFile, Encoding.GetBytes(LoadedDocumentPassword));
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Loads a document from a network or local system URL (including local files).
		/// </summary>
		/// <param name="PdfUrl"> A file name to open for reading.</param>
		public void LoadPdfDocument(Uri PdfUrl)
		{
			try
			{
				if (this.LoadedDocumentPassword == null)
				{
					this.reader = new PdfReader(PdfUrl);
				}
				else
				{
					ASCIIEncoding Encoding = new ASCIIEncoding();
					this.reader = new PdfReader(PdfUrl, Encoding.GetBytes(this.LoadedDocumentPassword));
				}
			}
			catch
			{
				throw;
			}
		}
	}
}
