// Stand-in for iiko Front, the host program: hands the plug-in its log and operations,
// creates it, and disposes it when standard input ends.
// Arguments: terminal name, restaurant name, department code.
using System;
using Resto.Front.Api;

var host = new ConsoleHost(args);
PluginContext.Log = host;
PluginContext.Operations = host;

var plugin = new Plugin.EntryPoint();
Console.In.ReadToEnd();
plugin.Dispose();
