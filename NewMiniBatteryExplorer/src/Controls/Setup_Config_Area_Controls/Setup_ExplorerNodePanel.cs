using System.Drawing;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// The setup panel shown for the tree's root node: no settings, only a hint on what to select.
    /// </summary>
    public class Setup_ExplorerNodePanel : UserControl
    {
        private Label lblHint;

        public Setup_ExplorerNodePanel()
        {
            this.lblHint = new Label();
            this.SuspendLayout();
            this.lblHint.AutoSize = true;
            this.lblHint.BackColor = Color.Transparent;
            this.lblHint.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.lblHint.ForeColor = Color.White;
            this.lblHint.Location = new Point(16, 16);
            this.lblHint.Name = "lblHint";
            this.lblHint.Text = "Select a customer, location, monitor, battery or string in the tree to view and change its settings.";
            this.Controls.Add(this.lblHint);
            this.Name = "Setup_ExplorerNodePanel";
            this.ResumeLayout(false);
        }
    }
}
