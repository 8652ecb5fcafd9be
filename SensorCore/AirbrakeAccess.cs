using System;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using SensorShared;

namespace SensorCore
{
    public static class AirbrakeAccess
    {
        private static object _context;

        public static void Init(string appTitle, string accountId, string winMajorVersion, string winMinorVersion)
        {
            _context = new { version = appTitle, os = "Windows " + winMajorVersion + "." + winMinorVersion, user = new { id = accountId } };
        }

        /// <summary>
        /// Sends one Airbrake notice and returns the answer. It runs inside the unhandled-exception
        /// handler, so a failure comes back as text and is not thrown.
        /// </summary>
        public static string NotifyExceptionSync(Exception exception)
        {
            try
            {
                var backtrace = (exception.StackTrace ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => new { function = line.Trim() }).ToArray();
                var notice = new
                {
                    errors = new[] { new { type = exception.GetType().FullName, message = exception.Message, backtrace } },
                    context = _context
                };
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    return client.UploadString(ReleaseSettings.AirbrakeUrl, new JavaScriptSerializer().Serialize(notice));
                }
            }
            catch (Exception e)
            {
                return "Sending the error report failed: " + e.Message;
            }
        }
    }
}
