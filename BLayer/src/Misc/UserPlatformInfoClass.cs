using System.Drawing;
using System.Windows.Forms;

namespace BLayer.Misc
{
    /// <summary>
    /// Facts about the user's machine that the preferences record.
    /// </summary>
    public static class UserPlatformInfoClass
    {
        public static Size GetScreenRes()
        {
            return Screen.PrimaryScreen.Bounds.Size;
        }
    }
}
