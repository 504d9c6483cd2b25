/*
 * Tests transfer jobs that take two steps on one API. Execute sends a request and leaves Online at
 * 3 with a confirmation file. Confirm with "1" and the approval password then completes the
 * request, and Confirm with "2" abandons it. Call runs each step without closing the API, so one
 * API covers both steps. Balance reads the account with a separate session before and after, to
 * prove what moved. Cancel, Claim and check points are tested on the same account.
 */
using System;
using System.Linq;
using Xunit;

namespace Garvavan.Evvero.EBConnect.Tests
{
    /// <summary>
    /// Transfers, multi-transfers, Cancel, Claim and check points against the bank stand-in
    /// (bank-data.txt: account 001-1234567 transfer password 2222, approval 3333; payees toNo 1 in
    /// bank 0001 and 2 in bank 0002, fees 110 / 330; multi-transfer requests 101 and 102).
    /// </summary>
    [Collection("host")]
    public class TransferJobsTests : IClassFixture<FileTransmissionTests.Certificate>
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this clearing runs before each one.
        /// </summary>
        public TransferJobsTests()
        {
            // A transfer that an earlier run left waiting would stop every Execute of the account.
            Session.Run(Session.Open("0001"), (eb, path) => eb.CheckPointClear(path));
        }

        [Fact]
        public void TransferConfirmedMovesTheAmount()
        {
            // Read with its own session before the transfer starts.
            long before = Balance();
            EBConnectAPI eb = Session.Open("0001", "7100");
            try
            {
                // Sends to payee 1 with transfer password 2222, amount 10000 and a text. Online 3
                // shows the request is waiting for Confirm.
                string[] confirmation = Call(eb, path => eb.Execute(path, "1", "2222", "10000", "ﾃｽﾄ"));
                Assert.Equal(3, eb.Online);
                Assert.Contains("\tｻﾝﾌﾟﾙﾃﾞﾝｷ(ｶ\t第一テスト銀行\t駅前支店\t2\t7654321\t", confirmation[0]);
                string[] result = Call(eb, path => eb.Confirm(path, "1", "3333"));
                Assert.Equal("00000000", eb.ResultCode);
                Assert.Equal(1, eb.Online);
                // Field 15 of the result row is the status, 完了 here.
                Assert.Equal("完了", result[0].Split('\t')[15]);
            }
            finally
            {
                eb.Close();
            }
            // The balance falls by the amount plus the 110 fee for a payee in bank 0001: 10000 +
            // 110.
            Assert.Equal(before - 10000 - 110, Balance());
        }

        [Fact]
        public void TransferResultListsTheTransferDone()
        {
            EBConnectAPI eb = Session.Open("0001", "7100");
            string[] done;
            try
            {
                Call(eb, path => eb.Execute(path, "2", "2222", "3000", "ｹｯｶ"));
                // Payee 2 is in bank 0002. The confirmed row's fields 12, 13 and 14 become the
                // query arguments for service 7300.
                done = Call(eb, path => eb.Confirm(path, "1", "3333"))[0].Split('\t');
            }
            finally
            {
                eb.Close();
            }
            // Fields 12 and 13 are joined into the first argument and field 14 is the second. The
            // listed row must carry all three, along with the payee name and the 3000 amount.
            string[] rows = Session.Run(Session.Open("0001", "7300"), (api, path) => api.Execute(path, done[12] + done[13], done[14]));
            Assert.Contains(rows, r => r.Contains("\t" + done[12] + "\t" + done[13] + "\t" + done[14] + "\t") && r.Contains("\tﾔﾏﾀﾞ ﾀﾛｳ\t") && r.Contains("\t3000\t"));
        }

