/*
 * Exercises the static helpers one at a time: DES round trip and MD5, date and amount formatting,
 * culture-dependent rates, the case-insensitive comparer, text validation, network lookups,
 * log4net levels, SMTP sending against a local listener, and report printing. Tests that change
 * process-wide state, such as thread culture, the log repository or Console.Out, set it and then
 * restore it so other tests are not affected.
 */
#region using

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Microsoft.Reporting.WinForms;
using Xunit;
using Zalrilia.PC.Common.Helpers;

#endregion using

namespace Zalrilia.PC.Common.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void DesRoundTripAndMd5Digest()
        {
            string encrypted = DESHelper.Encrypt("你好, world");
            Assert.NotEqual("你好, world", encrypted);
            // Encrypt and Decrypt must share the same key, so the round trip, not the ciphertext,
            // is what is pinned down.
            Assert.Equal("你好, world", DESHelper.Decrypt(encrypted));
            // The digest of "abc" is compared as uppercase hex, so the helper's casing is part of
            // the contract.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MD5Helper.Encrypt("abc"));
        }

        [Fact]
        public void DateTimeFromString()
        {
            // The fourteen-digit form reads year, month, day, hour, minute and second. The
            // six-digit form reads only year and month, giving day one at midnight.
            Assert.Equal(new DateTime(2024, 3, 15, 12, 30, 45), FormatHelper.DateTimeFromString("20240315123045"));
            Assert.Equal(new DateTime(2024, 3, 1), FormatHelper.DateTimeFromString("202403"));
            // Month 13 is invalid, so parsing falls back to DateTime.MinValue instead of throwing.
            Assert.Equal(DateTime.MinValue, FormatHelper.DateTimeFromString("20241340"));
        }

        [Fact]
        public void ConvertToChinese()
        {
            Assert.Equal("壹仟贰佰叁拾肆元伍角陆分", FormatHelper.ConvertToChinese(1234.56));
            Assert.Equal("壹仟贰佰叁拾肆元伍角陆分", FormatHelper.ConvertToChinese(1234.56m));
            // Zero gives the single character for zero rather than an empty string or a yuan
            // suffix.
            Assert.Equal("零", FormatHelper.ConvertToChinese(0d));
            Assert.Equal("零", FormatHelper.ConvertToChinese(0m));
        }

        [Fact]
        public void DateTimeFromTimeString()
        {
            // With false, the time is placed on DateTime.MinValue's date, so only hour, minute and
            // second carry meaning.
            Assert.Equal(new DateTime(1, 1, 1, 12, 30, 45), FormatHelper.DateTimeFromTimeString("123045", false));
            // With true, the parsed time is added to today's date. Here "0805" becomes 8:05 today.
            Assert.Equal(DateTime.Today.AddHours(8).AddMinutes(5), FormatHelper.DateTimeFromTimeString("0805", true));
            // A two-digit string sets only the hour. The base value's own time of day is discarded
            // and its date kept, so 18:00 becomes 9:00 on the same day.
            Assert.Equal(new DateTime(2024, 3, 15, 9, 0, 0), FormatHelper.DateTimeFromTimeString("09", new DateTime(2024, 3, 15, 18, 0, 0)));
            // Hour 25 cannot be parsed, so the result is the base date at midnight.
            Assert.Equal(new DateTime(2024, 3, 15), FormatHelper.DateTimeFromTimeString("2500", new DateTime(2024, 3, 15)));
        }

        [Fact]
        public void RateToStringInCurrentCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a comma as the decimal separator. This shows the rate
                // follows the thread culture, with two decimals and, when the flag is true, a
                // space and a percent sign.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("12,50 %", FormatHelper.RateToString(12.5m, true));
                Assert.Equal("12,50", FormatHelper.RateToString(12.5m, false));
            }
            finally
            {
                // The culture is restored in finally so a failing assertion does not leave other
                // tests on the same thread in German formatting.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StringEqualityComparerIgnoresCase()
        {
            Assert.True(FormatHelper.StringEqualityComparer.Equals("Alice", "aLICE"));
            Assert.False(FormatHelper.StringEqualityComparer.Equals("Alice", "Alicia"));
            // Equal hash codes for case variants are required, or hash-based lookups would treat
            // them as different keys despite Equals.
            Assert.Equal(FormatHelper.StringEqualityComparer.GetHashCode("Alice"), FormatHelper.StringEqualityComparer.GetHashCode("aLICE"));
        }

        [Fact]
        public void TextValidation()
        {
            Assert.True(TextValidationHelper.VaildLoginAccount("user01"));
            Assert.False(TextValidationHelper.VaildLoginAccount("user 01"));
            // An inner space and an empty string both fail validation.
            Assert.False(TextValidationHelper.VaildLoginAccount(""));
            Assert.Equal(14, TextValidationHelper.DifferMonth(new DateTime(2023, 12, 31), new DateTime(2025, 1, 1)));
            // The same 14 is expected with the arguments swapped, so DifferMonth returns a
            // distance regardless of order.
            Assert.Equal(14, TextValidationHelper.DifferMonth(new DateTime(2025, 1, 1), new DateTime(2023, 12, 31)));
        }

        [Fact]
        public void IPAndMacAddress()
        {
            string ip = IPHelper.GetIP();
            // GetIP returns either "-" or text that parses as an IPv4 address. The address itself
            // is passed as the failure message.
            Assert.True(ip == "-" || IPAddress.Parse(ip).AddressFamily == AddressFamily.InterNetwork, ip);
            Assert.NotEmpty(IPHelper.GetMACAddressByNetwork());
            Assert.Equal(IPHelper.GetMACAddressByNetwork(), IPHelper.GetMACAddress());
        }

        [Fact]
        public void LogWritesAtTheirLevels()
        {
            MemoryAppender appender = new MemoryAppender();
            // A fresh MemoryAppender is attached to the repository of LogHelper's assembly. Events
            // then arrive in call order, starting at index zero.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(LogHelper).Assembly), appender);
            LogHelper.WriteError(typeof(HelpersTests), "failed");
            LogHelper.WriteInfo("started");
            LoggingEvent[] events = appender.GetEvents();
            Assert.Equal(Level.Error, events[0].Level);
            Assert.Equal("failed", events[0].RenderedMessage);
            Assert.Equal(Level.Info, events[1].Level);
            Assert.Equal("started", events[1].RenderedMessage);
        }

        [Fact]
        public void MailReachesSmtpServer()
        {
            // Port 0 lets the operating system pick a free port, which is read back on the next
            // line.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The fake server runs on its own task because AcceptTcpClient blocks until MailSend
            // connects.
            Task<string> server = Task.Run(() => ReceiveMail(listener));
            string attachment = Path.Combine(Path.GetTempPath(), "report.txt");
            File.WriteAllText(attachment, "report");

            string error;
            // Recipients are one semicolon-separated string. The session assertions below show
            // each gets its own RCPT TO command.
            bool sent = MailSendHelper.MailSend("a@example.com;b@example.com", "me@example.com", "secret", "127.0.0.1", port, "Me", "Monthly", "Hello", attachment, out error);

            Assert.True(sent, error);
            Assert.Equal("", error);
            // Result blocks until the client sends QUIT or closes the connection, so the whole
            // transcript is available.
            string session = server.Result;
            Assert.Contains("RCPT TO:<a@example.com>", session);
            Assert.Contains("RCPT TO:<b@example.com>", session);
            Assert.Contains("Monthly", session);
            Assert.Contains("report.txt", session);
        }

        /// <summary>
        /// Plays a minimal SMTP server. It greets with 220 and answers 250 to each command. After
        /// DATA it replies 354 and takes message lines until a lone ".". On QUIT it replies 221 and
        /// stops. Every received line is recorded so the test can search the message for the
        /// subject and attachment name.
        /// </summary>
        private static string ReceiveMail(TcpListener listener)
        {
            StringBuilder session = new StringBuilder();
            // NewLine is set to CRLF because SMTP replies must end that way. AutoFlush sends each
            // reply at once, or the client would wait forever for it.
            using (TcpClient client = listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost");
                string line;
                bool data = false;
                while ((line = reader.ReadLine()) != null)
                {
                    session.AppendLine(line);
                    if (data)
                    {
                        if (line == ".") { data = false; writer.WriteLine("250 OK"); }
                    }
                    else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 Go"); }
                    else if (line.StartsWith("QUIT")) { writer.WriteLine("221 Bye"); break; }
                    else writer.WriteLine("250 OK");
                }
            }
            listener.Stop();
            return session.ToString();
        }

        [Fact]
        public void MailToClosedPortFails()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The listener is stopped right after binding, which leaves a port number with nothing
            // accepting on it.
            listener.Stop();

            string error;
            // A null attachment is accepted. A refused connection comes back as false with a
            // message in error rather than as an exception.
            Assert.False(MailSendHelper.MailSend("a@example.com", "me@example.com", "secret", "127.0.0.1", port, "Me", "Monthly", "Hello", null, out error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void PrintReportOnlyWithDataSource()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Standard output is captured because the viewer's PrintDialog writes its result
            // there.
            Console.SetOut(output);
            try
            {
                ReportViewer viewer = new ReportViewer();
                ExportHelper.Printeport(viewer);
                // With no data sources, Printeport returns without printing anything.
                Assert.Equal("", output.ToString());

                viewer.LocalReport.DataSources.Add(new ReportDataSource("Orders", new object[0]));
                ExportHelper.Printeport(viewer);
                Assert.Contains("Orders", output.ToString());
            }
            finally
            {
                // The original writer is put back even on failure, so later tests still write to
                // the real console.
                Console.SetOut(console);
            }
        }
    }
}
