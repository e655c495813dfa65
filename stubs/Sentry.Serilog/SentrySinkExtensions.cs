// Replacement for Sentry.Serilog, which is not served: WriteTo.Sentry(...).
using System;
using Serilog;
using Serilog.Configuration;

namespace Sentry.Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration,
            Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}
