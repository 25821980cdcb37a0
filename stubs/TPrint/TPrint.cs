// Stand-in for the filing client's printer library (tdpsclient.print.TPrint): a printer is a
// device not to be had here, so the PDFs sent to it are only kept in a list.
using System.Collections.Generic;

namespace tdpsclient.print
{
    public static class TPrint
    {
        public static readonly List<string> Printed = new List<string>();

        public static void PrintPdf(string file, string printerName, bool preview)
        {
            lock (Printed)
                Printed.Add(printerName + ": " + file);
        }
    }
}
