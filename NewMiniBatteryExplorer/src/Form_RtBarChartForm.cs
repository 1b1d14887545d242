using System.Drawing;
using System.Windows.Forms;

using BLayer.Misc;
using BLayer.VOW.Entities;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// The live readings of one string as a bar chart with its cell watch list, opened by a click
    /// on the centre of the string's sea urchin chart.
    /// </summary>
    public class Form_RtBarChartForm : Form
    {
        private RtBarChartCellContrainerControl rtBarChartCellContrainerControl1;

        public Form_RtBarChartForm(EnumDataViewType viewType, uint numCells, StringBO currentString)
        {
            InitializeComponent();
            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            if (null != currentString)
            {
                this.Text = string.Format("{0} - {1}", currentString.Data.Name, viewType);
            }
            rtBarChartCellContrainerControl1.ViewType = viewType;
            rtBarChartCellContrainerControl1.ChangeCellCount(numCells, currentString);
        }

        private void InitializeComponent()
        {
            this.rtBarChartCellContrainerControl1 = new RtBarChartCellContrainerControl();
            this.SuspendLayout();
            // 
            // rtBarChartCellContrainerControl1
            // 
            this.rtBarChartCellContrainerControl1.Dock = DockStyle.Fill;
            this.rtBarChartCellContrainerControl1.Name = "rtBarChartCellContrainerControl1";
            // 
            // Form_RtBarChartForm
            // 
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.rtBarChartCellContrainerControl1);
            this.Name = "Form_RtBarChartForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cell Readings";
            this.ResumeLayout(false);
        }
    }
}
