/*
 * Describes a self-signed certificate by its subject fields, validity, key size and signature
 * algorithm, and produces it with SignLib's X509CertificateGenerator. CreateCertificate builds a
 * configured generator from the current property values. SaveInStore generates a PFX with an empty
 * password and imports it into a Windows store. SaveAsPfx writes the PFX bytes to a file protected
 * by the given password. Each save builds a fresh generator, so properties must be set beforehand.
 */
using System;
using SignLib.Certificates;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using SignLib;

namespace PDFSign
{
    public class SelfSignedCertificate
    {
        public string CN { get; set; }
        public string O { get; set; }
        public string OU { get; set; }
        public string T { get; set; }
        public string E { get; set; }
        public string C { get; set; }

        public string FriendlyName { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }

        public KeySize KeySize { get; set; }
        public SignatureAlgorithm Algorithm { get; set; }

        private X509CertificateGenerator CreateCertificate()
        {
            X509CertificateGenerator certGenerator = new X509CertificateGenerator();

            // Empty or whitespace-only fields are left out of the subject. A null field throws
            // NullReferenceException at Trim, so each string property, FriendlyName included, must
            // be set, even if only to "".
            if (!String.IsNullOrEmpty(CN.Trim()))
                certGenerator.AddToSubject(SubjectType.CN, CN);
            if (!String.IsNullOrEmpty(O.Trim()))
                certGenerator.AddToSubject(SubjectType.O, O);
            if (!String.IsNullOrEmpty(OU.Trim()))
                certGenerator.AddToSubject(SubjectType.OU, OU);
            if (!String.IsNullOrEmpty(T.Trim()))
                certGenerator.AddToSubject(SubjectType.T, T);
            if (!String.IsNullOrEmpty(E.Trim()))
                certGenerator.AddToSubject(SubjectType.E, E);
            if (!String.IsNullOrEmpty(C.Trim()))
                certGenerator.AddToSubject(SubjectType.C, C);
            if (!String.IsNullOrEmpty(FriendlyName.Trim()))
                certGenerator.FriendlyName = FriendlyName;

            certGenerator.ValidFrom = ValidFrom;
            certGenerator.ValidTo = ValidTo;
            certGenerator.KeySize = KeySize;
            certGenerator.SignatureAlgorithm = Algorithm;

            certGenerator.Extensions.AddKeyUsage(CertificateKeyUsage.DigitalSignature);
            certGenerator.Extensions.AddKeyUsage(CertificateKeyUsage.DataEncipherment);
            certGenerator.Extensions.AddKeyUsage(CertificateKeyUsage.KeyAgreement);

            return certGenerator;
        }

        public void SaveInStore(bool root)
        {
            // With root set, this selects the machine-wide trusted root store, which normally
            // needs administrator rights to open for writing. Otherwise it selects the current
            // user's personal (My) store.
            X509Store store = new X509Store(root ? StoreName.Root : StoreName.My,
                root ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);

            store.Open(OpenFlags.ReadWrite);

            try
            {
                X509CertificateGenerator cg = CreateCertificate();
                // The PFX is generated with an empty password so it can be loaded just below with
                // that same empty password.
                byte[] pfxCert = cg.GenerateCertificate("", false);
                // PersistKeySet keeps the private key in its key container so the stored
                // certificate stays usable for signing. MachineKeySet puts the key in the machine
                // container to match the machine store.
                X509KeyStorageFlags flags = X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet;
                if (root)
                {
                    flags |= X509KeyStorageFlags.MachineKeySet;
                }
                X509Certificate2 cert = new X509Certificate2(pfxCert, "", flags);
                if (!store.Certificates.Contains(cert))
                {
                    store.Add(cert);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

            store.Close();
        }

        public void SaveAsPfx(string path, string password)
        {
            X509CertificateGenerator cg = CreateCertificate();
            // The password protects the written file and must be supplied again to open it, as
            // CertificateSettings does with its Password.
            byte[] pfxCert = cg.GenerateCertificate(password, false);
            File.WriteAllBytes(path, pfxCert);
        }
    }
}
