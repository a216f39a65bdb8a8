// Stand-in for the kindlegen converter program: it converts nothing. It says so for each file it
// is given and ends with a failure code, so that the converter window's log and its failure path run.
using System;

namespace KindleGen
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            foreach (string file in args)
            {
                Console.Error.WriteLine("kindlegen stand-in: the converter program is not installed; " + file + " was not converted.");
            }
            return 2;
        }
    }
}
