/*
 * Stands in for the host in tests: it registers itself as PluginContext's log and operations when
 * it is built, so the newest instance receives the plugin's log calls and host queries, and each
 * log call is stored as a "LEVEL message" string.
 */
using System;
using System.Collections.Generic;
using Resto.Front.Api;
using Resto.Front.Api.Data;

namespace Plugin.Tests
{
    // The host's part: keeps the log's lines; answers, or fails when Fails is set.
    public sealed class TestHost : ILog, IOperationService
    {
        /// <summary>
        /// Static so that a test can check the HostAgentId tag without keeping the instance it
        /// created.
        /// </summary>
        public static readonly Guid AgentId = Guid.NewGuid();

        public List<string> Lines { get; } = new List<string>();

        public bool Fails { get; set; }

        public TestHost()
        {
            PluginContext.Log = this;
            PluginContext.Operations = this;
        }

        /// <summary>
        /// Only the exception's type name is kept, which is why expected lines look like "ERROR m
        /// (InvalidOperationException)".
        /// </summary>
        public void Error(string message, Exception exception) => Lines.Add($"ERROR {message} ({exception.GetType().Name})");

        public void Error(string message) => Lines.Add($"ERROR {message}");

        public void Info(string message) => Lines.Add($"INFO {message}");

        public void Warn(string message) => Lines.Add($"WARN {message}");

        /// <summary>
        /// Fails is read on every call, and only this query throws; the terminal and restaurant
        /// queries still answer.
        /// </summary>
        public Guid GetHostAgentId() => Fails ? throw new InvalidOperationException("host is not ready") : AgentId;

        /// <summary>
        /// A new Guid is made on each call, so tests compare only the terminal's name.
        /// </summary>
        public Terminal GetHostTerminal() => new Terminal(Guid.NewGuid(), "Bar 2");

        public Restaurant GetHostRestaurant() => new Restaurant("Cafe Nord", "D-17");
    }
}
