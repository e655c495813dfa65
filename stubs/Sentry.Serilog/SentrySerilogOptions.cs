// Replacement for Sentry.Serilog, which is not served: the Sentry sink's options.
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }

        public LogEventLevel MinimumEventLevel { get; set; }
    }
}
