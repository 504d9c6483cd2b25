// The host's part for the two COM-style facades: reads commands, one a line, from the file given
// as the argument or from standard input, drives CAConnectAPI / EBConnectAPI and prints what each
// call leaves behind (see README.md, "Examples").
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Garvavan.Evvero.EBConnect;

internal static class Program
{
    /// <summary>
    /// Shift-JIS is used to encode bytes: arguments and the ref byte[] block, and to decode the
    /// block that comes back.
    /// </summary>
    private static readonly Encoding ShiftJis = Encoding.GetEncoding(932);

    [STAThread]
    private static void Main(string[] args)
    {
        // The certificate-enrolment classes that GetClientCert creates by ProgID (the stand-in here).
        GC.KeepAlive(typeof(X509Enrollment.CX509Enrollment));
        // Commands come from the file named by the first argument, or from standard input if there
        // is none; the loop ends at end of input.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // This stays null until an EB or CA command. Any other command before that fails and is
        // printed as an exception, with no status line.
        object api = null;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Splits on whitespace but keeps a quoted run as one word without its quotes: Call "a
            // b" c gives Call, a b and c.
            string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                // wait polls Online every 200 ms while it reads 2. The unboxing cast throws unless
                // Online is a short.
                if (words[0] == "EB") api = new EBConnectAPI();
                else if (words[0] == "CA") api = new CAConnectAPI();
                else if (words[0] == "wait") { while ((short)Property(api, "Online").GetValue(api) == 2) Thread.Sleep(200); }
                else if (words[0] == "close") Console.WriteLine("return: " + api.GetType().GetMethod("Close").Invoke(api, null));
                else if (words[0].Contains("=")) SetProperty(api, line.Trim());
                else Call(api, words[0], words.Skip(1).ToArray());
            }
            catch (Exception e)
            {
                // Invoke wraps whatever the API throws in a TargetInvocationException, so the
                // inner exception is printed instead.
                Console.WriteLine("exception: " + (e is TargetInvocationException ? e.InnerException : e));
            }
            if (api != null)
            {
                Console.WriteLine("ResultCode={0} ResultMessage={1} Online={2}",
                    Property(api, "ResultCode").GetValue(api), Property(api, "ResultMessage").GetValue(api), Property(api, "Online").GetValue(api));
            }
        }
    }

    private static PropertyInfo Property(object api, string name)
    {
        return api.GetType().GetProperty(name);
    }

    private static void SetProperty(object api, string assignment)
    {
        int eq = assignment.IndexOf('=');
        PropertyInfo property = Property(api, assignment.Substring(0, eq));
        string value = assignment.Substring(eq + 1);
        // Only short properties are parsed; any other property is given the raw string. A
        // short.Parse failure reaches the loop's catch.
        property.SetValue(api, property.PropertyType == typeof(short) ? (object)short.Parse(value) : value);
    }

    private static void Call(object api, string name, string[] words)
    {
        MethodInfo method = api.GetType().GetMethod(name);
        ParameterInfo[] parameters = method.GetParameters();
        object[] arguments = Enumerable.Range(0, parameters.Length)
            .Select(i => i >= words.Length ? Type.Missing : words[i].StartsWith("bytes:") ? ShiftJis.GetBytes(words[i].Substring(6)) : (object)words[i]).ToArray();
        bool block = parameters.Length > 0 && parameters[0].ParameterType == typeof(byte[]).MakeByRefType();
        if (block)
        {
            // For a ref byte[] first parameter, the first word becomes the block, with each
            // backslash-zero pair turned into a NUL byte, so AB followed by backslash-zero gives
            // 41 42 00. Invoke copies the ref value back into arguments[0], which is what the
            // block output prints.
            arguments[0] = ShiftJis.GetBytes((words.Length > 0 ? words[0] : string.Empty).Replace("\\0", "\0"));
        }
        object result = method.Invoke(api, arguments);
        Console.WriteLine("return: " + (result is byte[] bytes ? Convert.ToBase64String(bytes) : result));
        if (block)
        {
            Console.WriteLine("block: " + ShiftJis.GetString((byte[])arguments[0]).Replace("\0", "\\0"));
        }
    }
}
