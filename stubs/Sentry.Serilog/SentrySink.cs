// Replacement for Sentry.Serilog, which is not served: hands Serilog events on to the Sentry SDK.
using System;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
            _sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();

            // The stub options declare no defaults, so unset levels are Verbose and every event is
            // captured and breadcrumbed, unlike Sentry.Serilog, whose defaults are Error and
            // Information.
            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                {
                    Message = message,
                    Level = logEvent.Level switch
                    {
                        LogEventLevel.Fatal => SentryLevel.Fatal,
                        LogEventLevel.Error => SentryLevel.Error,
                        LogEventLevel.Warning => SentryLevel.Warning,
                        LogEventLevel.Information => SentryLevel.Info,
                        _ => SentryLevel.Debug
                    }
                });
            }

            if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: logEvent.Level switch
                {
                    LogEventLevel.Fatal => BreadcrumbLevel.Fatal,
                    LogEventLevel.Error => BreadcrumbLevel.Error,
                    LogEventLevel.Warning => BreadcrumbLevel.Warning,
                    LogEventLevel.Information => BreadcrumbLevel.Info,
                    _ => BreadcrumbLevel.Debug
                });
            }
        }

        public void Dispose()
        {
            _sdk.Dispose();
        }
    }
}
