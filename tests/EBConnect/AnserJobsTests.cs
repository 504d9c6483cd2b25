/*
 * Runs the EBConnectAPI download, balance and details jobs from start to finish and checks the
 * tab-separated rows that each job writes. Session.Open builds an API set for a bank, an optional
 * service and an account. Session.Run hands the job a fresh output path, polls until Online leaves
 * 2, reads the written file and closes the API. Tests that read properties after the job pass
 * close as false and close the API in their own finally. Membership in the "host" collection keeps
 * these tests from running in parallel with the other host tests, which share the same ini file
 * and server.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Garvavan.Evvero.EBConnect.Tests
{
    /// <summary>
    /// The bank-master downloads, balance and details against the bank stand-in (bank-data.txt:
    /// bank 0001 account 001-1234567 login 1111; bank 0002 customer 880012345 password 2468).
    /// </summary>
    [Collection("host")]
    public class AnserJobsTests : IClassFixture<FileTransmissionTests.Certificate>
    {
        /// <summary>
        /// Supplied by the "host" collection fixture. In this class only the same-day cache test
        /// uses it, through WithBankDown.
        /// </summary>
        private readonly Host host;

        public AnserJobsTests(Host host)
        {
            this.host = host;
        }

        [Fact]
        public void GetBankListWritesTheBanks()
        {
            string[] rows = Session.Run(Session.Open("0001"), (eb, path) => eb.GetBankList(path));
            // Each row is tagged by its first field. Only the BCD rows are compared, and in order.
            // The SCD row is matched whole.
            Assert.Equal(new[] { "BCD\t0001\t第一テスト銀行", "BCD\t0002\tテスト信用金庫" }, rows.Where(r => r.StartsWith("BCD")));
            Assert.Contains("SCD\t20\t0000\t2400\t0000\t2400\t0000\t2400\t0000\t2400\t0000\t2400", rows);
        }

        [Fact]
        public void GetServiceListWritesTheServicesOfTheBank()
        {
            string[] rows = Session.Run(Session.Open("0001"), (eb, path) => eb.GetServiceList(path));
            // The third field of each row is the service code. The expected string keeps the order
            // in which the rows were written, not a sorted order: 4700 comes before 3100 and Z520
            // before Z210.
            Assert.Equal("1000 1100 1200 1300 2000 2100 2500 2600 2700 4700 3100 7100 7600 8600 7300 7900 8300 8700 8800 Z110 Z120 Z520 Z210 Z211 Z610",
                string.Join(" ", rows.Select(r => r.Split('\t')[2])));
        }

        [Fact]
        public void GetMenuInfoWritesTheServicesAndNamesTheBank()
        {
            EBConnectAPI eb = Session.Open("0002");
            // close is false so that BankName and BankServiceName can still be read after the job.
            // The finally block below closes the API even when an assertion fails.
            string[] rows = Session.Run(eb, (api, path) => api.GetMenuInfo(path), false);
            try
            {
                Assert.Equal(new[] { "1000", "2000" }, rows.Select(r => r.Split('\t')[2]));
                Assert.Equal("テスト信用金庫", eb.BankName);
                Assert.Equal("テスト信金ＥＢ", eb.BankServiceName);
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void GetInputItemListWritesTheItemsOfTheService()
        {
            // The input items are read from the second field of each row. Service 4700 asks for
            // four dates: the month and day that start the range, then the month and day that end
            // it.
            string[] rows = Session.Run(Session.Open("0001", "4700"), (eb, path) => eb.GetInputItemList(path));
            Assert.Equal(new[] { "照会開始日（月）", "照会開始日（日）", "照会終了日（月）", "照会終了日（日）" }, rows.Select(r => r.Split('\t')[1]));
        }

        [Fact]
        public void BalanceWritesOneRowAnAccount()
        {
            // Customer 880012345 of bank 0002 gets one row for each account. Field 10 holds the
            // account number and field 15 the amount shown.
            string[] rows = Session.Run(Session.Open("0002", "1000", "880012345", "2468"), (eb, path) => eb.Execute(path));
            Assert.Equal(new[] { "1112223\t500000", "1112224\t1000000" }, rows.Select(r => r.Split('\t')).Select(f => f[10] + "\t" + f[15]));
        }

        /// <summary>EBConnect.ini's heading may stand between blanks; its test-mode addresses still apply.</summary>
        [Fact]
        public void BalanceReadsAnIndentedModeHeading()
        {
            // Host.Ini is shared by every test in the collection. The original text is kept so
            // that finally can restore it even when the job or the assertion fails.
            string original = File.ReadAllText(Host.Ini);
            // Surrounds the heading with two leading blanks and a trailing tab; nothing else in
            // the file changes.
            File.WriteAllText(Host.Ini, original.Replace("[MODE]", "  [MODE]\t"));
            try
            {
                // Two rows, the same count as BalanceWritesOneRowAnAccount, show that the
                // test-mode section was still found.
                Assert.Equal(2, Session.Run(Session.Open("0002", "1000", "880012345", "2468"), (eb, path) => eb.Execute(path)).Length);
            }
            finally
            {
                File.WriteAllText(Host.Ini, original);
            }
        }

        [Fact]
        public void DetailsWritesTheRowsOfTheRange()
        {
            // The range runs from 12 days ago to 5 days ago. Month and Day format today plus the
            // offset as two zero-padded digits, so a range that crosses a month end still gives
            // valid arguments.
            string[] rows = Session.Run(Session.Open("0001", "4700"), (eb, path) => eb.Execute(path, Session.Month(-12), Session.Day(-12), Session.Month(-5), Session.Day(-5)));
            // Detail rows carry the kind in field 12 and the amount in field 19. The 合計 row's
            // 380000 equals 300000 + 80000, the two 入金 rows.
            Assert.Equal(new[] { "出金\t50000", "振込入金\t300000", "振込\t45000", "取立入金\t80000" },
                rows.Where(r => r.StartsWith("明細")).Select(r => r.Split('\t')).Select(f => f[12] + "\t" + f[19]));
            Assert.Contains(rows, r => r.StartsWith("合計") && r.Split('\t')[19] == "380000");
        }

        /// <summary>Ten rows come in two replies of five (SET PAGE 5) and end up in one file, in order.</summary>
        [Fact]
        public void DetailsInSeveralRepliesMakeOneFile()
        {
            // The range runs from 40 days ago to yesterday. Field 13 numbers the detail rows, so
            // 001 through 010 proves that the rows of both replies appear exactly once and in
            // order.
            string[] rows = Session.Run(Session.Open("0001", "4700"), (eb, path) => eb.Execute(path, Session.Month(-40), Session.Day(-40), Session.Month(-1), Session.Day(-1)));
            Assert.Equal(Enumerable.Range(1, 10).Select(n => n.ToString("D3")), rows.Where(r => r.StartsWith("明細")).Select(r => r.Split('\t')[13]));
        }

        [Fact]
        public void DetailsOfARangeWithoutRowsWriteTheRemark()
        {
            // The range from 30 to 25 days ago holds no detail rows. The file still exists and
            // carries the message in field 28 of its 備考 row.
            string[] rows = Session.Run(Session.Open("0001", "4700"), (eb, path) => eb.Execute(path, Session.Month(-30), Session.Day(-30), Session.Month(-25), Session.Day(-25)));
            Assert.Contains(rows, r => r.StartsWith("備考") && r.Split('\t')[28] == "該当する明細はありません");
        }

        [Fact]
        public void FormatPropertiesAddTitlesQuotesAndCommas()
        {
            EBConnectAPI eb = Session.Open("0001", "4700");
            // Each format property is set to 1. The output then uses commas between fields and
            // quotes around them, and starts with three heading rows (title, attribute, length).
            // That pushes the first item row to index 3.
            eb.ItemDelimitter = 1;
            eb.DoubleQuotation = 1;
            eb.ItemTitle = 1;
            eb.ItemAttribute = 1;
            eb.ItemLength = 1;
            string[] rows = Session.Run(eb, (api, path) => api.GetInputItemList(path));
            Assert.StartsWith("\"項目名称\",", rows[0]);
            Assert.StartsWith("\"属性情報\",", rows[1]);
            Assert.StartsWith("\"項目長\",", rows[2]);
            Assert.StartsWith("\"入力項目情報\",\"照会開始日（月）\",", rows[3]);
        }

        [Fact]
        public void WrongPasswordEndsInTheBanksResultCode()
        {
            EBConnectAPI eb = Session.Open("0001", "1000");
            eb.Password = "9999";
            // With a wrong password no file is written, so Run returns null. close is false so
            // that the result properties stay readable afterwards.
            Assert.Null(Session.Run(eb, (api, path) => api.Execute(path), false));
            try
            {
                Assert.Equal("20000004", eb.ResultCode);
                Assert.Equal("暗証番号に誤りがあります", eb.ResultMessage);
                // Online is back at 1 after the failure, the same state the tests see after a
                // completed job.
                Assert.Equal(1, eb.Online);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>The bank's services are downloaded once a day: a second list needs no server.</summary>
        [Fact]
        public void ServiceListOfTheSameDayIsNotDownloadedAgain()
        {
            // The first call downloads the service list and keeps it for the day.
            Session.Run(Session.Open("0001"), (eb, path) => eb.GetServiceList(path));
            // Declared outside the lambda because the lambda assigns it.
            string[] rows = null;
            // The second call runs inside WithBankDown and must still yield the 25 codes listed in
            // GetServiceListWritesTheServicesOfTheBank.
            host.WithBankDown(() => rows = Session.Run(Session.Open("0001"), (eb, path) => eb.GetServiceList(path)));
            Assert.Equal(25, rows.Length);
        }
    }

    /// <summary>An EBConnectAPI set for an account of the stand-in's data, and a call run to its end.</summary>
    internal static class Session
    {
        /// <summary>The account is "branch-account" or a customer number.</summary>
        public static EBConnectAPI Open(string bankCd, string serviceCd = null, string account = "001-1234567", string pwd = "1111")
        {
            // Builds the API without starting a job; Run or the caller starts one.
            EBConnectAPI eb = new EBConnectAPI();
            eb.ClientVersion = Host.ClientVersion;
            eb.BankCode = bankCd;
            // Every session uses access point 01. Zengin overrides this with 00.
            eb.AccessPointNo = "01";
            // "001-1234567" splits into branch 001 and account 1234567. A value with no dash, such
            // as 880012345, becomes CustomerNo. So does a value with more than one dash.
            string[] no = account.Split('-');
            if (no.Length == 2)
            {
                eb.BranchCode = no[0];
                eb.AccountNo = no[1];
            }
            else
            {
                eb.CustomerNo = account;
            }
            eb.Password = pwd;
            // A null service leaves ServiceCode unset, as the bank-level lists need.
            if (serviceCd != null)
            {
                eb.ServiceCode = serviceCd;
            }
            return eb;
        }

        /// <summary>
        /// Calls with a new file path, waits while Online is 2, and returns the file's rows (null when
        /// none was written); closes the API unless asked not to.
        /// </summary>
        public static string[] Run(EBConnectAPI eb, Action<EBConnectAPI, string> call, bool close = true)
        {
            try
            {
                // Each call writes to its own new path, so an existing file can only come from
                // this call.
                string path = Host.NewPath("out.txt");
                call(eb, path);
                // Polls every 50 ms with no time limit; a job that stays at Online 2 holds the
                // test.
                Wait(eb);
                // Returns null rather than an empty array when the job wrote no file. Tests use
                // that null to tell a refused or failed job from an empty result.
                return File.Exists(path) ? Host.ReadLines(path) : null;
            }
            finally
            {
                // The finally block closes the API even when the job or the wait throws, unless
                // the caller keeps it open to read its properties.
                if (close)
                {
                    eb.Close();
                }
            }
        }

        public static void Wait(EBConnectAPI eb)
        {
            while (eb.Online == 2)
            {
                Thread.Sleep(50);
            }
        }

        public static string Month(int days) => DateTime.Today.AddDays(days).ToString("MM");

        public static string Day(int days) => DateTime.Today.AddDays(days).ToString("dd");
    }
}
