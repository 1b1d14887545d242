using System.Drawing;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
	/// <summary>
	/// A TabControl whose tabs are not shown: each page fills the whole control, and the
	/// wizard that hosts it moves between the pages through SelectTab / SelectedIndex.
	/// </summary>
	public class WizardPagesTabControl : TabControl
	{
		/// <summary>
		/// The pages cover the tab strip, so no tab can be seen or clicked.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get { return this.ClientRectangle; }
		}
	}
}
