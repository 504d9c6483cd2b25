using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Xunit;

namespace Garvavan.Evvero.EBConnect.Tests
{
    /// <summary>
    /// The CA jobs through CAConnectAPI against the CA stand-in that the host fixture starts:
    /// certificate issue and update, token activation and sharing, then the refusals they map.
    /// Each test removes the certificates it issued from CurrentUser\My.
    /// </summary>
    [Collection("host")]
    public class CAJobsTests
    {
        private const string Token = "0123456789";

        [Fact]
        public void IssueThenUpdateReplacesTheCertificate()
        {
            Run(ca =>
            {
                string issued = Issue(ca);
                X509Certificate2 old = Find(issued);
                string result = Host.NewPath("renewed.txt");
                Call(ca, () => ca.GetClientCert("2000", "", "", "", "", "", issued, result));
                X509Certificate2 renewed = Find(Serial(result));
                try
                {
                    Assert.Equal("10000007", ca.ResultCode);
                    Assert.NotNull(renewed);
                    Assert.Null(Find(issued));
                    string bound = Host.NewPath("bound.txt");
                    ca.ManageClientCert("0", bound, Host.NewPath("store.txt"));
                    Assert.Equal(3, Host.ReadLines(bound).Last().Split('\t').Count(s => s == Serial(result)));
                }
                finally
                {
                    Remove(old);
                    Remove(renewed);
                }
            });
        }

        [Fact]
        public void ActivationRunsItsThreeSteps()
        {
            Run(ca => WithCertificate(ca, () => Activate(ca)));
        }

        [Fact]
        public void SharingHandsOutACodeAndTakesItsNumber()
        {
            Run(ca => WithCertificate(ca, () =>
            {
                Activate(ca);
                Call(ca, () => ca.ShareToken("3040", Token));
                Assert.Equal("00000000", ca.ResultCode);
                Assert.NotNull(ca.TrAuth2dCode);
                Call(ca, () => ca.ShareToken("3050", Token, CAServer.Server.AuthNumber(Token, ca.TrAuth2dCode, 8)));
                Assert.Equal("00000000", ca.ResultCode);
                Assert.Null(ca.TrAuth2dCode);
            }));
        }

        [Fact]
        public void RefusalsEndInTheirCodes()
        {
            Run(ca =>
            {
                // A wrong certificate password: the CA's return and detail codes.
                Call(ca, () => ca.GetClientCert("1000", "NICK01", Host.CorpId, Host.CertId, "WRONGPASS001", "PHRASE01", "", Host.NewPath("certs.txt")));
                Assert.Equal("41010002", ca.ResultCode);
                // An update of a serial that no certificate in the store has.
                Call(ca, () => ca.GetClientCert("2000", "", "", "", "", "", "0BADC0DE", Host.NewPath("certs.txt")));
                Assert.Equal("16400003", ca.ResultCode);
                // A wrong auth number: the CA asks again, with a new code.
                WithCertificate(ca, () =>
                {
                    Call(ca, () => ca.ActivateToken("3010"));
                    byte[] first = ca.TrAuth2dCode;
                    Call(ca, () => ca.ActivateToken("3020", Token, Wrong(CAServer.Server.AuthNumber(Token, first, 12))));
                    Assert.Equal("57510000", ca.ResultCode);
                    Assert.NotNull(ca.TrAuth2dCode);
                    Assert.NotEqual(first, ca.TrAuth2dCode);
                });
            });
        }

        /// <summary>3010 → 3020 with the number the token shows for the first code → 3030 with the one for the second.</summary>
        private static void Activate(CAConnectAPI ca)
        {
            Call(ca, () => ca.ActivateToken("3010"));
            Assert.Equal("00000000", ca.ResultCode);
            Call(ca, () => ca.ActivateToken("3020", Token, CAServer.Server.AuthNumber(Token, ca.TrAuth2dCode, 12)));
            Assert.Equal("00000000", ca.ResultCode);
            Call(ca, () => ca.ActivateToken("3030", Token, "", CAServer.Server.AuthNumber(Token, ca.TrAuth2dCode, 8)));
            Assert.Equal("00000000", ca.ResultCode);
        }

        internal static void Run(Action<CAConnectAPI> job)
        {
            CAConnectAPI ca = new CAConnectAPI();
            try
            {
                ca.ClientVersion = Host.ClientVersion;
                job(ca);
            }
            finally
            {
                ca.Close();
            }
        }

        /// <summary>Calls a job and waits for its asynchronous part to end.</summary>
        internal static void Call(CAConnectAPI ca, Action call)
        {
            call();
            while (ca.Online == 2)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>The token jobs authenticate with the bound certificate: one issued for the action.</summary>
        private static void WithCertificate(CAConnectAPI ca, Action action)
        {
            X509Certificate2 issued = Find(Issue(ca));
            try
            {
                action();
            }
            finally
            {
                Remove(issued);
            }
        }

        /// <summary>Issues a certificate with none bound, so it is bound to the three content codes; its serial.</summary>
        internal static string Issue(CAConnectAPI ca)
        {
            ca.ManageClientCert("1", "", "");
            string result = Host.NewPath("certs.txt");
            Call(ca, () => ca.GetClientCert("1000", "NICK01", Host.CorpId, Host.CertId, Host.CertPass, "PHRASE01", "", result));
            Assert.Equal("10000007", ca.ResultCode);
            Assert.NotNull(Find(Serial(result)));
            return Serial(result);
        }

        private static string Serial(string resultFile)
        {
            return Host.ReadLines(resultFile).Last().Split('\t')[4];
        }

        private static string Wrong(string number)
        {
            return new string(number.Select(c => (char)('0' + (c - '0' + 1) % 10)).ToArray());
        }

        internal static X509Certificate2 Find(string serial)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return store.Certificates.Cast<X509Certificate2>()
                    .FirstOrDefault(c => string.Equals(c.SerialNumber.TrimStart('0'), serial.TrimStart('0'), StringComparison.OrdinalIgnoreCase));
            }
            finally
            {
                store.Close();
            }
        }

        internal static void Remove(X509Certificate2 cert)
        {
            if (cert == null)
            {
                return;
            }
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(cert);
            store.Close();
        }
    }

    /// <summary>
    /// CAServiceProxy's error paths: the test answers in the CA's place, on the path of the issue
    /// centre's URL in EBConnect.ini (the stand-in keeps the rest of its port), and the job ends in
    /// the result code of what came back.
    /// </summary>
    [Collection("host")]
    public class CAServiceProxyErrorTests
    {
        [Theory]
        [InlineData(500, "", "17020500")]
        [InlineData(200, "<MESSAGE><CONTENTS_AREA", "14000005")]
        public void ReplyEndsInItsResultCode(int status, string body, string resultCd)
        {
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + Host.CAPort + "/ca/new/");
                listener.Start();
                listener.BeginGetContext(ar =>
                {
                    try
                    {
                        HttpListenerContext context = listener.EndGetContext(ar);
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.StatusCode = status;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        // Closed without a request.
                    }
                }, null);
                CAJobsTests.Run(ca =>
                {
                    CAJobsTests.Call(ca, () => ca.GetClientCert("1000", "NICK01", Host.CorpId, Host.CertId, Host.CertPass, "PHRASE01", "", Host.NewPath("certs.txt")));
                    Assert.Equal(resultCd, ca.ResultCode);
                });
            }
        }
    }
}
