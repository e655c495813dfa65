/*
 * Holds the Ixtano module's logger, which discards every event until Initialize runs.
 */
using Serilog;
using SerilogLog = Serilog.Log;

namespace Plugin.Ixtano
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; } = Serilog.Core.Logger.None;

        public static void Initialize()
        {
            // Serilog.Log.ForContext wraps whatever global logger is set now, so call this after
            // that logger is configured; a later replacement is not picked up.
            Log = SerilogLog.ForContext("ModuleName", "Ixtano");
        }
    }
}
