/*
 * Entry point that chooses where the add-ins are looked for: a folder from a -path argument, or
 * else the registry. It runs the patch steps only when that lookup succeeded. Any exception is
 * printed instead of ending the process, and the console waits for a key unless an argument
 * contains "silent".
 */
using System;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using Microsoft.Win32;

namespace ZALLELOR.Patch2024
{
    /// <summary>
    /// The member names other than Unknown are also the subfolder names, under the executable's
    /// directory, that DoPatch copies files from.
    /// </summary>
    enum PatchVersion
    {
        Unknown,
        v23,
        v24,
        v30
    }

    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                bool result = false;
                Patch patch = new Patch();
                var staticPath = ReadPathInArgs(args);
                if (staticPath != null)
                {
                    result = patch.SetStaticPath(staticPath);
                }
                else
                {
                    result = patch.FindPathInRegistry();
                }

                if (result)
                {
                    patch.LaunchPatchs();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception globale");
                Console.WriteLine(ex.ToString());
            }

            // args?. and ?? cover a null array; any argument containing "silent", such as
            // "--silent", skips the pause.
            bool silent = args?.Any(a => a.Contains("silent")) ?? false;
            if (!silent)
            {
                Console.WriteLine();
                Console.WriteLine("Appuyer sur une touche pour quitter");
                Console.ReadKey();
            }
        }

        /// <summary>
        /// Takes the first argument containing "-path" and returns the text after '='; for example,
        /// "-path=C:\MOF" gives "C:\MOF". An argument without '=' gives null, and so does a value
        /// that itself contains '=', since it splits into more than two parts.
        /// </summary>
        private static string ReadPathInArgs(string[] args)
        {
            var pathArg = args?.FirstOrDefault(a => a.Contains("-path"));
            if (!string.IsNullOrEmpty(pathArg))
            {
                var values = pathArg.Split('=');
                if (values.Length == 2)
                {
                    return values[1];
                }
            }

            return null;
        }
    }
}
