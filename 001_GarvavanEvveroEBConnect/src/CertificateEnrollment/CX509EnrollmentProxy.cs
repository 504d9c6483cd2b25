/*
 * Builds a PKCS #10 certificate request and installs an issued certificate by driving the
 * CertEnroll COM classes through late binding. Four nested wrappers each create one COM object
 * from its ProgID and forward calls by name with Type.InvokeMember. CreatePkcs10 chains them in
 * order: it configures a private key object, initializes a PKCS #10 request from that key,
 * attaches an object ID for the chosen hash algorithm, and has an enrollment object turn the
 * request into a Base64 string. ImportCert uses a fresh enrollment object in the user context to
 * install the returned certificate response. The private enums supply the numeric flag values
 * these calls pass.
 */
namespace Garvavan.Evvero.EBConnect.CertificateEnrollment
{
    /// <summary>
    /// Holds no instance state, only constants, so each call to CreatePkcs10 or ImportCert builds
    /// its own COM objects and one call cannot affect another.
    /// </summary>
    internal class CX509EnrollmentProxy : ICertEnroller
    {
        #region —í —ñ‹ï

        /// <summary>
        /// Algorithm names passed as the name argument when the hash object ID is built;
        /// CreatePkcs10 picks one of them from the center type.
        /// </summary>
        private const string BCRYPT_SHA1_ALGORITHM = "SHA1";
        private const string BCRYPT_SHA256_ALGORITHM = "SHA256";

        /// <summary>
        /// Key sizes in bits, written to the private key's Length property: 1024 for one center
        /// type, 2048 for every other.
        /// </summary>
        private const int KEY_LENGTH_1024 = 1024;
        private const int KEY_LENGTH_2048 = 2048;

        #endregion

        #region ˜×•‚’»Û‡—ñ‹—pPROPERTY

        /// <summary>
        /// Late-bound front for the enrollment COM object; each public method forwards its
        /// arguments in order to the COM method named by the matching constant.
        /// </summary>
        private class CX509EnrollmentWrapper
        {
            #region —í —ñ‹ï

            /// <summary>
            /// Binding happens by string at run time, so these names must match the COM members
            /// exactly; a misspelling is only found when the call runs.
            /// </summary>
            private const string PROG_ID = "X509Enrollment.CX509Enrollment";
            private const string METHOD_NAME_INITIALIZE = "Initialize";
            private const string METHOD_NAME_INITIALIZE_FROM_REQUEST = "InitializeFromRequest";
            private const string METHOD_NAME_CREATE_REQUEST = "CreateRequest";
            private const string METHOD_NAME_INSTALL_RESPONSE = "InstallResponse";

            /// <summary>
            /// Static, so the type taken from the first instance is shared by every later instance
            /// of this wrapper, while comObject belongs to one instance.
            /// </summary>
            private static System.Type comType;
            private object comObject;

            #endregion

            #region ‡—ñ‹

            #region ƒRƒ“ƒXƒgƒ‰ƒNƒ^

            /// <summary>
            /// Init
            /// </summary>
            public CX509EnrollmentWrapper()
            {
                // CreateObject makes the COM object on Windows and, where COM is missing (Mono), an
                // instance of the loaded class named by the ProgID; a missing ProgID throws here.
                // The type for the late-bound calls is taken from the first instance and cached.
                this.comObject = Microsoft.VisualBasic.Interaction.CreateObject(PROG_ID);
                if (comType == null)
                {
                    comType = this.comObject.GetType();
                }
            }

            #endregion

            #region ƒƒ\ƒbƒh

            public void Initialize(X509CertificateEnrollmentContext context)
            {
                this.InvokeMethod(METHOD_NAME_INITIALIZE, context);
            }

            public void InitializeFromRequest(object request)
            {
                this.InvokeMethod(METHOD_NAME_INITIALIZE_FROM_REQUEST, request);
            }

