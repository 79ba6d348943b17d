/*
 * Runs a short console demo of the toolkit as a host would. It reads the licence status, asks
 * whether a command may run, and takes the text between brackets. It then prints the version and
 * build labels and fetches the last published build from the update server.
 */
using System;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;

namespace Realtime.Common.Toolkit.Example
{
    /// <summary>
    /// A host program's few calls into the toolkit, as an add-in makes them.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string lstrCode, lstrYear, lstrSerial, lstrCount;
            LicenceStatus lstatStatus = SecurityTools.GetLicenceInfo(out lstrCode, out lstrYear, out lstrSerial, out lstrCount);
            Console.WriteLine("Licence status: " + lstatStatus);

            // The arguments are a product code, an application year, a serial and a flag, in the
            // same order the tests use.
            bool lblnProceed = SecurityTools.CommandProceed("A", 2020, "123", false);
            Console.WriteLine("Command may run: " + lblnProceed);

            Console.WriteLine("Text between brackets of 'Layer [Walls] 01': " + "Layer [Walls] 01".GetStringBetween("[", "]"));
            Console.WriteLine("Version: " + UtilityLibrary.VersionLabel() + " build " + UtilityLibrary.BuildLabel());
            // Result blocks the console thread until the asynchronous fetch finishes, and Trim
            // drops surrounding whitespace such as a trailing line break in the served text.
            Console.WriteLine("Last published build: " + WebTools.GetLastUpdateAsync().Result.Trim());
        }
    }
}
