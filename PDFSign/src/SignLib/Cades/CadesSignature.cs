/*
 * Produces CMS or CAdES signed data from a file or byte array, using the private key of
 * DigitalSignatureCertificate. ApplyDigitalSignature goes to SignMsgTSA when a timestamp server
 * URL is set, and to SignMsg otherwise. SignMsg uses the BouncyCastle builder for every standard
 * except Cms, which tries the .NET SignedCms path first and falls back to BouncyCastle. SignMsgTSA
 * adds an RFC 3161 token over the signer's signature value as an unsigned attribute. For CadesC
 * and CadesXL, AddIdAaEtsAttributes then adds certificate and revocation references, and for XL
 * the values too, from CRLs and OCSP responses that DownloadChainRevocationInfo caches on the
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Utilities.Collections;
using SignLib.Certificates;
using SignLib.Timestamping;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;
using Oid = System.Security.Cryptography.Oid;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace SignLib.Cades {
    /// <summary>
    /// Class that provides the ability to sign any file as a <b>CadesDocument</b>,
    /// also for certain grade of the ETSI TS 101 733 standard (CAdES-BES,
    /// CAdES-C and CAdES-XL), with a same file same signer and also add 
    /// multiple signer (CoSign), add RFC3161 <b>Trusted Stamping</b> (SignatureTimestamping)
    /// </summary>
    public class CadesSignature {

        /// <summary>
        /// Friendly hash names. The Oid constructor resolves them to dotted OIDs, which become the
        /// digest algorithm of the signer.
        /// </summary>
        private const string _SHA1_ = "sha1";
        private const string _SHA256_ = "sha256";
        private const string _SHA384_ = "sha384";
        private const string _SHA512_ = "sha512";
        private const string _MD5_ = "md5";
        /// <summary>
        /// Attribute type of the signature time-stamp token. SignMsgTSA places it on the signer's
        /// unsigned attributes.
        /// </summary>
        private const string _ID_TIME_STAMP_TOKEN_ = "1.2.840.113549.1.9.16.2.14";
        /// <summary>
        /// SHA-1 OID. AddIdAaEtsAttributes uses it to digest chain certificates and CRLs when it
        /// builds reference attributes.
        /// </summary>
        private const string _ID_SHA1_OID_ = "1.3.14.3.2.26";
        private const string _PKCS7_DATA_ = "1.2.840.113549.1.7.1";

        /// <summary>
        /// Once true, DownloadChainRevocationInfo returns before fetching CRLs. CRLs from the first
        /// CAdES-C or XL signature of this instance are then reused for later ones, while OCSP
        /// responses are fetched again on each call.
        /// </summary>
        private bool crlIsDownloaded = false;
        /// <summary>
        /// Rough total of the revocation data, in bytes: each CRL and OCSP response counts its
        /// length plus 20. For example, one 1000-byte CRL and one 500-byte OCSP response give 1540.
        /// </summary>
        private int CRLSize = 0;

        /// <summary>
        /// DER-encoded CRLs and OCSP responses, filled by DownloadChainRevocationInfo and read by
        /// AddIdAaEtsAttributes. The constructor makes both lists non-null.
        /// </summary>
        private List<byte[]> CRLRevocationInfo;
        private List<byte[]> OCSPRevocationInfo;

        /// <summary>
        /// Gets or sets the maximum CRL size.
        /// </summary>
        /// <value>The maximum CRL size.</value>
        public int MaxCrlSize { get; set; }

        /// <summary>
        /// Gets or sets whether OCSP revocation information is included.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IncludeOCSPRevocationInfo { get; set; }

        /// <summary>
        /// Indicates the grade of the ETSI TS 101 733 standard (CAdES-BES,
        /// CAdES-C and CAdES-XL). Values : CadesSignatureStandard.Cms,
        /// CadeSignatureStandard.CadesBes, CadeSignatureStandard.CadesC 
        /// and CadeSignatureStandard.CadesXL.
        /// </summary>
        public CadesSignatureStandard SignatureStandard { get; set; }

        /// <summary>
        /// Handle to a X509 certificate and their associated private key.
        /// </summary>
        public X509Certificate2 DigitalSignatureCertificate { get; set; }

        /// <summary>
        /// Indicates the Hash Algorithm used on the digital signature process.
        /// </summary>
        public HashAlgorithm HashAlgorithm { get; set; }

        /// <summary>
        /// Indicate if it is a TSA server that use RFC3161 Trusted Stamping
        /// </summary>
        public TimestampSettings TimeStamping { get; set; }

        /// <summary>
        /// If true, the content is not embedded in the signed file.
        /// CMS signed objects store the actual content inside
        /// its structure when this value is false.
        /// </summary>
        public bool IsDetachedSignature { get; set; }
        

        /// <summary>
        /// Constructor(s) of the CadesSignature class.
        /// </summary>
        /// <param name="librarySerialNumberLicense">ILicense key</param>
        public CadesSignature(string librarySerialNumberLicense) {
            // Sets the protocol list for the whole process, not only this object. The timestamp
            // POST and the CRL downloads made through WebRequest use these protocols, as does any
            // other connection in the process.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            // Defaults: SHA-256 signing, CAdES-BES, content embedded, OCSP enabled. No timestamp
            // is added until TimeStamping.ServerUrl is set.
            TimeStamping = new TimestampSettings();
            HashAlgorithm = HashAlgorithm.SHA256;
            SignatureStandard = CadesSignatureStandard.CadesBes;
            IsDetachedSignature = false;
            CRLRevocationInfo = new List<byte[]>();
            OCSPRevocationInfo = new List<byte[]>();
            crlIsDownloaded = false;
            IncludeOCSPRevocationInfo = true;
            // 20 MiB, that is 20,971,520 bytes. A CRL is kept only when strictly smaller than
            // this.
            MaxCrlSize = 1024 * 1024 * 20;
        }

        /// <summary>
        /// Allow to set the policy identifier and the policy hash the has
        /// been previously obtained from the public Internet repository 
        /// maintained by the policy author.
        /// </summary>
        /// <param name="policyIdentifier">
        /// Identifies the signature policy and defines the technical requirements for the signer 
        /// in the creation and processing of digital signatures. The identifier can be presented 
        /// using the URN or OID string format. For instance,
        /// 
        /// - urn:oid:1.2.840.113549.1.9.16.6.4 or
        /// - 1.2.840.113549.1.9.16.6.4
        /// 
        /// </param>
        /// <param name="policyDigestAlgorithm">
        /// Algorithm OID identifier that identifies the hash function to compute the policy hash value.
        /// For instance, choices could be "1.2.840.113549.2.5" (MD5), "1.3.14.3.2.26" (SHA1),
        /// "2.16.840.1.101.3.4.2.1" (SHA-256), "2.16.840.1.101.3.4.2.2" (SHA-384) and 
        /// "2.16.840.1.101.3.4.2.3" (SHA-512).
        /// </param>
        /// <param name="policyHash">
        /// Result of the hash function of the signature policy.
        /// </param>
        /// <param name="policyUrl">
        /// URI that identifies the location of the signature policy document in the 
        /// Internet repository maintained by the policy author.
        /// </param>
        public void SetSignaturePolicyInformation(string policyIdentifier, byte[] policyHash, string policyDigestAlgorithm, string policyUrl) {
            // Only the digest algorithm is checked. A null policyIdentifier throws
            // NullReferenceException at the Replace call below.
            if (string.IsNullOrEmpty(policyDigestAlgorithm)) throw new Exception("Policy hash algorithm is invalid");
            SigPolicyQualifierInfo qualifierPolicyUri = null;
            // The URI qualifier is built only when a URL is given; otherwise the qualifier array
            // gets a null element.
            if (!string.IsNullOrEmpty(policyUrl)) qualifierPolicyUri = new SigPolicyQualifierInfo(PkcsObjectIdentifiers.IdSpqEtsUri, new DerIA5String(policyUrl));
            // Stripping "urn:oid:" makes both accepted forms give the same OID, e.g.
            // "urn:oid:1.2.840.113549.1.9.16.6.4" becomes "1.2.840.113549.1.9.16.6.4". The policy
            // hash is stored as given and is not recomputed here.
            var signaturePolicyId = new SignaturePolicyIdentifier(new SignaturePolicyId(DerObjectIdentifier.GetInstance(new DerObjectIdentifier(policyIdentifier.Replace("urn:oid:", ""))), new OtherHashAlgAndValue(new AlgorithmIdentifier(new DerObjectIdentifier(policyDigestAlgorithm)), new DerOctetString(policyHash)), new SigPolicyQualifierInfo[] { qualifierPolicyUri }));
            // The policy is stored process-wide, not on this instance. It therefore affects every
            // later signature, not only this object's signatures.
            SignerAttributes.Policy = signaturePolicyId;
        }

        /// <summary>
        /// Gathers revocation data for the signer's chain on a best-effort basis. Every failure is
        /// swallowed, so a caller only sees fewer or no entries in the two lists.
        /// </summary>
        private void DownloadChainRevocationInfo(X509Certificate2 signerCert) {
            try {
                X509CertificateParser certparser = new X509CertificateParser();
                X509Chain chain = GetCertificateChain(signerCert);
                if (IncludeOCSPRevocationInfo) {
                    // The OCSP list is replaced on each call, so responses from earlier signatures
                    // do not pile up.
                    OCSPRevocationInfo = new List<byte[]>();
                    try {
                        // Chain element 0 is the signer and element 1 its issuer. With a
                        // one-element chain, e.g. a self-signed certificate, or a null chain, the
                        // index throws and the catch skips this response.
                        byte[] ocspResp0 = DigitalCertificate.GetOCSPResponse(certparser.ReadCertificate(chain.ChainElements[0].Certificate.RawData), certparser.ReadCertificate(chain.ChainElements[1].Certificate.RawData));
                        if (ocspResp0 != null) OCSPRevocationInfo.Add(ocspResp0);
                    }
                    catch { }
                    try {
                        // Second response: the issuer is checked against element 2. It is skipped
                        // the same way when the chain has fewer than three elements.
                        byte[] ocspResp1 = DigitalCertificate.GetOCSPResponse(certparser.ReadCertificate(chain.ChainElements[1].Certificate.RawData), certparser.ReadCertificate(chain.ChainElements[2].Certificate.RawData));
                        if (ocspResp1 != null) OCSPRevocationInfo.Add(ocspResp1);
                    }
                    catch { }
                }
                // The OCSP step above runs before this check, so only the CRL download is cached.
                if (crlIsDownloaded) return;
                if (chain != null) {
                    // Each chain element is checked, root included. Only an HTTP(S) distribution
                    // point is used, and a failed download returns null and is skipped. A URL
                    // shared by two certificates is downloaded and added twice.
                    foreach (X509ChainElement element in chain.ChainElements) {
                        string CRL = GetCertCRL(element.Certificate, false);
                        if (!string.IsNullOrEmpty(CRL)) {
                            byte[] crlBytes = DownloadBytesFromURL(new Uri(CRL));
                            if (crlBytes != null && crlBytes.Length < MaxCrlSize) CRLRevocationInfo.Add(crlBytes);
                        }
                    }
                }
                else {
                    // With no chain, only the signer's own CRL is fetched.
                    string CRL = GetCertCRL(signerCert, false);
                    if (!string.IsNullOrEmpty(CRL)) {
                        byte[] crlBytes = DownloadBytesFromURL(new Uri(CRL));
                        if (crlBytes != null && crlBytes.Length < MaxCrlSize) CRLRevocationInfo.Add(crlBytes);
                    }
                }
                // Size estimate over both lists, CRLs and OCSP responses alike. The worked example
                // sits on the CRLSize field.
                int totalSize = 0;
                foreach (var b in CRLRevocationInfo)
                    totalSize += b.Length + 20;
                foreach (var b in OCSPRevocationInfo)
                    totalSize += b.Length + 20;
                CRLSize = totalSize;
                // The flag is set only when this point is reached. If an exception skips it, the
                // next call downloads the CRLs again.
                crlIsDownloaded = true;
            }
            catch { }
        }

        private static string GetCertCRL(X509Certificate2 cert, bool isLdapUrl) {
            try {
                Asn1Object obj = Asn1Object.FromByteArray(cert.RawData);
                X509CertificateStructure cStruc = X509CertificateStructure.GetInstance(obj);
                TbsCertificateStructure tbsCert = cStruc.TbsCertificate;
                X509Extensions extensions = tbsCert.Extensions;
                if (extensions == null)
                    return null;
                foreach (DerObjectIdentifier oid in extensions.ExtensionOids) {
                    Org.BouncyCastle.Asn1.X509.X509Extension ex = extensions.GetExtension(oid);
                    // Every extension value is parsed before its OID is checked. A malformed
                    // extension of any type therefore ends in the catch, and the method returns
                    // null.
                    Asn1Object extObj = Asn1Object.FromByteArray(ex.Value.GetOctets());
                    if (oid.Equals(X509Extensions.CrlDistributionPoints)) {
                        CrlDistPoint distPoint = CrlDistPoint.GetInstance(extObj);
                        foreach (DistributionPoint dp in distPoint.GetDistributionPoints()) {
                            DistributionPointName dpn = dp.DistributionPointName;
                            if (dpn != null && dpn.Type == DistributionPointName.FullName) {
                                GeneralName[] genNames = GeneralNames.GetInstance(dpn.Name).GetNames();
                                for (int j = 0; j < genNames.Length; j++) {
                                    if (genNames[j].TagNo == GeneralName.UniformResourceIdentifier) {
                                        string url = DerIA5String.GetInstance(genNames[j].Name).GetString();
                                        if (url.ToLower().StartsWith("http") && !isLdapUrl) return url;
                                        if (url.ToLower().StartsWith("ldap") && isLdapUrl) return url;
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Reads the whole response in 1 KB chunks and returns null on any failure. ToArray still
        /// works after the MemoryStream is closed.
        /// </summary>
        private byte[] DownloadDataFromHttp(Uri url) {
            try {
                WebRequest myWebRequest = WebRequest.Create(url);
                WebResponse myWebResponse = myWebRequest.GetResponse();
                Stream ReceiveStream = myWebResponse.GetResponseStream();
                byte[] buff = new byte[1024];
                MemoryStream ms = new MemoryStream();
                while (true) {
                    int len = ReceiveStream.Read(buff, 0, buff.Length);
                    if (len == 0) break;
                    ms.Write(buff, 0, len);
                }
                ReceiveStream.Close();
                ms.Close();
                return ms.ToArray();
            }
            catch { return null; }
            finally { }
        }

        /// <summary>
        /// Copies the stream until Read returns 0. It returns null when reading fails, so callers
        /// must test the result.
        /// </summary>
        private byte[] ToByteArray(Stream stream) {
            try {
                byte[] buffer = new byte[4096];
                MemoryStream ms = new MemoryStream();
                int read = 0;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0) {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
            catch { return null; }
        }

        /// <summary>
        /// Downloads one resource, such as a CRL, in full. Any network or read error becomes a null
        /// result rather than an exception.
        /// </summary>
        private byte[] DownloadBytesFromURL(Uri url) {
            try {
                WebRequest myWebRequest = WebRequest.Create(url);
                WebResponse myWebResponse = myWebRequest.GetResponse();
                Stream responseStream = myWebResponse.GetResponseStream();
                byte[] bytes = ToByteArray(responseStream);
                responseStream.Close();
                return bytes;
            }
            catch { return null; }
        }

        /// <summary>
        /// Microsoft CAPICOM-Like method that allows to apply a digital signature
        /// from a X509 Digital Certificate to a arbitrary unsigned File.
        /// </summary>
        /// <param name="inputFile">Unsigned File</param>
        /// <returns>CadesDocument</returns>
        public byte[] ApplyDigitalSignature(string inputFile) {
            try {
                // Both checks run before any work: a missing file throws FileNotFoundException,
                // and a missing certificate throws NullReferenceException.
                if (!File.Exists(inputFile)) throw new FileNotFoundException();
                if (DigitalSignatureCertificate == null) throw new NullReferenceException(CustomExceptions.DigitalCertificateIsNotSet);
                // The route depends only on whether a server URL is set, not on SignatureStandard,
                // so even a Cms signature gets a timestamp when a URL is set. Setting TimeStamping
                // to null makes this line throw.
                if (TimeStamping.ServerUrl != null) return SignMsgTSA(File.ReadAllBytes(inputFile), DigitalSignatureCertificate);
                return SignMsg(File.ReadAllBytes(inputFile), DigitalSignatureCertificate);
            }
            catch { throw; }
        }

        /// <summary>
        /// Microsoft CAPICOM-Like method that allows to apply a digital signature
        /// from a X509 Digital Certificate to a arbitrary unsigned File.
        /// </summary>
        /// <param name="unsignedArray">Unsigned array</param>
        /// <returns>CadesDocument</returns>
        public byte[] ApplyDigitalSignature(byte[] unsignedArray) {
            try {
                // Same routing as the file overload; the bytes are signed as given. If they
                // already form a CMS signed message, both signing paths add a signer to it.
                if (DigitalSignatureCertificate == null) throw new NullReferenceException(CustomExceptions.DigitalCertificateIsNotSet);
                if (TimeStamping.ServerUrl != null) return SignMsgTSA(unsignedArray, DigitalSignatureCertificate);
                return SignMsg(unsignedArray, DigitalSignatureCertificate);
            }
            catch { throw; }
        }

        /// <summary>
        /// Revocation checking is turned off so that building does not go online. The result of
        /// Build is ignored, so a chain that fails validation, e.g. with an untrusted root, is
        /// still returned with the elements it built. Null comes back only when Build throws.
        /// </summary>
        private X509Chain GetCertificateChain(X509Certificate2 signingCertificate) {
            try {
                X509Chain chain = new X509Chain();
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.Build(signingCertificate);
                return chain;
            }
            catch { return null; }
        }

        /// <summary>
        /// Signs with the .NET SignedCms API; IsDetachedSignature decides whether the content is
        /// left out.
        /// </summary>
        private byte[] CmsNetSignature(byte[] msg, X509Certificate2 signerCert) {
            try {
                var contentInfo = new System.Security.Cryptography.Pkcs.ContentInfo(msg);
                var signedCms = new System.Security.Cryptography.Pkcs.SignedCms(contentInfo, IsDetachedSignature);
                var cmsSigner = new System.Security.Cryptography.Pkcs.CmsSigner(signerCert);
                cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;
                X509CertificateParser certparser = new X509CertificateParser();
                X509Certificate[] chainx509 = new X509Certificate[] { certparser.ReadCertificate(signerCert.RawData) };
                // get the certificate chain
                X509Chain chain = GetCertificateChain(signerCert);
                if (chain != null) {
                    // When a chain is available, automatic inclusion is turned off and every chain
                    // element, signer included, is added by hand. This embeds the full chain
                    // rather than only the end certificate.
                    cmsSigner.IncludeOption = X509IncludeOption.None;
                    foreach (X509ChainElement element in chain.ChainElements) cmsSigner.Certificates.Add(element.Certificate);
                }
                // If the input decodes as a SignedCms, the new signature is added to that message
                // as a co-signature. Otherwise the decode errors are ignored, and the bytes stay
                // the content to sign.
                try {
                    try {
                        signedCms.Decode(msg);
                    }
                    catch {
                        byte[] rawContent = Convert.FromBase64String(Convert.ToBase64String(msg));
                        signedCms.Decode(rawContent);
                    }
                }
                catch { }
                // Signing time comes from the local clock and is added as a signed attribute.
                cmsSigner.SignedAttributes.Add(new System.Security.Cryptography.Pkcs.Pkcs9SigningTime(DateTime.Now));
                // Digest method
                if (this.HashAlgorithm == HashAlgorithm.SHA1) cmsSigner.DigestAlgorithm = new Oid(_SHA1_);
                if (this.HashAlgorithm == HashAlgorithm.SHA256) cmsSigner.DigestAlgorithm = new Oid(_SHA256_);
                if (this.HashAlgorithm == HashAlgorithm.SHA384) cmsSigner.DigestAlgorithm = new Oid(_SHA384_);
                if (this.HashAlgorithm == HashAlgorithm.SHA512) cmsSigner.DigestAlgorithm = new Oid(_SHA512_);
                // Passing false for silent lets the platform show a prompt if the key needs one,
                // for example a PIN.
                signedCms.ComputeSignature(cmsSigner, false);
                return signedCms.Encode();
            }
            catch (Exception ex) { throw new CryptographicException(ex.Message); }
        }

        /// <summary>
        /// Signs with BouncyCastle so that CAdES signed attributes and unsigned ETS attributes can
        /// be built. The chain certificates go into the message, and the .NET private key is
        /// converted to BouncyCastle parameters through DotNetUtilities.
        /// </summary>
        private byte[] CadesBouncyCastleSignature(byte[] msg, X509Certificate2 signerCert) {
            try {
                X509CertificateParser certparser = new X509CertificateParser();
                X509Certificate[] chain = new X509Certificate[] { certparser.ReadCertificate(signerCert.RawData) };
                X509Chain xChain = GetCertificateChain(signerCert);
                chain = new X509Certificate[xChain.ChainElements.Count];
                List<X509Certificate> xChainCollection = new List<X509Certificate>();
                if (xChain != null) {
                    foreach (X509ChainElement element in xChain.ChainElements) xChainCollection.Add(certparser.ReadCertificate(element.Certificate.RawData));
                }
                else {
                    xChainCollection.Add(certparser.ReadCertificate(signerCert.RawData));
                }
                IStore<X509Certificate> xChainStored = CollectionUtilities.CreateStore(xChainCollection);
                CmsSignedDataGenerator cmsGenerator = new CmsSignedDataGenerator();
                cmsGenerator.AddCertificates(xChainStored);
                // SHA-1 is the fallback when HashAlgorithm is none of the four handled values.
                Oid digestOid = new Oid(_SHA1_);
                if (this.HashAlgorithm == HashAlgorithm.SHA1) digestOid = new Oid(_SHA1_);
                if (this.HashAlgorithm == HashAlgorithm.SHA256) digestOid = new Oid(_SHA256_);
                if (this.HashAlgorithm == HashAlgorithm.SHA384) digestOid = new Oid(_SHA384_);
                if (this.HashAlgorithm == HashAlgorithm.SHA512) digestOid = new Oid(_SHA512_);
                CmsSignedData signedData = null;
                try {
                    // If the input parses as CMS signed data, this branch co-signs it. Its
                    // certificates and existing signers are carried over, and the new signer signs
                    // the same encapsulated content. Plain content fails to parse here and takes
                    // the catch branch below.
                    signedData = new CmsSignedData(msg);
                    // Signed attributes come from SignerAttributes.Create; a policy set through
                    // SetSignaturePolicyInformation is held there.
                    cmsGenerator.AddSigner(DotNetUtilities.GetKeyPair(signerCert.PrivateKey).Private, certparser.ReadCertificate(signerCert.RawData), digestOid.Value, SignerAttributes.Create(signerCert, SignatureStandard != CadesSignatureStandard.Cms, null, null), null);
                    IStore<X509Certificate> certs = signedData.GetCertificates();
                    SignerInformationStore signers = signedData.GetSignerInfos();
                    cmsGenerator.AddCertificates(certs);
                    cmsGenerator.AddSigners(signers);
                    CmsProcessable content = signedData.SignedContent;
                    // The signer is added with the CAdES-BES signed attributes for every standard
                    // except Cms.
                    if (SignatureStandard == CadesSignatureStandard.Cms) {
                        // The second argument of Generate is whether to encapsulate the content,
                        // hence the negation of IsDetachedSignature.
                        return cmsGenerator.Generate(content, !IsDetachedSignature).GetEncoded();
                    }
                    if (SignatureStandard == CadesSignatureStandard.CadesBes) {
                        return cmsGenerator.Generate(content, !IsDetachedSignature).GetEncoded();
                    }
                    // With a timestamp server, SignMsgTSA adds the ETS attributes after the
                    // timestamp, so only the base message is returned here. Without one, CadesC
                    // and CadesXL get them at once, with no timestamp.
                    if (TimeStamping.ServerUrl != null) {
                        return cmsGenerator.Generate(content, !IsDetachedSignature).GetEncoded();
                    }
                    return AddIdAaEtsAttributes(cmsGenerator.Generate(content, !IsDetachedSignature).GetEncoded(), signerCert);
                }
                catch {
                    // Plain-content path: the same signer and attributes, with msg wrapped as new
                    // content instead of reusing parsed content.
                    cmsGenerator.AddSigner(DotNetUtilities.GetKeyPair(signerCert.PrivateKey).Private, certparser.ReadCertificate(signerCert.RawData), digestOid.Value, SignerAttributes.Create(signerCert, SignatureStandard != CadesSignatureStandard.Cms, null, null), null);
                    if (SignatureStandard == CadesSignatureStandard.Cms) {
                        return cmsGenerator.Generate(new CmsProcessableByteArray(msg), !IsDetachedSignature).GetEncoded();
                    }
                    if (SignatureStandard == CadesSignatureStandard.CadesBes) {
                        return cmsGenerator.Generate(new CmsProcessableByteArray(msg), !IsDetachedSignature).GetEncoded();
                    }
                    if (TimeStamping.ServerUrl != null) {
                        return cmsGenerator.Generate(new CmsProcessableByteArray(msg), !IsDetachedSignature).GetEncoded();
                    }
                    return AddIdAaEtsAttributes(cmsGenerator.Generate(new CmsProcessableByteArray(msg), !IsDetachedSignature).GetEncoded(), signerCert);
                }
            }
            catch (Exception ex) {
                throw new CryptographicException(ex.Message);
            }
        }

        /// <summary>
        /// Shows the licensing message and logs on to the token before the key is used. Each
        /// failure is rethrown as a CryptographicException that keeps only the message.
        /// </summary>
        private byte[] SignMsg(byte[] msg, X509Certificate2 signerCert) {
            try {
                Licensing.ShowDemoMessage();
                DigitalCertificate.LogOnEToken(DigitalSignatureCertificate);
                if (SignatureStandard != CadesSignatureStandard.Cms) {

                    try {
                        // Every standard except Cms needs the BouncyCastle path, because the .NET
                        // path adds only a signing-time attribute.
                        return CadesBouncyCastleSignature(msg, signerCert);
                    }
                    catch (Exception ex) {
                        throw new CryptographicException(ex.Message);
                    }
                }
                else {
                    try {
                        // For Cms the .NET API is tried first. If it fails, BouncyCastle is tried,
                        // and if both fail the error joins both messages as "first:second".
                        return CmsNetSignature(msg, signerCert);
                    }
                    catch (Exception ex1) {
                        try {
                            return CadesBouncyCastleSignature(msg, signerCert);
                        }
                        catch (Exception ex2) {
                            throw new CryptographicException(ex1.Message + ":" + ex2.Message);
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw new CryptographicException(ex.Message);
            }
        }

        /// <summary>
        /// Signs first, then adds a signature time-stamp to our signer only. For CadesC and CadesXL
        /// it then adds the ETS attributes, so they sit beside the timestamp.
        /// </summary>
        private byte[] SignMsgTSA(byte[] msg, X509Certificate2 signerCert) {
            try {
                byte[] signedMessage = SignMsg(msg, signerCert);
                CmsSignedData cms = new CmsSignedData(signedMessage);
                SignerInformationStore signerStore = cms.GetSignerInfos();
                var signers = signerStore.GetSigners();
                byte[] rawSignature = null;
                //seek our signer information
                SignerInformation signerInfo = null;
                X509CertificateParser certparser = new X509CertificateParser();
                X509Certificate xSignerCert = certparser.ReadCertificate(signerCert.RawData);
                List<SignerInformation> signersIList = new List<SignerInformation>();
                // Signers are matched by certificate serial number alone, compared as decimal
                // strings. Every other signer is kept unchanged for the rebuilt store.
                foreach (SignerInformation signer in signers) {
                    if (signer.SignerID.SerialNumber.ToString() == xSignerCert.SerialNumber.ToString())
                        signerInfo = signer;
                    else
                        signersIList.Add(signer);
                }
                rawSignature = signerInfo.GetSignature();
                // The imprint is the hash of the signature value bytes, made with
                // TimeStamping.HashAlgorithm, which is separate from the signing hash. Example:
                // with SHA-256, a 256-byte RSA signature gives a 32-byte imprint.
                byte[] tsValue = GetTimestampToken(ComputeHash(rawSignature, TimeStamping.HashAlgorithm));
                var asn1inputStream = new Asn1InputStream(new MemoryStream(tsValue));
                var itemVector = new Asn1EncodableVector();
                var timeStampVector = new Asn1EncodableVector();
                // Builds the attribute by hand as SEQUENCE { type OID, SET { token } }, with the
                // token read back as an ASN.1 sequence.
                timeStampVector.Add(new DerObjectIdentifier(_ID_TIME_STAMP_TOKEN_));
                var object2 = (Asn1Sequence)asn1inputStream.ReadObject();
                timeStampVector.Add(new DerSet((Asn1Encodable)object2));
                itemVector.Add(new DerSequence(timeStampVector));
                // For CadesC and CadesXL, a second attribute of type 1.2.840.113549.1.9.16.2.25 is
                // added, carrying the same token bytes.
                if ((SignatureStandard == CadesSignatureStandard.CadesC) || (SignatureStandard == CadesSignatureStandard.CadesXL)) {
                    Asn1InputStream inputfix = new Asn1InputStream(new MemoryStream(tsValue));
                    var RefsVector = new Asn1EncodableVector();
                    RefsVector.Add(new DerObjectIdentifier("1.2.840.113549.1.9.16.2.25"));
                    var extendValuesobj = (Asn1Sequence)inputfix.ReadObject();
                    RefsVector.Add(new DerSet((Asn1Encodable)extendValuesobj));
                    itemVector.Add(new DerSequence(RefsVector));
                }
                // The new table replaces all unsigned attributes of this signer, so any it had
                // before, such as an earlier timestamp, are dropped.
                var unsignedAttributes = new AttributeTable(itemVector);
                signerInfo = SignerInformation.ReplaceUnsignedAttributes(signerInfo, unsignedAttributes);
                // Our signer is appended last, so in a co-signed message it moves to the end of
                // the signer list.
                signersIList.Add(signerInfo);
                cms = CmsSignedData.ReplaceSigners(cms, new SignerInformationStore(signersIList));
                signedMessage = cms.GetEncoded();
                // Cms and CadesBes stop here. CadesC and CadesXL go on to the ETS attributes.
                if (SignatureStandard != CadesSignatureStandard.CadesC && SignatureStandard != CadesSignatureStandard.CadesXL) return signedMessage;
                return AddIdAaEtsAttributes(signedMessage, signerCert);
            }
            catch { throw; }
        }

        /// <summary>
        /// Adds CAdES-C references and, for CadesXL, certificate and revocation values to the
        /// unsigned attributes of our signer, found by serial number as in SignMsgTSA. Each
        /// attribute is built in its own try block, so a failure leaves out only that attribute.
        /// </summary>
        private byte[] AddIdAaEtsAttributes(byte[] signedMessage, X509Certificate2 signerCert) {
            try {
                CmsSignedData cms = new CmsSignedData(signedMessage);
                SignerInformationStore signerStore = cms.GetSignerInfos();
                SignerInformation signerInfo = null;
                X509CertificateParser certparser = new X509CertificateParser();
                X509Certificate xSignerCert = certparser.ReadCertificate(signerCert.RawData);
                List<SignerInformation> signersIList = new List<SignerInformation>();
                foreach (SignerInformation signer in signerStore.GetSigners()) {
                    if (signer.SignerID.SerialNumber.ToString() == xSignerCert.SerialNumber.ToString())
                        signerInfo = signer;
                    else
                        signersIList.Add(signer);
                }
                IDictionary<DerObjectIdentifier, object> hashtable = null;
                // Existing unsigned attributes, such as a timestamp added just before, are kept.
                // Dictionary.Add throws on a duplicate attribute type, and each block's empty catch
                // swallows that, so an attribute that is already present is not replaced.
                if (signerInfo.UnsignedAttributes != null) hashtable = signerInfo.UnsignedAttributes.ToDictionary();
                else hashtable = new Dictionary<DerObjectIdentifier, object>();
                // The chain is rebuilt here, with the same settings as in the signing step.
                X509Chain chain = GetCertificateChain(signerCert);
                if ((this.SignatureStandard == CadesSignatureStandard.CadesC) || (this.SignatureStandard == CadesSignatureStandard.CadesXL)) {
                    //CompleteCertificateRefs
                    try {
                        List<OtherCertID> OtherCerts = new List<OtherCertID>();
                        if (chain == null) {
                            // With no chain, the single reference is to the signer's own
                            // certificate, digested with SHA-256.
                            byte[] DigestCert = DigestUtilities.CalculateDigest(DigestUtilities.GetAlgorithmName(new DerObjectIdentifier("2.16.840.1.101.3.4.2.1")), xSignerCert.GetEncoded());
                            OtherHash otherRef = new OtherHash(DigestCert);
                            IssuerSerial issuer = new IssuerSerial(new GeneralNames(new GeneralName(xSignerCert.SubjectDN)), new DerInteger(xSignerCert.SerialNumber));
                            OtherCertID otherCert = new OtherCertID(otherRef, issuer);
                            OtherCerts.Add(otherCert);
                        }
                        else {
                            List<X509Certificate2> chainList = new List<X509Certificate2>();
                            foreach (X509ChainElement element in chain.ChainElements) chainList.Add(element.Certificate);
                            // X509Certificate2 equality compares issuer and serial, so this
                            // removes the signer. The references then cover only the CA
                            // certificates, e.g. intermediate and root give two entries.
                            chainList.Remove(signerCert);
                            foreach (X509Certificate2 cert in chainList) {
                                X509Certificate xCert = certparser.ReadCertificate(cert.RawData);
                                // Each CA certificate reference is a SHA-1 digest of its DER
                                // encoding plus an IssuerSerial.
                                byte[] DigestCert = DigestUtilities.CalculateDigest(DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(_ID_SHA1_OID_)), xCert.GetEncoded());
                                OtherHash otherRef = new OtherHash(DigestCert);
                                IssuerSerial issuer = new IssuerSerial(new GeneralNames(new GeneralName(xCert.SubjectDN)), new DerInteger(xCert.SerialNumber));
                                OtherCertID otherCert = new OtherCertID(otherRef, issuer);
                                OtherCerts.Add(otherCert);
                            }
                        }
                        Org.BouncyCastle.Asn1.Cms.Attribute certificateRefValues = new Org.BouncyCastle.Asn1.Cms.Attribute(new DerObjectIdentifier("1.2.840.113549.1.9.16.2.21"), new DerSet(new CompleteCertificateRefs(OtherCerts.ToArray()).ToAsn1Object()));
                        // Keyed by the attribute type, so it sits beside attributes already in the
                        // table, such as the timestamp tokens.
                        hashtable.Add(certificateRefValues.AttrType, certificateRefValues);
                    }
                    catch { }
                    try {
                        // Fetches revocation data for DigitalSignatureCertificate, which is the
                        // certificate both public entry points pass as signerCert.
                        DownloadChainRevocationInfo(this.DigitalSignatureCertificate);
                        // The list is never null after construction. An empty list gives a
                        // revocation-refs attribute with no entries.
                        if (CRLRevocationInfo != null) {
                            List<CrlOcspRef> crlRefList = new List<CrlOcspRef>();
                            foreach (byte[] b in CRLRevocationInfo) {
                                // A blob that does not parse as a CRL throws. That abandons the
                                // whole revocation-refs attribute, because this try covers the
                                // loop.
                                X509Crl xcrl = new X509Crl(CertificateList.GetInstance(Asn1Object.FromByteArray(b)));
                                // Each CRL becomes its own CrlOcspRef, identified by issuer and
                                // thisUpdate with a SHA-1 digest and no OCSP part. Fetched OCSP
                                // responses are not referenced here.
                                CrlIdentifier crlId = new CrlIdentifier(xcrl.IssuerDN, xcrl.ThisUpdate);
                                byte[] DigestValue = DigestUtilities.CalculateDigest(DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(_ID_SHA1_OID_)), b);
                                List<CrlValidatedID> CrlIdList = new List<CrlValidatedID>();
                                CrlIdList.Add(new CrlValidatedID(new OtherHash(DigestValue), crlId));
                                CrlListID crlListID = new CrlListID(CrlIdList);
                                crlRefList.Add(new CrlOcspRef(crlListID, null, null));
                            }
                            Org.BouncyCastle.Asn1.Cms.Attribute revocationRefValues = new Org.BouncyCastle.Asn1.Cms.Attribute(new DerObjectIdentifier("1.2.840.113549.1.9.16.2.22"), new DerSet(new CompleteRevocationRefs(crlRefList.ToArray()).ToAsn1Object()));
                            hashtable.Add(revocationRefValues.AttrType, revocationRefValues);
                        }
                    }
                    catch { }
                }
                if (this.SignatureStandard == CadesSignatureStandard.CadesXL) {
                    //CadesCertificateValues 
                    try {
                        // Holds the CA certificates of the chain without the signer, or only the
                        // signer's certificate when there is no chain.
                        List<X509CertificateStructure> CertificateValuesList = new List<X509CertificateStructure>();
                        if (chain == null) {
                            CertificateValuesList.Add(xSignerCert.CertificateStructure); //only encompase the original signerCert
                        }
                        else {
                            List<X509Certificate2> chainList = new List<X509Certificate2>();
                            foreach (X509ChainElement element in chain.ChainElements) chainList.Add(element.Certificate);
                            chainList.Remove(signerCert);
                            foreach (X509Certificate2 cert in chainList) {
                                X509Certificate xCert = certparser.ReadCertificate(cert.RawData);
                                CertificateValuesList.Add(xCert.CertificateStructure);
                            }
                        }
                        Org.BouncyCastle.Asn1.Cms.Attribute certificateValuesAttr = new Org.BouncyCastle.Asn1.Cms.Attribute(new DerObjectIdentifier("1.2.840.113549.1.9.16.2.23"), new DerSet(new CertificateValues(CertificateValuesList.ToArray()).ToAsn1Object()));
                        hashtable.Add(certificateValuesAttr.AttrType, certificateValuesAttr);
                    }
                    catch { }
                    //RevocationValues
                    try {
                        List<CertificateList> crlValuesList = new List<CertificateList>();
                        List<BasicOcspResponse> ocspValuesList = new List<BasicOcspResponse>();
                        // Unlike the references, CRLs are parsed one at a time, so a bad entry is
                        // skipped without losing the rest.
                        foreach (byte[] b in CRLRevocationInfo) {
                            try {
                                X509Crl xcrl = new X509Crl(CertificateList.GetInstance(Asn1Object.FromByteArray(b)));
                                crlValuesList.Add(xcrl.CertificateList);
                            }
                            catch { }
                        }
                        foreach (byte[] b in OCSPRevocationInfo) {
                            try {
                                // Each entry must parse as a BasicOcspResponse; entries that don't
                                // are skipped.
                                ocspValuesList.Add(BasicOcspResponse.GetInstance(BasicOcspResponse.GetInstance(Asn1Object.FromByteArray(b))));
                            }
                            catch { }
                        }
                        // An empty list is turned into null, so RevocationValues leaves out that
                        // optional field instead of encoding an empty sequence.
                        if (crlValuesList.Count == 0) crlValuesList = null;
                        if (ocspValuesList.Count == 0) ocspValuesList = null;
                        Asn1EncodableVector aVector = new Asn1EncodableVector();
                        Asn1Sequence asn1Single = new DerSequence(aVector);
                        OtherRevVals otherRevRefs = new OtherRevVals(new DerObjectIdentifier("1.2.840.11111.1.9.16.2.24"), asn1Single); //just temporally the way to create an empty asn1 sequence
                        // The local name is reused from the certificate-values block; this
                        // attribute carries the CRL and OCSP values.
                        Org.BouncyCastle.Asn1.Cms.Attribute certificateValuesAttr = new Org.BouncyCastle.Asn1.Cms.Attribute(new DerObjectIdentifier("1.2.840.113549.1.9.16.2.24"), new DerSet(new RevocationValues(crlValuesList, ocspValuesList, otherRevRefs).ToAsn1Object()));
                        hashtable.Add(certificateValuesAttr.AttrType, certificateValuesAttr);
                    }
                    catch { }
                }
                // The table holds the earlier unsigned attributes and the new ones, and it
                // replaces our signer's unsigned attributes as a whole.
                AttributeTable unsignedAttributes = new AttributeTable(hashtable);
                signerInfo = SignerInformation.ReplaceUnsignedAttributes(signerInfo, unsignedAttributes);
                signersIList.Add(signerInfo);
                // Other signers are kept unchanged; our updated signer is appended last.
                cms = CmsSignedData.ReplaceSigners(cms, new SignerInformationStore(signersIList));
                signedMessage = cms.GetEncoded();
                return signedMessage;
            }
            catch { throw; }
        }

        /// <summary>
        /// Maps the enum to a .NET hash. Any other value, such as MD5, leaves hsh null, and the
        /// ComputeHash call throws.
        /// </summary>
        private byte[] ComputeHash(byte[] msg, HashAlgorithm hashAlgorithm) {
            try {
                System.Security.Cryptography.HashAlgorithm hsh = null;
                if (hashAlgorithm == HashAlgorithm.SHA1) hsh = new SHA1CryptoServiceProvider();
                if (hashAlgorithm == HashAlgorithm.SHA256) hsh = new SHA256Managed();
                if (hashAlgorithm == HashAlgorithm.SHA384) hsh = new SHA384Managed();
                if (hashAlgorithm == HashAlgorithm.SHA512) hsh = new SHA512Managed();
                return hsh.ComputeHash(msg);
            }
            catch { throw; }
        }

        private byte[] GetTimestampToken(byte[] imprint) {
            try {
                // The enum name is resolved as a friendly name, e.g. SHA256 becomes
                // 2.16.840.1.101.3.4.2.1, the hash OID written into the request.
                string oid = (new Oid(TimeStamping.HashAlgorithm.ToString()).Value);
                var tsqGenerator = new TimeStampRequestGenerator();
                // Asks the TSA to put its signing certificate in the token.
                tsqGenerator.SetCertReq(true);
                if (TimeStamping.PolicyOid != null) tsqGenerator.SetReqPolicy(TimeStamping.PolicyOid.Value.ToString());
                TimeStampRequest tsRequest = null;
                if (TimeStamping.UseNonce) {
                    //create an huge random number
                    BigInteger nonce2 = new BigInteger(64, new SecureRandom());
                    tsRequest = tsqGenerator.Generate(oid, imprint, nonce2);
                }
                else {
                    tsRequest = tsqGenerator.Generate(oid, imprint);
                }
                byte[] requestBytes = tsRequest.GetEncoded();
                //send request and obtain response
                byte[] responseBytes = GetTSAResponse(requestBytes);
                //create TimeStampResponse
                TimeStampResponse tsResponse = new TimeStampResponse(responseBytes);
                // Compares the response token with the request: imprint, nonce and the requested
                // certificate.
                tsResponse.Validate(tsRequest);
                // validate communication level attributes (RFC 3161 PKIStatus)
                object failInfo = tsResponse.GetFailInfo();
                // Throws only when failure info is present and the status is not 0 (granted). A
                // rejection without failure info falls through to the null-token check below.
                int value1 = (failInfo == null) ? 0 : 1;
                if (value1 != 0 && tsResponse.Status != 0) {
                    throw new WebException(CustomExceptions.InvalidTimeStampingResponse + "Status: " + tsResponse.Status.ToString() +
                        "; Status information : " + tsResponse.GetStatusString());
                }
                // get TimeStampToken
                TimeStampToken tsToken = tsResponse.TimeStampToken;
                // A response with no token fails here even if its status looked acceptable.
                if (tsToken == null) throw new WebException(CustomExceptions.InvalidTimeStampingResponse);
                // Returns the DER token, a signed-data ContentInfo. SignMsgTSA reads it back as an
                // ASN.1 sequence.
                return tsToken.GetEncoded();
            }
            catch { throw; }
        }

        private byte[] GetTSAResponse(byte[] requestBytes) {
            try {
                // Sends the request by HTTP POST with the RFC 3161 query content type. The cast
                // throws unless ServerUrl uses an HTTP(S) scheme.
                System.Net.HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create((TimeStamping.ServerUrl));
                webRequest.ContentType = "application/timestamp-query";
                webRequest.Method = "POST";
                webRequest.UserAgent = "TSAEngine";
                //Basic Authentication Headers
                if (!string.IsNullOrEmpty(TimeStamping.UserName)) {
                    // Basic authentication sends "user:password" as ASCII and Base64, and only
                    // when a user name is set.
                    webRequest.Headers.Add("Authorization", "Basic " +
                        Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(TimeStamping.UserName + ":" + TimeStamping.Password)));
                }
                // setting a client certificate
                if (TimeStamping.AuthenticationCertificate != null) webRequest.ClientCertificates.Add(TimeStamping.AuthenticationCertificate);
                // The length is set before GetRequestStream so the body is sent with a fixed
                // Content-Length.
                webRequest.ContentLength = requestBytes.Length;
                //Write to stream and obtain response stream
                Stream requestStream = webRequest.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();
                WebResponse webResponse = webRequest.GetResponse();
                Stream responseStream = webResponse.GetResponseStream();
                MemoryStream ms = new MemoryStream();
                const int BUFFER_SIZE = 4096; //in bytes
                byte[] bytesReceived;
                using (MemoryStream mem = new MemoryStream()) {
                    int count;
                    // Reads in 4 KB chunks until Read returns 0; the final zero-length Write adds
                    // nothing.
                    do {
                        var buf = new byte[BUFFER_SIZE];
                        count = responseStream.Read(buf, 0, BUFFER_SIZE);
                        mem.Write(buf, 0, count);
                    } while (count != 0);
                    bytesReceived = mem.ToArray();
                }
                webResponse.Close();
                // The body is returned without a content-type check. TimeStampResponse throws if
                // it is not a time-stamp response.
                return bytesReceived;
            }
            catch { throw; }
        }
    }
}