            public string CreateRequest(EncodingType encoding)
            {
                // The result is cast with as, so a return value that is not a string comes back as
                // null rather than throwing.
                string strResult = this.InvokeMethod(METHOD_NAME_CREATE_REQUEST, encoding) as string;
                return strResult;
            }

            public void InstallResponse(InstallResponseRestrictionFlags restrictions, string strResponse, EncodingType encoding, string strPassword)
            {
                // Arguments go in the COM method's positional order: restriction flags, response
                // text, its encoding, then password.
                this.InvokeMethod(METHOD_NAME_INSTALL_RESPONSE, restrictions, strResponse, encoding, strPassword);
            }


            /// <summary>
            /// Calls the named member on this instance's COM object through the cached type;
            /// nothing here catches, so any exception from the lookup or the COM call reaches the
            /// caller.
            /// </summary>
            private object InvokeMethod(string methodName, params object[] param)
            {
                object objResult = comType.InvokeMember(
                        methodName,
                        System.Reflection.BindingFlags.InvokeMethod,
                        null, this.comObject,
                        param);
                return objResult;
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// Wraps the private key COM object with write-only setters for the three properties
        /// CreatePkcs10 configures, plus the raw object so it can be handed to the request.
        /// </summary>
        private class CX509PrivateKeyWrapper
        {
            #region —í —ñ‹ï

            private const string PROG_ID = "X509Enrollment.CX509PrivateKey";

            private const string PROPERTY_NAME_LENGTH = "Length";
            private const string PROPERTY_NAME_EXPORT_POLICY = "ExportPolicy";
            private const string PROPERTY_NAME_KEY_USAGE = "KeyUsage";

            private static System.Type comType;
            private object comObject;

            #endregion

            #region ‡—ñ‹

            #region ƒRƒ“ƒXƒgƒ‰ƒNƒ^

            /// <summary>
            /// Init
            /// </summary>
            public CX509PrivateKeyWrapper()
            {
                // Same creation and type caching as the enrollment wrapper, with its own static
                // type field per wrapper class.
                this.comObject = Microsoft.VisualBasic.Interaction.CreateObject(PROG_ID);
                if (comType == null)
                {
                    comType = this.comObject.GetType();
                }
            }

            #endregion

            #region O•”ƒAƒNƒZƒXƒvƒƒpƒeƒB


            /// <summary>
            /// Raw COM instance; CreatePkcs10 passes it to the request's InitializeFromPrivateKey
            /// rather than using it here.
            /// </summary>
            public object ComObject
            {
                get
                {
                    return this.comObject;
                }
            }

            /// <summary>
            /// Write-only: the value goes straight to the COM property through SetProperty and is
            /// not stored, so there is no getter to read back.
            /// </summary>
            public object Length
            {
                set
                {
                    this.InvokeSetProperty(PROPERTY_NAME_LENGTH, value);
                }
            }

            public object ExportPolicy
            {
                set
                {
                    this.InvokeSetProperty(PROPERTY_NAME_EXPORT_POLICY, value);
                }
            }

            public object KeyUsage
            {
                set
                {
                    this.InvokeSetProperty(PROPERTY_NAME_KEY_USAGE, value);
                }
            }
            #endregion

            #region ƒƒ\ƒbƒh

            /// <summary>
            /// params wraps the single value into the one-element argument array that InvokeMember
            /// needs for a property set.
            /// </summary>
            private void InvokeSetProperty(string propertyName, params object[] param)
            {
                comType.InvokeMember(
                        propertyName,
                        System.Reflection.BindingFlags.SetProperty,
                        null, this.comObject,
                        param
                   );
            }
            #endregion
            #endregion
        }


        /// <summary>
        /// Wraps the PKCS #10 request object, which is initialized from a key, given a hash
        /// algorithm object, and then handed as a raw object to the enrollment wrapper.
        /// </summary>
        private class CX509CertificateRequestPkcs10Wrapper
        {
            #region —í —ñ‹ï

