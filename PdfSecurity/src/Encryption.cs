/*
 * Holds PDF permission flags, two passwords and an algorithm choice, then rewrites a PDF file with
 * encryption built from them. The AllowChanges, AllowCopying and AllowPrinting presets set groups
 * of the boolean flags, and callers can use them or set the flags directly before calling Encrypt.
 * Encrypt maps the algorithm enum to a library algorithm and key length, folds the flags into a
 * UserAccessPermissions bit set, builds an EncryptionSystem and packs the opened document with it.
 * Any exception inside Encrypt becomes a false result.
 */
using Vintasoft.Imaging.Pdf;
using Vintasoft.Imaging.Pdf.Security;
using Vintasoft.Imaging.Pdf.PdfFonts;
using Vintasoft.Imaging.Pdf.Tree.Actions;

using Log2.Common;
using SysPath = System.IO.Path;
using PdfEncryptionAlgorithm = Vintasoft.Imaging.Pdf.Security.EncryptionAlgorithm;

namespace Pdf.Security
{
    /// <summary>
    /// Объект шифрования документа.
    /// </summary>
    public class Encryption
    {
		/// <summary>
		/// Разрешено ли низкое разрешение при печати документа.
		/// </summary>
		public bool AllowLowResPrint { get; set; }
		/// <summary>
		/// Разрешено ли печатать документ.
		/// </summary>
		public bool AllowPrint { get; set; }
		/// <summary>
		/// Разрешено ли изменять документ.
		/// </summary>
		public bool AllowModifyContents { get; set; }
		/// <summary>
		/// Разрешено ли копировать документ.
		/// </summary>
		public bool AllowCopy { get; set; }
		/// <summary>
		/// Разрешено ли редактировать документ.
		/// </summary>
		public bool AllowModifyAnnotations { get; set; }
		/// <summary>
		/// Разрешено ли заполнять документ.
		/// </summary>
		public bool AllowFillIn { get; set; }
		/// <summary>
		/// Разрешено ли использовать средства доступности документа.
		/// </summary>
		public bool AllowScreenReaders { get; set; }
		/// <summary>
		/// Разрешено ли собирать или вставлять страницы.
		/// </summary>
		public bool AllowAssembly { get; set; }
		/// <summary>
		/// Пароль открытия.
		/// </summary>
		public string UserPassword { get; set; }
		/// <summary>
		/// Пароль защиты.
		/// </summary>
		public string OwnerPassword { get; set; }

		/// <summary>
		/// Назначение разрешений на выполнение действий с документом.
		/// </summary>
		public void AllowChanges(EncryptionChanges f)
		{
			// Every preset assigns all four change flags, so earlier values of those flags are
			// replaced; a value matching no case leaves them untouched.
			switch(f)
			{
				case EncryptionChanges.None:

					AllowModifyContents = false;
					AllowModifyAnnotations = false;
					AllowAssembly = false;
					AllowFillIn = false;

					return;

				// Only page assembly is granted here; contents, annotations and form filling stay
				// off.
				case EncryptionChanges.InsertDeleteRotatePages:

					AllowModifyContents = false;
					AllowModifyAnnotations = false;

					AllowAssembly = true;
					AllowFillIn = false;

					return;

				// Form filling is added on top of assembly, while contents and annotations remain
				// forbidden.
				case EncryptionChanges.FillingFormFieldsSigning:

					AllowModifyContents = false;
					AllowModifyAnnotations = false;
					AllowAssembly = true;

					AllowFillIn = true;

					return;

				case EncryptionChanges.CommentingFillingFormFieldsSigning:

					AllowModifyContents = false;
					AllowModifyAnnotations = true;
					AllowAssembly = true;
					AllowFillIn = true;

					return;

				// All four change flags are switched on.
				case EncryptionChanges.AnyExpectExtrPages:

					AllowModifyContents = true;
					AllowModifyAnnotations = true;
					AllowAssembly = true;
					AllowFillIn = true;

					return;
			}
		}
		/// <summary>
		/// Назначение разрешений на копирование документа.
		/// </summary>
		public void AllowCopying(EncryptionCopy f)
		{
			// These presets touch only AllowCopy and AllowScreenReaders; Accessibility grants
			// screen-reader extraction without general copying.
			switch(f)
			{
				case EncryptionCopy.None:

					AllowCopy = false;
					AllowScreenReaders = false;
					return;

				case EncryptionCopy.Accessibility:

					AllowCopy = false;
					AllowScreenReaders = true;
					return;

				case EncryptionCopy.Full:

					AllowCopy = true;
					AllowScreenReaders = true;
					return;
			}
		}
		/// <summary>
		/// Назначение разрешений на печать документа.
		/// </summary>
		public void AllowPrinting(EncryptionPrint f)
		{
			// The two print flags are set as alternatives here, but Encrypt grants low-resolution
			// printing whenever AllowPrint is true, so HighRes permits both resolutions.
			switch(f)
			{
				case EncryptionPrint.None:

					AllowLowResPrint = false;
					AllowPrint = false;
					return;

				case EncryptionPrint.LowRes:

					AllowLowResPrint = true;
					AllowPrint = false;
					return;

				case EncryptionPrint.HighRes:

					AllowLowResPrint = false;
					AllowPrint = true;
					return;
			}
		}
        /// <summary>
        /// Алгоритм шифрования.
        /// </summary>
        public EncryptionAlgorithm Algorithm { get; set; }

