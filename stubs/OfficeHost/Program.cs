// Launcher for the Office stand-in (stubs/OfficeHost, named in the README):
//   mono OfficeHost.exe <add-in dll> [workbook.csv | document.pdf]
using System;

namespace OfficeHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage : OfficeHost.exe <add-in.dll> [classeur.csv | document.pdf]");
                return 1;
            }
            Host.Start(args[0], args.Length > 1 ? args[1] : null).Show();
            return 0;
        }
    }
}