            private const string PROG_ID = "X509Enrollment.CX509CertificateRequestPkcs10";

            private const string METHOD_NAME_INITIALIZE_FROM_PRIVATEKEY = "InitializeFromPrivateKey";

            private const string PROPERTY_NAME_HASH_ALGORITHM = "HashAlgorithm";

            private static System.Type comType;
            private object comObject;

            #endregion

            #region ‡—ñ‹

            #region ƒRƒ“ƒXƒgƒ‰ƒNƒ^

            /// <summary>
            /// Init
            /// </summary>
            public CX509CertificateRequestPkcs10Wrapper()
            {
                this.comObject = Microsoft.VisualBasic.Interaction.CreateObject(PROG_ID);
                if (comType == null)
                {
                    comType = this.comObject.GetType();
                }
            }

            #endregion

            #region O•”ƒAƒNƒZƒXƒvƒƒpƒeƒB


            public object ComObject
            {
                get
                {
                    return this.comObject;
                }
            }


            /// <summary>
            /// Takes a raw object ID COM instance, not a name string; CreatePkcs10 passes
            /// CObjectIdWrapper.ComObject here.
            /// </summary>
            public object HashAlgorithm
            {
                set
                {
                    this.InvokeSetProperty(PROPERTY_NAME_HASH_ALGORITHM, value);
                }
            }
            #endregion

            #region ƒƒ\ƒbƒh

            /// <summary>
            /// CreatePkcs10 passes the user context, the raw private key object and null for the
            /// template name.
            /// </summary>
            public void InitializeFromPrivateKey(X509CertificateEnrollmentContext context, object privateKey, string strTemplateName)
            {
                this.InvokeMethod(METHOD_NAME_INITIALIZE_FROM_PRIVATEKEY, context, privateKey, strTemplateName);
            }

            private void InvokeSetProperty(string propertyName, params object[] param)
            {
                comType.InvokeMember(
                        propertyName,
                        System.Reflection.BindingFlags.SetProperty,
                        null,
                        this.comObject,
                        param
                   );
            }

            private object InvokeMethod(string methodName, params object[] param)
            {
                object objResult = comType.InvokeMember(
                        methodName,
                        System.Reflection.BindingFlags.InvokeMethod,
                        null, this.comObject,
                        param);
                return objResult;
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// Wraps an object ID COM instance that CreatePkcs10 initializes from a hash algorithm name
        /// so it can become the request's hash algorithm.
        /// </summary>
        private class CObjectIdWrapper
        {
            #region —í —ñ‹ï

            private const string PROG_ID = "X509Enrollment.CObjectId";

            private const string METHOD_NAME_INITIALIZE_FROM_ALGORITHM_NAME = "InitializeFromAlgorithmName";
            private static System.Type comType;
            private object comObject;

            #endregion

            #region ‡—ñ‹

            #region ƒRƒ“ƒXƒgƒ‰ƒNƒ^

            /// <summary>
            /// Init
            /// </summary>
            public CObjectIdWrapper()
            {
                this.comObject = Microsoft.VisualBasic.Interaction.CreateObject(PROG_ID);
                if (comType == null)
                {
                    comType = this.comObject.GetType();
                }
            }

            #endregion

            #region O•”ƒAƒNƒZƒXƒvƒƒpƒeƒB
            public object ComObject
            {
                get
                {
                    return this.comObject;
                }
            }
            #endregion

            #region ƒƒ\ƒbƒh

            /// <summary>
            /// Forwards group, public key flags, algorithm flags and name in that order;
            /// CreatePkcs10 uses the hash group, ANY and None.
            /// </summary>
            public void InitializeFromAlgorithmName(ObjectIdGroupId objectIdGroupId, ObjectIdPublicKeyFlags objectIdPublicKeyFlags, AlgorithmFlags algorithmFlags, string algorithmName)
            {
                this.InvokeMethod(METHOD_NAME_INITIALIZE_FROM_ALGORITHM_NAME, objectIdGroupId, objectIdPublicKeyFlags, algorithmFlags, algorithmName);
            }

