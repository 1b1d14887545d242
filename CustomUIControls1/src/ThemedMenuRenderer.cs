using System.Windows.Forms;

namespace CustomUIControls1
{
    /// <summary>
    /// Leaves the themed menu items' background and text to their Paint handlers. .NET draws them
    /// before it raises Paint, so the handler's image covers them; Mono raises Paint first and
    /// draws them over the handler's image, which shows each text twice.
    /// </summary>
    public class ThemedMenuRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e) { }
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e) { }
    }
}