        [Fact]
        public void MultiTransferConfirmedIsApproved()
        {
            EBConnectAPI eb = Zengin("8700");
            try
            {
                // Takes the transfer password, request 101 and "1". Fields 11 to 13 of the
                // confirmation hold the request number, 未承認 and the kind.
                string[] confirmation = Call(eb, path => eb.Execute(path, "2222", "101", "1"));
                Assert.Equal(3, eb.Online);
                Assert.Equal(new[] { "101", "未承認", "総合振込" }, confirmation[0].Split('\t').Skip(11).Take(3));
                string[] result = Call(eb, path => eb.Confirm(path, "1", "3333"));
                // After Confirm, the same request shows 承認済 and the API is back at Online 1.
                Assert.Equal(new[] { "101", "承認済" }, result[0].Split('\t').Skip(11).Take(2));
                Assert.Equal(1, eb.Online);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>The requests accepted yesterday come one a reply; their reports are appended to one file.</summary>
        [Fact]
        public void MultiTransferResultWritesTheRequestsOfTheDay()
        {
            // Asks for yesterday's requests. Both 101 and 102 must appear, and one of the rows
            // must be 金額 98000.
            string[] rows = Session.Run(Zengin("8800"), (eb, path) => eb.Execute(path, "2222", Session.Month(-1), Session.Day(-1), "1"));
            Assert.Equal(new[] { "依頼番号\t101", "依頼番号\t102" }, rows.Where(r => r.StartsWith("依頼番号")));
            Assert.Contains("金額\t98000", rows);
        }

        [Fact]
        public void CancelStopsTheRunningExecute()
        {
            EBConnectAPI eb = Session.Open("0001", "1000");
            try
            {
                // Cancel is called right after Execute, before Call's wait. Cancel itself reports
                // "00000000", and no file is written.
                Assert.Null(Call(eb, path =>
                {
                    eb.Execute(path);
                    eb.Cancel();
                    Assert.Equal("00000000", eb.ResultCode);
                }));
                // The job ends with 10000002 and Online returns to 1.
                Assert.Equal("10000002", eb.ResultCode);
                Assert.Equal(1, eb.Online);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>
        /// A result that cannot be written (/proc exists, but nothing can be made in it) is held:
        /// Online 9, Execute refused, until Claim writes it elsewhere.
        /// </summary>
        [Fact]
        public void ClaimWritesTheResultThatWasHeld()
        {
            EBConnectAPI eb = Session.Open("0001", "1000");
            try
            {
                // The path Call offers is ignored, so the result goes to /proc, where it cannot be
                // written. The API then holds it.
                Call(eb, path => eb.Execute("/proc/ebconnect-tests.txt"));
                Assert.Equal("14300003", eb.ResultCode);
                Assert.Equal(9, eb.Online);
                // While a result is held, Execute is refused with 14000000 and writes no file.
                Assert.Null(Call(eb, path => eb.Execute(path)));
                Assert.Equal("14000000", eb.ResultCode);
                // Claim writes the held balance result to the new path and returns Online to 1.
                // Field 10 of its row is account 1234567.
                string[] rows = Call(eb, path => eb.Claim(path));
                Assert.Equal("00000000", eb.ResultCode);
                Assert.Equal(1, eb.Online);
                Assert.Equal("1234567", rows[0].Split('\t')[10]);
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void CheckPointListsThenClearsATransferLeftWaiting()
        {
            EBConnectAPI eb = Session.Open("0001", "7100");
            // The transfer is left at Online 3 and the API is closed without Confirm, so a check
            // point remains for a new API to find.
            Call(eb, path => eb.Execute(path, "1", "2222", "1000", ""));
            Assert.Equal(3, eb.Online);
            eb.Close();
            eb = Session.Open("0001", "7100");
            try
            {
                string[] listed = Call(eb, path => eb.GetCheckPointList(path));
                Assert.Contains(listed, r => r.StartsWith("チェックポイント情報\t0001\t1\t001\t1234567\t") && r.Contains("\t7100\t"));
                // CheckPointClear writes the same rows it clears. After that, the list writes no
                // file and reports 15500001.
                Assert.Equal(listed, Call(eb, path => eb.CheckPointClear(path)));
                Assert.Null(Call(eb, path => eb.GetCheckPointList(path)));
                Assert.Equal("15500001", eb.ResultCode);
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void ConfirmIsRefusedUnlessATransferWaits()
        {
            EBConnectAPI eb = Session.Open("0001", "7100");
            try
            {
                // No transfer is waiting on this API, so Confirm writes nothing and reports
                // 14500001.
                Assert.Null(Call(eb, path => eb.Confirm(path, "1", "3333")));
                Assert.Equal("14500001", eb.ResultCode);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>A wrong approval password leaves the transfer waiting; intention 6 then abandons it.</summary>
        [Fact]
        public void ConfirmRefusedWaitsThenIntentionSixAbandons()
        {
            long before = Balance();
            EBConnectAPI eb = Session.Open("0001", "7100");
            try
            {
                Call(eb, path => eb.Execute(path, "2", "2222", "5000", ""));
                // A wrong approval password gives 20000009 but keeps Online at 3, so the same API
                // can call Confirm again.
                Call(eb, path => eb.Confirm(path, "1", "0000"));
                Assert.Equal("20000009", eb.ResultCode);
                Assert.Equal(3, eb.Online);
                // Confirm with "2" needs no password. Its result row shows 中止, and the balance is
                // unchanged afterwards.
                string[] result = Call(eb, path => eb.Confirm(path, "2"));
                Assert.Equal("中止", result[0].Split('\t')[15]);
                Assert.Equal(1, eb.Online);
            }
            finally
            {
                eb.Close();
            }
            Assert.Equal(before, Balance());
        }

        /// <summary>
        /// Runs a step without closing, so the caller owns Close; the result is null when the step
        /// wrote no file.
        /// </summary>
        private static string[] Call(EBConnectAPI eb, Action<string> call) => Session.Run(eb, (api, path) => call(path), false);

        /// <summary>
        /// Field 15 of the first balance row of 001-1234567. If the job writes no file, indexing
        /// the null result throws.
        /// </summary>
        private static long Balance() => long.Parse(Session.Run(Session.Open("0001", "1000"), (eb, path) => eb.Execute(path))[0].Split('\t')[15]);

        /// <summary>The multi-transfer services: Zengin content, terminal type E, no access point.</summary>
        private static EBConnectAPI Zengin(string serviceCd)
        {
            EBConnectAPI eb = Session.Open("0001", serviceCd);
            eb.ContentCode = "00030001";
            // Access point 00 replaces the 01 set by Session.Open.
            eb.AccessPointNo = "00";
            eb.TermType = "E";
            return eb;
        }
    }
}
