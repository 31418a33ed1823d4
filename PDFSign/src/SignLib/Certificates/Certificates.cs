using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace SignLib.Certificates
{
    public enum SubjectType { CN, O, OU, T, E, C }

    public enum KeySize { KeySize1024Bit = 1024, KeySize2048Bit = 2048 }

    /// <summary>
    /// The names are the signature algorithm names the certificate is signed with.
    /// </summary>
    public enum SignatureAlgorithm { SHA1WithRSA, SHA256WithRSA, SHA512WithRSA }

    /// <summary>
    /// Key usage bits, as X.509 numbers them.
    /// </summary>
    [Flags]
    public enum CertificateKeyUsage
    {
        DigitalSignature = 128,
        DataEncipherment = 16,
        KeyAgreement = 8
    }

    public class CertificateExtensions
    {
        internal CertificateKeyUsage KeyUsage { get; private set; }

        public void AddKeyUsage(CertificateKeyUsage usage)
        {
            KeyUsage |= usage;
        }
    }

    /// <summary>
    /// Makes a self-signed RSA certificate with its private key.
    /// </summary>
    public class X509CertificateGenerator
    {
        private readonly List<DerObjectIdentifier> subjectTypes = new List<DerObjectIdentifier>();
        private readonly List<string> subjectValues = new List<string>();

        public string FriendlyName { get; set; }
        public DateTime ValidFrom { get; set; } = DateTime.Now;
        public DateTime ValidTo { get; set; } = DateTime.Now.AddYears(1);
        public KeySize KeySize { get; set; } = KeySize.KeySize2048Bit;
        public SignatureAlgorithm SignatureAlgorithm { get; set; } = SignatureAlgorithm.SHA256WithRSA;
        public CertificateExtensions Extensions { get; } = new CertificateExtensions();

        /// <summary>
        /// Adds a subject part; the parts keep the order they are added in.
        /// </summary>
        public void AddToSubject(SubjectType type, string value)
        {
            subjectTypes.Add(X509Name.DefaultLookup[type.ToString().ToLower()]);
            subjectValues.Add(value);
        }

        /// <summary>
        /// Generates the certificate and returns it with its private key as PKCS#12 (PFX) bytes.
        /// </summary>
        /// <param name="password">The PFX password</param>
        /// <param name="certificateAuthority">Marks the certificate as a CA in its basic constraints</param>
        public byte[] GenerateCertificate(string password, bool certificateAuthority)
        {
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, (int)KeySize));
            AsymmetricCipherKeyPair keys = keyGenerator.GenerateKeyPair();

            X509Name subject = new X509Name(subjectTypes, subjectValues);
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger(64, random).Add(BigInteger.One));
            generator.SetSubjectDN(subject);
            generator.SetIssuerDN(subject);
            generator.SetNotBefore(ValidFrom.ToUniversalTime());
            generator.SetNotAfter(ValidTo.ToUniversalTime());
            generator.SetPublicKey(keys.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(certificateAuthority));
            if (Extensions.KeyUsage != 0)
                generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage((int)Extensions.KeyUsage));
            X509Certificate cert = generator.Generate(new Asn1SignatureFactory(SignatureAlgorithm.ToString(), keys.Private, random));

            string alias = !string.IsNullOrEmpty(FriendlyName) ? FriendlyName : cert.SubjectDN.ToString();
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry(alias, new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
            using (MemoryStream ms = new MemoryStream())
            {
                store.Save(ms, (password ?? "").ToCharArray(), random);
                return ms.ToArray();
            }
        }
    }

    public static class DigitalCertificate
    {
        /// <summary>
        /// The PIN that logs on to the smart card or token holding the signing key; null for none.
        /// </summary>
        public static string SmartCardPin { get; set; }

        /// <summary>
        /// Logs on to the token of a hardware key with SmartCardPin, so signing does not ask for it.
        /// </summary>
        public static void LogOnEToken(X509Certificate2 cert)
        {
            if (string.IsNullOrEmpty(SmartCardPin) || cert == null || !cert.HasPrivateKey)
                return;
            RSACryptoServiceProvider rsa = cert.PrivateKey as RSACryptoServiceProvider;
            if (rsa == null || !rsa.CspKeyContainerInfo.HardwareDevice)
                return;
            SecureString pin = new SecureString();
            foreach (char c in SmartCardPin)
                pin.AppendChar(c);
            CspParameters csp = new CspParameters(rsa.CspKeyContainerInfo.ProviderType, rsa.CspKeyContainerInfo.ProviderName,
                rsa.CspKeyContainerInfo.KeyContainerName, null, pin);
            csp.KeyNumber = (int)rsa.CspKeyContainerInfo.KeyNumber;
            csp.Flags = CspProviderFlags.NoPrompt;
            using (new RSACryptoServiceProvider(csp)) { }
        }

        /// <summary>
        /// Asks the OCSP responder named in the certificate for its status.
        /// </summary>
        /// <returns>The encoded basic OCSP response, or null when there is no responder or no good answer</returns>
        public static byte[] GetOCSPResponse(X509Certificate checkCert, X509Certificate issuerCert)
        {
            AuthorityInformationAccess aia = AuthorityInformationAccess.GetInstance(
                X509ExtensionUtilities.FromExtensionValue(checkCert, X509Extensions.AuthorityInfoAccess));
            string url = null;
            if (aia != null)
                foreach (AccessDescription ad in aia.GetAccessDescriptions())
                    if (ad.AccessMethod.Equals(AccessDescription.IdADOcsp) && ad.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                        url = DerIA5String.GetInstance(ad.AccessLocation.Name).GetString();
            if (url == null)
                return null;

            OcspReqGenerator generator = new OcspReqGenerator();
            generator.AddRequest(new CertificateID(CertificateID.DigestSha1, issuerCert, checkCert.SerialNumber));
            byte[] request = generator.Generate().GetEncoded();

            HttpWebRequest web = (HttpWebRequest)WebRequest.Create(url);
            web.Method = "POST";
            web.ContentType = "application/ocsp-request";
            web.ContentLength = request.Length;
            using (Stream s = web.GetRequestStream())
                s.Write(request, 0, request.Length);
            using (WebResponse response = web.GetResponse())
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                OcspResp ocsp = new OcspResp(ms.ToArray());
                if (ocsp.Status != OcspRespStatus.Successful)
                    return null;
                return ((BasicOcspResp)ocsp.GetResponseObject()).GetEncoded();
            }
        }
    }
}