            private object InvokeMethod(string methodName, params object[] param)
            {
                object objResult = comType.InvokeMember(
                        methodName,
                        System.Reflection.BindingFlags.InvokeMethod,
                        null, this.comObject,
                        param);
                return objResult;
            }
            #endregion
            #endregion
        }
        #endregion

        #region Enum

        /// <summary>
        /// Numeric values for the late-bound COM calls; only the values reach COM, the names matter
        /// only inside this class.
        /// </summary>
        private enum AlgorithmFlags : uint
        {
            AlgorithmFlagsNone = 0,
            AlgorithmFlagsWrap = 1
        }

        /// <summary>
        /// Values 0 to 12 select a string format, and the two high-bit values lie outside that
        /// range so they can be OR'd onto a format. Both public methods use XcnCryptStringBase64
        /// (1).
        /// </summary>
        private enum EncodingType : uint
        {
            XcnCryptStringBase64Header = 0,
            XcnCryptStringBase64 = 1,
            XcnCryptStringBinary = 2,
            XcnCryptStringBase64RequestHeader = 3,
            XcnCryptStringHex = 4,
            XcnCryptStringHexAscii = 5,
            XcnCryptStringBase64Any = 6,
            XcnCryptStringAny = 7,
            XcnCryptStringHexAny = 8,
            XcnCryptStringBase64X509CrlHeader = 9,
            XcnCryptStringHexAddr = 10,
            XcnCryptStringHexAsciiAddr = 11,
            XcnCryptStringHexRaw = 12,
            XcnCryptStringNoCrLf = 0x40000000,
            XcnCryptStringNoCr = 0x80000000
        };

        /// <summary>
        /// Bit flags; ImportCert passes AllowUntrustedCertificate (0x2) alone. Unlike the other
        /// enums here, this one keeps the default int base.
        /// </summary>
        private enum InstallResponseRestrictionFlags
        {
            AllowNone = 0x00000000,
            AllowNoOutstandingRequest = 0x00000001,
            AllowUntrustedCertificate = 0x00000002,
            AllowUntrustedRoot = 0x00000004
        }

        /// <summary>
        /// XCN_CRYPT_LAST_OID_GROUP_ID repeats 9, and the FIRST/LAST_ALG members alias 1 and 4, so
        /// the algorithm groups span 1 through 4; the last two values are a flag and a mask, not
        /// group numbers.
        /// </summary>
        private enum ObjectIdGroupId : uint
        {
            XCN_CRYPT_ANY_GROUP_ID = 0,
            XCN_CRYPT_HASH_ALG_OID_GROUP_ID = 1,
            XCN_CRYPT_ENCRYPT_ALG_OID_GROUP_ID = 2,
            XCN_CRYPT_PUBKEY_ALG_OID_GROUP_ID = 3,
            XCN_CRYPT_SIGN_ALG_OID_GROUP_ID = 4,
            XCN_CRYPT_RDN_ATTR_OID_GROUP_ID = 5,
            XCN_CRYPT_EXT_OR_ATTR_OID_GROUP_ID = 6,
            XCN_CRYPT_ENHKEY_USAGE_OID_GROUP_ID = 7,
            XCN_CRYPT_POLICY_OID_GROUP_ID = 8,
            XCN_CRYPT_TEMPLATE_OID_GROUP_ID = 9,
            XCN_CRYPT_LAST_OID_GROUP_ID = 9,
            XCN_CRYPT_FIRST_ALG_OID_GROUP_ID = XCN_CRYPT_HASH_ALG_OID_GROUP_ID,
            XCN_CRYPT_LAST_ALG_OID_GROUP_ID = XCN_CRYPT_SIGN_ALG_OID_GROUP_ID,
            XCN_CRYPT_OID_DISABLE_SEARCH_DS_FLAG = (0x80000000),
            XCN_CRYPT_KEY_LENGTH_MASK = 0xFFFF0000
        }

