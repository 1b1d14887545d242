using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// The summary boxes above a string's charts (the sea urchins of GraphicalStringPanel, the bar
    /// chart of RtBarChartControl2): the legend, the cell under the mouse or selected, the string's
    /// lowest, highest and average cell, and that cell's thresholds. Its header hides or shows the
    /// boxes through the shared FireExpandEvent.
    /// </summary>
    public class SummaryInfoPanel : UserControl
    {
        public enum LegendType
        {
            Normal,
            Trend
        }

        /// <summary>
        /// Raised by every summary panel when its boxes are hidden or shown; the sibling type tells
        /// which kind of panel hosts the one that changed.
        /// </summary>
        public static event EventHandler<ExpandEventArgs> FireExpandEvent;

        private EnumDataViewType _viewParameterType = EnumDataViewType.Voltage;
        private EnumSiblingPanelType _siblingPanelType = EnumSiblingPanelType.GraphicalStringPanel;
        private EnumUserPreferencesTemperature _temperatureScale = EnumUserPreferencesTemperature.Celcius;
        private LegendType _legendType = LegendType.Normal;
        private bool _trendMode;
        private bool _bOpenedFromDialogBox;
        private bool _bExpanded = true;
        private bool _bShowLegendBox = true;
        private bool _bShowStringSummaryBox = true;
        private bool _bShowSystemSummaryBox = true;
        private bool _bShowCellThresholdsBox = true;
        private string _panelTitle = "String Name:";

        private Label lblTitle;
        private LinkLabel lnkExpand;
        private FlowLayoutPanel flowBoxes;
        private GroupBox grpLegend;
        private GroupBox grpStringSummary;
        private GroupBox grpSystemSummary;
        private GroupBox grpCellThresholds;
        private LinkLabel lnkLegend;
        private Label lblString;
        private Label lblCell;
        private Label lblHigh;
        private Label lblLow;
        private Label lblAverage;
        private Label lblThresholdHigh;
        private Label lblThresholdLow;

        public SummaryInfoPanel()
        {
            InitializeComponent();
        }

        #region properties
        public LegendType LegendBoxType
        {
            get { return _legendType; }
            set { _legendType = value; }
        }

        public string PanelTitle
        {
            get { return _panelTitle; }
            set { _panelTitle = value; lblTitle.Text = value; }
        }

        public EnumSiblingPanelType SiblingPanelType
        {
            get { return _siblingPanelType; }
            set { _siblingPanelType = value; }
        }

        public EnumUserPreferencesTemperature TemperatureScale
        {
            get { return _temperatureScale; }
            set { _temperatureScale = value; }
        }

        public bool TrendMode
        {
            get { return _trendMode; }
            set { _trendMode = value; }
        }

        public EnumDataViewType viewParameterType
        {
            get { return _viewParameterType; }
            set { _viewParameterType = value; }
        }

        /// <summary>
        /// Inside a dialog the boxes stay shown: the header link is hidden.
        /// </summary>
        public bool bOpenedFromDialogBox
        {
            get { return _bOpenedFromDialogBox; }
            set { _bOpenedFromDialogBox = value; lnkExpand.Visible = !value; }
        }

        public bool bShowLegendBox
        {
            get { return _bShowLegendBox; }
            set { _bShowLegendBox = value; grpLegend.Visible = value; }
        }

        public bool bShowStringSummaryBox
        {
            get { return _bShowStringSummaryBox; }
            set { _bShowStringSummaryBox = value; grpStringSummary.Visible = value; }
        }

        public bool bShowSystemSummaryBox
        {
            get { return _bShowSystemSummaryBox; }
            set { _bShowSystemSummaryBox = value; grpSystemSummary.Visible = value; }
        }

        public bool bShowCellThresholdsBox
        {
            get { return _bShowCellThresholdsBox; }
            set { _bShowCellThresholdsBox = value; grpCellThresholds.Visible = value; }
        }
        #endregion

        #region methods
        /// <summary>
        /// A new view type clears the shown values, which are in the old type's unit.
        /// </summary>
        public void SetParameterType(EnumDataViewType viewType)
        {
            _viewParameterType = viewType;
            lblString.Text = lblCell.Text = lblHigh.Text = lblLow.Text = lblAverage.Text = string.Empty;
            lblThresholdHigh.Text = lblThresholdLow.Text = string.Empty;
        }

        /// <summary>
        /// Shows the values that a chart reports for the cell under the mouse (or selected): a
        /// MouseOverCell of -1 means no cell.
        /// </summary>
        public void SliceMouseOverHandler(object sender, SelectedSliceArgs args)
        {
            string units = UserPreferences.Instance.GetTempUnitsString(_viewParameterType);
            lblString.Text = (null != args.CurrentString) ? args.CurrentString.Data.Name : args.SelectedStringName;
            lblCell.Text = (args.MouseOverCell < 0) ? "Cell: -" : string.Format("Cell {0}: {1:0.000} {2}", args.MouseOverCell + 1, args.Value, units);
            lblHigh.Text = string.Format("High (cell {0}): {1:0.000} {2}", args.CellWithMaxValue + 1, args.ValueMax, units);
            lblLow.Text = string.Format("Low (cell {0}): {1:0.000} {2}", args.CellWithMinValue + 1, args.ValueMin, units);
            lblAverage.Text = string.Format("Average: {0:0.000} {1}", args.ValueAvg, units);
            lblThresholdHigh.Text = string.Format("High: {0:0.000} {1}", args.Threshold_High, units);
            lblThresholdLow.Text = string.Format("Low: {0:0.000} {1}", args.Threshold_Low, units);
        }
        #endregion

        #region event handlers
        private void lnkExpand_Click(object sender, EventArgs e)
        {
            _bExpanded = !_bExpanded;
            flowBoxes.Visible = _bExpanded;
            lnkExpand.Text = _bExpanded ? "Hide" : "Show";
            if (null != FireExpandEvent)
                FireExpandEvent(this, new ExpandEventArgs(_bExpanded ? enumExpandColapse.expand : enumExpandColapse.Colapse, _siblingPanelType));
        }

        private void lnkLegend_Click(object sender, EventArgs e)
        {
            using (Form_UrchinLegend legend = new Form_UrchinLegend())
            {
                legend.ShowDialog(this.FindForm());
            }
        }
        #endregion

        #region layout
        private static Label AddLabel(GroupBox box, int row)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(6, 18 + row * 18);
            box.Controls.Add(label);
            return label;
        }

        private GroupBox AddBox(string text)
        {
            GroupBox box = new GroupBox();
            box.Text = text;
            box.ForeColor = Color.White;
            box.Size = new Size(220, 80);
            flowBoxes.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lnkExpand = new LinkLabel();
            this.flowBoxes = new FlowLayoutPanel();
            this.SuspendLayout();

            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(4, 4);
            this.lblTitle.Text = _panelTitle;
            this.lnkExpand.AutoSize = true;
            this.lnkExpand.Location = new Point(200, 4);
            this.lnkExpand.Text = "Hide";
            this.lnkExpand.LinkColor = Color.White;
            this.lnkExpand.Click += new EventHandler(lnkExpand_Click);

            this.flowBoxes.Location = new Point(0, 22);
            this.flowBoxes.Size = new Size(920, 110);
            this.flowBoxes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

            this.grpLegend = AddBox("Legend");
            Label colors = AddLabel(this.grpLegend, 0);
            colors.Text = "Green: nominal  Red: over  Yellow: under";
            this.lnkLegend = new LinkLabel();
            this.lnkLegend.AutoSize = true;
            this.lnkLegend.Location = new Point(6, 40);
            this.lnkLegend.Text = "Legend...";
            this.lnkLegend.LinkColor = Color.White;
            this.lnkLegend.Click += new EventHandler(lnkLegend_Click);
            this.grpLegend.Controls.Add(this.lnkLegend);

            this.grpStringSummary = AddBox("String Summary");
            this.lblString = AddLabel(this.grpStringSummary, 0);
            this.lblCell = AddLabel(this.grpStringSummary, 1);

            this.grpSystemSummary = AddBox("Cell Summary");
            this.lblHigh = AddLabel(this.grpSystemSummary, 0);
            this.lblLow = AddLabel(this.grpSystemSummary, 1);
            this.lblAverage = AddLabel(this.grpSystemSummary, 2);

            this.grpCellThresholds = AddBox("Cell Thresholds");
            this.lblThresholdHigh = AddLabel(this.grpCellThresholds, 0);
            this.lblThresholdLow = AddLabel(this.grpCellThresholds, 1);

            this.BackColor = Color.FromArgb(77, 77, 77);
            this.ForeColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lnkExpand);
            this.Controls.Add(this.flowBoxes);
            this.Name = "SummaryInfoPanel";
            this.Size = new Size(920, 137);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
