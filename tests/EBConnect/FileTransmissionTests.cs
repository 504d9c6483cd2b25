using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Garvavan.Evvero.EBConnect.Tests
{
    /// <summary>
    /// File transmission (ExecuteZ, ConfirmZ, GetResultZ, CheckPointZ) against the bank stand-in, for
    /// the file-transmission customer of its data (centre 0123456, password PASS01, bank 0001 whose
    /// centre is 9990001, token TK0001), with the CONFIG.BIZ / ORDER.BIZ / data files a host writes.
    /// </summary>
    [Collection("host")]
    public class FileTransmissionTests : IClassFixture<FileTransmissionTests.Certificate>
    {
        private static readonly Encoding ShiftJis = Encoding.GetEncoding(932);

        private readonly Host host;

        public FileTransmissionTests(Host host)
        {
            this.host = host;
            EBConnectAPI eb = Open();
            try
            {
                // A check point that an earlier run left would stop every send.
                ClearCheckPoint(eb);
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void ExecuteZSendDeliversTheFile()
        {
            string dir = Folders("Z210", SendFile());
            EBConnectAPI eb = Open();
            try
            {
                byte[] tcb = Tcb("F5", dir);
                Assert.Equal(0, eb.ExecuteZ(ref tcb));
                Wait(eb);
                tcb = Tcb("F6", dir);
                Assert.Equal(2, eb.ExecuteZ(ref tcb));
                Assert.Equal("0540000000005", Status(tcb, 28, 13));
                Assert.Equal(new[] { "00000000" }, Host.ReadLines(Path.Combine(dir, "out", "STATUS.BIZ")).Skip(1));
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void ExecuteZInquiryWritesTheReturnedFile()
        {
            string data = Host.NewPath("received.dat");
            string dir = Folders("Z110", data, "00200");
            EBConnectAPI eb = Open();
            try
            {
                byte[] tcb = Tcb("F5", dir);
                eb.ExecuteZ(ref tcb);
                Wait(eb);
                tcb = Tcb("F6", dir);
                eb.ExecuteZ(ref tcb);
                Assert.Equal("054", Status(tcb, 28, 3));
                byte[] received = File.ReadAllBytes(data);
                Assert.Equal(0, received.Length % 200);
                Assert.Equal((received.Length / 200).ToString("D8"), Status(tcb, 33, 8));
                Assert.Equal((byte)'1', received[0]);
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void ConfirmZWithTheTokenNumberCompletesTheSend()
        {
            string dir = Folders("Z211", SendFile());
            EBConnectAPI eb = Open();
            try
            {
                byte[] tcb = Tcb("F5", dir);
                eb.ExecuteZ(ref tcb);
                Wait(eb);
                Assert.Equal(4, eb.Online);
                byte[] block = Tcb("F5", null);
                Assert.Equal(0, eb.ConfirmZ(ref block, "1", BankServer.Server.AuthNumber("TK0001", eb.TrAuth2dCode)));
                Wait(eb);
                block = Tcb("F6", null);
                Assert.Equal(2, eb.ConfirmZ(ref block));
                Assert.Equal("05400", Status(block, 28, 5));
                Assert.Equal(1, eb.Online);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>A send left waiting for its 2-D code stays as a check point until it is cleared.</summary>
        [Fact]
        public void CheckPointZListsThenClearsAnUnfinishedSend()
        {
            LeaveUnfinished();
            EBConnectAPI eb = Open();
            try
            {
                Assert.Equal(new[] { "0001", "0123456", "Z211" }, CheckPoint(eb).Skip(1).Take(3));
                byte[] tcb = Tcb("F5", Folders("Z210", SendFile()));
                eb.ExecuteZ(ref tcb);
                Wait(eb);
                Assert.Equal("05013" + "00000000" + "00000" + "05", Status(tcb, 28, 20));
                ClearCheckPoint(eb);
                Assert.Equal("00000000", eb.ResultCode);
                eb.CheckPointZ("0", "", Host.NewPath("list.txt"));
                Assert.Equal("16100001", eb.ResultCode);
            }
            finally
            {
                eb.Close();
            }
        }

        [Fact]
        public void GetResultZFetchesTheBankStatusByAcceptId()
        {
            LeaveUnfinished();
            EBConnectAPI eb = Open();
            try
            {
                string dir = Folders("Z211", SendFile(), "00120", CheckPoint(eb)[4]);
                ClearCheckPoint(eb);
                byte[] grb = Grb("F5", dir);
                Assert.Equal(0, eb.GetResultZ(ref grb));
                Wait(eb);
                grb = Grb("F6", dir);
                Assert.Equal(2, eb.GetResultZ(ref grb));
                Assert.Equal("00000000", Status(grb, 52, 8));
                // The send was called off before its 2-D code was confirmed: not started.
                Assert.Equal("056", Status(grb, 32, 3));
                Assert.StartsWith("16000008", Host.ReadLines(Path.Combine(dir, "out", "STATUS.BIZ"))[1]);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>F5 starts (0), F6 reports (1 while running, 2 after); a bad block ends in its error fields.</summary>
        [Fact]
        public void BlockRules()
        {
            string dir = Folders("Z210", SendFile());
            EBConnectAPI eb = Open();
            try
            {
                byte[] tcb = Tcb("F5", dir);
                Assert.Equal(0, eb.ExecuteZ(ref tcb));
                byte[] poll = Tcb("F6", dir);
                Assert.Equal(1, eb.ExecuteZ(ref poll));
                Wait(eb);
                Assert.Equal(2, eb.ExecuteZ(ref poll));

                byte[] unknown = Tcb("F7", dir);
                Assert.Equal(3, eb.ExecuteZ(ref unknown));
                Assert.Equal("35012" + "00000000" + "00000" + "02", Status(unknown, 28, 20));
                byte[] noFolder = Tcb("F5", dir + "-missing");
                Assert.Equal(0, eb.ExecuteZ(ref noFolder));
                Assert.Equal("1207", Status(noFolder, 31, 2) + Status(noFolder, 46, 2));
                byte[] tooShort = ShiftJis.GetBytes("F5");
                Assert.Equal(3, eb.ExecuteZ(ref tooShort));
                byte[] confirm = Tcb("F5", dir);
                Assert.Equal(3, eb.ConfirmZ(ref confirm, "1", "12345678"));
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>The bank cannot be reached: the block and STATUS.BIZ say so, and the API is free again.</summary>
        [Fact]
        public void NetworkErrorWritesTheTransmissionError()
        {
            string dir = Folders("Z210", SendFile());
            EBConnectAPI eb = Open();
            try
            {
                byte[] tcb = Tcb("F5", dir);
                host.WithBankDown(() =>
                {
                    eb.ExecuteZ(ref tcb);
                    Wait(eb);
                });
                Assert.Equal("05015", Status(tcb, 28, 5));
                Assert.Equal(Status(tcb, 28, 20), Host.ReadLines(Path.Combine(dir, "out", "STATUS.BIZ"))[0].Substring(2, 20));
                Assert.StartsWith("17", Host.ReadLines(Path.Combine(dir, "out", "STATUS.BIZ"))[1]);
                Assert.Equal(1, eb.Online);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>Sends a 2-D code file and closes while it waits for ConfirmZ.</summary>
        private static void LeaveUnfinished()
        {
            EBConnectAPI eb = Open();
            try
            {
                byte[] tcb = Tcb("F5", Folders("Z211", SendFile()));
                eb.ExecuteZ(ref tcb);
                Wait(eb);
                Assert.Equal(4, eb.Online);
            }
            finally
            {
                eb.Close();
            }
        }

        /// <summary>The last record of the check point list: bank, centre, service, acceptID, ...</summary>
        private static string[] CheckPoint(EBConnectAPI eb)
        {
            string list = Host.NewPath("list.txt");
            eb.CheckPointZ("0", "", list);
            return Host.ReadLines(list).Last().Split('\t');
        }

        private static void ClearCheckPoint(EBConnectAPI eb)
        {
            eb.BankCode = "0001";
            eb.ServiceCode = "Z211";
            eb.CheckPointZ("1", ShiftJis.GetBytes("0123456"), Host.NewPath("cleared.txt"));
        }

        private static EBConnectAPI Open()
        {
            EBConnectAPI eb = new EBConnectAPI();
            eb.ClientVersion = Host.ClientVersion;
            eb.ContentCode = "00030001";
            return eb;
        }

        private static void Wait(EBConnectAPI eb)
        {
            while (eb.Online == 2)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>A TCB: function id, the bank's and the customer's centre codes, password, file key, status fields, then the search path ending in NUL.</summary>
        private static byte[] Tcb(string functionId, string dir)
        {
            return ShiftJis.GetBytes(functionId + "9990001" + "0123456" + "PASS01" + "FILE01" + new string('0', 20) + (dir == null ? "" : dir + "\0"));
        }

        /// <summary>A GRB: function id, block information, timer (blank), status and result fields, then the search path ending in NUL.</summary>
        private static byte[] Grb(string functionId, string dir)
        {
            return ShiftJis.GetBytes(functionId + new string(' ', 30) + new string('0', 28) + dir + "\0");
        }

        private static string Status(byte[] block, int start, int length)
        {
            return ShiftJis.GetString(block, start, length);
        }

        /// <summary>CONFIG.BIZ (access point, output folder) and ORDER.BIZ (bank, service, record layout, acceptID, data file) in a new folder.</summary>
        private static string Folders(string service, string dataFile, string recLength = "00120", string acceptId = "")
        {
            string dir = Path.GetDirectoryName(Host.NewPath("ORDER.BIZ"));
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            File.WriteAllBytes(Path.Combine(dir, "CONFIG.BIZ"), ShiftJis.GetBytes(
                ("F1" + "0312345678".PadRight(11) + "127.0.0.1".PadRight(128)).PadRight(254) + "\r\n" + Path.Combine(dir, "out") + "\0"));
            File.WriteAllBytes(Path.Combine(dir, "ORDER.BIZ"), ShiftJis.GetBytes(
                ("F2" + "0001" + service + "1" + recLength + "00001" + "0" + "00125" + "01" + "FILE01".PadRight(29) + "00" + "00000" + "00000"
                    + acceptId.PadRight(20)).PadRight(126) + "\r\n" + dataFile + "\0"));
            return dir;
        }

        /// <summary>A transfer file of 120-byte records: header, two transfers (amount at 80-89), trailer, end.</summary>
        private static string SendFile()
        {
            string path = Host.NewPath("send.dat");
            File.WriteAllText(path, string.Concat(new[]
            {
                "1210" + "1234567890" + "TESTSHOJI",
                "2" + "0001".PadRight(19) + "002".PadRight(18) + "    1" + "7654321" + "SAMPLE DENKI".PadRight(30) + "0000050000",
                "2" + "0002".PadRight(19) + "010".PadRight(18) + "    1" + "1112223" + "YAMADA TARO".PadRight(30) + "0000023000",
                "8" + "000002" + "000000073000",
                "9",
            }.Select(r => r.PadRight(120))), Encoding.ASCII);
            return path;
        }

        /// <summary>
        /// A client certificate (the CA stand-in issues it) bound to the three content codes while the
        /// class runs: the client sends nothing to the bank without one. Unbound and removed after.
        /// </summary>
        public sealed class Certificate : IDisposable
        {
            private string serial;

            public Certificate()
            {
                CAJobsTests.Run(ca => serial = CAJobsTests.Issue(ca));
            }

            public void Dispose()
            {
                CAJobsTests.Run(ca => ca.ManageClientCert("1", "", ""));
                CAJobsTests.Remove(CAJobsTests.Find(serial));
            }
        }
    }
}
