using System.IO;
using System.Linq;
using Xunit;
namespace PrilaDex.WebAPI.Tests
{
    [Collection("server")]
    public class DebugTests
    {
        private readonly ServerFixture _server;
        public DebugTests(ServerFixture server) => _server = server;
        [Fact]
        public void Dump()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var u in new[] { "api/v2026.1/Twin", "api/v2026.1/Ping", "swagger/docs/v1", "api/Alive" })
            {
                var r = _server.Get(u, "Session 123");
                sb.AppendLine(u + " => " + (int)r.StatusCode + " " + string.Join(";", r.Headers.Select(h => h.Key + "=" + string.Join(",", h.Value))) + "\n" + r.Content.ReadAsStringAsync().Result.Substring(0, System.Math.Min(1500, r.Content.ReadAsStringAsync().Result.Length)));
            }
            System.Threading.Thread.Sleep(500);
            sb.AppendLine(string.Join("\n", _server.Logs.Messages.Where(m => m.Contains("/api/Alive")).Take(3)));
            File.WriteAllText("/tmp/dbg.txt", sb.ToString());
        }
    }
}
