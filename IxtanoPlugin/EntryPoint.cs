/*
 * Plugin start-up and shutdown for the iiko Front API host. The constructor configures the global
 * Serilog logger and both plugin contexts, initializes the view session, then runs Ixtano.Main and
 * State.Main with one shared stack of subscriptions. Dispose undoes this in reverse: it stops both
 * mains, disposes the stacked subscriptions newest-first, shuts down the view session and flushes
 * Serilog. Each shutdown step has its own try, so one failure does not skip the steps after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Awesome.Iiko.ViewSession;
using Plugin.Extension;
using InvalidComObjectException = System.Runtime.InteropServices.InvalidComObjectException;
using FrontContext = Resto.Front.Api.PluginContext;
using Resto.Front.Api.Attributes;
using SerilogLog = Serilog.Log;
using Sentry;
using Sentry.Serilog;
using Resto.Front.Api;
using Serilog;
using Serilog.Events;

namespace Plugin
{
    /// <summary>
    /// Скрипт для iiko.Front.API
    /// </summary>
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint: IFrontPlugin
    {
        /// <summary>
        /// Handed to both Run calls; Dispose pops it until empty, so whatever it holds is released
        /// last-in-first-out.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;
        
        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // One try covers all of start-up, so any exception skips every later step and is
            // logged to the front log instead of leaving the constructor. For example, if logger
            // setup throws, neither Main runs.
            try
            {
                // Must come before the Run calls, because it sets up the logger and both plugin
                // contexts first.
                InitializeComponents();
                ViewSession.Initialize();
                
                Ixtano.Main.Run(subscriptions);
                State.Main.Run(subscriptions);
                
                // Placed after both Run calls, so the start message is logged only when every
                // earlier step succeeded.
                ShowStartInfo();
            }
            catch(Exception e)
            {
                FrontContext.Log.Error(e.Message, e);
            }
        }

        private void ShowStartInfo()
        {
            try
            {
                // Logged at Warning because the Sentry sink's MinimumEventLevel is Warning, so
                // this line becomes a Sentry event and not just a breadcrumb.
                SerilogLog.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
            }
            catch(Exception e)
            {
                FrontContext.Log.Error(e.Message, e);
            }
        }
        
        private void InitializeComponents()
        {
            InitializeLogger();
            Ixtano.PluginContext.Initialize();
            State.PluginContext.Initialize();
        }
        
        private static void InitializeLogger()
        {
            // Replaces the global Serilog logger. The four enriched properties go on every event,
            // and false keeps each value from being destructured.
            SerilogLog.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName, false)
                .Enrich.WithProperty("SourceName", Consts.SourceName, false)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion, false)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType, false)
                .WriteTo
                .Sentry(c =>
                {
                    c.Dsn = "https://PUBLIC_KEY@sentry.example/49";
                    // Send user PII (Personally Identifiable Information)
                    // like the username of the user logged in to the device
                    c.SendDefaultPii = true;
                    c.StackTraceMode = StackTraceMode.Enhanced;
                    c.MaxBreadcrumbs = 300;
                    c.Environment = Consts.ReleaseType;
                    c.Release = Consts.ReleaseVersion;
                    // Information and above are kept as breadcrumbs, up to the 300 set above.
                    // Warning and above are sent as events.
                    c.MinimumBreadcrumbLevel = LogEventLevel.Information; 
                    c.MinimumEventLevel = LogEventLevel.Warning;
                    c.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    c.DefaultTags.Add("SourceName", Consts.SourceName);
                    c.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    c.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                    // Host values are read once, here, so the tags stay fixed for the logger's
                    // lifetime.
                    AddIikoTags(c);
                })
                .WriteTo
                .IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// Queries the host agent, terminal and restaurant through the front operations. Any throw
        /// here aborts logger setup and, with it, the whole start-up.
        /// </summary>
        private static void AddIikoTags(SentrySerilogOptions c)
        {
            var hostAgentId = FrontContext.Operations.GetHostAgentId();
            c.DefaultTags.Add("HostAgentId", hostAgentId.ToString());
            var terminal = FrontContext.Operations.GetHostTerminal();
            c.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            c.DefaultTags.Add("TerminalName", terminal.Name);
            var restaurant = FrontContext.Operations.GetHostRestaurant();
            c.DefaultTags.Add("RestaurantName", restaurant.Name);
            c.DefaultTags.Add(nameof(restaurant.DepartmentCode), restaurant.DepartmentCode);
        }

        public void Dispose()
        {
            try
            {
                // InvalidComObjectException is ignored silently and any other exception is logged.
                // Either way, shutdown goes on to the next step.
                Ixtano.Main.Stop();
            }
            catch(InvalidComObjectException) { }
            catch(Exception e)
            {
                FrontContext.Log.Error(e.Message, e);
            }

            try
            {
                State.Main.Stop();
            }
            catch(InvalidComObjectException)
            {
            }
            catch(Exception e)
            {
                FrontContext.Log.Error(e.Message, e);
            }

            while(subscriptions.Any())
            {
                try
                {
                    // Each Dispose has its own try, so one failing subscription still lets the
                    // rest be disposed.
                    subscriptions.Pop().Dispose();
                }
                catch(InvalidComObjectException) { }
                catch(Exception e)
                {
                    FrontContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch(Exception e)
            {
                FrontContext.Log.Error(e.Message, e);
            }
            
            // Runs after the other steps, so errors they logged still reach the sinks. The last
            // message goes to the front log only.
            SerilogLog.CloseAndFlush();
            
            FrontContext.Log.Info("Plugin stopped.");
        }
    }
}
