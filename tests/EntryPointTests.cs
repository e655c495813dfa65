/*
 * Runs the plugin's EntryPoint against a TestHost and checks what reaches the host log and Sentry:
 * the start and stop order, the tags and breadcrumbs on an error event, a host failure during
 * start, and how the iiko sink maps each level. Tests run one at a time because they share static
 * state, and each new TestHost repoints PluginContext at itself.
 */
using System;
using System.Linq;
using Plugin.Extension;
using Sentry;
using Serilog;
using Serilog.Events;
using Xunit;
using SerilogLog = Serilog.Log;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        [Fact]
        public void StartRunsModulesAndStopEndsWithPluginStopped()
        {
            var host = new TestHost();

            // Constructing the plugin starts the modules and Dispose stops them, so one line
            // records a full run; the WARN start line is expected after both modules start, and
            // "Plugin stopped." comes last.
            new EntryPoint().Dispose();

            Assert.Equal(new[]
            {
                "INFO Ixtano started",
                "INFO State started",
                "WARN Start project:\"iiko-ixtano\", version:\"0.5.49.3\", env:\"dev\"",
                "INFO Ixtano stopped",
                "INFO State stopped",
                "INFO Plugin stopped."
            }, host.Lines);
        }

        [Fact]
        public void ErrorBecomesSentryEventWithIikoTagsAndEarlierBreadcrumbs()
        {
            new TestHost();
            var plugin = new EntryPoint();
            SentryEvent captured = null;
            // The processor keeps the event as it would be sent and returns null, which makes the
            // Sentry SDK drop it, so nothing leaves the test.
            SentrySdk.ConfigureScope(scope => scope.AddEventProcessor(e =>
            {
                captured = e;
                return null;
            }));

            // The message template is rendered with its argument, so the captured message must
            // read "Order 7 failed".
            SerilogLog.Error("Order {Number} failed", 7);
            plugin.Dispose();

            Assert.Equal("Order 7 failed", captured.Message.Message);
            Assert.Equal(SentryLevel.Error, captured.Level);
            Assert.Equal(TestHost.AgentId.ToString(), captured.Tags["HostAgentId"]);
            Assert.Equal("Bar 2", captured.Tags["TerminalName"]);
            Assert.Equal("Cafe Nord", captured.Tags["RestaurantName"]);
            Assert.Equal("D-17", captured.Tags["DepartmentCode"]);
            // "Ixtano started" was logged at Information during start, before the error, so it is
            // expected as a breadcrumb on the error event.
            Assert.Contains(captured.Breadcrumbs, b => b.Message == "Ixtano started" && b.Level == BreadcrumbLevel.Info);
        }

        [Fact]
        public void HostFailureIsLoggedAndStopStillEnds()
        {
            var host = new TestHost { Fails = true };

            new EntryPoint().Dispose();

            // TestHost's GetHostAgentId throws, and the exception's message is logged with its
            // type name as the very first host line; Dispose must still reach the final stop line.
            Assert.Equal("ERROR host is not ready (InvalidOperationException)", host.Lines.First());
            Assert.Equal("INFO Plugin stopped.", host.Lines.Last());
        }

        /// <summary>
        /// Each row maps one level to one host line: Fatal becomes WARN, and in these rows only
        /// Error keeps the exception, which TestHost shows as its type name.
        /// </summary>
        [Theory]
        [InlineData(LogEventLevel.Error, true, "ERROR m (InvalidOperationException)")]
        [InlineData(LogEventLevel.Error, false, "ERROR m")]
        [InlineData(LogEventLevel.Information, true, "INFO m")]
        [InlineData(LogEventLevel.Fatal, true, "WARN m")]
        public void IikoSinkWritesByLevel(LogEventLevel level, bool withException, string expected)
        {
            var host = new TestHost();
            // The minimum is lowered to Verbose so that only the sink's own mapping decides what
            // gets written, not Serilog's Information default.
            var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger();

            logger.Write(level, withException ? new InvalidOperationException() : null, "m");

            // Exactly one line is expected, so the sink may write nothing beyond the mapped call.
            Assert.Equal(new[] { expected }, host.Lines);
        }
    }
}
