/*
 * Loads the program's logo icon from the assembly's embedded resources, making a new Icon each
 * time it is read.
 */
using System.Drawing;

namespace PersonalIncomeTaxDataBackup.Properties
{
    /// <summary>
    /// The program's embedded resources.
    /// </summary>
    internal static class Resources
    {
        internal static Icon logo
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("PersonalIncomeTaxDataBackup.Properties.logo.ico")); }
        }
    }
}
