using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Garvavan.Evvero.EBConnect.Tests
{
    /// <summary>
    /// The screens the library shows itself, answered by the test as a user would. They need a
    /// display (Xvfb) and run on their own (README). libgdiplus is not thread-safe, so each
    /// test-mode notice is answered before the next screen can open.
    /// </summary>
    [Collection("host")]
    public class DialogTests
    {
        private const string Notice = "接続環境について";

        [Fact]
        [Trait("Category", "Display")]
        public void ExpiryCautionIsShownOncePerTimingAndNotOutsideTheCautionDays()
        {
            // Service end is 513 hours before NotAfter: 50 days gives about 28, inside 30 of 45,30,14,7.
            CAServer.Server.ValidityDays = 50;
            string near = WithCA(CAJobsTests.Issue);
            CAServer.Server.ValidityDays = 730;
            string far = WithCA(CAJobsTests.Issue);
            WithCA(ca => ca.ManageClientCert("1", "", "", near, far, far));
            // Without EBConnect.ini there is no test-mode notice beside the certificate screens.
            File.Move(Host.Ini, Host.Ini + ".away");
            try
            {
                EBConnectAPI eb = new EBConnectAPI();
                Form caution = Await("ClientCertExpiryDateCaution");
                Assert.Equal(near, (string)caution.GetType().GetProperty("SerialNo").GetValue(caution));
                // "Not until 14 days before": the next timing is stored.
                Answer(caution, form =>
                {
                    ((CheckBox)form.Controls.Find("chkNextCaution", true)[0]).Checked = true;
                    ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                });
                Assert.Null(Await("ClientCertExpiry", 3000));
                eb.Close();

                eb = new EBConnectAPI();
                Assert.Null(Await("ClientCertExpiry", 3000));
                eb.Close();
            }
            finally
            {
                File.Move(Host.Ini + ".away", Host.Ini);
                WithCA(ca => ca.ManageClientCert("1", "", ""));
                CAJobsTests.Remove(CAJobsTests.Find(near));
                CAJobsTests.Remove(CAJobsTests.Find(far));
            }
        }

        /// <summary>Under Mono a request through the proxy now and then stalls after a 407 until its 210 s timeout, so CI leaves this out.</summary>
        [Fact]
        [Trait("Category", "Proxy")]
        public void ProxySignInStoresTheCredentialsThatTheRetryCarries()
        {
            string serial = WithCA(CAJobsTests.Issue);
            // No stored proxy user: the data folder is known once an API has started.
            string proxyInfo = (string)typeof(EBConnectAPI).Assembly.GetType("Garvavan.Evvero.EBConnect.FileIO.FileEnvironments")
                .GetProperty("DirData").GetValue(null) + "ProxyInfo.txt";
            File.Delete(proxyInfo);
            string original = File.ReadAllText(Host.Ini);
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // The bank stand-in as the proxy; Mono never proxies a loopback URL, so the bank is named otherwise.
            File.WriteAllText(Host.Ini, original.Replace("EB_URL=http://127.0.0.1:", "EB_URL=http://ebsrv.invalid:"));
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Host.BankPort);

            try
            {
                Assert.Equal(2, Balance(form =>
                {
                    form.Controls.Find("txtUserName", true)[0].Text = "proxyuser";
                    form.Controls.Find("txtPassword", true)[0].Text = "proxypass";
                    ((CheckBox)form.Controls.Find("chkPassword", true)[0]).Checked = true;
                    ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                }).Length);
                // The next inquiry gets 407 again and retries with the stored user, without asking.
                Assert.Equal(2, Balance(null).Length);
            }
            finally
            {
                File.WriteAllText(Host.Ini, original);
                WebRequest.DefaultWebProxy = proxy;
                File.Delete(proxyInfo);
                WithCA(ca => ca.ManageClientCert("1", "", ""));
                CAJobsTests.Remove(CAJobsTests.Find(serial));
            }
        }

        /// <summary>Balance of the stand-in's customer; the sign-in, when it opens, is answered with the action.</summary>
        private static string[] Balance(Action<Form> signIn)
        {
            EBConnectAPI eb = Session.Open("0002", "1000", "880012345", "2468");
            Answer(Await(Notice), Ok);
            return Session.Run(eb, (api, path) =>
            {
                api.Execute(path);
                Form form = Await("ProxyInfoForm", signIn == null ? 3000 : 30000);
                Assert.Equal(signIn == null, form == null);
                if (form != null)
                {
                    Answer(form, signIn);
                }
            });
        }

        private static T WithCA<T>(Func<CAConnectAPI, T> job)
        {
            T result = default(T);
            WithCA(ca => { result = job(ca); });
            return result;
        }

        private static void WithCA(Action<CAConnectAPI> job)
        {
            CAJobsTests.Run(ca =>
            {
                Answer(Await(Notice), Ok);
                job(ca);
            });
        }

        private static void Ok(Form box)
        {
            box.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        }

        /// <summary>Answers on the form's own thread and waits until it has closed.</summary>
        private static void Answer(Form form, Action<Form> answer)
        {
            form.Invoke((MethodInvoker)(() => answer(form)));
            while (!form.IsDisposed && form.Visible)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>The first visible form whose type name or title starts with the name, opened on any thread; null when none opens in time.</summary>
        private static Form Await(string name, int milliseconds = 30000)
        {
            for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < milliseconds; Thread.Sleep(100))
            {
                try
                {
                    Form form = Application.OpenForms.Cast<Form>()
                        .FirstOrDefault(f => f.Visible && (f.GetType().Name.StartsWith(name) || f.Text == name));
                    if (form != null)
                    {
                        return form;
                    }
                }
                catch (InvalidOperationException)
                {
                    // The list changed while it was read: read it again.
                }
            }
            return null;
        }
    }
}