		/// <summary>
		/// Инициализация.
		/// </summary>
		public Encryption()
		{
			// AllowLowResPrint is not set and keeps its default false, which does not limit
			// printing because AllowPrint alone grants the low-resolution bit in Encrypt;
			// Algorithm keeps its zero value, RC4_40.
			AllowPrint = true;
			AllowModifyContents = true;
			AllowCopy = true;
			AllowModifyAnnotations = true;
			AllowFillIn = true;
			AllowScreenReaders = true;
			AllowAssembly = true;

			// Both passwords start null and are handed unchanged to EncryptionSystem.
			UserPassword = OwnerPassword = null;
		}

        /// <summary>
        /// Зашифровать PDF-Файл.
        /// </summary>
        /// <param name="file">Полный путь к файлу.</param>
        /// <returns>Если возникли ошибки - ложь.</returns>
        public bool Encrypt(string file)
        {
            try
            {
                // These defaults already describe RC4 with a 40-bit key, so the RC4_40 case only
                // breaks, and a value matching no case also ends up as RC4 40-bit.
                PdfEncryptionAlgorithm strength = PdfEncryptionAlgorithm.RC4;
                int bitsCount = 40;
                EncryptionSystem encSystem;
                // Starts with no permission bits; each enabled flag below ORs in one or two bits.
                UserAccessPermissions rights = 0;

                switch (Algorithm)
                {
                    case EncryptionAlgorithm.RC4_40:
                        break;

                    case EncryptionAlgorithm.RC4_128:
                        bitsCount = 128;
                        break;

                    case EncryptionAlgorithm.AES_128:
                        strength = PdfEncryptionAlgorithm.AES;
                        bitsCount = 128;
                        break;

                    case EncryptionAlgorithm.AES_256:
                        strength = PdfEncryptionAlgorithm.AES;
                        bitsCount = 256;
                        break;
                }

                // For example, AllowPrint true and AllowLowResPrint false still set both print
                // bits, low resolution here and high resolution below.
                if (AllowLowResPrint || AllowPrint)
                {
                    rights |= UserAccessPermissions.PrintDocumentInLowResolution;
                }

                if (AllowPrint)
                {
                    rights |= UserAccessPermissions.PrintDocumentInHighResolution;
                }

                if (AllowCopy)
                {
                    rights |= UserAccessPermissions.ExtractTextAndGraphics;
                }

                if (AllowScreenReaders)
                {
                    rights |= UserAccessPermissions.ExtractTextAndGraphicsForAccessibility;
                    // When accessibility extraction is granted without general copying under RC4
                    // 40-bit, the key length is raised to 128, so the RC4_40 setting combined with
                    // the Accessibility copy preset encrypts with 128-bit RC4.
                    if ((AllowCopy == false) && (strength == PdfEncryptionAlgorithm.RC4) &&
                        (bitsCount == 40))
                    {
                        bitsCount = 128;
                    }
                }

                if (AllowAssembly)
                {
                    rights |= UserAccessPermissions.AssembleDocument;
                }

                if (AllowModifyContents)
                {
                    rights |= UserAccessPermissions.ModifyContents;
                }

                if (AllowModifyAnnotations)
                {
                    rights |= UserAccessPermissions.AddModifyAnnotations;
                }

                if (AllowFillIn)
                {
                    rights |= UserAccessPermissions.FillInteractiveFormFields;
                }

                // Logging is started inside the try block, so a failure here also makes the method
                // return false.
                LogFileEx.Init("debug_log2");

                // The algorithm, the possibly raised key length, both passwords and the collected
                // rights mask are combined into one encryption system.
                encSystem = new EncryptionSystem(
                                strength, bitsCount, UserPassword, OwnerPassword, rights);

                // The document is opened from the given path; the using block disposes it even
                // when Pack or SaveChanges throws.
                using (PdfDocument doc = new PdfDocument(file))
                {
                    // Packing keeps the document's current format and applies the new encryption
                    // system before the changes are saved.
                    doc.Pack(doc.Format, encSystem);
                    doc.SaveChanges();
                }

                return true;
            }
            catch
            {
                // The exception is discarded, so the caller learns only that encryption failed,
                // not why.
                return false;
            }
        }
    }


	/// <summary>
	/// Тип шифрования.
	/// </summary>
    public enum EncryptionAlgorithm
    {
        /// <summary>
        /// RC4_40 is the zero member, so an Encryption whose Algorithm is never set uses it.
        /// </summary>
        RC4_40,
        RC4_128,
        AES_128,
        AES_256
    }
    /// <summary>
    /// Разрешения на изменения.
    /// </summary>
    public enum EncryptionChanges
    {
        /// <summary>
        /// Each member is a preset that AllowChanges turns into values for the four change flags.
        /// </summary>
        None,
        InsertDeleteRotatePages,
        FillingFormFieldsSigning,
        CommentingFillingFormFieldsSigning,
        AnyExpectExtrPages
    }
    /// <summary>
    /// Разрешения на копирование.
    /// </summary>
    public enum EncryptionCopy
    {
        /// <summary>
        /// Each member is a preset that AllowCopying turns into the copy and screen-reader flags.
        /// </summary>
        None,
        Accessibility,
        Full
    }
    /// <summary>
    /// Разрешения на печать.
    /// </summary>
    public enum EncryptionPrint
    {
        /// <summary>
        /// Each member is a preset that AllowPrinting turns into the two print flags.
        /// </summary>
        None,
        LowRes,
        HighRes
    }
}
