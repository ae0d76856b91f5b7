// Stand-in for the management server, a server that commands other machines (the backup client
// agents): mono ManagementServer.exe <port> <data file>. Each line on standard input calls one
// IAgentServiceCallback operation on the subscribed agent; "quit" stops. At the end of standard
// input it keeps serving until the process is ended (Ctrl+C, SIGTERM).

namespace ManagementServer.Stub
{
    using System;
    using System.Threading;

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono ManagementServer.exe <port> <data file>");
                return 2;
            }

            var server = new StubServer();
            server.Print("ready " + server.Start(int.Parse(args[0]), args[1]));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    server.Stop();
                    return 0;
                }

                if (line.Trim().Length > 0)
                {
                    server.Call(line);
                }
            }

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
