/*
 * Runs the jobs that need no bank server. CAConnectAPI sets and exports the URI access method and
 * binds client certificate serials; EBConnectAPI passes a URI export through and lists access
 * points. Each test sets ClientVersion first, expects ResultCode "00000000" after every call, and
 * closes the API in finally.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Garvavan.Evvero.EBConnect.Tests
{
    /// <summary>
    /// The jobs that need no server: URI settings, client-certificate binding, access points.
    /// </summary>
    [Collection("host")]
    public class LocalJobsTests
    {
        [Fact]
        public void ManageUriSetThenExportShowsTheAccessMethod()
        {
            CAConnectAPI ca = new CAConnectAPI();
            try
            {
                ca.ClientVersion = Host.ClientVersion;
                // The access method is set and exported twice, to "1" and then to "0". That shows
                // the export follows the latest setting rather than a fixed value, and the loop
                // ends with "0" as the stored method.
                foreach (string method in new[] { "1", "0" })
                {
                    // "1" sets the method with an empty path; "0" exports to the path given. The
                    // last exported row ends with a tab and the method.
                    ca.ManageURI("1", "", method);
                    Assert.Equal("00000000", ca.ResultCode);
                    string path = Host.NewPath("uri.txt");
                    ca.ManageURI("0", path);
                    Assert.Equal("00000000", ca.ResultCode);
                    Assert.EndsWith("\t" + method, Host.ReadLines(path).Last());
                }
            }
            finally
            {
                ca.Close();
            }
        }

        [Fact]
        public void ManageClientCertBindThenExportShowsTheSerials()
        {
            CAConnectAPI ca = new CAConnectAPI();
            try
            {
                ca.ClientVersion = Host.ClientVersion;
                // Binds three serials; all three must then appear somewhere in the exported text.
                ca.ManageClientCert("1", "", "", "1A2B", "3C4D", "5E6F");
                Assert.Equal("00000000", ca.ResultCode);
                string bound = Host.NewPath("bound.txt");
                // The export takes a second path as well as the one for the bound serials.
                ca.ManageClientCert("0", bound, Host.NewPath("store.txt"));
                Assert.Equal("00000000", ca.ResultCode);
                string text = string.Join("\n", Host.ReadLines(bound));
                Assert.Contains("1A2B", text);
                Assert.Contains("3C4D", text);
                Assert.Contains("5E6F", text);
            }
            finally
            {
                // Unbind again: a bound serial that is not in the store warns at every start.
                ca.ManageClientCert("1", "", "");
                ca.Close();
            }
        }

        [Fact]
        public void CaJobThroughEBConnectBridgeSucceeds()
        {
            EBConnectAPI eb = new EBConnectAPI();
            try
            {
                eb.ClientVersion = Host.ClientVersion;
                string path = Host.NewPath("uri.txt");
                // The same export as the CAConnectAPI test, run through EBConnectAPI. Only the
                // result code and the existence of the file are checked.
                eb.ManageURI("0", path);
                Assert.Equal("00000000", eb.ResultCode);
                Assert.True(File.Exists(path));
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void GetAccessPointInfoWritesTheList()
        {
            EBConnectAPI eb = new EBConnectAPI();
            try
            {
                eb.ClientVersion = Host.ClientVersion;
                string path = Host.NewPath("ap.txt");
                eb.GetAccessPointInfo(path);
                Assert.Equal("00000000", eb.ResultCode);
                // The list holds a row for access point 01, which Session.Open uses for every
                // account.
                Assert.Contains(Host.ReadLines(path), l => l.EndsWith("\t01\t東京"));
            }
            finally
            {
                eb.Close();
            }
        }
    }
}
