// Stands in for the bank's electronic-banking SOAP server that 002 WebReferences/EbsrvService talks
// to through Business/Net/EBServiceWrapper and EBServiceProxy: SOAP 1.1 document/literal, one
// endpoint, the nine operations download, cancel, balance, details, transfer, transferResult,
// multiTransfer, multiTransferResult and fileTransmit, answered in the telegram order the
// Business/Control controllers follow (out-of-order telegrams get the error telegram). It listens on
// http://127.0.0.1:<port>/ (any path) and computes every answer from bank-data.txt in the data
// folder (banks, services, accounts, history, payees, multi-transfer requests, file-transmission
// customers; the format is described at the top of that file) and from what happened since it
// started: sessions (cookie SessionID), transfers by acceptNo, requests by requestNo and
// file-transmission jobs by acceptID, whose sent files it keeps in <dataFolder>/state/.
// A request that comes in as an HTTP proxy request (absolute URI in the request line, i.e. a
// client whose proxy setting points here; Mono never proxies a loopback URL, so such a client
// uses a URL whose host is not loopback) must carry the PROXY credentials of the data in
// Proxy-Authorization, or gets 407; it is then answered by this server itself.
// A 2-D code stands for its transaction; the number a token of the account's serial shows for
// it is AuthNumber (HMAC-SHA256 keyed by the serial, 8 digits, the CA stand-in's token rule), which
// Confirm (8600) / ConfirmZ (Z211, Z611) send back.
// Run: mono BankServer.exe <port> [dataFolder]   (dataFolder defaults to the exe's folder)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace BankServer
{
    public sealed class Server : IDisposable
    {
        private const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string XSI = "http://www.w3.org/2001/XMLSchema-instance";
        private const string XMIME = "http://www.w3.org/2005/05/xmlmime";
        private const string OK = "00000000";
        // The bank's own result codes (8 characters, as the client checks).
        private const string E_ORDER = "20000001", E_SERVICE = "20000002", E_ACCOUNT = "20000003",
            E_PWD = "20000004", E_PAYEE = "20000005", E_AMOUNT = "20000006", E_FUNDS = "20000007",
            E_ACCEPT = "20000008", E_APPROVAL = "20000009", E_TRAUTH = "20000010", E_REQUEST = "20000011",
            E_DATE = "20000012", Z_CENTER = "71112010", Z_FILE = "71114020", Z_JOB = "71115030",
            Z_ORDER = "71119990", Z_TRAUTH = "71116040";
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);
        private static readonly string[] Starts = { "101110", "102110", "103110", "104110", "105110", "106110", "300110", "301110", "201110", "202110" };

        private readonly object sync = new object();
        private readonly TcpListener listener;
        private readonly Thread acceptor;
        private readonly string stateFolder;
        private readonly DateTime loadDay = DateTime.Today;
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private readonly Dictionary<string, Bank> banks = new Dictionary<string, Bank>();
        private readonly List<Account> accounts = new List<Account>();
        private readonly List<Payee> payees = new List<Payee>();
        private readonly List<MultiReq> requests = new List<MultiReq>();
        private readonly Dictionary<string, string[]> centres = new Dictionary<string, string[]>();
        private readonly List<Transfer> transfers = new List<Transfer>();
        private readonly Dictionary<string, Job> jobs = new Dictionary<string, Job>();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private string proxyUser, proxyPwd;
        private int jobSeq;
        private Session cur;
        private XElement q;
        private DateTime now;

        private Server(int port, string dataFolder)
        {
            Load(Path.Combine(dataFolder, "bank-data.txt"));
            stateFolder = Directory.CreateDirectory(Path.Combine(dataFolder, "state")).FullName;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptor = new Thread(Accept) { IsBackground = true };
            acceptor.Start();
        }

        public int Port { get; }

        public static void Main(string[] args)
        {
            string folder = args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory;
            using (Server server = Start(int.Parse(args[0]), folder))
            {
                Console.WriteLine("bank server on http://127.0.0.1:" + server.Port + "/ (data " + folder + ")");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>Starts a server on 127.0.0.1:port (0 = any free port) with bank-data.txt of the folder.</summary>
        public static Server Start(int port, string dataFolder) => new Server(port, dataFolder);

        /// <summary>The number a token of this serial shows for a 2-D code.</summary>
        public static string AuthNumber(string tokenSerial, byte[] twodCode)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(tokenSerial ?? "")))
                return (BitConverter.ToUInt64(hmac.ComputeHash(twodCode), 0) % 100000000UL).ToString("D8");
        }

        public void Stop()
        {
            listener.Stop();
            acceptor.Join(2000);
        }

        public void Dispose() => Stop();

        #region HTTP
        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    var head = new List<byte>();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        head.Add((byte)b);
                        if (head.Count >= 4 && head[head.Count - 1] == '\n' && head[head.Count - 2] == '\r' && head[head.Count - 3] == '\n') break;
                    }
                    string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length == 0) return;
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (string line in lines.Skip(1))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    // Only the request target is taken from the request line. The method is never
                    // checked, so any method reaches the same handling, not just the POST that
                    // SOAP 1.1 over HTTP uses, and the path does not select an endpoint.
                    string target = lines[0].Split(' ').ElementAtOrDefault(1) ?? "/";
                    if (headers.TryGetValue("Expect", out string expect) && expect.ToLowerInvariant().Contains("100-continue"))
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n", new byte[0]);
                    // The body length comes only from Content-Length. A request sent with
                    // Transfer-Encoding chunked, which every HTTP/1.1 recipient must be able to
                    // read, is taken here as an empty body, so parsing it fails and the client
                    // gets the 500 fault.
                    headers.TryGetValue("Content-Length", out string lengthText);
                    byte[] body = new byte[int.TryParse(lengthText, out int length) ? length : 0];
                    for (int read = 0, n; read < body.Length && (n = stream.Read(body, read, body.Length - read)) > 0; read += n) { }

                    headers.TryGetValue("Proxy-Authorization", out string proxyAuth);
                    if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && proxyUser != null
                        && proxyAuth != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(proxyUser + ":" + proxyPwd)))
                    {
                        Console.WriteLine("proxy request without the proxy credentials: 407");
                        Write(stream, "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"BankServer\"\r\nConnection: close\r\nContent-Length: 0\r\n\r\n", new byte[0]);
                        return;
                    }
                    headers.TryGetValue("Cookie", out string cookies);
                    string status = "200 OK", setCookie = null;
                    byte[] answer;
                    try
                    {
                        answer = Answer(body, cookies, out setCookie);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("fault: " + e.Message);
                        status = "500 Internal Server Error";
                        answer = Fault(e.Message);
                    }
                    Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nConnection: close\r\nContent-Length: " + answer.Length + "\r\n"
                        + (setCookie == null ? "" : "Set-Cookie: SessionID=" + setCookie + "; Path=/\r\n") + "\r\n", answer);
                }
                catch (IOException) { }
            }
        }

        private static void Write(Stream stream, string head, byte[] body)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static byte[] Fault(string message)
        {
            // Every failure is reported with faultcode soapenv:Client, including exceptions raised
            // by this server's own data handling. SOAP 1.1 defines soapenv:Server for faults that
            // the message did not cause.
            return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"" + SOAP + "\"><soapenv:Body><soapenv:Fault>"
                + "<faultcode>soapenv:Client</faultcode><faultstring>" + SecurityElementEscape(message) + "</faultstring></soapenv:Fault></soapenv:Body></soapenv:Envelope>");
        }

        private static string SecurityElementEscape(string s) => System.Security.SecurityElement.Escape(s ?? "");
        #endregion

        #region SOAP
        /// <summary>Reads the envelope, runs the operation in the caller's session and writes the answer.</summary>
        private byte[] Answer(byte[] body, string cookies, out string setCookie)
        {
            // Only the first child of Body is read. A SOAP Header is skipped, including entries
            // marked mustUnderstand, without the fault that SOAP 1.1 requires for a mandatory
            // header that is not understood.
            XElement request = XDocument.Parse(Encoding.UTF8.GetString(body)).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            string op = request.Name.LocalName.EndsWith("Request") ? request.Name.LocalName.Substring(0, request.Name.LocalName.Length - 7) : request.Name.LocalName;
            string sid = (cookies ?? "").Split(';', ',').Select(c => c.Split(new[] { '=' }, 2)).Where(c => c.Length == 2 && c[0].Trim() == "SessionID").Select(c => c[1].Trim()).FirstOrDefault();
            setCookie = null;
            Node reply;
            lock (sync)
            {
                if (string.IsNullOrEmpty(sid)) sid = setCookie = Guid.NewGuid().ToString("N").ToUpperInvariant();
                if (!sessions.TryGetValue(sid, out cur)) sessions[sid] = cur = new Session();
                q = request;
                now = DateTime.Now;
                RunDueTransfers();
                string tgm = V("com", "telegramCd");
                if (tgm == "000100") reply = Cancel(sid);
                else if (!Starts.Contains(tgm) && !cur.Expect.Contains(tgm))
                    reply = tgm != null && tgm.StartsWith("20") ? End(Reply(tgm.StartsWith("201") ? "201290" : "202290", Z_ORDER, "電文の順序が誤っています"))
                        : End(Reply(tgm != null && tgm.StartsWith("3") ? "300290" : "100290", E_ORDER, "電文の順序が誤っています"));
                else
                {
                    switch (op)
                    {
                        case "download": reply = Download(tgm); break;
                        case "balance": reply = Balance(tgm); break;
                        case "details": reply = Details(tgm); break;
                        case "transfer": reply = TransferOp(tgm); break;
                        case "transferResult": reply = TransferResult(tgm); break;
                        case "multiTransfer": reply = MultiTransfer(tgm); break;
                        case "multiTransferResult": reply = MultiTransferResult(tgm); break;
                        case "fileTransmit": reply = FileTransmit(tgm); break;
                        default: throw new InvalidOperationException("unknown operation " + op);
                    }
                }
                Console.WriteLine(op + " " + tgm + " -> " + ((Node)reply["com"])["telegramCd"] + " " + ((Node)reply["com"])["resultCd"]);
            }
            var ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("soapenv", "Envelope", SOAP);
                w.WriteAttributeString("xmlns", "xsi", null, XSI);
                w.WriteStartElement("soapenv", "Body", SOAP);
                WriteNode(w, request.Name.NamespaceName, op + "Response", reply);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Members come out in name order (the declaration order of the client's classes), all in the
        /// namespace the request's body element came in.
        /// </summary>
        private static void WriteNode(XmlWriter w, string ns, string name, object value)
        {
            switch (value)
            {
                case string s:
                    w.WriteElementString(name, ns, s);
                    break;
                case byte[] bytes:
                    w.WriteStartElement(name, ns);
                    w.WriteAttributeString("xmime", "contentType", XMIME, "application/octet-stream");
                    w.WriteBase64(bytes, 0, bytes.Length);
                    w.WriteEndElement();
                    break;
                case List<Node> list:
                    foreach (Node item in list) WriteNode(w, ns, name, item);
                    break;
                case Node node:
                    w.WriteStartElement(name, ns);
                    foreach (KeyValuePair<string, object> member in node) WriteNode(w, ns, member.Key, member.Value);
                    w.WriteEndElement();
                    break;
            }
        }

        /// <summary>A request value by local names, null when absent or nil.</summary>
        private string V(params string[] path)
        {
            XElement e = q;
            foreach (string name in path) e = e?.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            return e == null || (string)e.Attribute(XName.Get("nil", XSI)) == "true" ? null : e.Value.Trim();
        }

        /// <summary>A Base64 request value as Shift-JIS text.</summary>
        private string B(params string[] path)
        {
            string v = V(path);
            return v == null ? null : Sjis.GetString(Convert.FromBase64String(v)).Trim();
        }

        private static Node N(params object[] pairs)
        {
            var node = new Node();
            for (int i = 0; i < pairs.Length; i += 2)
                if (pairs[i + 1] != null) node[(string)pairs[i]] = pairs[i + 1];
            return node;
        }

        /// <summary>The reply header: com with the request's bizID, and bizCom1 / bizCom2 echoed when sent.</summary>
        private Node Reply(string tgm, string resultCd = OK, string comInfo = null)
        {
            Node reply = N("com", N("bizID", V("com", "bizID"), "telegramCd", tgm, "resultCd", resultCd, "comInfo", comInfo,
                "contentCd", V("com", "contentCd"), "mode", V("com", "mode"), "year", now.ToString("yyyy"), "month", now.ToString("MM"),
                "day", now.ToString("dd"), "hour", now.ToString("HH"), "minute", now.ToString("mm")));
            if (q.Elements().Any(e => e.Name.LocalName == "bizCom1"))
                reply["bizCom1"] = N("bankCd", V("bizCom1", "bankCd"), "termType", V("bizCom1", "termType"), "areaNo", V("bizCom1", "areaNo"),
                    "anserInfo", resultCd == OK ? null : comInfo, "reasonCd", resultCd == OK ? null : resultCd.Substring(5));
            if (q.Elements().Any(e => e.Name.LocalName == "bizCom2"))
                reply["bizCom2"] = N("toTelNo", V("bizCom2", "toTelNo"), "toAddress", V("bizCom2", "toAddress"), "acceptID", V("bizCom2", "acceptID"));
            return reply;
        }

        /// <summary>Ends the session's conversation; only a start telegram is accepted next.</summary>
        private Node End(Node reply)
        {
            cur.Expect = new string[0];
            return reply;
        }

        private Node Expect(Node reply, params string[] next)
        {
            cur.Expect = next;
            return reply;
        }

        private Node Cancel(string sid)
        {
            if (cur.Tr != null && cur.Tr.Status == "受付") cur.Tr.Status = "中止";
            if (cur.Job != null && cur.Job.Status == "認証待ち") cur.Job.Status = "中止";
            sessions.Remove(sid);
            return Reply("000200");
        }
        #endregion

        #region download
        private Node Download(string tgm)
        {
            if (tgm == "300120")
            {
                Node done = End(Reply("300220"));
                done["bizCom3"] = N("ver", Version(cur.File));
                done["attachmentFile"] = cur.File;
                return done;
            }
            var text = new StringBuilder();
            if (tgm == "301110")
            {
                Bank bank = BankOf(V("anserMenuInput", "bankCd"));
                if (bank == null) return End(Reply("300290", E_SERVICE, "お取扱いのない金融機関です"));
                text.Append("BNK\t" + bank.Cd + "\t" + bank.Name + "\t" + string.Join("\t", bank.Bnk) + "\r\n");
                foreach (string biz in bank.Menu) text.Append("MNU\t" + biz + "\r\n");
                foreach (string biz in bank.Menu)
                {
                    text.Append("SVC\t" + biz + "\r\n");
                    foreach (string[] item in bank.Inputs.Where(i => i[0] == biz)) text.Append("INP\t" + string.Join("\t", item.Skip(1)) + "\r\n");
                }
            }
            else
            {
                foreach (Bank bank in banks.Values)
                {
                    text.Append("BCD\t" + bank.Cd + "\t" + bank.Name + "\r\n");
                    foreach (string[] times in bank.Times) text.Append("SCD\t" + string.Join("\t", times) + "\r\n");
                }
            }
            cur.File = Sjis.GetBytes(text.ToString());
            Node reply = Expect(Reply("300210"), "300120");
            reply["bizCom3"] = N("ver", Version(cur.File));
            return reply;
        }

        /// <summary>Ten digits of the file's SHA-1: the version changes whenever the file does.</summary>
        private static string Version(byte[] file)
        {
            using (SHA1 sha = SHA1.Create()) return (BitConverter.ToUInt64(sha.ComputeHash(file), 0) % 10000000000UL).ToString("D10");
        }
        #endregion

        #region balance, details
        private Node Balance(string tgm)
        {
            if (tgm == "101120") return NextPage("101");
            Account acc = Login("balanceInput", false, out Node error);
            if (acc == null) return error;
            string biz = V("com", "bizID"), no = V("balanceInput", "accountNo");
            var pages = accounts.Where(a => a == acc || (a.Bank == acc.Bank && a.CustomerNo != null && a.CustomerNo == no))
                .Select(a => N("balance", BalanceNode(a, biz))).ToList();
            return FirstPage("101", pages);
        }

        private Node BalanceNode(Account a, string biz)
        {
            DateTime monthEnd = now.Date.AddDays(1 - now.Day).AddDays(-1);
            long today = a.Rows.Where(r => r.Date == now.Date).Sum(r => r.Signed), pre = a.Balance - today;
            long preMonth = a.Balance - a.Rows.Where(r => r.Date > monthEnd).Sum(r => r.Signed);
            return N("bizHeader1", Header(a),
                "nowBalanceData", biz == "A1201" || biz == "A1301" ? null : N("month", now.ToString("MM"), "day", now.ToString("dd"), "type", Sign(a.Balance),
                    "balance", Math.Abs(a.Balance).ToString(), "solvency", Math.Max(a.Balance, 0).ToString(), "check", "0", "otherCheck", "0"),
                "preBalanceData", biz == "A1001" || biz == "A1201" ? N("month", now.AddDays(-1).ToString("MM"), "day", now.AddDays(-1).ToString("dd"), "type", Sign(pre), "balance", Math.Abs(pre).ToString()) : null,
                "preMonthBalanceData", biz == "A1001" || biz == "A1301" ? N("month", monthEnd.ToString("MM"), "type", Sign(preMonth), "balance", Math.Abs(preMonth).ToString()) : null,
                "baseMonth", now.ToString("MM"), "baseDay", now.ToString("dd"), "baseHour", now.ToString("HH"), "baseMinute", now.ToString("mm"),
                "otherCheck", "0", "finishing", "0", "fund", "0");
        }

        private static string Sign(long amount) => amount < 0 ? "-" : "+";

        private Node Header(Account a) => N("month", now.ToString("MM"), "day", now.ToString("dd"), "hour", now.ToString("HH"), "minute", now.ToString("mm"),
            "customerName", a.Holder, "bankName", a.Bank.Name, "branchName", a.BranchName, "accountTitle", a.Title, "accountType", a.Type, "accountNo", a.No);

        private Node Details(string tgm)
        {
            if (tgm == "102120") return NextPage("102");
            Account acc = Login("detailsInput", false, out Node error);
            if (acc == null) return error;
            string biz = V("com", "bizID"), kind = biz.Substring(1, 2);
            DateTime from = DateTime.MinValue, to = DateTime.MaxValue;
            if (V("detailsInput", "month") != null && !TryDay(V("detailsInput", "month"), V("detailsInput", "day"), out from)
                || V("detailsInput", "toMonth") != null && !TryDay(V("detailsInput", "toMonth"), V("detailsInput", "toDay"), out to))
                return Reply("100291", E_DATE, "照会日に誤りがあります");
            if ("345".Contains(kind[0]) && kind[1] <= '3') from = to = now.Date.AddDays('3' - kind[0]);   // re-inquiries of today, yesterday, the day before
            int.TryParse(V("detailsInput", "fromTradeNo"), out int fromNo);
            int toNo = int.TryParse(V("detailsInput", "toTradeNo"), out int t) ? t : int.MaxValue;
            Func<Row, bool> ofKind = kind[1] == '1' ? (r => r.Name == "振込入金") : kind[1] == '2' ? (r => r.Name == "取立入金")
                : kind[1] == '3' ? (r => r.Name == "引落し") : "58".Contains(kind[1]) ? (r => r.Signed > 0) : "69".Contains(kind[1]) ? (r => r.Signed < 0) : (Func<Row, bool>)(r => true);
            List<Row> rows = acc.Rows.Where(r => r.Date >= from && r.Date <= to && r.No >= fromNo && r.No <= toNo && ofKind(r)).ToList();
            List<Node> pages = Chunk(rows).Select(chunk => N("details", N("bizHeader1", Header(acc), "detailsData", chunk.Select(r => N("tradeNo", r.No.ToString("D3"),
                "tradeName", r.Name, "handleMonth", r.Date.ToString("MM"), "handleDay", r.Date.ToString("dd"), "baseMonth", r.Date.ToString("MM"),
                "baseDay", r.Date.ToString("dd"), "amount", r.Amount.ToString(), "summary", r.Summary)).ToList()))).ToList();
            var last = (Node)pages[pages.Count - 1]["details"];
            last["detailsTotal"] = N("depositTotalAmount", rows.Where(r => r.Signed > 0).Sum(r => r.Amount).ToString(), "depositTotalNum", rows.Count(r => r.Signed > 0).ToString(),
                "withdrawalTotalAmount", rows.Where(r => r.Signed < 0).Sum(r => r.Amount).ToString(), "withdrawalTotalNum", rows.Count(r => r.Signed < 0).ToString(),
                "balance", acc.Balance.ToString());
            if (rows.Count == 0) last["remark1"] = "該当する明細はありません";
            return FirstPage("102", pages);
        }

        /// <summary>Month and day of the last year's span up to today.</summary>
        private bool TryDay(string month, string day, out DateTime date)
        {
            date = DateTime.MinValue;
            if (!int.TryParse(month, out int m) || !int.TryParse(day, out int d) || m < 1 || m > 12 || d < 1 || d > DateTime.DaysInMonth(now.Year, m)) return false;
            date = new DateTime(now.Year, m, d);
            if (date > now.Date) date = date.AddYears(-1);
            return true;
        }

        private IEnumerable<List<T>> Chunk<T>(List<T> items)
        {
            int size = int.Parse(settings["PAGE"]);
            for (int i = 0; i == 0 || i < items.Count; i += size) yield return items.Skip(i).Take(size).ToList();
        }

        /// <summary>Paged answers: xx211 while more follow, xx210 for the last, each acknowledged by xx120; after the last, 100200.</summary>
        private Node FirstPage(string prefix, List<Node> pages)
        {
            cur.Pages = pages;
            cur.Page = 0;
            return NextPage(prefix);
        }

        private Node NextPage(string prefix)
        {
            if (cur.Page >= cur.Pages.Count) return End(Reply("100200"));
            Node page = cur.Pages[cur.Page++];
            Node reply = Expect(Reply(prefix + (cur.Page == cur.Pages.Count ? "210" : "211")), prefix + "120");
            foreach (KeyValuePair<string, object> member in page) reply[member.Key] = member.Value;
            return reply;
        }

        /// <summary>The account named in the input, with its password checked (login or transfer password).</summary>
        private Account Login(string input, bool transferPwd, out Node error)
        {
            error = null;
            Bank bank = BankOf(V("bizCom1", "bankCd"));
            if (bank == null || !bank.Menu.Contains(V("com", "bizID")))
            {
                error = End(Reply("100290", E_SERVICE, "ご契約のないサービスです"));
                return null;
            }
            string no = V(input, "accountNo");
            Account acc = accounts.FirstOrDefault(a => a.Bank == bank && (a.Key == no || a.CustomerNo == no));
            if (acc == null) error = End(Reply("100290", E_ACCOUNT, "口座番号に誤りがあります"));
            else if (V(input, "pwd") != (transferPwd ? acc.TrPwd : acc.Pwd)) error = Reply("100291", E_PWD, "暗証番号に誤りがあります");
            return error == null ? acc : null;
        }
        #endregion

        #region transfer, transferResult
        private Node TransferOp(string tgm)
        {
            if (tgm == "103130") return End(Reply("100200"));
            Transfer tr = cur.Tr;
            if (tgm == "103120")
            {
                string intention = V("transferConfirmInput", "intentionCd");
                if (intention == "6") tr.Status = "中止";
                else
                {
                    if (tr.BizID == "A8601" && V("transferConfirmInput", "confirmPwd") != tr.From.TrPwd
                        || tr.From.ApPwd != null && V("transferConfirmInput", "approvalPwd") != tr.From.ApPwd)
                        return Reply("100291", E_APPROVAL, "確認暗証番号または承認暗証番号に誤りがあります");
                    if (tr.Code != null && AuthNumber(tr.From.Token, tr.Code) != V("transferConfirmInput", "trAuthNumber"))
                    {
                        tr.Code = Code2d(tr.AcceptNo + "|" + tr.To.AccountNo + "|" + tr.Amount);
                        Node retry = Reply("100292", E_TRAUTH, "トランザクション認証番号に誤りがあります");
                        retry["transferConfirm"] = N("trAuth2dCode", Convert.ToBase64String(tr.Code));
                        return retry;
                    }
                    if (tr.Target != null) tr.Target.Status = tr.Status = "取消";
                    else if (tr.Appoint > now.Date) tr.Status = "予約";
                    else if (!Move(tr)) return Reply("100291", E_FUNDS, "お支払可能残高が不足しています");
                }
                Node done = Expect(Reply("103220"), "103130");
                done["transfer"] = N("bizHeader1", Header(tr.From), "transferData", TransferData(tr.Target ?? tr, tr.Target != null),
                    "guidance1", tr.Status == "中止" ? "お取引を中止しました" : "お取引を受け付けました", "guidance2", tr.Status == "予約" ? "指定日にお振込みします" : null);
                return done;
            }
            Account acc = Login("transferInput", true, out Node error);
            if (acc == null) return error;
            string biz = V("com", "bizID");
            tr = new Transfer { BizID = biz, From = acc, Msg = V("transferInput", "msg"), DepositNo = V("transferInput", "depositNo"), DepositNum = V("transferInput", "depositNum"), Appoint = now.Date };
            if (biz == "A7901")
            {
                tr.Target = transfers.FirstOrDefault(x => x.From == acc && x.AcceptNo == V("transferInput", "acceptNo") && x.Status == "予約");
                if (tr.Target == null) return Reply("100291", E_ACCEPT, "取消できるお取引がありません");
                tr.To = tr.Target.To;
                tr.Amount = tr.Target.Amount;
            }
            else
            {
                tr.To = biz == "A8601"
                    ? new Payee { BankCd = V("transferInput", "toBankCd"), Branch = V("transferInput", "toBranch"), AccountType = V("transferInput", "toAccountType"), AccountNo = V("transferInput", "toAccountNo"), Name = V("transferInput", "toName") }
                    : payees.FirstOrDefault(p => p.Owner == acc && p.ToNo == V("transferInput", "toNo"));
                if (tr.To == null) return Reply("100291", E_PAYEE, "振込先番号に誤りがあります");
                tr.To.BankName = tr.To.BankName ?? BankOf(tr.To.BankCd)?.Name;
                tr.To.BranchName = tr.To.BranchName ?? Dest(tr.To)?.BranchName;
                if (!long.TryParse(V("transferInput", "amount"), out long amount) || amount <= 0) return Reply("100291", E_AMOUNT, "金額に誤りがあります");
                tr.Amount = amount;
                tr.Fee = long.Parse(settings[tr.To.BankCd == acc.Bank.Cd ? "FEE_SAME" : "FEE_OTHER"]);
                if (V("transferInput", "month") != null)
                {
                    if (!TryDay(V("transferInput", "month"), V("transferInput", "day"), out DateTime day)) return Reply("100291", E_DATE, "指定日に誤りがあります");
                    tr.Appoint = day < now.Date ? day.AddYears(1) : day;   // the next such day from today
                }
                if (tr.Appoint == now.Date && acc.Balance < tr.Amount + tr.Fee) return Reply("100291", E_FUNDS, "お支払可能残高が不足しています");
            }
            string today = now.ToString("MMdd");
            tr.AcceptNo = today + (transfers.Count(x => x.AcceptNo.StartsWith(today)) + 1).ToString("D3");
            if (biz == "A8601" && V("transferInput", "transactionStatus") == "1" && acc.Token != null) tr.Code = Code2d(tr.AcceptNo + "|" + tr.To.AccountNo + "|" + tr.Amount);
            tr.Status = "受付";
            transfers.Add(tr);
            cur.Tr = tr;
            Account dest = Dest(tr.To);
            Node reply = Expect(Reply("103210"), "103120");
            reply["transferConfirm"] = N("transferData", TransferData(tr.Target ?? tr, tr.Target != null),
                "toAccountChange", dest != null && dest.Holder != tr.To.Name ? dest.Holder : null,
                "guidance", tr.Target != null ? "このお取引を取り消します" : "振込手数料" + tr.Fee + "円を含め" + (tr.Amount + tr.Fee) + "円をお引出しします",
                "trAuth2dCode", tr.Code == null ? null : Convert.ToBase64String(tr.Code), "approvalPwdFlag", acc.ApPwd == null ? "0" : "1");
            return reply;
        }

        private Node TransferData(Transfer tr, bool cancel) => N("acceptNo", tr.AcceptNo, "transferType", cancel ? "取消" : "振込", "status", tr.Status,
            "appointMonth", tr.Appoint.ToString("MM"), "appointDay", tr.Appoint.ToString("dd"), "toName", tr.To.Name, "toBankName", tr.To.BankName,
            "toBranchName", tr.To.BranchName, "toAccountType", tr.To.AccountType, "toAccountNo", tr.To.AccountNo, "depositNo", tr.DepositNo,
            "depositNum", tr.DepositNum, "amount", tr.Amount.ToString(), "feeTitle", "振込手数料", "fee", tr.Fee.ToString(), "msg", tr.Msg);

        private Account Dest(Payee to) => accounts.FirstOrDefault(a => a.Bank.Cd == to.BankCd && a.Key == to.Branch + to.AccountNo);

        /// <summary>Moves the amount (and the fee) between the accounts; false when the balance is short.</summary>
        private bool Move(Transfer tr)
        {
            if (tr.From.Balance < tr.Amount + tr.Fee) return false;
            Post(tr.From, "振込", tr.Amount, tr.To.Name);
            if (tr.Fee > 0) Post(tr.From, "出金", tr.Fee, "振込手数料");
            Account dest = Dest(tr.To);
            if (dest != null) Post(dest, "振込入金", tr.Amount, tr.From.Holder);
            tr.Status = "完了";
            return true;
        }

        private void RunDueTransfers()
        {
            foreach (Transfer tr in transfers.Where(x => x.Status == "予約" && x.Appoint <= now.Date))
                if (!Move(tr)) tr.Status = "不能";
        }

        private void Post(Account a, string name, long amount, string summary)
        {
            a.Rows.Add(new Row { Date = now.Date, No = a.Rows.Count + 1, Name = name, Amount = amount, Summary = summary });
            a.Balance += a.Rows[a.Rows.Count - 1].Signed;
        }

        private Node TransferResult(string tgm)
        {
            if (tgm == "104120") return NextPage("104");
            Account acc = Login("transferResultInput", false, out Node error);
            if (acc == null) return error;
            string no = V("transferResultInput", "acceptNo") ?? "";
            string low = no.Length >= 10 ? no.Substring(0, 7) : no, high = no.Length >= 10 ? no.Substring(0, 4) + no.Substring(7, 3) : no + "\uffff";
            List<Transfer> list = transfers.Where(x => x.From == acc && x.Target == null && x.Status != "受付" && x.Status != "中止"
                && string.CompareOrdinal(x.AcceptNo, low) >= 0 && string.CompareOrdinal(x.AcceptNo, high) <= 0).ToList();
            List<Node> pages = Chunk(list).Select(chunk => N("transferResult", N("bizHeader1", Header(acc),
                "transferData", chunk.Select(x => TransferData(x, false)).ToList(), "remark", list.Count == 0 ? "該当するお取引はありません" : null))).ToList();
            return FirstPage("104", pages);
        }
        #endregion

        #region multiTransfer, multiTransferResult
        private Node MultiTransfer(string tgm)
        {
            if (tgm == "105130") return End(Reply("100200"));
            MultiReq req = cur.Mr;
            if (tgm == "105120")
            {
                string intention = V("multiTransferConfirmInput", "intentionCd");
                if (intention == "0")
                {
                    if (req.Acc.ApPwd != null && V("multiTransferConfirmInput", "approvalPwd") != req.Acc.ApPwd)
                        return Reply("100291", E_APPROVAL, "承認暗証番号に誤りがあります");
                    if (req.Acc.Balance < req.Amount) return Reply("100291", E_FUNDS, "お支払可能残高が不足しています");
                    Post(req.Acc, "振込", req.Amount, req.Title + " " + req.RequestNo);
                    req.Status = "承認済";
                }
                else if (intention == "7") req.Status = "差戻し";
                Node done = Expect(Reply("105220"), "105130");
                done["multiTransfer"] = N("bizHeader1", Header(req.Acc), "multiTransferData", MultiData(req));
                return done;
            }
            Account acc = Login("multiTransferInput", true, out Node error);
            if (acc == null) return error;
            string dataCd = V("multiTransferInput", "dataCd");
            req = requests.FirstOrDefault(r => r.Acc == acc && r.RequestNo == V("multiTransferInput", "requestNo") && (dataCd == null || r.DataCd == dataCd));
            if (req == null || req.Status != "未承認") return Reply("100291", E_REQUEST, "承認できる依頼データがありません");
            cur.Mr = req;
            Node reply = Expect(Reply("105210"), "105120");
            reply["multiTransferConfirm"] = N("approvalPwdFlag", acc.ApPwd == null ? "0" : "1", "multiTransferData", MultiData(req));
            return reply;
        }

        private static Node MultiData(MultiReq r) => N("requestNo", r.RequestNo, "status", r.Status, "transferTitle", r.Title,
            "appointYear", r.Appoint.ToString("yy"), "appointMonth", r.Appoint.ToString("MM"), "appointDay", r.Appoint.ToString("dd"),
            "totalNum", r.Count.ToString(), "totalAmount", r.Amount.ToString(), "acceptTitle", "受付日",
            "acceptYear", r.Accepted.ToString("yy"), "acceptMonth", r.Accepted.ToString("MM"), "acceptDay", r.Accepted.ToString("dd"));

        /// <summary>8300: the request by number; 8800: the requests accepted on the day; one page (report in the attachment) each.</summary>
        private Node MultiTransferResult(string tgm)
        {
            if (tgm == "106120") return NextPage("106");
            Account acc = Login("multiTransferResultInput", true, out Node error);
            if (acc == null) return error;
            string no = V("multiTransferResultInput", "requestNo"), dataCd = V("multiTransferResultInput", "dataCd");
            DateTime day = DateTime.MinValue;
            if (no == null && !TryDay(V("multiTransferResultInput", "month"), V("multiTransferResultInput", "day"), out day))
                return Reply("100291", E_DATE, "受付日に誤りがあります");
            List<MultiReq> found = requests.Where(r => r.Acc == acc && (no != null ? r.RequestNo == no : r.Accepted == day) && (dataCd == null || r.DataCd == dataCd)).ToList();
            var pages = found.Select((r, i) => N("multiTransferResult", N("pageEditInfo", i < found.Count - 1 ? "3" : "1"),
                "attachmentFile", Sjis.GetBytes(string.Join("\r\n", "依頼番号\t" + r.RequestNo, "データ種別\t" + r.DataCd, "種別\t" + r.Title,
                    "受付日\t" + r.Accepted.ToString("yyyy/MM/dd"), "振込指定日\t" + r.Appoint.ToString("yyyy/MM/dd"), "件数\t" + r.Count,
                    "金額\t" + r.Amount, "状態\t" + r.Status) + "\r\n"))).ToList();
            if (pages.Count == 0) pages.Add(N("multiTransferResult", N("pageEditInfo", "0", "remark", "該当する依頼データはありません")));
            return FirstPage("106", pages);
        }
        #endregion

        #region fileTransmit
        /// <summary>
        /// Send: 201110 (acceptID) → 201120 with the file → 201220, or 201230 with a 2-D code that 201130
        /// answers with its number. Inquiry: the same without a file; the file to return is built from the
        /// account's history. Result, in a new session: 202110 is answered 202210 (status 1–3) for the
        /// first POLLS polls of the job, then 202211 with the result (and file); 202100 → 202200.
        /// </summary>
        private Node FileTransmit(string tgm)
        {
            Job job = cur.Job;
            switch (tgm)
            {
                case "201110":
                    string biz = V("com", "bizID");
                    if (!centres.TryGetValue(B("fileTransmitInput", "centerCd") ?? "", out string[] centre) || centre[2] != B("fileTransmitInput", "pwd"))
                        return Reply("201290", Z_CENTER, "センター確認コードまたはパスワードに誤りがあります");
                    Bank bank = BankOf(centre[3]);
                    if (bank.CenterCd != B("fileTransmitInput", "toCenterCd") || !bank.Menu.Contains(biz))
                        return Reply("201290", Z_CENTER, "ご契約のない伝送サービスです");
                    int.TryParse(V("fileTransmitInput", "recLength"), out int recLength);
                    cur.Job = job = new Job { AcceptID = now.ToString("yyyyMMddHHmmss") + (++jobSeq).ToString("D6"), BizID = biz, RecLength = recLength > 0 ? recLength : 200,
                        Acc = accounts.First(a => a.Bank == bank && a.Key == centre[4]), Status = "受付" };
                    jobs[job.AcceptID] = job;
                    Node started = Expect(Reply("201210"), "201120");
                    ((Node)started["bizCom2"])["acceptID"] = job.AcceptID;
                    return started;
                case "201120":
                    if (biz4(job))
                    {
                        string file = V("attachmentFile");
                        if (string.IsNullOrEmpty(file)) return End(Reply("201290", Z_FILE, "伝送ファイルがありません"));
                        job.Sent = Convert.FromBase64String(file);
                        File.WriteAllBytes(Path.Combine(stateFolder, job.AcceptID + ".snd"), job.Sent);
                        if (job.BizID[2] == '1')
                        {
                            job.Status = "認証待ち";
                            job.Code = Code2d(job.AcceptID + "|" + job.Sent.Length);
                            return Expect(FileAnswer("201230", job), "201130");
                        }
                    }
                    return Sent(job);
                case "201130":
                    if (AuthNumber(job.Acc.Token, job.Code) == V("transactionAuthInfo", "trAuthNumber")) return Sent(job);
                    job.Code = Code2d(job.AcceptID + "|" + job.Sent.Length);
                    return Expect(FileAnswer("201291", job, Z_TRAUTH, "トランザクション認証番号に誤りがあります"), "201130");
                case "202110":
                    if (!jobs.TryGetValue(V("bizCom2", "acceptID") ?? "", out job)) return End(Reply("202290", Z_JOB, "受付番号に該当するお取引がありません"));
                    cur.Job = job;
                    if (job.Status == "処理中" && job.Polls < int.Parse(settings["POLLS"]))
                    {
                        Node waiting = Expect(Reply("202210"), "202110", "202100");
                        waiting["fileTransmitResult"] = N("status", Math.Min(++job.Polls, 3).ToString());
                        return waiting;
                    }
                    bool done = job.Status == "処理中" || job.Status == "完了";
                    if (done && job.Status != "完了") Complete(job);
                    Node result = Expect(Reply("202211"), "202100");
                    result["fileTransmitResult"] = done ? N("status", "4", "orgResultCd", OK, "orgComInfo", job.Info) : N("status", "6", "orgComInfo", "お取引は開始されていません");
                    if (done && job.Result != null) result["attachmentFile"] = job.Result;
                    return result;
                default:
                    return End(Reply("202200"));
            }
        }

        private static bool biz4(Job job) => job.BizID[1] == '4' || job.BizID[1] == '6';

        private Node Sent(Job job)
        {
            job.Status = "処理中";
            return End(Reply("201220"));
        }

        private Node FileAnswer(string tgm, Job job, string resultCd = OK, string comInfo = null)
        {
            Node reply = Reply(tgm, resultCd, comInfo);
            reply["transactionAuthInfo"] = N("trAuth2dCode", Convert.ToBase64String(job.Code));
            return reply;
        }

        /// <summary>
        /// A sent transfer file becomes a multi-transfer request (its data records counted and summed,
        /// Zengin layout: record type at byte 0, amount in bytes 80-89); an XML one gets a zipped receipt.
        /// An inquiry gets the account's history in records of the requested length (zipped XML for B5xxx).
        /// </summary>
        private void Complete(Job job)
        {
            job.Status = "完了";
            if (biz4(job))
            {
                string text = Sjis.GetString(job.Sent);
                if (job.BizID[1] == '6')
                {
                    job.Info = "受付番号 " + job.AcceptID + " " + job.Sent.Length + "バイト";
                    job.Result = Zip("receipt.xml", "<receipt acceptID=\"" + job.AcceptID + "\" bytes=\"" + job.Sent.Length + "\" status=\"受付済\"/>");
                    return;
                }
                List<string> records = (text.Contains("\n") ? text.Split('\n').Select(r => r.TrimEnd('\r')) : Enumerable.Range(0, text.Length / job.RecLength).Select(i => text.Substring(i * job.RecLength, job.RecLength)))
                    .Where(r => r.StartsWith("2") && r.Length >= 90).ToList();
                var req = new MultiReq
                {
                    Acc = job.Acc, RequestNo = (requests.Select(r => int.TryParse(r.RequestNo, out int n) ? n : 0).DefaultIfEmpty(0).Max() + 1).ToString(),
                    DataCd = "1", Accepted = now.Date, Appoint = now.Date.AddDays(1), Count = records.Count,
                    Amount = records.Sum(r => long.TryParse(r.Substring(80, 10), out long a) ? a : 0), Status = "未承認",
                    Title = job.BizID.EndsWith("20") ? "給与振込" : job.BizID.EndsWith("30") ? "賞与振込" : "総合振込"
                };
                requests.Add(req);
                job.Info = "依頼番号 " + req.RequestNo + " 件数 " + req.Count + " 金額 " + req.Amount;
                return;
            }
            List<Row> rows = job.Acc.Rows.Where(r => job.BizID.EndsWith("10") ? r.Name == "振込入金" : job.BizID.EndsWith("30") ? r.Name == "引落し" : true).ToList();
            job.Info = "明細 " + rows.Count + "件";
            if (job.BizID[1] == '5')
            {
                job.Result = Zip("details.xml", "<details bankCd=\"" + job.Acc.Bank.Cd + "\" accountNo=\"" + job.Acc.Key + "\">" + string.Concat(rows.Select(r =>
                    "<row date=\"" + r.Date.ToString("yyyyMMdd") + "\" tradeNo=\"" + r.No + "\" name=\"" + r.Name + "\" amount=\"" + r.Amount + "\" summary=\"" + SecurityElementEscape(r.Summary) + "\"/>")) + "</details>");
                return;
            }
            var file = new MemoryStream();
            Action<string> record = s =>
            {
                byte[] bytes = Sjis.GetBytes(s), fixedLength = Enumerable.Repeat((byte)' ', job.RecLength).ToArray();
                Array.Copy(bytes, fixedLength, Math.Min(bytes.Length, job.RecLength));
                file.Write(fixedLength, 0, fixedLength.Length);
            };
            record("1" + job.BizID.Substring(3) + "0" + now.ToString("yyMMdd") + job.Acc.Bank.Cd + job.Acc.Key + job.Acc.Holder);
            foreach (Row r in rows) record("2" + r.Date.ToString("yyMMdd") + r.No.ToString("D6") + (r.Signed > 0 ? "1" : "2") + r.Amount.ToString("D12") + r.Summary);
            record("8" + rows.Count.ToString("D6") + rows.Sum(r => r.Amount).ToString("D12"));
            record("9");
            job.Result = file.ToArray();
        }

        private static byte[] Zip(string name, string xml)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            using (Stream entry = zip.CreateEntry(name).Open())
            {
                byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml);
                entry.Write(bytes, 0, bytes.Length);
            }
            return ms.ToArray();
        }

        /// <summary>A 2-D code: what the transaction is, plus a random part so each code is new.</summary>
        private static byte[] Code2d(string what)
        {
            byte[] nonce = new byte[8];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(nonce);
            return Encoding.ASCII.GetBytes("EBTR|" + what + "|" + BitConverter.ToString(nonce).Replace("-", ""));
        }
        #endregion

        #region data
        private Bank BankOf(string bankCd) => bankCd != null && banks.TryGetValue(bankCd, out Bank bank) ? bank : null;

        private void Load(string path)
        {
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Length == 0 || line[0] == '#') continue;
                string[] f = line.Split('\t').Select(x => x == "-" ? null : x).ToArray();
                Func<string, Account> acc = key => accounts.First(a => a.Bank.Cd == f[1] && a.Key == key);
                switch (f[0])
                {
                    case "SET": settings[f[1]] = f[2]; break;
                    case "PROXY": proxyUser = f[1]; proxyPwd = f[2]; break;
                    case "BANK": banks[f[1]] = new Bank { Cd = f[1], Name = f[2], CenterCd = f[3], Bnk = f.Skip(4).Select(x => x ?? "").ToArray() }; break;
                    case "SCD": banks[f[1]].Times.Add(f.Skip(2).Select(x => x ?? "").ToArray()); break;
                    case "MNU": banks[f[1]].Menu.Add(f[2]); break;
                    case "INP": banks[f[1]].Inputs.Add(f.Skip(2).Select(x => x ?? "").ToArray()); break;
                    case "ACC":
                        accounts.Add(new Account { Bank = banks[f[1]], Branch = f[2], No = f[3], CustomerNo = f[4], Pwd = f[5], TrPwd = f[6], ApPwd = f[7], Token = f[8],
                            Title = f[9], Type = f[10], BranchName = f[11], Holder = f[12], Balance = long.Parse(f[13]) });
                        break;
                    case "HIS":
                        Account a = acc(f[2]);
                        a.Rows.Add(new Row { Date = Day(f[3]), No = a.Rows.Count + 1, Name = f[4], Amount = long.Parse(f[5]), Summary = f[6] });
                        break;
                    case "PAY":
                        payees.Add(new Payee { Owner = acc(f[2]), ToNo = f[3], BankCd = f[4], BankName = f[5], Branch = f[6], BranchName = f[7], AccountType = f[8], AccountNo = f[9], Name = f[10] });
                        break;
                    case "MTR":
                        requests.Add(new MultiReq { Acc = acc(f[2]), RequestNo = f[3], DataCd = f[4], Appoint = Day(f[5]), Accepted = Day(f[6]), Count = int.Parse(f[7]),
                            Amount = long.Parse(f[8]), Status = "未承認", Title = "総合振込" });
                        break;
                    case "CEN": centres[f[1]] = f; break;
                }
            }
        }

        private DateTime Day(string text) => text[0] == '-' || text[0] == '+' ? loadDay.AddDays(int.Parse(text)) : DateTime.ParseExact(text, "yyyyMMdd", null);

        private sealed class Node : SortedDictionary<string, object>
        {
            public Node() : base(StringComparer.Ordinal) { }
        }

        private sealed class Session
        {
            public string[] Expect = new string[0];
            public List<Node> Pages;
            public int Page;
            public byte[] File;
            public Transfer Tr;
            public MultiReq Mr;
            public Job Job;
        }

        private sealed class Bank
        {
            public string Cd, Name, CenterCd;
            public string[] Bnk;
            public List<string[]> Times = new List<string[]>(), Inputs = new List<string[]>();
            public List<string> Menu = new List<string>();
        }

        private sealed class Account
        {
            public Bank Bank;
            public string Branch, No, CustomerNo, Pwd, TrPwd, ApPwd, Token, Title, Type, BranchName, Holder;
            public long Balance;
            public List<Row> Rows = new List<Row>();
            public string Key => Branch + No;
        }

        private sealed class Row
        {
            public DateTime Date;
            public int No;
            public string Name, Summary;
            public long Amount;
            public long Signed => Name.EndsWith("入金") ? Amount : -Amount;
        }

        private sealed class Payee
        {
            public Account Owner;
            public string ToNo, BankCd, BankName, Branch, BranchName, AccountType, AccountNo, Name;
        }

        private sealed class Transfer
        {
            public string AcceptNo, BizID, Status, Msg, DepositNo, DepositNum;
            public Account From;
            public Payee To;
            public long Amount, Fee;
            public DateTime Appoint;
            public Transfer Target;
            public byte[] Code;
        }

        private sealed class MultiReq
        {
            public Account Acc;
            public string RequestNo, DataCd, Status, Title;
            public DateTime Appoint, Accepted;
            public int Count;
            public long Amount;
        }

        private sealed class Job
        {
            public string AcceptID, BizID, Status, Info;
            public Account Acc;
            public byte[] Sent, Result, Code;
            public int Polls, RecLength;
        }
        #endregion
    }
}
