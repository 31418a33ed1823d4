using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Security;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;
using CmsAttribute = Org.BouncyCastle.Asn1.Cms.Attribute;

namespace SignLib
{
    /// <summary>
    /// Hash algorithms. The names are the friendly names that Oid resolves to the digest OIDs.
    /// </summary>
    public enum HashAlgorithm
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }

    /// <summary>
    /// The library licence. No licence key is held, so the library runs as its demo version:
    /// unsigned documents get the "unlicensed version" watermark before they are signed.
    /// </summary>
    internal static class Licensing
    {
        internal static readonly bool demoVersion = true;

        internal static void ShowDemoMessage()
        {
            if (demoVersion)
                System.Diagnostics.Trace.WriteLine("PDFSign unlicensed version");
        }
    }

    internal static class CustomExceptions
    {
        internal const string DocumentIsNotLoaded = "The PDF document is not loaded.";
        internal const string DigitalCertificateIsNotSet = "The digital certificate is not set.";
        internal const string InvalidTimeStampingResponse = "The timestamping response is not valid. ";
    }

    /// <summary>
    /// The signed attributes that the signatures add to the generator's standard ones.
    /// </summary>
    internal static class SignerAttributes
    {
        /// <summary>
        /// Set by SetSignaturePolicyInformation. It is process-wide, so it applies to every later
        /// signature, not only to the instance that set it.
        /// </summary>
        internal static SignaturePolicyIdentifier Policy;

        /// <param name="cades">Adds the ESS signing-certificate-v2 attribute (CAdES-BES, PAdES)</param>
        /// <param name="crls">CRLs to embed as the Adobe revocation archive; may be null</param>
        /// <param name="ocsps">Basic OCSP responses to embed as the Adobe revocation archive; may be null</param>
        internal static AttributeTable Create(X509Certificate2 cert, bool cades, List<byte[]> crls, List<byte[]> ocsps)
        {
            Asn1EncodableVector attributes = new Asn1EncodableVector();
            if (cades)
                attributes.Add(new CmsAttribute(PkcsObjectIdentifiers.IdAASigningCertificateV2,
                    new DerSet(new SigningCertificateV2(new EssCertIDv2(DigestUtilities.CalculateDigest("SHA-256", cert.RawData))))));
            if (Policy != null)
                attributes.Add(new CmsAttribute(PkcsObjectIdentifiers.IdAAEtsSigPolicyID, new DerSet(Policy)));

            Asn1EncodableVector archive = new Asn1EncodableVector();
            if (crls != null && crls.Count > 0)
            {
                Asn1EncodableVector v = new Asn1EncodableVector();
                foreach (byte[] crl in crls)
                    v.Add(Asn1Object.FromByteArray(crl));
                archive.Add(new DerTaggedObject(true, 0, new DerSequence(v)));
            }
            if (ocsps != null && ocsps.Count > 0)
            {
                Asn1EncodableVector v = new Asn1EncodableVector();
                foreach (byte[] ocsp in ocsps)
                    v.Add(new OcspResponse(new OcspResponseStatus(OcspResponseStatus.Successful),
                        new ResponseBytes(OcspObjectIdentifiers.PkixOcspBasic, new DerOctetString(ocsp))));
                archive.Add(new DerTaggedObject(true, 1, new DerSequence(v)));
            }
            // adbe-revocationInfoArchival: the revocation data a PDF reader needs for long-term validation
            if (archive.Count > 0)
                attributes.Add(new CmsAttribute(new DerObjectIdentifier("1.2.840.113583.1.1.8"), new DerSet((Asn1Encodable)new DerSequence(archive))));

            return new AttributeTable(attributes);
        }
    }
}

namespace SignLib.Cades
{
    /// <summary>
    /// The grade of the ETSI TS 101 733 standard that a CadesSignature produces.
    /// </summary>
    public enum CadesSignatureStandard
    {
        Cms,
        CadesBes,
        CadesC,
        CadesXL
    }
}
