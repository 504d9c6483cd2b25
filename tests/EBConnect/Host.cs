using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garvavan.Evvero.EBConnect.Tests
{
    /// <summary>
    /// What a host program provides: EBConnect.ini beside the executable (the example's, pointing
    /// at the stand-ins on 127.0.0.1) and the exe.config (tests/App.config); and the stand-ins,
    /// started on the ports that EBConnect.ini names, each with a fresh copy of its data.
    /// </summary>
    public sealed class Host : IDisposable
    {
        public const string ClientVersion = "TESTS0000000000001";

        public const int BankPort = 18080;
        public const int CAPort = 18081;

        /// <summary>The user the CA stand-in knows (users.txt): corporate ID, certificate ID, password.</summary>
        public const string CorpId = "CORP00000001", CertId = "CERT0001", CertPass = "CERTPASS0001";

        /// <summary>EBConnect.ini beside the host program.</summary>
        public static readonly string Ini = Path.Combine(Application.StartupPath, "EBConnect.ini");

        private readonly string bankFolder;

        public Host()
        {
            KeepConfigurationSystem();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EBConnect.ini"), Ini, true);
            string bankData = NewPath("bank-data.txt");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bank-data.txt"), bankData);
            bankFolder = Path.GetDirectoryName(bankData);
            Bank = BankServer.Server.Start(BankPort, bankFolder);
            string caFolder = Path.GetDirectoryName(NewPath("users.txt"));
            File.WriteAllText(Path.Combine(caFolder, "users.txt"), CorpId + "\t" + CertId + "\t" + CertPass + "\n");
            CAServer.Server.Start(CAPort, caFolder);
            // The host loads the enrolment classes that CertEnrollmentManager creates by ProgID.
            GC.KeepAlive(typeof(X509Enrollment.CX509Enrollment));
        }

        public BankServer.Server Bank { get; private set; }

        /// <summary>Runs the action while the bank stand-in is down (a network failure), then starts it again.</summary>
        public void WithBankDown(Action action)
        {
            Bank.Stop();
            try
            {
                action();
            }
            finally
            {
                Bank = BankServer.Server.Start(BankPort, bankFolder);
            }
        }

        /// <summary>
        /// Mono: the first SOAP call puts System.Web's configuration system in place, which does not read
        /// this AppDomain's config file, so every EBConnectAPI / CAConnectAPI made after a bank call would
        /// miss its sections. Let it take its place now (it does so once) and put the original back.
        /// </summary>
        private static void KeepConfigurationSystem()
        {
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object original = system.GetValue(null);
            GC.KeepAlive(System.Web.Services.Configuration.WebServicesSection.Current);
            system.SetValue(null, original);
        }

        public static string NewPath(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ebconnect-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        public static string[] ReadLines(string path)
        {
            return File.ReadAllLines(path, Encoding.GetEncoding(932));
        }

        public void Dispose()
        {
            Bank.Stop();
            CAServer.Server.Stop();
            File.Delete(Ini);
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
