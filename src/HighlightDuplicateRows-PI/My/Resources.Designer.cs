using System.ComponentModel;
using System.Drawing;

namespace HighlightDuplicateRows_PI.My.Resources
{
    // The plug-in's images, embedded in its DLL. The logo is a blank placeholder until its art is drawn.
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal sealed class Resources
    {
        internal static Bitmap Transaction_HighlightDuplicates
        {
            get
            {
                return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("HighlightDuplicateRows_PI.Transaction_HighlightDuplicates.png"));
            }
        }
    }
}
