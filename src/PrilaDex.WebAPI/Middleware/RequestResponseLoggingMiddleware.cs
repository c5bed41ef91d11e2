/*
 * Wraps each OWIN request so its method, path, headers, status, timing and optionally its bodies
 * can be logged once the rest of the pipeline has run. Invoke tags and starts an Activity and a
 * stopwatch, snapshots the request headers, buffers the request body when it cannot seek, and
 * swaps the response stream for a MemoryStream before calling the next component. Afterwards it
 * copies that buffer to the real response stream. Body capture in both directions goes through
 * ReadBodyAsync, bounded by the options' byte limit and encoding. The finally block restores both
 * original streams and writes one debug entry whether or not the call failed.
 */
namespace PrilaDex.WebAPI.Middleware
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using Microsoft.Owin;
    using Owin;

    /// <summary>
    /// <see cref="OwinMiddleware"/> that emits structured logs for every request/response pair.
    /// </summary>
    internal class RequestResponseLoggingMiddleware : OwinMiddleware
    {
        /// <summary>
        /// Header names are compared case-insensitively, so "cookie" and "COOKIE" are masked as
        /// well; matching values are replaced by "***" in logged header dictionaries.
        /// </summary>
        private static readonly HashSet<string> _sensitiveHeaders = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Authorization",
            "Cookie",
            "Set-Cookie"
        };

        private readonly ILogger<RequestResponseLoggingMiddleware> _logger;
        private readonly RequestResponseLoggingOptions _options;

        public RequestResponseLoggingMiddleware(OwinMiddleware next, ILogger<RequestResponseLoggingMiddleware> logger, RequestResponseLoggingOptions options)
            : base(next)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            // A null options argument falls back to a fresh default instance, which has both body
            // switches off.
            _options = options ?? RequestResponseLoggingOptions.Default;
        }

        public override async Task Invoke(IOwinContext context)
        {
            var activity = new Activity("RequestResponseLogging");
            activity.AddTag("http.method", context.Request.Method);
            activity.AddTag("http.path", context.Request.Path.ToString());
            activity.AddTag("http.url", context.Request.Uri?.ToString());
            activity.AddTag("http.query", context.Request.QueryString.HasValue ? context.Request.QueryString.Value : string.Empty);
            activity.Start();
            var stopwatch = Stopwatch.StartNew();
            // Request headers are snapshotted before the downstream call, while response headers
            // are read only in the finally block, after the pipeline has written them.
            var requestHeaders = ToDictionary(context.Request.Headers);

            var originalRequestBody = context.Request.Body;
            var originalResponseBody = context.Response.Body;

            string requestBody = null;
            string responseBody = null;

            try
            {
                requestBody = await CaptureRequestBodyAsync(context);

                using (var responseBuffer = new MemoryStream())
                {
                    // Downstream writes go to this buffer instead of the network so the body can
                    // be read back for logging; the real stream is kept in originalResponseBody.
                    context.Response.Body = responseBuffer;

                    await Next.Invoke(context);
                    int statusCode = context.Response.StatusCode;
                    activity.AddTag("http.status_code", statusCode);
                    // CaptureResponseBodyAsync leaves the buffer at position 0, but the position
                    // is reset again before the copy so the full buffered response reaches the
                    // client.
                    responseBody = await CaptureResponseBodyAsync(responseBuffer);
                    responseBuffer.Position = 0;
                    // Reached only when the next component returned normally; if it throws,
                    // whatever it wrote into the buffer is dropped along with the buffer.
                    await responseBuffer.CopyToAsync(originalResponseBody);
                }
            }
            catch (Exception ex)
            {
                // Falls back to 500 only when there is no response object; otherwise the status
                // set so far is tagged.
                int statusCode = context.Response?.StatusCode ?? 500;
                activity.AddTag("http.status_code", statusCode);
                _logger.LogError(ex, "HTTP {Method} {Path}{Query} failed after {ElapsedMilliseconds} ms", context.Request.Method, context.Request.Path.ToString(), context.Request.QueryString.HasValue ? context.Request.QueryString.Value : string.Empty, stopwatch.ElapsedMilliseconds);
                // Rethrows after logging so outer middleware still sees the exception, and the
                // finally block still restores the streams and writes the debug entry.
                throw;
            }
            finally
            {
                // Restoring only after the downstream call means components below saw the
                // buffered, rewound copy of the request body.
                context.Request.Body = originalRequestBody;
                context.Response.Body = originalResponseBody;
                stopwatch.Stop();
                activity.Stop();
                var responseHeaders = ToDictionary(context.Response.Headers);
                // RequestBody and ResponseBody are null when their switch is off, when the stream
                // was unreadable, or when a failure happened before capture.
                _logger.LogDebug("HTTP {Method} {Path}{Query} responded {StatusCode} in {ElapsedMilliseconds} ms. RequestHeaders: {@RequestHeaders} ResponseHeaders: {@ResponseHeaders} RequestBody: {RequestBody} ResponseBody: {ResponseBody}", context.Request.Method, context.Request.Path.ToString(), context.Request.QueryString.HasValue ? context.Request.QueryString.Value : string.Empty, context.Response.StatusCode, stopwatch.ElapsedMilliseconds, requestHeaders, responseHeaders, requestBody, responseBody);
            }
        }

        private async Task<string> CaptureRequestBodyAsync(IOwinContext context)
        {
            if (!_options.EnableRequestBodyLogging || context.Request.Body == null)
            {
                return null;
            }

            var requestStream = context.Request.Body;
            // A non-seekable body is read once into memory and put back on the request, so
            // downstream components can still read it from the start.
            if (!requestStream.CanSeek)
            {
                var buffer = new MemoryStream();
                await requestStream.CopyToAsync(buffer);
                buffer.Position = 0;
                context.Request.Body = buffer;
                requestStream = buffer;
            }

            if (requestStream.CanSeek)
            {
                requestStream.Position = 0;
            }

            string capturedContent = await ReadBodyAsync(requestStream, _options.BodyEncoding, _options.BodySizeLimitBytes);

            // Rewound after reading so the next component reads from position 0.
            if (requestStream.CanSeek)
            {
                requestStream.Position = 0;
            }

            return capturedContent;
        }

        private async Task<string> CaptureResponseBodyAsync(MemoryStream buffer)
        {
            // The response is still buffered and copied when this switch is off; only the read for
            // logging is skipped.
            if (!_options.EnableResponseBodyLogging)
            {
                return null;
            }

            buffer.Position = 0;
            string captured = await ReadBodyAsync(buffer, _options.BodyEncoding, _options.BodySizeLimitBytes);
            buffer.Position = 0;
            return captured;
        }

        private static IDictionary<string, string[]> ToDictionary(IHeaderDictionary headers)
        {
            var result = new Dictionary<string, string[]>();

            foreach (var header in headers)
            {
                // A later entry with the same key overwrites an earlier one, and a masked header
                // keeps its name with a single "***" value.
                result[header.Key] = _sensitiveHeaders.Contains(header.Key) ? (new[] { "***" }) : header.Value;
            }

            return result;
        }

        /// <summary>
        /// Reads at most limit bytes and decodes them with encoding. Returns null for a null or
        /// unreadable stream.
        /// </summary>
        private static async Task<string> ReadBodyAsync(Stream stream, System.Text.Encoding encoding, int limit)
        {
            if (stream?.CanRead != true)
            {
                return null;
            }

            // The buffer is allocated at the full limit regardless of body size, so a large
            // BodySizeLimitBytes costs that much memory per captured body.
            var buffer = new byte[limit];
            int totalRead = 0;

            while (totalRead < limit)
            {
                // ReadAsync may return fewer bytes than asked for, so the loop continues until the
                // limit is reached or the stream returns 0.
                int bytesRead = await stream.ReadAsync(buffer, totalRead, limit - totalRead);
                if (bytesRead <= 0)
                {
                    break;
                }

                totalRead += bytesRead;
            }

            string content = encoding.GetString(buffer, 0, totalRead);
            // Truncation is reported only when the buffer filled and at least one more byte
            // exists. With the 5120-byte default, a 6000-byte body yields its first 5120 bytes
            // decoded plus the marker, while a body of exactly 5120 bytes gets no marker.
            if (totalRead == limit && stream.ReadByte() != -1)
            {
                content += "…(truncated)";
            }

            return content;
        }
    }

    /// <summary>
    /// Configuration switches controlling request/response logging.
    /// </summary>
    internal class RequestResponseLoggingOptions
    {
        public bool EnableRequestBodyLogging { get; set; }

        public bool EnableResponseBodyLogging { get; set; }

        /// <summary>
        /// The default cap is 5 * 1024 = 5120 bytes per captured body.
        /// </summary>
        public int BodySizeLimitBytes { get; set; } = 5 * 1024;

        public System.Text.Encoding BodyEncoding { get; set; } = System.Text.Encoding.UTF8;

        /// <summary>
        /// Returns a new instance on each access, so changing one result does not affect later
        /// defaults.
        /// </summary>
        public static RequestResponseLoggingOptions Default => new RequestResponseLoggingOptions();
    }

    /// <summary>
    /// Helper extensions for registering request/response logging in the OWIN pipeline.
    /// </summary>
    internal static class RequestResponseLoggingExtensions
    {
        public static IAppBuilder UseRequestResponseLogging(this IAppBuilder app, ILoggerFactory loggerFactory, RequestResponseLoggingOptions options = null)
        {
            if (app == null)
            {
                throw new ArgumentNullException(nameof(app));
            }

            if (loggerFactory == null)
            {
                throw new ArgumentNullException(nameof(loggerFactory));
            }

            // OWIN passes the next middleware as the first constructor argument, followed by the
            // logger and options given here.
            app.Use<RequestResponseLoggingMiddleware>(loggerFactory.CreateLogger<RequestResponseLoggingMiddleware>(), options ?? RequestResponseLoggingOptions.Default);
            return app;
        }
    }
}
