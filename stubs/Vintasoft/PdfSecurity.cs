// Stands in for the Vintasoft imaging SDK: password encryption of a PDF, applied through
// PDFsharp's standard security handler (RC4 40/128 bits, AES 128/256 bits).
using System;
using Sharp = PdfSharp.Pdf;

namespace Vintasoft.Imaging.Pdf.Security
{
    public enum AuthorizationResult
    {
        Authorized,
        UserPasswordIsRequired,
        UserPasswordRequired = UserPasswordIsRequired,
    }

    public enum EncryptionAlgorithm
    {
        RC4,
        AES,
        Rc4 = RC4,
        Aes = AES,
    }

    /// <summary>Permission bits of the PDF /P entry; the SDK's two vocabularies share the values.</summary>
    [Flags]
    public enum UserAccessPermissions
    {
        PrintDocumentInLowResolution = 4,
        ModifyContents = 8,
        ExtractTextAndGraphics = 16,
        AddModifyAnnotations = 32,
        FillInteractiveFormFields = 256,
        ExtractTextAndGraphicsForAccessibility = 512,
        AssembleDocument = 1024,
        PrintDocumentInHighResolution = 2048,
        PrintDocument = PrintDocumentInLowResolution,
        FullPrintDocument = PrintDocumentInLowResolution | PrintDocumentInHighResolution,
        ChangeDocument = ModifyContents,
        FillFormFields = FillInteractiveFormFields,
        ChangeCommentsAndFormFields = AddModifyAnnotations,
        AccessMarkup = AssembleDocument,
        AccessDocumentForAccessibility = ExtractTextAndGraphicsForAccessibility,
        CopyContentsForAccessibility = ExtractTextAndGraphics,
    }

    public class EncryptionSystem
    {
        readonly EncryptionAlgorithm algorithm;
        readonly int keyLength;
        readonly UserAccessPermissions permissions;

        public EncryptionSystem(EncryptionAlgorithm algorithm, int keyLength, string userPassword, string ownerPassword, UserAccessPermissions permissions)
        {
            this.algorithm = algorithm;
            this.keyLength = keyLength;
            this.permissions = permissions;
            UserPassword = userPassword;
            OwnerPassword = ownerPassword;
            AppliedOwnerPassword = string.IsNullOrEmpty(ownerPassword) ? Guid.NewGuid().ToString("N") : ownerPassword;
        }

        public string UserPassword { get; private set; }
        public string OwnerPassword { get; private set; }

        /// <summary>Without an owner password a random one, drawn once, guards the permissions.</summary>
        internal string AppliedOwnerPassword { get; private set; }

        internal void Apply(Sharp.PdfDocument doc)
        {
            var s = doc.SecuritySettings;
            s.UserPassword = UserPassword ?? "";
            s.OwnerPassword = AppliedOwnerPassword;
            s.PermitPrint = (permissions & UserAccessPermissions.PrintDocumentInLowResolution) != 0;
            s.PermitFullQualityPrint = (permissions & UserAccessPermissions.PrintDocumentInHighResolution) != 0;
            s.PermitModifyDocument = (permissions & UserAccessPermissions.ModifyContents) != 0;
            s.PermitExtractContent = (permissions & (UserAccessPermissions.ExtractTextAndGraphics | UserAccessPermissions.ExtractTextAndGraphicsForAccessibility)) != 0;
            s.PermitAnnotations = (permissions & UserAccessPermissions.AddModifyAnnotations) != 0;
            s.PermitFormsFill = (permissions & UserAccessPermissions.FillInteractiveFormFields) != 0;
            s.PermitAssembleDocument = (permissions & UserAccessPermissions.AssembleDocument) != 0;
            var h = doc.SecurityHandler;
            if (algorithm == EncryptionAlgorithm.AES)
            {
                if (keyLength > 128)
                    h.SetEncryptionToV5(true);
                else
                    h.SetEncryptionToV4UsingAES(true);
            }
            else if (keyLength > 40)
                h.SetEncryptionToV2With128Bits();
            else
                h.SetEncryptionToV2(40);
        }
    }
}