        private enum ObjectIdPublicKeyFlags : uint
        {
            XCN_CRYPT_OID_INFO_PUBKEY_ANY = 0,
            XCN_CRYPT_OID_INFO_PUBKEY_SIGN_KEY_FLAG = 0x80000000,
            XCN_CRYPT_OID_INFO_PUBKEY_ENCRYPT_KEY_FLAG = 0x40000000
        }

        /// <summary>
        /// ContextUser (1) is the context both public methods use.
        /// </summary>
        private enum X509CertificateEnrollmentContext
        {
            ContextUser = 0x1,
            ContextMachine = 0x2,
            ContextAdministratorForceMachine = 0x3
        }

        /// <summary>
        /// OFFLINE_CRL_SIGN and CRL_SIGN share 0x2, and DECIPHER_ONLY sits at 0x8000, above the
        /// single byte the other bits use.
        /// </summary>
        private enum X509KeyUsageFlags : uint
        {
            XCN_CERT_NO_KEY_USAGE = 0x0,
            XCN_CERT_DIGITAL_SIGNATURE_KEY_USAGE = 0x80,
            XCN_CERT_NON_REPUDIATION_KEY_USAGE = 0x40,
            XCN_CERT_KEY_ENCIPHERMENT_KEY_USAGE = 0x20,
            XCN_CERT_DATA_ENCIPHERMENT_KEY_USAGE = 0x10,
            XCN_CERT_KEY_AGREEMENT_KEY_USAGE = 0x8,
            XCN_CERT_KEY_CERT_SIGN_KEY_USAGE = 0x4,
            XCN_CERT_OFFLINE_CRL_SIGN_KEY_USAGE = 0x2,
            XCN_CERT_CRL_SIGN_KEY_USAGE = 0x2,
            XCN_CERT_ENCIPHER_ONLY_KEY_USAGE = 0x1,
            XCN_CERT_DECIPHER_ONLY_KEY_USAGE = 0x8000
        }

        /// <summary>
        /// CreatePkcs10 sets the key's export policy to ALLOW_EXPORT_NONE (0).
        /// </summary>
        private enum X509PrivateKeyExportFlags : uint
        {
            XCN_NCRYPT_ALLOW_EXPORT_NONE = 0x00000000,
            XCN_NCRYPT_ALLOW_EXPORT_FLAG = 0x00000001,
            XCN_NCRYPT_ALLOW_PLAINTEXT_EXPORT_FLAG = 0x00000002,
            XCN_NCRYPT_ALLOW_ARCHIVING_FLAG = 0x00000004,
            XCN_NCRYPT_ALLOW_PLAINTEXT_ARCHIVING_FLAG = 0x00000008
        }

        /// <summary>
        /// Each usage is a distinct single bit, so usages combine with |.
        /// </summary>
        private enum X509PrivateKeyUsageFlags : uint
        {
            XCN_NCRYPT_ALLOW_USAGES_NONE = 0x0,
            XCN_NCRYPT_ALLOW_DECRYPT_FLAG = 0x1,
            XCN_NCRYPT_ALLOW_SIGNING_FLAG = 0x2,
            XCN_NCRYPT_ALLOW_KEY_AGREEMENT_FLAG = 0x4
        }
        #endregion

