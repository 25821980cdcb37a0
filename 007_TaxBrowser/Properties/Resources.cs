/*
 * Loads MyMessageBox's icons from embedded PNG resources, building a new Bitmap on every read.
 */
using System.Drawing;

namespace TaxBrowser.Properties
{
    /// <summary>
    /// The program's embedded resources: MyMessageBox's icons.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Load(string name)
        {
            // For example, Info reads "TaxBrowser.Properties.Info.png".
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("TaxBrowser.Properties." + name + ".png"));
        }

        internal static Bitmap Info => Load("Info");

        internal static Bitmap Error => Load("Error");

        internal static Bitmap Warning => Load("Warning");
    }
}
