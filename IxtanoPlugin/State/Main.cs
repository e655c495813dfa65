/*
 * Writes one Information line to the State module's logger when the module starts and one when it
 * stops.
 */
using System;
using System.Collections.Generic;

namespace Plugin.State
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            PluginContext.Log.Information("State started");
        }

        public static void Stop()
        {
            PluginContext.Log.Information("State stopped");
        }
    }
}
