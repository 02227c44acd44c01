// The start of the stand-in phone: launches the app and reads the host's commands, one a line, from
// standard input until quit or the end of input; then the app is closed.
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new Host(Console.Out);
            host.Start();
            string line;
            while (!host.IsClosed && (line = Console.ReadLine()) != null)
            {
                host.Execute(line);
            }
            host.Close();
            return 0;
        }
    }
}
