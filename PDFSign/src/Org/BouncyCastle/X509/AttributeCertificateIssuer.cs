/*
 * Wraps the issuer field of an attribute certificate and acts as a selector that decides whether a
 * public-key certificate belongs to that issuer. The stored form is either a V2Form or a bare
 * GeneralNames, and every method that reads it first branches on which of the two it holds.
 * GetPrincipals pulls the directory names out of that form, and Match tests a certificate against
 * them or against a base certificate ID. Equals, GetHashCode and Clone all defer to the stored
 * form.
 */
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509.Store;
using System;

namespace Org.BouncyCastle.X509
{
    public class AttributeCertificateIssuer
        : IX509Selector, ICloneable
    {
        /// <summary>
        /// Holds either a V2Form or a GeneralNames; any code that does not see a V2Form casts this
        /// straight to GeneralNames.
        /// </summary>
        internal readonly Asn1.Asn1Encodable form;

        public AttributeCertificateIssuer(
            AttCertIssuer issuer)
        {
            form = issuer.Issuer;
        }

        public AttributeCertificateIssuer(
            X509Name principal)
        {
            // Builds a V2Form with one directory name and no base certificate ID, so Match
            // compares certificate subjects against this principal.
            form = new V2Form(
                new GeneralNames(
                    new GeneralName(principal)));
        }

        /**
         * Return any principal objects inside the attribute certificate issuer object.
         */
        private Object[] GetNames()
        {
            GeneralNames name;

            if (form is V2Form)
            {
                name = ((V2Form)form).IssuerName;
            }
            else
            {
                name = (GeneralNames)form;
            }

            GeneralName[] names = name.GetNames();
            int count = 0;

            // The first pass only counts directory names so the result array has the exact size;
            // the second pass fills it in the same order.
            for (int i = 0; i != names.Length; i++)
            {
                if (names[i].TagNo == GeneralName.DirectoryName)
                {
                    count++;
                }
            }

            Object[] results = new Object[count];
            int pos = 0;

            for (int i = 0; i != names.Length; i++)
            {
                if (names[i].TagNo == GeneralName.DirectoryName)
                {
                    results[pos++] = X509Name.GetInstance(names[i].Name);
                }
            }

            return results;
        }

        /// <summary>
        /// Only directory-name entries survive, so an issuer given solely by DNS or URI names
        /// yields an empty array.
        /// </summary>
        public X509Name[] GetPrincipals()
        {
            Object[] names = this.GetNames();
            int count = 0;

            for (int i = 0; i != names.Length; i++)
            {
                if (names[i] is X509Name)
                {
                    count++;
                }
            }

            X509Name[] results = new X509Name[count];
            int pos = 0;

            for (int i = 0; i != names.Length; i++)
            {
                if (names[i] is X509Name)
                {
                    results[pos++] = (X509Name)names[i];
                }
            }

            return results;
        }

        /// <summary>
        /// Returns true on the first directory name equivalent to the subject; names of other
        /// kinds, and directory names that fail to parse, are skipped instead of failing the match.
        /// </summary>
        private bool MatchesDN(
            X509Name		subject,
            GeneralNames	targets)
        {
            GeneralName[] names = targets.GetNames();

            for (int i = 0; i != names.Length; i++)
            {
                GeneralName gn = names[i];

                if (gn.TagNo == GeneralName.DirectoryName)
                {
                    try
                    {
                        if (X509Name.GetInstance(gn.Name).Equivalent(subject))
                            return true;
                    }
                    catch (Exception)
                    {
                        // unable to parse gn.Name as X509Name - ignore
                    }
                }
            }
            return false;
        }

        public object Clone()
        {
            return new AttributeCertificateIssuer(
                AttCertIssuer.GetInstance(form));
        }

        public bool Match(
            X509Certificate x509Cert)
        {
            if (form is V2Form)
            {
                V2Form v2Form = (V2Form)form;

                // A base certificate ID pins one certificate, and the issuer names are then not
                // consulted. For example, serial 5 under issuer CN=CA matches only a certificate
                // with serial 5 whose issuer DN is CN=CA.
                if (v2Form.BaseCertificateID != null)
                {
                    return v2Form.BaseCertificateID.Serial.Value.Equals(x509Cert.SerialNumber)
                        && MatchesDN(x509Cert.IssuerDN, v2Form.BaseCertificateID.Issuer);
                }

                // Without a base certificate ID, the certificate's subject must appear among the
                // issuer names.
                return MatchesDN(x509Cert.SubjectDN, v2Form.IssuerName);
            }

            return MatchesDN(x509Cert.SubjectDN, (GeneralNames)form);
        }

        public override bool Equals(
            object obj)
        {
            if (obj == this)
                return true;

            if (!(obj is AttributeCertificateIssuer))
                return false;

            AttributeCertificateIssuer other = (AttributeCertificateIssuer)obj;

            return this.form.Equals(other.form);
        }

        public override int GetHashCode()
        {
            return this.form.GetHashCode();
        }

        /// <summary>
        /// Anything that is not an X509Certificate fails to match instead of throwing.
        /// </summary>
        public bool Match(object obj)
        {
            if (!(obj is X509Certificate))
                return false;
            return Match((X509Certificate)obj);
        }
    }
}
