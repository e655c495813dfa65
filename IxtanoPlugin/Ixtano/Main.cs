/*
 * Writes one Information line to the Ixtano module's logger when the module starts and one when it
 * stops.
 */
using System;
using System.Collections.Generic;

namespace Plugin.Ixtano
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            PluginContext.Log.Information("Ixtano started");
        }

        public static void Stop()
        {
            PluginContext.Log.Information("Ixtano stopped");
        }
    }
}
