/*
 * Tests for the static error logger. The constructor gives each test its own temp log file and
 * turns off on-screen display. Dispose puts the shared mail settings back and deletes the file.
 * One test captures the outgoing mail with a small SMTP responder on a background thread. Another
 * makes sending fail and checks that the failure is written into the log entry.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ErrorLoggerLib;
using Xunit;

namespace Tests
{
    public class ErrorLoggerTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, and xUnit builds a new instance for each test, so
        /// every test writes to a fresh, existing file.
        /// </summary>
        private readonly string _log = Path.GetTempFileName();
        /// <summary>
        /// These settings are shared by every test in the process, so a value set by one test stays
        /// in memory until Dispose resets it.
        /// </summary>
        private static readonly ErrorLoggerLib.Properties.Settings Settings = ErrorLoggerLib.Properties.Settings.Default;

        public ErrorLoggerTests()
        {
            ErrorLogger.FileName = _log;
            ErrorLogger.DisplayError = false;
        }

        public void Dispose()
        {
            // Turns mailing back off and restores the recipient, so a later test that only logs
            // does not try to send.
            Settings["SendErrorMessage"] = false;
            Settings["SendErrorTO"] = "support@localhost";
            File.Delete(_log);
        }

        [Fact]
        public void EntryIsAppendedWithDate()
        {
            ErrorLogger.LogErrorToFile("first failure");
            ErrorLogger.LogErrorToFile("second failure");

            var text = File.ReadAllText(_log);
            Assert.Contains("first failure", text);
            Assert.Contains("second failure", text);
            Assert.Contains(DateTime.Now.ToString("MM/dd/yy"), text);
        }

        [Fact]
        public void EntryIsMailedThroughSmtpServer()
        {
            // The test sets only the server host, so the listener takes the standard SMTP port 25.
            // The port must be free for Start to succeed.
            var listener = new TcpListener(IPAddress.Loopback, 25);
            listener.Start();
            string mail = null;
            // AcceptTcpClient blocks, so the session runs on its own thread; mail is assigned
            // there and read only after Join.
            var server = new Thread(() => mail = ReceiveOneMail(listener));
            server.Start();
            // Mailing is switched on only after the listener is started, so the logger's
            // connection finds it waiting.
            Settings["SendErrorMessage"] = true;
            Settings["smtpserver"] = "127.0.0.1";

            ErrorLogger.LogErrorToFile("mailed failure");

            // Waits at most 10 s. If no session arrives, mail stays null and the Substring below
            // throws, which fails the test.
            server.Join(10000);
            listener.Stop();
            // Takes the text after the first "base64" marker up to the first '.', the lone-dot
            // line that ends DATA. Base64 text contains no '.', so the cut lands exactly at the
            // end of the encoded body.
            var body = mail.Substring(mail.IndexOf("base64", StringComparison.Ordinal) + 6).Split('.')[0];
            Assert.Contains("mailed failure", Encoding.UTF8.GetString(Convert.FromBase64String(body.Trim())));
            Assert.Contains("RCPT TO:<support@localhost>", mail);
            Assert.Contains("text/plain", mail);
            // The log only gains exception text when mailing fails, as the next test shows, so its
            // absence means the send succeeded.
            Assert.DoesNotContain("Exception", File.ReadAllText(_log));
        }

        [Fact]
        public void FailedMailIsNotedInEntry()
        {
            Settings["SendErrorMessage"] = true;
            // An empty recipient makes the send fail. The entry should then hold the exception and
            // the mail's subject line.
            Settings["SendErrorTO"] = "";

            ErrorLogger.LogErrorToFile("unmailed failure");

            var text = File.ReadAllText(_log);
            Assert.Contains("unmailed failure", text);
            Assert.Contains("Exception", text);
            Assert.Contains("Subject: Scan Download Error", text);
        }

        /// <summary>
        /// Answers one SMTP session and returns everything the client sent.
        /// </summary>
        private static string ReceiveOneMail(TcpListener listener)
        {
            // SMTP clients wait for the 220 greeting before sending anything. DATA gets 354 and
            // QUIT gets 221 and ends the session; any other command gets 250.
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                // AutoFlush sends each reply at once so the client never stalls waiting. SMTP
                // lines end in CRLF.
                var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                var all = new StringBuilder();
                writer.WriteLine("220 localhost");
                bool data = false;
                string line;
                // ReadLine returns null when the client closes the connection, which also ends the
                // loop.
                while ((line = reader.ReadLine()) != null)
                {
                    all.AppendLine(line);
                    if (data)
                    {
                        // Inside DATA every line is only recorded until the lone "." that ends the
                        // message, which is acknowledged with 250.
                        if (line == ".") { data = false; writer.WriteLine("250 queued"); }
                        continue;
                    }
                    if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                    else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 ok");
                }
                return all.ToString();
            }
        }
    }
}
