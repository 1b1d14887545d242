using System.Drawing;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// One page of the discharges tab: the cell bar chart of the playback frame, the frame's time
    /// with its track bar, and the string and cell summaries. DischargesTabPanel fills the
    /// controls, so they are public.
    /// </summary>
    public class DischargesContainer : UserControl
    {
        public BarChartControl ChartCtrl_Discharge;
        public GroupBox grpElapsedTime;
        public GroupBox grpStringSummary;
        public GroupBox grpCellSummary;
        public TextBox txtActualTime;
        public TextBox txtElapsedTime;
        public TrackBar trackBarTimeFrame;
        public Label lblOveralVoltage;
        public Label lblStringCurrent;
        public Label lblAmbientTemp1;
        public Label lblAmbientTemp2;
        public Label labelCell;
        public Label lblCellNum;
        public Label lblCellAvg;
        public Label labelHigh;
        public Label lblCellHigh;
        public Label labelLow;
        public Label lblCellLow;
        private Panel panelSummary;

        public DischargesContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puts a caption and its value control in one row of a group box; returns the value.
        /// </summary>
        private static T AddRow<T>(GroupBox box, Label caption, int row, T value) where T : Control
        {
            caption.AutoSize = true;
            caption.Location = new Point(8, 20 + row * 22);
            box.Controls.Add(caption);
            value.Location = new Point(100, 18 + row * 22);
            value.Text = "N/A";
            box.Controls.Add(value);
            return value;
        }

        private static Label Value()
        {
            Label label = new Label();
            label.AutoSize = true;
            return label;
        }

        private static Label Caption(string text)
        {
            Label label = new Label();
            label.Text = text;
            return label;
        }

        private void InitializeComponent()
        {
            this.ChartCtrl_Discharge = new BarChartControl();
            this.panelSummary = new Panel();
            this.grpElapsedTime = new GroupBox();
            this.grpStringSummary = new GroupBox();
            this.grpCellSummary = new GroupBox();
            this.txtActualTime = new TextBox();
            this.txtElapsedTime = new TextBox();
            this.trackBarTimeFrame = new TrackBar();
            this.labelCell = Caption("Cell ( )");
            this.labelHigh = Caption("High ( )");
            this.labelLow = Caption("Low ( )");
            this.SuspendLayout();
            // 
            // grpElapsedTime
            // 
            this.grpElapsedTime.Text = "Playback Time";
            this.grpElapsedTime.ForeColor = Color.White;
            this.grpElapsedTime.Location = new Point(4, 4);
            this.grpElapsedTime.Size = new Size(250, 120);
            this.txtActualTime.Size = new Size(140, 20);
            this.txtActualTime.ReadOnly = true;
            AddRow(this.grpElapsedTime, Caption("Actual Time"), 0, this.txtActualTime);
            this.txtElapsedTime.Size = new Size(140, 20);
            this.txtElapsedTime.ReadOnly = true;
            AddRow(this.grpElapsedTime, Caption("Elapsed Time"), 1, this.txtElapsedTime);
            this.trackBarTimeFrame.Location = new Point(8, 68);
            this.trackBarTimeFrame.Size = new Size(232, 45);
            this.grpElapsedTime.Controls.Add(this.trackBarTimeFrame);
            // 
            // grpStringSummary
            // 
            this.grpStringSummary.Text = "String Summary";
            this.grpStringSummary.ForeColor = Color.White;
            this.grpStringSummary.Location = new Point(4, 128);
            this.grpStringSummary.Size = new Size(250, 112);
            this.lblOveralVoltage = AddRow(this.grpStringSummary, Caption("Overall Voltage"), 0, Value());
            this.lblStringCurrent = AddRow(this.grpStringSummary, Caption("String Current"), 1, Value());
            this.lblAmbientTemp1 = AddRow(this.grpStringSummary, Caption("Ambient Temp 1"), 2, Value());
            this.lblAmbientTemp2 = AddRow(this.grpStringSummary, Caption("Ambient Temp 2"), 3, Value());
            // 
            // grpCellSummary
            // 
            this.grpCellSummary.Text = "Cell Summary";
            this.grpCellSummary.ForeColor = Color.White;
            this.grpCellSummary.Location = new Point(4, 244);
            this.grpCellSummary.Size = new Size(250, 112);
            this.lblCellNum = AddRow(this.grpCellSummary, this.labelCell, 0, Value());
            this.lblCellAvg = AddRow(this.grpCellSummary, Caption("Average"), 1, Value());
            this.lblCellHigh = AddRow(this.grpCellSummary, this.labelHigh, 2, Value());
            this.lblCellLow = AddRow(this.grpCellSummary, this.labelLow, 3, Value());
            // 
            // panelSummary
            // 
            this.panelSummary.AutoScroll = true;
            this.panelSummary.Dock = DockStyle.Left;
            this.panelSummary.Width = 260;
            this.panelSummary.Controls.Add(this.grpElapsedTime);
            this.panelSummary.Controls.Add(this.grpStringSummary);
            this.panelSummary.Controls.Add(this.grpCellSummary);
            // 
            // ChartCtrl_Discharge
            // 
            this.ChartCtrl_Discharge.Dock = DockStyle.Fill;
            this.ChartCtrl_Discharge.Name = "ChartCtrl_Discharge";
            // 
            // DischargesContainer
            // 
            this.BackColor = Color.FromArgb(77, 77, 77);
            this.ForeColor = Color.White;
            this.Controls.Add(this.ChartCtrl_Discharge);
            this.Controls.Add(this.panelSummary);
            this.Name = "DischargesContainer";
            this.Size = new Size(800, 400);
            this.ResumeLayout(false);
        }
    }
}
