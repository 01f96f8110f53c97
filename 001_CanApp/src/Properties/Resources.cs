using System.Drawing;

namespace CanApp.Properties
{
    /// <summary>
    /// The program's images. The art is missing: the save image is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap save
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
