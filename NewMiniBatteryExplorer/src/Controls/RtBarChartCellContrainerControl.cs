/*
 * Hosts a bar chart beside a collapsible cell-watch panel in one split container, and drives both
 * from its own 800 ms timer. The constructor stops the chart's own updates, hides the watch panel
 * and wires two events: the chart's expand request opens the panel and adds a cell index to watch,
 * and the panel's close request collapses it again. Each tick refreshes the chart first and then
 * the watched cells, on the UI thread. The display flags forward to the chart alone, while
 * ViewType and the cell list are pushed to both children so they stay in step.
 */
using System;
using System.Windows.Forms;
using System.IO;
using BLayer.VOW.Entities;
using BLayer;
using BLayer.Misc;
using DLHelper;


namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// ListView & 4 BarChart split
    /// </summary>
    public partial class RtBarChartCellContrainerControl : UserControl
    {
        // when the BarChart needs to update the UI 
        private delegate void SetCallback();
        // Updates the bar chart
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        Random rnd = new Random();

        /**********************************************************************************************/
        public RtBarChartCellContrainerControl()
        {
            InitializeComponent();
            try
            {
                // Overrides the designer's false value for the embedded chart.
                rt4BarChartControl1.bOpenedFromDialogBox = true; // needed to stop updates so we can do a full check of the rack
                // The watch panel starts hidden and opens only through ExpandListViewPanel.
                splitContainer1.Panel2Collapsed = true;
                // Event sink to close the ListViewPanel
                rtCellWatchControl1.AddClosePanelHandler(new ListViewPanelClose(CloseListViewPanel));
                // set handler for event firing to open ListView
                rt4BarChartControl1.AddListViewEventHandler(new ExpandListViewPanel(this.ExpandListViewPanel));
                // The chart's own refresh is halted here, and StartUpdates and StopUpdates below
                // act only on _timer, never on the chart, so refreshing comes from _timer calling
                // Update_4BarControl.
                rt4BarChartControl1.StopUpdates();
                _timer.Interval = 800;
                _timer.Enabled = true;
                _timer.Tick += new EventHandler(_timer_Tick);
                _timer.Start();
            }
            catch
            {
                // A StreamWriter opened on a bare path replaces any existing Log.txt in the
                // current working directory, so only the last failure message is kept. The control
                // is still created, and any steps after the failing one are not done.
                string sMsg = "RtBarChartCellContrainerControl::CTOR\n";
                TextWriter tw = new StreamWriter("Log.txt");
                tw.WriteLine(sMsg);
                tw.Close();
            }
        }

        /***************************************************************/
        public EnumSiblingPanelType SiblingPanelType
        {
            get
            {
                return rt4BarChartControl1.SiblingPanelType;
            }
            set
            {
                rt4BarChartControl1.SiblingPanelType = value;
            }
        }
        /***************************************************************/
        public bool bShowCellThresholdsBox
        {
            get { return rt4BarChartControl1.bShowCellThresholdsBox; }
            set { rt4BarChartControl1.bShowCellThresholdsBox = value; }
        }

        /***************************************************************/
        public bool bShowLegendBox
        {
            get { return rt4BarChartControl1.bShowLegendBox; }
            set { rt4BarChartControl1.bShowLegendBox = value; }
        }

        /***************************************************************/
        public bool bShowStringSummaryBox
        {
            get { return rt4BarChartControl1.bShowStringSummaryBox; }
            set { rt4BarChartControl1.bShowStringSummaryBox = value; }
        }

        /***************************************************************/
        public bool bShowSystemSummaryBox
        {
            get { return rt4BarChartControl1.bShowSystemSummaryBox; }
            set { rt4BarChartControl1.bShowSystemSummaryBox = value; }
        }

        /***************************************************************/
        public bool bShowRealTimeView
        {
            get { return splitContainer1.Visible; }
            set
            {
                // Hides or shows the chart and the watch panel together, unlike the chart's own
                // enum property of the same name. Update forces an immediate repaint instead of
                // waiting for the next paint message.
                splitContainer1.Visible = value;
                splitContainer1.Update();
            }
        }
        /***************************************************************/
        public EnumDataViewType ViewType
        {
            get { return rt4BarChartControl1.ViewType; }
            set
            {
                // The getter reads only the chart, so the setter also passes the value to the
                // watch panel to keep both children on the same view type.
                rt4BarChartControl1.ViewType = value;
                rtCellWatchControl1.ViewType = value;
            }
        }

        /***************************************************************/
        public void ChangeCellCount(uint NumCells,StringBO str)
        {
            // The uint count is narrowed to int for the chart.
            rt4BarChartControl1.ChangeCellCount((int)NumCells, str);
            // This is read after the chart call, so the watch panel takes whatever list the chart
            // holds once the new count is applied.
            rtCellWatchControl1.CellBoList = rt4BarChartControl1.RealTimeCellBOList;
        }
        public void UpdateY_Ranges()
        {
        }
        /***************************************************************/
        public void AddOpenListViewEventHandler()
        {
            // Makes the same registration with the chart that the constructor already makes.
            rt4BarChartControl1.AddListViewEventHandler(new ExpandListViewPanel(this.ExpandListViewPanel));
        }

        /***************************************************************/
        private void Update_4BarControl()
        {
            // The chart refreshes first, then the watch panel, within one tick.
            rt4BarChartControl1.Update_4BarControl();
            rtCellWatchControl1.UpdateCellsToWatch();
        }

        /**************************************************************/
        private void _timer_Tick(object sender, EventArgs e)
        {
            try
            {
                timer1.Stop();	// No need to have more than one update message in the queue.
                // A Windows Forms timer raises Tick on the thread that owns the control, so the
                // direct call is the usual path. Invoke blocks until Update_4BarControl has run on
                // the UI thread.
                if (rt4BarChartControl1.InvokeRequired)
                {
                    SetCallback d = new SetCallback(Update_4BarControl);
                    this.Invoke(d);
                }
                else
                    Update_4BarControl();
                timer1.Start();
            }
            catch (Exception mess)
            {
                // Exceptions from either refresh only go to the console. _timer stays enabled, so
                // the next tick tries again.
                System.Console.WriteLine(mess.Message);
            }
        }

        /*************************************************************/
        public void ExpandListViewPanel(object sender, ExpandListViewPanelArgs e)
        {
            // Panel2 is the designer's fixed panel, so on later resizes the watch panel keeps its
            // width and the chart takes up the change.
            splitContainer1.Panel2Collapsed = false;
            splitContainer1.Update();
            // Invalidate(true) also repaints child controls, so the chart redraws in its narrower
            // space.
            splitContainer1.Invalidate(true);
            // This is where the cell index to be added is given to the list panel control
            rtCellWatchControl1.AddCellToWatch(e.CellIndex);
        }

        /*************************************************************/
        private void CloseListViewPanel(Object sender, EventArgs e)
        {
            // Skips the layout work when the panel is already collapsed. The cells held by
            // rtCellWatchControl1 are not cleared here.
            if (!splitContainer1.Panel2Collapsed)
            {
                splitContainer1.Panel2Collapsed = true;
                splitContainer1.Update();
            }
        }
        /*************************************************************/
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        /*************************************************************/
        public void StopUpdates()
        {
            // Enabled = false and Stop() have the same effect on a Windows Forms timer. Either one
            // pauses the 800 ms refresh, and StartUpdates resumes it at the same interval.
            _timer.Enabled = false;
            _timer.Stop();
        }

        /*************************************************************/
        public void StartUpdates()
        {
            _timer.Enabled = true;
            _timer.Start();
        }
    }
}
