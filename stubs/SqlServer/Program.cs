// Stand-in for SQL Server (see TdsServer.cs). Starts it until Enter or end of input:
//   dotnet run --project stubs/SqlServer -- [port] [database file] [schema file]
using System;
using System.IO;
using System.Threading;

namespace SqlServerStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
            string database = args.Length > 1 ? args[1] : "standin.db";
            string schema = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "schema.sql");
            TdsServer server = new TdsServer(port, database, schema);
            server.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", database " + Path.GetFullPath(database));
            if (Console.In.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            server.Stop();
        }
    }
}