        #region ¸‰®“oˆê‡—ñ‹—pƒƒ\ƒbƒh
        /// <summary>
        /// PKCS10(ŒÚq”"ŽØ—v‹)‚ÌƒŠƒNƒGƒXƒg‚ðì¬‚µ‚Ü‚·B
        /// </summary>
        /// <param name="request">¸‰®“oˆêî•ñ</param>
        /// <returns>PKCS10(ŒÚq”"ŽØ—v‹)</returns>
        public string CreatePkcs10(EnrollRequest request)
        {
            // Key length and hash are chosen together from the center type. For example, TrustCAMP
            // yields SHA1 with 1024 bits; the default branch matches the other named case, so any
            // other value gets SHA256 with 2048. A null request throws NullReferenceException
            // here, before any COM object exists.
            int keyLength = 0;
            string hashAlgorithmName = null;
            switch (request.CenterType)
            {
                case CertCenterType.TrustCAMP:
                    hashAlgorithmName = BCRYPT_SHA1_ALGORITHM;
                    keyLength = KEY_LENGTH_1024;
                    break;
                case CertCenterType.VeriSign:
                    hashAlgorithmName = BCRYPT_SHA256_ALGORITHM;
                    keyLength = KEY_LENGTH_2048;
                    break;
                default:
                    hashAlgorithmName = BCRYPT_SHA256_ALGORITHM;
                    keyLength = KEY_LENGTH_2048;
                    break;
            }

            // All key properties are set before the key is passed to the request, so the request
            // is initialized from a key that already carries its length, export policy and usage.
            CX509PrivateKeyWrapper privateKey = new CX509PrivateKeyWrapper();
            privateKey.Length = keyLength;
            privateKey.ExportPolicy = X509PrivateKeyExportFlags.XCN_NCRYPT_ALLOW_EXPORT_NONE;
            // Combined usage is 0x2 | 0x1 = 0x3: signing plus decryption.
            privateKey.KeyUsage = X509PrivateKeyUsageFlags.XCN_NCRYPT_ALLOW_SIGNING_FLAG | X509PrivateKeyUsageFlags.XCN_NCRYPT_ALLOW_DECRYPT_FLAG;

            CX509CertificateRequestPkcs10Wrapper clientRequest = new CX509CertificateRequestPkcs10Wrapper();
            clientRequest.InitializeFromPrivateKey(X509CertificateEnrollmentContext.ContextUser, privateKey.ComObject, null);

            // The hash name is turned into an object ID COM instance because the request's
            // HashAlgorithm property is given that object, not a string. It is set only after the
            // request has been initialized from the key.
            CObjectIdWrapper hashAlgorithmId = new CObjectIdWrapper();
            hashAlgorithmId.InitializeFromAlgorithmName(ObjectIdGroupId.XCN_CRYPT_HASH_ALG_OID_GROUP_ID, ObjectIdPublicKeyFlags.XCN_CRYPT_OID_INFO_PUBKEY_ANY, AlgorithmFlags.AlgorithmFlagsNone, hashAlgorithmName);
            clientRequest.HashAlgorithm = hashAlgorithmId.ComObject;

            // The enrollment object takes the fully configured request last; CreateRequest returns
            // plain Base64 without header lines, or null if the COM result is not a string.
            CX509EnrollmentWrapper enroll = new CX509EnrollmentWrapper();
            enroll.InitializeFromRequest(clientRequest.ComObject);
            return enroll.CreateRequest(EncodingType.XcnCryptStringBase64);
        }
        #endregion

        #region ¸‰®“oˆê‡—p“•”ƒƒ\ƒbƒh

        /// <summary>
        /// Installs certificate response text, which must be Base64 to match the encoding passed,
        /// into the user context using a new enrollment object. AllowUntrustedCertificate is the
        /// only restriction flag passed, and the password is null. COM failures are not caught
        /// here.
        /// </summary>
        public void ImportCert(string certPkcs7)
        {
            CX509EnrollmentWrapper enroll = new CX509EnrollmentWrapper();
            enroll.Initialize(X509CertificateEnrollmentContext.ContextUser);
            enroll.InstallResponse(
                 InstallResponseRestrictionFlags.AllowUntrustedCertificate,
                 certPkcs7,
                 EncodingType.XcnCryptStringBase64,
                 null
            );
        }        
        
        #endregion
    }
}
