using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SensorShared;
using SensorShared.SensorId;
using Xunit;

namespace SensorCore.Tests
{
    public class StartupTests : TempFolders
    {
        [Fact]
        public void LoggingWritesOnlyWhileEnabledAndClearEmptiesTheLog()
        {
            Logging.Info("started");
            Logging.Error("failed", new InvalidOperationException("boom"));
            Logging.LoggingEnabled = false;
            Logging.Info("hidden");

            var log = File.ReadAllText(Directories.LogFile);
            Assert.Contains("INFO started", log);
            Assert.Contains("ERROR failed System.InvalidOperationException: boom", log);
            Assert.DoesNotContain("hidden", log);
            Logging.Clear();
            Assert.Equal("", File.ReadAllText(Directories.LogFile));
        }

        [Fact]
        public void SensorIdStaysTheSame()
        {
            Assert.Equal(SensorIdManager.GetAccountId(), SensorIdManager.GetAccountId());
        }

        [Fact]
        public async Task ErrorReportReachesTheServerOrFailsQuietly()
        {
            var port = FreePort();
            ReleaseSettings.AirbrakeUrl = $"http://127.0.0.1:{port}/notices";
            AirbrakeAccess.Init("ZENDADEX Sensor 1.2", "sensor-7", "10", "0");
            Exception exception;
            try { throw new InvalidOperationException("boom"); }
            catch (Exception e) { exception = e; }

            string body = null, result;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                listener.Start();
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream))
                        body = reader.ReadToEnd();
                    var answer = Encoding.UTF8.GetBytes("{\"id\":\"42\"}");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });
                result = AirbrakeAccess.NotifyExceptionSync(exception);
                await server;
            }

            Assert.Equal("{\"id\":\"42\"}", result);
            Assert.Contains("\"type\":\"System.InvalidOperationException\",\"message\":\"boom\"", body);
            Assert.Contains("ErrorReportReachesTheServerOrFailsQuietly", body);
            Assert.Contains("\"version\":\"ZENDADEX Sensor 1.2\"", body);
            Assert.Contains("\"user\":{\"id\":\"sensor-7\"}", body);
            // Nothing listens any more.
            Assert.StartsWith("Sending the error report failed", AirbrakeAccess.NotifyExceptionSync(exception));
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
