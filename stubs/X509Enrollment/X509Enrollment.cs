// Stands in for the Windows certificate-enrolment COM classes whose ProgIDs are
// X509Enrollment.CX509PrivateKey, X509Enrollment.CX509CertificateRequestPkcs10,
// X509Enrollment.CObjectId and X509Enrollment.CX509Enrollment; Mono has no COM. Only the members
// that 001 CertificateEnrollment/CX509EnrollmentProxy invokes by name are here, and arguments the
// proxy passes as its own enum types are taken as object. The work is real: an RSA key of the
// requested length, a PKCS#10 request signed with the requested hash, and InstallResponse putting
// the issued certificate with its private key into the My store of the requested context.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace X509Enrollment
{
    /// <summary>
    /// An RSA key pair, generated when a request is first encoded from it.
    /// </summary>
    public class CX509PrivateKey
    {
        private int length = 2048;
        private int keyUsage;
        private AsymmetricCipherKeyPair keyPair;

        public object Length { set { length = Convert.ToInt32(value); } }

        /// <summary>
        /// Not applied: Mono's key containers hold keys as exportable XML, so a non-exportable key
        /// could not be kept with its certificate.
        /// </summary>
        public object ExportPolicy { set { } }

        /// <summary>X509PrivateKeyUsageFlags: decrypt 0x1, signing 0x2, key agreement 0x4.</summary>
        public object KeyUsage { set { keyUsage = Convert.ToInt32(value); } }

        /// <summary>The X.509 KeyUsage bits that the request asks for, one for each allowed use.</summary>
        internal int Usage =>
            ((keyUsage & 0x1) != 0 ? Org.BouncyCastle.Asn1.X509.KeyUsage.KeyEncipherment : 0)
            | ((keyUsage & 0x2) != 0 ? Org.BouncyCastle.Asn1.X509.KeyUsage.DigitalSignature : 0)
            | ((keyUsage & 0x4) != 0 ? Org.BouncyCastle.Asn1.X509.KeyUsage.KeyAgreement : 0);

        internal AsymmetricCipherKeyPair KeyPair
        {
            get
            {
                if (keyPair == null)
                {
                    var generator = new RsaKeyPairGenerator();
                    generator.Init(new KeyGenerationParameters(new SecureRandom(), length));
                    keyPair = generator.GenerateKeyPair();
                }
                return keyPair;
            }
        }
    }

    /// <summary>
    /// The OID of an algorithm looked up by name (the proxy asks only for hash algorithms).
    /// </summary>
    public class CObjectId
    {
        private const long XCN_CRYPT_HASH_ALG_OID_GROUP_ID = 1;

        internal string Name { get; private set; }

        public void InitializeFromAlgorithmName(object groupId, object keyFlags, object algFlags, string strAlgorithmName)
        {
            if ((Convert.ToInt64(groupId) & 0xFFFF) != XCN_CRYPT_HASH_ALG_OID_GROUP_ID
                || DigestUtilities.GetObjectIdentifier(strAlgorithmName) == null)
            {
                throw new CryptographicException("Unknown hash algorithm: " + strAlgorithmName);
            }
            Name = strAlgorithmName;
        }
    }

    /// <summary>
    /// A PKCS#10 request for a private key; the subject is left empty, as the proxy sets none.
    /// </summary>
    public class CX509CertificateRequestPkcs10
    {
        private CObjectId hashAlgorithm;

        internal CX509PrivateKey PrivateKey { get; private set; }

        internal StoreLocation Location { get; private set; }

        public object HashAlgorithm { set { hashAlgorithm = (CObjectId)value; } }

        public void InitializeFromPrivateKey(object context, object pPrivateKey, string strTemplateName)
        {
            Location = CX509Enrollment.ToStoreLocation(context);
            PrivateKey = (CX509PrivateKey)pPrivateKey;
        }

        internal byte[] Encode()
        {
            AsymmetricCipherKeyPair keys = PrivateKey.KeyPair;
            DerSet attributes = new DerSet();
            if (PrivateKey.Usage != 0)
            {
                var extensions = new X509ExtensionsGenerator();
                extensions.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(PrivateKey.Usage));
                attributes = new DerSet(new AttributePkcs(PkcsObjectIdentifiers.Pkcs9AtExtensionRequest,
                    new DerSet(extensions.Generate())));
            }
            // Windows signs with SHA-1 unless a hash algorithm is set.
            string hash = hashAlgorithm?.Name ?? "SHA1";
            var request = new Pkcs10CertificationRequest(new Asn1SignatureFactory(hash + "WITHRSA", keys.Private),
                X509Name.GetInstance(DerSequence.Empty), keys.Public, attributes);
            return request.GetEncoded();
        }
    }

    /// <summary>
    /// Encodes requests and installs the issued certificates. A request whose response is not yet
    /// installed stays pending in this process, with its key, as Windows keeps it in its request
    /// store.
    /// </summary>
    public class CX509Enrollment
    {
        private const long XCN_CRYPT_STRING_BASE64 = 1;
        private const long CONTEXT_USER = 1;

        private static readonly List<CX509CertificateRequestPkcs10> pending = new List<CX509CertificateRequestPkcs10>();

        private CX509CertificateRequestPkcs10 request;
        private StoreLocation location = StoreLocation.CurrentUser;

        public void Initialize(object context)
        {
            location = ToStoreLocation(context);
        }

        public void InitializeFromRequest(object pRequest)
        {
            request = (CX509CertificateRequestPkcs10)pRequest;
            location = request.Location;
        }

        public string CreateRequest(object encoding)
        {
            CheckEncoding(encoding);
            string base64 = Convert.ToBase64String(request.Encode(), Base64FormattingOptions.InsertLineBreaks);
            lock (pending)
            {
                pending.Add(request);
            }
            return base64;
        }

        /// <summary>
        /// Installs the certificate of the response (a PKCS#7 or a certificate) that belongs to a
        /// pending request. Trust is not checked (the proxy allows an untrusted certificate).
        /// </summary>
        public void InstallResponse(object restrictions, string strResponse, object encoding, string strPassword)
        {
            CheckEncoding(encoding);
            byte[] der = Convert.FromBase64String(strResponse);
            foreach (Org.BouncyCastle.X509.X509Certificate issued in new X509CertificateParser().ReadCertificates(der))
            {
                CX509CertificateRequestPkcs10 owner;
                lock (pending)
                {
                    owner = pending.Find(r => r.PrivateKey.KeyPair.Public.Equals(issued.GetPublicKey()));
                    if (owner == null)
                    {
                        continue;
                    }
                    pending.Remove(owner);
                }
                Install(issued, owner.PrivateKey);
                return;
            }
            throw new CryptographicException("The response holds no certificate for a pending request.");
        }

        internal static StoreLocation ToStoreLocation(object context)
        {
            return Convert.ToInt64(context) == CONTEXT_USER ? StoreLocation.CurrentUser : StoreLocation.LocalMachine;
        }

        private static void CheckEncoding(object encoding)
        {
            if ((Convert.ToInt64(encoding) & 0xFFFF) != XCN_CRYPT_STRING_BASE64)
            {
                throw new NotSupportedException("Only XCN_CRYPT_STRING_BASE64 is supported.");
            }
        }

        private void Install(Org.BouncyCastle.X509.X509Certificate issued, CX509PrivateKey key)
        {
            // Mono's store finds a certificate's key in the key container named by the hex hash of
            // its signed part, taken with the hash of its signature algorithm (X509Certificate2
            // there cannot be given a private key).
            string digest = issued.SigAlgName.Substring(0, issued.SigAlgName.IndexOf("WITH", StringComparison.OrdinalIgnoreCase));
            byte[] tbsHash = DigestUtilities.CalculateDigest(digest, issued.GetTbsCertificate());
            var csp = new CspParameters { KeyContainerName = BitConverter.ToString(tbsHash).Replace("-", "") };
            if (location == StoreLocation.LocalMachine)
            {
                csp.Flags |= CspProviderFlags.UseMachineKeyStore;
            }
            var rsa = new RSACryptoServiceProvider(csp);
            rsa.ImportParameters(DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)key.KeyPair.Private));
            rsa.PersistKeyInCsp = true;
            rsa.Clear();

            var store = new X509Store(StoreName.My, location);
            try
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(new X509Certificate2(issued.GetEncoded()));
            }
            finally
            {
                store.Close();
            }
        }
    }
}
