/*
 * Opens a URI or path with the system's default handler through Process.Start; the Button instance
 * that Show creates is discarded right away.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace Osprey.Light.Client.Framework
{
    public class HyperlinkHelper : Button
    {
        public static void Show(string navigateUri)
        {
            new HyperlinkHelper(navigateUri);
        }

        private HyperlinkHelper(string navigateUri)
        {
            Process.Start(navigateUri);
        }
    }
}
