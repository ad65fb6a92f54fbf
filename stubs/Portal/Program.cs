// Stand-in for the web portal (not available here): serves portal.json and logos until killed.
// Usage: dotnet run --project stubs/Portal [prefix]   (default http://127.0.0.1:8080/)
using System.Runtime.InteropServices;

var done = new ManualResetEventSlim();
using var server = new PortalServer(args.Length > 0 ? args[0] : "http://127.0.0.1:8080/");
void Stop(PosixSignalContext c) { c.Cancel = true; done.Set(); }
using var sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, Stop);
using var sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, Stop);
Console.WriteLine($"[Portal] serving {server.Prefix} (Ctrl+C to stop)");
done.Wait();
Console.WriteLine("[Portal] stopped");
