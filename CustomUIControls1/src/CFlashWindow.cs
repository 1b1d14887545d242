using System.Windows.Forms;

namespace CustomUIControls1
{
    /// <summary>
    /// Draws the user's attention to a window that has just opened, such as a report viewer.
    /// </summary>
    public static class CFlashWindow
    {
        /// <summary>Brings the form to the front and gives it the focus.</summary>
        public static void Flash(Form form)
        {
            form.Activate();
        }
    }
}
