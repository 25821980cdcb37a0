/*
 * Plain mutable holder pairing tab and browser indexes with a CfxBrowser or WebBrowser, a scale
 * and a URL.
 */
using System.Windows.Forms;
using Chromium;

namespace TaxBrowser;

public class TabBrowserIndexInfo
{
    public int TabIndex { get; set; }

    public int BrowserIndex { get; set; }

    public CfxBrowser Browser { get; set; }

    public double Scale { get; set; }

    public WebBrowser IEBrowser { get; set; }

    public string URL { get; set; }
}
