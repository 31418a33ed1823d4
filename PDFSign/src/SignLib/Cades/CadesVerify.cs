/*
 * Reads a CMS signed-data message, given as a file, as bytes, or as a detached signature plus the
 * original content, and turns each signer into a CadesSignatureInfo. Each constructor first treats
 * the input as base64 text, with optional PKCS7 armor lines stripped. If that fails, it passes the
 * raw bytes to processSignedFile. processSignedFile parses the message and extracts the signed
 * content. For each signer it reads signed and unsigned attributes to fill in the reason, signing
 * time, timestamp, certificate, validity and digest algorithm. Results are read afterwards through
 * Signatures, UnsignedDocument, DocumentName and SignatureStandard.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;

namespace SignLib.Cades
{
    public class CadesVerify
    {
        private const string _ID_TIME_STAMP_TOKEN_ = "1.2.840.113549.1.9.16.2.14";

        private CmsSignedData cmsSignedData = null;
        private List<CadesSignatureInfo> signatureInfos = null;
        public string DocumentName { get; private set; }
        public byte[] UnsignedDocument { get; private set; }
        public CadesSignatureStandard SignatureStandard { get; internal set; }
        public List<CadesSignatureInfo> Signatures { get { return signatureInfos; } }
        public CadesVerify(string signedFile, string librarySerialNumberLicense)
        {
            if (!File.Exists(signedFile)) throw new FileNotFoundException();
            // Keeps the name minus its last extension only when that still has a dot, e.g.
            // "contract.pdf.p7m" gives "contract.pdf" while "contract.p7m" sets nothing; a
            // document-name attribute can later override it.
            if (Path.GetFileNameWithoutExtension(signedFile).Contains(".")) DocumentName = Path.GetFileNameWithoutExtension(signedFile);
            // Any exception here, from base64 decoding or from processing the decoded bytes, leads
            // to a second attempt with the raw file bytes; a failure there reaches the caller.
            try
            {
                string base64String = File.ReadAllText(signedFile);
                base64String = base64String.Replace("-----BEGIN PKCS7-----", "");
                base64String = base64String.Replace("-----END PKCS7-----", "");
                byte[] signedArray = Convert.FromBase64String(base64String);
                processSignedFile(signedArray, null);
            }
            catch
            {
                byte[] signedArray = File.ReadAllBytes(signedFile);
                processSignedFile(signedArray, null);
            }
        }
        public CadesVerify(byte[] signedArray, string librarySerialNumberLicense)
        {
            try
            {
                // Input that is not valid base64 makes FromBase64String throw, which sends it down
                // the raw-bytes path below.
                string base64String = System.Text.Encoding.Default.GetString(signedArray);
                base64String = base64String.Replace("-----BEGIN PKCS7-----", "");
                base64String = base64String.Replace("-----END PKCS7-----", "");
                byte[] signedArray1 = Convert.FromBase64String(base64String);
                processSignedFile(signedArray1, null);
            }
            catch
            {
                processSignedFile(signedArray, null);
            }
        }
        public CadesVerify(byte[] detachedSignedArray, byte[] originalUnsignedFile, string librarySerialNumberLicense)
        {
            try
            {
                string base64String = System.Text.Encoding.Default.GetString(detachedSignedArray);
                base64String = base64String.Replace("-----BEGIN PKCS7-----", "");
                base64String = base64String.Replace("-----END PKCS7-----", "");
                byte[] signedArray1 = Convert.FromBase64String(base64String);
                processSignedFile(signedArray1, originalUnsignedFile);
            }
            catch
            {
                processSignedFile(detachedSignedArray, originalUnsignedFile);
            }
        }
        private void processSignedFile(byte[] signedArray, byte[] originalFile)
        {
            CadesSignatureInfo cadesSignatureInfo;
            SignerInformationStore signers;

            try
            {
                // Without original content the message must carry its own content; with it, the
                // bytes are parsed as a detached signature over originalFile.
                if (originalFile == null) cmsSignedData = new CmsSignedData(signedArray); else cmsSignedData = new CmsSignedData(new CmsProcessableByteArray(originalFile), signedArray);
            }
            catch
            {
                CmsProcessable signedContent = new CmsProcessableByteArray(signedArray);
            }
            // UnsignedDocument gets whatever content was signed, carried or supplied; if there is
            // none or writing fails, it is left unset.
            try { MemoryStream content = new MemoryStream(); cmsSignedData.SignedContent.Write(content); UnsignedDocument = content.ToArray(); } catch { }
            signatureInfos = new List<CadesSignatureInfo>();
            signers = cmsSignedData.GetSignerInfos();
            // Each signer gets its own info object, but SignatureStandard and DocumentName are
            // shared, so the last signer that sets them wins.
            foreach (SignerInformation signer in signers.GetSigners())
            {
                cadesSignatureInfo = new CadesSignatureInfo();
                cadesSignatureInfo.SignatureHash = signer.GetSignature();
                Org.BouncyCastle.Asn1.Cms.Attribute signedSigningCertificateV2 = null;
                Org.BouncyCastle.Asn1.Cms.Attribute signedSigningCertificateV1 = null;
                // The two attribute variables are reused as scratch holders for every lookup
                // below. When an attribute table is null, the indexer throws, and the empty
                // catches treat that as absent.
                try
                {
                    signedSigningCertificateV2 = signer.SignedAttributes[new DerObjectIdentifier("1.2.840.113549.1.9.16.2.47")];
                    // Checks run from lowest to highest level, so a later match overwrites an
                    // earlier one: CadesBes from either signed attribute, then CadesC and CadesXL
                    // each only when both of their unsigned attributes exist.
                    if (signedSigningCertificateV2 != null) SignatureStandard = CadesSignatureStandard.CadesBes;
                }
                catch
                { }
                try
                {
                    signedSigningCertificateV1 = signer.SignedAttributes[new DerObjectIdentifier("1.2.840.113549.1.9.16.2.12")];
                    if (signedSigningCertificateV1 != null) SignatureStandard = CadesSignatureStandard.CadesBes;
                }
                catch
                { }
                try
                {
                    signedSigningCertificateV2 = signer.UnsignedAttributes[new DerObjectIdentifier("1.2.840.113549.1.9.16.2.22")];
                    signedSigningCertificateV1 = signer.UnsignedAttributes[new DerObjectIdentifier("1.2.840.113549.1.9.16.2.21")];
                    if (signedSigningCertificateV2 != null && signedSigningCertificateV1 != null) SignatureStandard = CadesSignatureStandard.CadesC;
                }
                catch
                { }
                try
                {
                    signedSigningCertificateV2 = signer.UnsignedAttributes[new DerObjectIdentifier("1.2.840.113549.1.9.16.2.23")];
                    signedSigningCertificateV1 = signer.UnsignedAttributes[new DerObjectIdentifier("1.2.840.113549.1.9.16.2.24")];
                    if (signedSigningCertificateV2 != null && signedSigningCertificateV1 != null) SignatureStandard = CadesSignatureStandard.CadesXL;
                }
                catch
                { }
                try
                {
                    signedSigningCertificateV2 = signer.SignedAttributes[new DerObjectIdentifier("1.3.6.1.4.1.311.88.2.1")];
                    // When the attribute is missing, reading AttrValues throws and DocumentName
                    // keeps its earlier value.
                    Pkcs9DocumentName documentName = new Pkcs9DocumentName(signedSigningCertificateV2.AttrValues[0].GetEncoded());
                    if (!string.IsNullOrEmpty(documentName.DocumentName)) DocumentName = documentName.DocumentName;
                }
                catch { }
                try
                {
                    signedSigningCertificateV2 = signer.SignedAttributes[new DerObjectIdentifier("1.3.6.1.4.1.311.88.2.2")];
                    Pkcs9DocumentDescription documentDescription = new Pkcs9DocumentDescription(signedSigningCertificateV2.AttrValues[0].GetEncoded());
                    // The document description attribute, when non-empty, is reported as the
                    // signature reason.
                    if (!string.IsNullOrEmpty(documentDescription.DocumentDescription)) cadesSignatureInfo.SignatureReason = documentDescription.DocumentDescription;
                }
                catch { }
                try
                {
                    signedSigningCertificateV2 = signer.SignedAttributes[CmsAttributes.SigningTime];
                    Pkcs9SigningTime signingTime = new Pkcs9SigningTime(signedSigningCertificateV2.AttrValues[0].GetEncoded());
                    cadesSignatureInfo.SignatureTime = signingTime.SigningTime;
                }
                catch
                {
                    // DateTime.MinValue marks a missing or unreadable signing-time attribute.
                    cadesSignatureInfo.SignatureTime = DateTime.MinValue;
                }
                try
                {
                    signedSigningCertificateV2 = signer.UnsignedAttributes[new DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_)];
                    // Only the first attribute value is parsed. Any failure, including absence,
                    // leaves TimestampInfo null and the signature unmarked as timestamped.
                    SignLib.Timestamping.TimestampInfo ti = new SignLib.Timestamping.TimestampInfo(signedSigningCertificateV2.AttrValues[0].GetEncoded());
                    cadesSignatureInfo.TimestampInfo = ti;
                    cadesSignatureInfo.SignatureIsTimestamped = true;
                }
                catch
                {
                    cadesSignatureInfo.SignatureIsTimestamped = false;
                }
                try
                {
                    IStore<X509Certificate> x509Certs = cmsSignedData.GetCertificates();

                    // The signer certificate is the first one in the message that matches
                    // SignerID. If none matches, the calls after MoveNext fail and the outer catch
                    // rethrows with a prefix, so no later signer is processed.
                    IEnumerable<X509Certificate> signerCertificates = x509Certs.EnumerateMatches(signer.SignerID);

                    IEnumerator<X509Certificate> certEnum = signerCertificates.GetEnumerator();
                    certEnum.MoveNext();
                    X509Certificate cert = certEnum.Current;
                    cadesSignatureInfo.SignatureCertificate = new X509Certificate2(cert.GetEncoded());
                    try
                    {
                        // Any exception during verification is reported as an invalid signature,
                        // so false covers both a mismatch and an error.
                        cadesSignatureInfo.SignatureIsValid = signer.Verify(cert.GetPublicKey());
                    }
                    catch
                    {
                        cadesSignatureInfo.SignatureIsValid = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(@"Signature certificate verification cannot be done: " + ex.Message);
                }
                try
                {
                    // If the OID cannot be built, HashAlgorithm stays null.
                    cadesSignatureInfo.HashAlgorithm = new Oid(signer.DigestAlgOid);
                }
                catch
                { }
                signatureInfos.Add(cadesSignatureInfo);
            }
        }
    }
    public class CadesSignatureInfo
    {
        public CadesSignatureInfo()
        { }
        public bool SignatureIsValid { get; internal set; }
        public X509Certificate2 SignatureCertificate { get; internal set; }
        public DateTime SignatureTime { get; internal set; }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public string SignatureReason { get; internal set; }
        public bool SignatureIsTimestamped { get; internal set; }
        public Oid HashAlgorithm { get; internal set; }
        public SignLib.Timestamping.TimestampInfo TimestampInfo { get; internal set; }
        /// <summary>
        /// Holds the signer's raw signature value from GetSignature, not a digest of the document.
        /// </summary>
        public byte[] SignatureHash { get; internal set; }
    }
}
