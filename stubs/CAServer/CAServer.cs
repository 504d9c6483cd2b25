// Stands in for the certificate authority's server that 001 Business/Net/CAServiceProxy talks to:
// certificate issue (REQUEST_CODE 1000) and update (2000), token activation (3010, 3020, 3030,
// 3090) and token sharing (3040, 3050). It listens on http://127.0.0.1:<port>/ (any path), reads
// the proxy's UTF-8 XML message (MESSAGE / SYSTEM_AREA + CONTENTS_AREA with the CONTENTS_GROUP_CODE,
// REQUEST_CODE and MODE attributes and one child tag per item) and answers in the same layout,
// computing each answer from its state folder:
//   ca.key, ca.crt   its CA key and certificate, made on first start and kept;
//   users.txt        the registered users, "CORP_ID<TAB>CERT_ID<TAB>CERT_PASSWORD" per line,
//                    written by whoever runs it (the CA's customer register);
//   issued.txt       the certificates it issued; activations.txt, tokens.txt  the token steps.
// A token shows, for a 2-D code, the number AuthNumber computes; a host plays the token with it.
// For each 2-D code it issues to a known token serial it prints that number on its console.
// Run: mono CAServer.exe <port> [stateFolder] [validityDays]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace CAServer
{
    /// <summary>
    /// Answers the proxy's certificate and token requests on one background thread that takes one
    /// HTTP request at a time. For each request it reads the CONTENTS_AREA items into a dictionary
    /// and, under a global lock, passes them to Dispatch, which picks a handler by REQUEST_CODE.
    /// Every handler fills a reply dictionary, and every branch calls Result, so RETURN_CODE and
    /// DETAIL_CODE are always present when Answer logs them and writes them back inside the
    /// request's own CONTENTS_AREA attributes. Start must run first, because it sets the state
    /// folder and loads or creates the CA key pair that Sign uses; Stop closes the listener, which
    /// makes the waiting GetContext throw and ends the loop. All state is kept in tab-separated
    /// text files that each handler rereads and rewrites whole, and the pending 2-D codes of the
    /// two-step activation and sharing flows pass from one request to the next only through these
    /// files.
    /// </summary>
    public static class Server
    {
        /// <summary>O and OU of the issued certificates: the values ClientCertManager looks for, read from it.</summary>
        private static readonly string ORGANIZATION = ClientCertManagerConstant("ORGANIZATION_NAME");
        private static readonly string ORGANIZATION_UNIT = ClientCertManagerConstant("ORGANIZATION_UNIT_NAME");
        private const string OK = "0000";
        private const string CONTINUE = "5751";

        private static readonly UTF8Encoding utf8 = new UTF8Encoding(false);
        private static readonly SecureRandom random = new SecureRandom();
        private static readonly object sync = new object();
        private static HttpListener listener;
        private static Thread loop;
        private static string folder;
        private static AsymmetricCipherKeyPair caKey;
        private static X509Certificate caCert;

        /// <summary>Validity of the certificates it issues, in days.</summary>
        public static int ValidityDays { get; set; } = 730;

        private static string ClientCertManagerConstant(string name)
        {
            return (string)typeof(Garvavan.Evvero.EBConnect.CAConnectAPI).Assembly
                .GetType("Garvavan.Evvero.EBConnect.IOManagement.ClientCertManager")
                .GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CAServer.exe <port> [stateFolder] [validityDays]");
                Environment.Exit(2);
            }
            if (args.Length > 2)
            {
                ValidityDays = int.Parse(args[2]);
            }
            Start(int.Parse(args[0]), args.Length > 1 ? args[1] : "castate");
            Console.WriteLine("CA stand-in on http://127.0.0.1:{0}/, state in {1}", args[0], Path.GetFullPath(folder));
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(int port, string stateFolder)
        {
            folder = stateFolder;
            Directory.CreateDirectory(folder);
            LoadOrMakeCA();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            loop = new Thread(Serve) { IsBackground = true };
            loop.Start();
        }

        public static void Stop()
        {
            listener?.Close();
            loop?.Join();
            listener = null;
            loop = null;
        }

        /// <summary>
        /// The number that a token of this serial shows for a 2-D code: HMAC-SHA256 of the code
        /// keyed by the serial, as a decimal of the given number of digits (12 for the 3020 step's
        /// TOKEN_AUTH_CODE, 8 for AUTH_NUMBER and TR_AUTH_NUMBER).
        /// </summary>
        public static string AuthNumber(string tokenSerial, byte[] twodCode, int digits)
        {
            using (var hmac = new HMACSHA256(utf8.GetBytes(tokenSerial ?? string.Empty)))
            {
                byte[] mac = hmac.ComputeHash(twodCode);
                ulong value = BitConverter.ToUInt64(mac, 0) % (ulong)Math.Pow(10, digits);
                return value.ToString(new string('0', digits));
            }
        }

        private static void Serve()
        {
            HttpListener current = listener;
            while (current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = current.GetContext();
                }
                catch (Exception)
                {
                    break;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 405;
                return;
            }
            XElement contents;
            try
            {
                contents = XDocument.Load(context.Request.InputStream).Root?.Element("CONTENTS_AREA");
            }
            catch (XmlException)
            {
                contents = null;
            }
            if (contents == null)
            {
                context.Response.StatusCode = 400;
                return;
            }
            Dictionary<string, string> request = contents.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
            string requestCd = (string)contents.Attribute("REQUEST_CODE");
            var reply = new Dictionary<string, string>();
            lock (sync)
            {
                Dispatch(requestCd, request, reply);
            }
            Console.WriteLine("{0} {1}: {2}{3}", DateTime.Now.ToString("HH:mm:ss"), requestCd, reply["RETURN_CODE"], reply["DETAIL_CODE"]);
            // For a 2-D code issued to a known token: the number that token shows, which the next step expects.
            string serial = Item(request, "TOKEN_SERIAL_NUMBER") ?? Item(request, "TR_TOKEN_SERIAL_NUMBER");
            foreach (KeyValuePair<string, string> code in reply.Where(item => serial != null && item.Key.EndsWith("_2D_CODE")))
            {
                Console.WriteLine("token {0} shows {1}", serial,
                    AuthNumber(serial, Convert.FromBase64String(code.Value), code.Key == "TR_ACTIVATION1_2D_CODE" ? 12 : 8));
            }

            var answer = new XElement("CONTENTS_AREA", contents.Attributes(),
                reply.Select(item => new XElement(item.Key, item.Value)));
            context.Response.ContentType = "text/xml; charset=utf-8";
            using (var writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = utf8 }))
            {
                new XDocument(new XElement("MESSAGE", new XElement("SYSTEM_AREA"), answer)).Save(writer);
            }
        }

        private static void Dispatch(string requestCd, Dictionary<string, string> q, Dictionary<string, string> a)
        {
            switch (requestCd)
            {
                case "1000": Issue(q, a); break;
                case "2000": Update(q, a); break;
                case "3010": ActivationStart(a); break;
                case "3020": ActivationFirst(q, a); break;
                case "3030": ActivationSecond(q, a); break;
                case "3090": ActivationCancel(q, a); break;
                case "3040": ShareStart(q, a); break;
                case "3050": ShareCert(q, a); break;
                default: Result(a, "4001", "0001", "Unknown REQUEST_CODE"); break;
            }
        }

        private static void Result(Dictionary<string, string> a, string returnCd, string detailCd, string message)
        {
            a["RETURN_CODE"] = returnCd;
            a["DETAIL_CODE"] = detailCd;
            if (message != null)
            {
                a["ERROR_MESSAGE"] = message;
            }
        }

        private static string Item(Dictionary<string, string> q, string name)
        {
            return q.TryGetValue(name, out string value) ? value : null;
        }

        #region Certificates

        private static void Issue(Dictionary<string, string> q, Dictionary<string, string> a)
        {
            string corpId = Item(q, "CORP_ID");
            string certId = Item(q, "CERT_ID");
            string[] user = Table("users.txt").Find(r => r.Length > 2 && r[0] == corpId && r[1] == certId);
            if (user == null)
            {
                Result(a, "4101", "0001", "Unknown CORP_ID / CERT_ID");
            }
            else if (user[2] != Item(q, "CERT_PASSWORD"))
            {
                Result(a, "4101", "0002", "Wrong CERT_PASSWORD");
            }
            else
            {
                Sign(q, a, corpId, certId, Item(q, "CERT_NICKNAME"));
            }
        }

        /// <summary>
        /// Renews the client's certificate. The client authenticates with its certificate only in
        /// TLS, which this plain-HTTP stand-in does not see: the certificate renewed is the latest
        /// one issued that is in force and not yet renewed.
        /// </summary>
        private static void Update(Dictionary<string, string> q, Dictionary<string, string> a)
        {
            List<string[]> issued = Table("issued.txt");
            string[] old = issued.LastOrDefault(r => r[4] == "valid" && DateTime.Parse(r[5], null, DateTimeStyles.RoundtripKind) > DateTime.UtcNow);
            if (old == null)
            {
                Result(a, "4201", "0001", "No client certificate in force to renew");
                return;
            }
            if (Sign(q, a, old[1], old[2], old[3]))
            {
                issued = Table("issued.txt");
                issued.Find(r => r[0] == old[0])[4] = "renewed";
                Save("issued.txt", issued);
            }
        }

        private static bool Sign(Dictionary<string, string> q, Dictionary<string, string> a, string corpId, string certId, string nickname)
        {
            Pkcs10CertificationRequest csr;
            try
            {
                csr = new Pkcs10CertificationRequest(Convert.FromBase64String(Item(q, "PUBLIC_KEY")));
                if (!csr.Verify())
                {
                    csr = null;
                }
            }
            catch (Exception)
            {
                csr = null;
            }
            if (csr == null)
            {
                Result(a, "4102", "0001", "PUBLIC_KEY is not a valid PKCS#10 request");
                return false;
            }

            var oids = new List<DerObjectIdentifier> { X509Name.O, X509Name.OU };
            var values = new List<string> { ORGANIZATION, ORGANIZATION_UNIT };
            if (!string.IsNullOrEmpty(nickname))
            {
                oids.Add(X509Name.T);
                values.Add(nickname);
            }
            oids.Add(X509Name.CN);
            values.Add(corpId + "-" + certId);
            var subject = new X509Name(oids, values);

            BigInteger serial = new BigInteger(63, random).Add(BigInteger.One);
            DateTime notAfter = DateTime.UtcNow.AddDays(ValidityDays);
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(serial);
            generator.SetIssuerDN(caCert.SubjectDN);
            generator.SetSubjectDN(subject);
            generator.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
            generator.SetNotAfter(notAfter);
            generator.SetPublicKey(csr.GetPublicKey());
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(false));
            X509Extension usage = csr.GetRequestedExtensions()?.GetExtension(X509Extensions.KeyUsage);
            generator.AddExtension(X509Extensions.KeyUsage, true,
                usage != null ? usage.GetParsedValue() : new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.KeyEncipherment));
            generator.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.id_kp_clientAuth));
            X509Certificate cert = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", caKey.Private));

            var pkcs7 = new CmsSignedDataGenerator();
            pkcs7.AddCertificates(CollectionUtilities.CreateStore(new[] { cert, caCert }));
            string serialHex = serial.ToString(16).ToUpperInvariant();
            List<string[]> issued = Table("issued.txt");
            issued.Add(new[] { serialHex, corpId, certId, nickname ?? string.Empty, "valid", notAfter.ToString("o") });
            Save("issued.txt", issued);

            Result(a, OK, "0000", null);
            a["CERT_SERIAL_NUMBER"] = serialHex;
            a["CERT_SUBJECT"] = subject.ToString();
            a["CERT_PKCS7"] = Convert.ToBase64String(pkcs7.Generate(new CmsProcessableByteArray(new byte[0]), false).GetEncoded());
            return true;
        }

        private static void LoadOrMakeCA()
        {
            string keyPath = Path.Combine(folder, "ca.key");
            string certPath = Path.Combine(folder, "ca.crt");
            if (File.Exists(keyPath) && File.Exists(certPath))
            {
                using (var reader = new StreamReader(keyPath))
                {
                    caKey = (AsymmetricCipherKeyPair)new PemReader(reader).ReadObject();
                }
                caCert = new X509CertificateParser().ReadCertificate(File.ReadAllBytes(certPath));
                return;
            }
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(random, 2048));
            caKey = keys.GenerateKeyPair();
            var name = new X509Name("CN=Certificate authority stand-in");
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.One);
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(20));
            generator.SetPublicKey(caKey.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign));
            caCert = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", caKey.Private));
            using (var writer = new StreamWriter(keyPath))
            {
                new PemWriter(writer).WriteObject(caKey);
            }
            File.WriteAllBytes(certPath, caCert.GetEncoded());
        }

        #endregion

        #region Tokens

        private static void ActivationStart(Dictionary<string, string> a)
        {
            string actvId = RandomHex(8);
            string code = Base64Code();
            List<string[]> activations = Table("activations.txt");
            activations.Add(new[] { actvId, string.Empty, code, string.Empty });
            Save("activations.txt", activations);
            Result(a, OK, "0000", null);
            a["ACTV_ID"] = actvId;
            a["TR_ACTIVATION1_2D_CODE"] = code;
        }

        /// <summary>Step 1: TOKEN_AUTH_CODE is the number the token shows for the first code.</summary>
        private static void ActivationFirst(Dictionary<string, string> q, Dictionary<string, string> a)
        {
            List<string[]> activations = Table("activations.txt");
            string[] activation = activations.Find(r => r[0] == Item(q, "ACTV_ID"));
            string serial = Item(q, "TOKEN_SERIAL_NUMBER");
            if (activation == null)
            {
                Result(a, "4301", "0001", "Unknown ACTV_ID");
                return;
            }
            if (AuthNumber(serial, Convert.FromBase64String(activation[2]), 12) == Item(q, "TOKEN_AUTH_CODE"))
            {
                activation[1] = serial;
                activation[3] = Base64Code();
                Result(a, OK, "0000", null);
                a["TR_ACTIVATION2_2D_CODE"] = activation[3];
            }
            else
            {
                activation[2] = Base64Code();
                Result(a, CONTINUE, "0000", "Wrong token authentication code");
                a["TR_ACTIVATION1_2D_CODE"] = activation[2];
            }
            Save("activations.txt", activations);
        }

        /// <summary>Step 2: AUTH_NUMBER is the number the same token shows for the second code.</summary>
        private static void ActivationSecond(Dictionary<string, string> q, Dictionary<string, string> a)
        {
            List<string[]> activations = Table("activations.txt");
            string[] activation = activations.Find(r => r[0] == Item(q, "ACTV_ID"));
            string serial = Item(q, "TOKEN_SERIAL_NUMBER");
            if (activation == null || activation[3].Length == 0 || activation[1] != serial)
            {
                Result(a, "4301", "0001", "Unknown ACTV_ID");
            }
            else if (AuthNumber(serial, Convert.FromBase64String(activation[3]), 8) != Item(q, "AUTH_NUMBER"))
            {
                Result(a, "4301", "0002", "Wrong AUTH_NUMBER");
            }
            else
            {
                activations.Remove(activation);
                Save("activations.txt", activations);
                List<string[]> tokens = Table("tokens.txt");
                if (!tokens.Exists(r => r[0] == serial))
                {
                    tokens.Add(new[] { serial, string.Empty });
                    Save("tokens.txt", tokens);
                }
                Result(a, OK, "0000", null);
            }
        }

        private static void ActivationCancel(Dictionary<string, string> q, Dictionary<string, string> a)
        {
            List<string[]> activations = Table("activations.txt");
            if (activations.RemoveAll(r => r[0] == Item(q, "ACTV_ID")) == 0)
            {
                Result(a, "4301", "0001", "Unknown ACTV_ID");
                return;
            }
            Save("activations.txt", activations);
            Result(a, OK, "0000", null);
        }

        /// <summary>Sharing starts for an activated token only.</summary>
        private static void ShareStart(Dictionary<string, string> q, Dictionary<string, string> a)
        {
            List<string[]> tokens = Table("tokens.txt");
            string[] token = tokens.Find(r => r[0] == Item(q, "TR_TOKEN_SERIAL_NUMBER"));
            if (token == null)
            {
                Result(a, "4401", "0001", "Unknown token");
                return;
            }
            token[1] = Base64Code();
            Save("tokens.txt", tokens);
            Result(a, OK, "0000", null);
            a["TR_AUTH_2D_CODE"] = token[1];
        }

        private static void ShareCert(Dictionary<string, string> q, Dictionary<string, string> a)
        {
            List<string[]> tokens = Table("tokens.txt");
            string[] token = tokens.Find(r => r[0] == Item(q, "TR_TOKEN_SERIAL_NUMBER"));
            if (token == null || token[1].Length == 0)
            {
                Result(a, "4401", "0001", "Unknown token");
                return;
            }
            if (AuthNumber(token[0], Convert.FromBase64String(token[1]), 8) == Item(q, "TR_AUTH_NUMBER"))
            {
                token[1] = string.Empty;
                Result(a, OK, "0000", null);
            }
            else
            {
                token[1] = Base64Code();
                Result(a, CONTINUE, "0000", "Wrong TR_AUTH_NUMBER");
                a["TR_AUTH_2D_CODE"] = token[1];
            }
            Save("tokens.txt", tokens);
        }

        private static string Base64Code()
        {
            byte[] code = new byte[32];
            random.NextBytes(code);
            return Convert.ToBase64String(code);
        }

        private static string RandomHex(int length)
        {
            byte[] bytes = new byte[length];
            random.NextBytes(bytes);
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        #endregion

        #region State

        private static List<string[]> Table(string name)
        {
            string path = Path.Combine(folder, name);
            if (!File.Exists(path))
            {
                return new List<string[]>();
            }
            return File.ReadAllLines(path, utf8).Where(line => line.Length > 0).Select(line => line.Split('\t')).ToList();
        }

        private static void Save(string name, List<string[]> rows)
        {
            File.WriteAllLines(Path.Combine(folder, name), rows.Select(r => string.Join("\t", r)), utf8);
        }

        #endregion
    }
}
