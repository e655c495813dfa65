// Stand-in for iiko Front, the host program: its log writes to standard output,
// its operations answer from the command line.
using System;
using Resto.Front.Api;
using Resto.Front.Api.Data;

public sealed class ConsoleHost : ILog, IOperationService
{
    private static readonly Guid HostAgentId = Guid.NewGuid();
    private static readonly Guid TerminalId = Guid.NewGuid();
    private readonly string[] _args;

    public ConsoleHost(string[] args)
    {
        _args = args;
    }

    public void Error(string message, Exception exception) => Console.WriteLine($"ERROR {message}{Environment.NewLine}{exception}");

    public void Error(string message) => Console.WriteLine($"ERROR {message}");

    public void Info(string message) => Console.WriteLine($"INFO {message}");

    public void Warn(string message) => Console.WriteLine($"WARN {message}");

    public Guid GetHostAgentId() => HostAgentId;

    public Terminal GetHostTerminal() => new Terminal(TerminalId, _args[0]);

    public Restaurant GetHostRestaurant() => new Restaurant(_args[1], _args[2]);
}
