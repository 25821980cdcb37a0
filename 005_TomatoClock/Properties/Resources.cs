/*
 * Serves the program icon from the embedded logo.ico, building a new Icon on each read.
 */
using System.Drawing;

namespace TomatoClock.Properties
{
    /// <summary>
    /// The program's embedded resources.
    /// </summary>
    internal static class Resources
    {
        internal static Icon logo
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("TomatoClock.Properties.logo.ico")); }
        }
    }
}
