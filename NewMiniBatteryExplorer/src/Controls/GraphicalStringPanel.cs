/*
 * Shows a battery's strings as circular SeaUrchin1 charts in a scrolling flow layout, beneath a
 * collapsible summary panel in the top half of a split container. A caller creates the charts with
 * CreateSeaUrchinInstances, binds a battery with SetVowBattery, then sets view type, thresholds
 * and visibility by index. UpdateCellData refreshes readings only while the hardware controller
 * reports a connection. String i of the battery is paired with FlowLayout1.Controls[i] on every
 * path, so the chart count must cover the string count. Clicking a chart opens a modal bar-chart
 * or cell-trend dialog. A file-download notification from the system controller is marshalled to
 * the UI thread, then rebinds and refreshes the current battery.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using CustomUIControls1;

using BLayer.VOW.Entities;
using BLayer.Misc;

using System.Data.SqlClient;
using System.Data.Odbc;

using System.Drawing.Drawing2D;
using System.Drawing.Text;

using SystemController;

using NewMiniBatteryExplorer.Controls;

namespace NewMiniBatteryExplorer.Controls
{
    public class GraphicalStringPanel : UserControl
    {
        /// <summary>
        /// Has the same signature as the download-status handler so that Control.Invoke can run it
        /// on the UI thread.
        /// </summary>
        private delegate void DelegateOnHistoryFileHere(object Sender, DownloadedFileEventArgs e);
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Splitter position to restore: 150 when the summary panel is expanded, 27 when collapsed.
        /// OnResize and OnVisibleChanged reapply it because layout can otherwise move the splitter.
        /// </summary>
        private int _currentSplitterDistance = 150;
        /// <summary>
        /// Static, so every instance reads the same value in ExpandOrMinimizeView; false selects
        /// Layout_3 and true selects Layout_Fullsize.
        /// </summary>
        private static bool bExpandPanel = false;                
        #region delegates & events & handlers

        /// <summary>
        /// Width and height in pixels given to the template chart, to every clone and to any chart
        /// passed to SetNumberOfSlices.
        /// </summary>
        private int diameter = 220;

        System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        ContextMenuStrip contextMenuStrip1;
        ToolTip toolTip1;
                        
        SplitContainer splitContainer1;        
        
        public FlowLayoutPanel    FlowLayout1;
       
        Panel LegendPanel;
        /// <summary>
        /// Set by SetVowBattery and null until then. Most methods return early or do nothing while
        /// it is null.
        /// </summary>
        public  BatteryBO _currentBattery= null;
        bool _GlobalThresholdEnable=false;
        Random rnd = new Random();
        /// <summary>
        /// Both dialog fields hold a form only while its ShowDialog call is running; Handler
        /// disposes the form and clears the field afterwards.
        /// </summary>
        Form_CellHistoryTrend1 frmBarTrend = null;
        Form_RtBarChartForm frmBarChart = null;
        EnumSiblingPanelType _SiblingType = EnumSiblingPanelType.GraphicalStringPanel;
        SummaryInfoPanel summaryInfoPanel1;

        /// <summary>
        /// Template chart added to FlowLayout1 by InitializeComponent. CreateSeaUrchinInstances
        /// clones it once for each string.
        /// </summary>
        SeaUrchin1 pieChartControl1;

        Label lblPieChartHelpText;
        #endregion
        public GraphicalStringPanel()
        {
            InitializeComponent();
            // Stops here in the designer, so no theme lookup, static event hookup, timer or load
            // handler runs at design time.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            LegendPanel.BackColor = this.BackColor;
            this.SetStyle(ControlStyles.Selectable, true);            

            if ((null != _currentBattery) && (null != _currentBattery.Strings))
            {
                int numStrings = _currentBattery.Strings.Count;

                CreateSeaUrchinInstances(numStrings, true);
            }
          
            summaryInfoPanel1.LegendBoxType = SummaryInfoPanel.LegendType.Normal;
            summaryInfoPanel1.SiblingPanelType = _SiblingType;


            // Hides every chart through SetSeaUrchinVisibility. That method returns without change
            // while no battery is bound.
            this.RemoveAllUrchins();
            bEnableAllChartRings = false;

            // FireExpandEvent is declared static on SummaryInfoPanel, so this panel receives
            // expand and collapse events raised by any summary panel.
            SummaryInfoPanel.FireExpandEvent += new EventHandler<ExpandEventArgs>(ExpandColaseInfoPanel);
             // The timer fires every 700 ms on the UI thread; its handler is empty.
             _timer.Interval = 700;
             _timer.Enabled = true;
             _timer.Tick += new EventHandler(_timer_Tick);

            splitContainer1.SplitterDistance = 150;

            this.Invalidate(true);
            System.Console.WriteLine("GPanel - CTOR");


            this.Load += new EventHandler(OnLoad);
        }

        /// <summary>
        /// Collapse sets the splitter to 27 pixels; any other value sets 150. The distance is
        /// stored first so that later resizes and visibility changes restore the same state.
        /// </summary>
        void ExpandColaseInfoPanel(object sender, ExpandEventArgs e)
        {
            if (e._bChange == enumExpandColapse.Colapse)
            {
                _currentSplitterDistance = 27;
                splitContainer1.SplitterDistance = _currentSplitterDistance;
            }
            else
            {
                _currentSplitterDistance = 150;
                splitContainer1.SplitterDistance = _currentSplitterDistance;
            }

            splitContainer1.Update();
            splitContainer1.Invalidate(true);
            System.Console.WriteLine(string.Format("GPanel - Expand Height: {0} FLAGs {1}", splitContainer1.SplitterDistance, e._bChange.ToString()));

        }
                
        /// <summary>
        /// Wired to VisibleChanged in InitializeComponent, and reapplies the stored splitter
        /// distance each time visibility flips.
        /// </summary>
        void OnVisibleChanged(object sender, EventArgs e)
        {
            splitContainer1.SplitterDistance = _currentSplitterDistance;
            splitContainer1.Update();
        }
        
        #region timer
        void _timer_Tick(object sender, EventArgs e)
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// The summary panel stores the view type; this property has no field of its own. Setting
        /// it also pushes the type to each bound chart.
        /// </summary>
        public EnumDataViewType viewParameterType
        {
            get 
            {
                return summaryInfoPanel1.viewParameterType;
            }
            set 
            {                
                    summaryInfoPanel1.viewParameterType = value;
                   
                    SetUrchinParameterType(value);                
            }
        }
        /// <summary>
        /// Throws when a battery is bound but its Strings list is null. Sets ViewType on charts 0
        /// to Strings.Count-1, so FlowLayout1 must hold at least that many charts or the index
        /// lookup throws.
        /// </summary>
        void SetUrchinParameterType(EnumDataViewType ViewType)
        {
            summaryInfoPanel1.SetParameterType(ViewType);

            if (null == _currentBattery)
            {
                //no code
            }
            else
            {
                if (_currentBattery.Strings == null)
                    throw new System.SystemException("Current battery Strings selected are null");
                else
                {
                    int numStrings = _currentBattery.Strings.Count;

                    for (int i = 0; i < numStrings; i++)
                    {
                        ((SeaUrchin1)(FlowLayout1.Controls[i])).ViewType = ViewType;
                    }
                }
            }
        }
        #endregion

        #region Public
        /// <summary>
        /// Layout is suspended so that hiding many charts causes a single relayout.
        /// ResumeLayout(false) resumes without forcing an immediate layout pass.
        /// </summary>
        public void RemoveAllUrchins()
        {
            FlowLayout1.SuspendLayout();
            this.SuspendLayout();
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                int numUrchins = FlowLayout1.Controls.Count;

                for (int i = 0; i < numUrchins; i++)
                {
                    // In Temperature or InterCellResistance view, SetSeaUrchinVisibility can turn
                    // the chart back on when that string's monitoring flag is enabled.
                    SetSeaUrchinVisibility(i, false);
                }
            }
            FlowLayout1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// When global thresholds are on, every chart's individual high and low thresholds are
        /// turned off, and the reverse when off. Example: true sets both Individual flags to false.
        /// The threshold types are set to GHV and GLV in either case.
        /// </summary>
        public bool GlobalThresholdEnable 
        {
            get { return _GlobalThresholdEnable; }
            set
            {
                _GlobalThresholdEnable = value;                                
                bool btemp = _GlobalThresholdEnable ? false : true;
                int cnt = this.FlowLayout1.Controls.Count;
                for (int i = 0; i < cnt; i++)
                {
                    ((SeaUrchin1)(FlowLayout1.Controls[i])).IndividualHighThresholdEnable = btemp;
                    ((SeaUrchin1)(FlowLayout1.Controls[i])).IndividualLowThresholdEnable = btemp;
                    ((SeaUrchin1)(FlowLayout1.Controls[i])).HighThresholdType = EnumThresholdType.GHV;
                    ((SeaUrchin1)(FlowLayout1.Controls[i])).LowThresholdType = EnumThresholdType.GLV;
                }
            }
        }

        /// <summary>
        /// The per-index setters below return only when there are no charts at all. ControlIndex is
        /// otherwise not range-checked, so an index past the last chart throws.
        /// </summary>
        public void LocalHighThresholdEnable(int ControlIndex,bool bEnable)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).IndividualHighThresholdEnable = bEnable;
        }
        public void LocalLowThresholdEnable(int ControlIndex, bool bEnable)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).IndividualLowThresholdEnable = bEnable;
        }

        public void FindLowestHighThesholds()
        {            
            int cnt =  FlowLayout1.Controls.Count;

            int i = 0;
            while (i < cnt)
            {
                               
                i++;
            }
        }


        #region local threshold
        /// <summary>
        /// Sets one cell's high threshold on one chart and records which threshold kind applies to
        /// that chart.
        /// </summary>
        public void LocalHighThreshold(int ControlIndex, int CellIndex, float Value,EnumThresholdType type)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;

            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).SetCellHighThreshold(CellIndex, Value);
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).HighThresholdType = type;
        }
        public void LocalLowThreshold(int ControlIndex, int CellIndex, float Value, EnumThresholdType type)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).SetCellLowThreshold(CellIndex, Value);
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).LowThresholdType = type;
            
        }
        public void GlobalHighThreshold(int ControlIndex, float Value,EnumThresholdType type)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).GlobalHighThreshold = Value;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).HighThresholdType = type;
          
        }
        /// <summary>
        /// Unlike the overload above, this one leaves the chart's HighThresholdType unchanged.
        /// </summary>
        public void GlobalHighThreshold(int ControlIndex, float Value)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).GlobalHighThreshold = Value;
        }
        public void GlobalLowThreshold(int ControlIndex, float Value, EnumThresholdType type)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).GlobalLowThreshold = Value;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).LowThresholdType = type; 
        }
        /// <summary>
        /// Leaves the chart's LowThresholdType unchanged.
        /// </summary>
        public void GlobalLowThreshold(int ControlIndex, float Value)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            if (numUrchins == 0) return;
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).GlobalLowThreshold = Value;
        }
        #endregion
        #region global threshold
        /// <summary>
        /// Applies one value to every chart currently in FlowLayout1, whether or not a battery is
        /// bound.
        /// </summary>
        public void GlobalHighThreshold(float Value)
        {
            int numUrchins = FlowLayout1.Controls.Count;
            for (int i = 0; i < numUrchins; i++)
            {
                ((SeaUrchin1)(FlowLayout1.Controls[i])).GlobalHighThreshold = Value;
            }
        }
        public void GlobalLowThreshold(float Value)     
        {
           int numUrchins = FlowLayout1.Controls.Count;
           for (int i = 0; i < numUrchins; i++)
           {
               ((SeaUrchin1)(FlowLayout1.Controls[i])).GlobalLowThreshold = Value;
           }
        }
        #endregion

        /// <summary>
        /// Existing controls are not removed, so each call appends NumStrings more charts after
        /// whatever FlowLayout1 already holds, and that includes the template chart added by
        /// InitializeComponent. Clones are made only at runtime.
        /// </summary>
        public void CreateSeaUrchinInstances(int NumStrings,bool visible)
        {
            System.Diagnostics.Debug.WriteLine("CreateSeaUrchinInstances: Invoked: NumStrings = " + NumStrings);

            FlowLayout1.SuspendLayout();
            this.SuspendLayout();

            pieChartControl1.Size = new Size(diameter, diameter);
            // A new delegate for the same method on the same target compares equal to one created
            // earlier, so the Remove call can match a handler attached by a previous call before
            // Set attaches it again.
            pieChartControl1.RemoveBrowseTrendHandler(new SeaUrchinEventHandler(Handler));
            pieChartControl1.SetBrowseTrendHandler(new SeaUrchinEventHandler(Handler));

            pieChartControl1.RemoveMouseOverCellHandler(new SeaUrchinSelSliceHandler(summaryInfoPanel1.SliceMouseOverHandler));
            pieChartControl1.SetMouseOverCellHandler(new SeaUrchinSelSliceHandler(summaryInfoPanel1.SliceMouseOverHandler));

            pieChartControl1.SetParent(this);
            int i = 0;

            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {


                for (int numSeaU = 0; numSeaU < NumStrings; numSeaU++)
                {
                    // Each clone is a new object, so its handlers are attached directly without a
                    // prior remove.
                    SeaUrchin1 urchin = (SeaUrchin1)this.pieChartControl1.Clone();
                    urchin.SetBrowseTrendHandler(new SeaUrchinEventHandler(Handler));
                    urchin.SetMouseOverCellHandler(new SeaUrchinSelSliceHandler(summaryInfoPanel1.SliceMouseOverHandler));
                                        
                    // Names are 1-based: with NumStrings = 3 the clones are Sea_1, Sea_2 and
                    // Sea_3.
                    i = numSeaU + 1;
                    urchin.Name = "Sea_" + i.ToString();
                    urchin.Size = new System.Drawing.Size(diameter, diameter);
                    urchin.Visible = visible;
                    FlowLayout1.Controls.Add(urchin);
                }
            }
            FlowLayout1.ResumeLayout(false);
            this.ResumeLayout(false);                      
        }
        /// <summary>
        /// Throws for a null battery or a null Strings list before any state changes. Otherwise it
        /// stores the battery and gives chart i string i along with the inter-cell flag.
        /// </summary>
        public void SetVowBattery(BatteryBO CurrentBattery,bool IsInterCell)
        {
            if (null == CurrentBattery)
                throw new System.SystemException("Current battery selected is null");

            if (CurrentBattery.Strings == null)
                throw new System.SystemException("Current battery Strings selected are null");

            summaryInfoPanel1.TemperatureScale = UserPreferences.Instance.UserPreference.TemperatureSelection;
            
            _currentBattery = null;
            _currentBattery = CurrentBattery;

            int numStrings = CurrentBattery.Strings.Count;
            
            try
            {

                for (int i = 0; i < numStrings; i++)
                {
                    // Strings without a chart are skipped. Example: 5 strings and 3 charts update
                    // charts 0 to 2 only. Charts beyond the string count keep whatever string they
                    // had before.
                    if (i < FlowLayout1.Controls.Count)
                    {
                        ((SeaUrchin1)(FlowLayout1.Controls[i])).IsInterCell = IsInterCell;
                        ((SeaUrchin1)(FlowLayout1.Controls[i])).CurrentString = CurrentBattery.Strings[i];
                    }                                                     
               }
            }
            catch (Exception ex)
            {
                // Rethrows, so a failed assignment reaches the caller after the earlier charts
                // have already been updated.
                throw ex;
            }
        }
        /// <summary>
        /// Returns without refreshing when no battery or string list is bound, or when the
        /// controller is not in the Connected state.
        /// </summary>
        public void UpdateCellData()
        {
            if (_currentBattery == null) return;
            if (_currentBattery.Strings == null) return;

            int numStrings = _currentBattery.Strings.Count;

            if (SystemControllerClass.Instance.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected) return;

            for (int strCnt = 0; strCnt < numStrings; strCnt++)
            {
                // Checks only that some chart exists, then indexes by string number, so the chart
                // count must be at least the string count.
                if (FlowLayout1.Controls.Count > 0)
                    ((SeaUrchin1)(FlowLayout1.Controls[strCnt])).UpdateCellData(viewParameterType);
            }
            
            // Update forces a synchronous paint of pending regions; Invalidate(true) then marks
            // the panel and its children for another repaint.
            summaryInfoPanel1.Update();
            summaryInfoPanel1.Invalidate(true);
        }
        /// <summary>
        /// Its only effect is a synchronous FlowLayout1.Update(), made when the panel is visible
        /// and a battery with strings is bound.
        /// </summary>
        public void ScaleSeaUrchins()
        {
            if (Visible)
            {
                if ((_currentBattery == null) || (_currentBattery.Strings == null)) return;

                int numStrings = _currentBattery.Strings.Count;

                int h = FlowLayout1.Height - 50;
                int w = FlowLayout1.Width - 5;

                int numCharts = FlowLayout1.Controls.Count;
                int i = 0;
                while (i < numCharts)
                {
                    i++;
                }
                FlowLayout1.Update();
            }
        }
        #endregion
        #region overrides
        /// <summary>
        /// Disposes the designer container, which owns the context menu and tooltip created in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Runs base first so that the layout has the new size, then restores the stored splitter
        /// distance and keeps the summary panel 5 pixels narrower than this control.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            splitContainer1.SplitterDistance = _currentSplitterDistance;
            splitContainer1.Update();

            summaryInfoPanel1.Width = this.Width - 5;
            ScaleSeaUrchins();
        }
        #endregion
        #region Set
        /// <summary>
        /// Applies bVisible, then lets the current view override it. In Temperature view, chart i
        /// is shown only if string i has individual cell temperature monitoring enabled; in
        /// InterCellResistance view, only if inter-cell resistance monitoring is enabled. A chart
        /// index beyond the string list is hidden in those views. Example: a call with false in
        /// Temperature view on a monitored string ends visible.
        /// </summary>
        public void SetSeaUrchinVisibility(int ControlIndex, bool bVisible)
        {
            int i = ControlIndex;
            try
            {
                
                // Returns silently when no battery is bound or the index has no chart.
                if ((_currentBattery == null) ||(  ControlIndex >= FlowLayout1.Controls.Count)) return;

                SeaUrchin1 urchin = (SeaUrchin1)(FlowLayout1.Controls[ControlIndex]);
                // Reading Data.Name and Strings.Count throws if either is null, and the outer
                // catch rethrows that exception.
                String s = _currentBattery.Data.Name;

                int numStrings = _currentBattery.Strings.Count;
                
                try
                {                    
                        
                        ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).Visible = bVisible;
                }
                catch (Exception ex3)
                {
                    throw ex3;
                }
              

                try
                {
                    if (this.viewParameterType == EnumDataViewType.Temperature)
                    {
                        if (i < _currentBattery.Strings.Count && _currentBattery.Strings[i].Data.Enable_IndividualCellTempMonitoring == EnumMonitorEnable.Enabled)
                        {
                            if (!FlowLayout1.Controls[i].Visible)
                            {
                                FlowLayout1.Controls[i].Visible = true;
                            }
                        }
                        else
                        {
                            if (FlowLayout1.Controls[i].Visible)
                            {
                                FlowLayout1.Controls[i].Visible = false;
                            }
                        }
                    }
                }
                catch (Exception ex4)
                {
                    throw ex4;
                }
                try
                {
                    if (this.viewParameterType == EnumDataViewType.InterCellResistance)
                    {
                        if (i < _currentBattery.Strings.Count && _currentBattery.Strings[i].Data.Enable_IntercellResistanceMonitoring == EnumMonitorEnable.Enabled)
                        {
                            if (!FlowLayout1.Controls[i].Visible)
                            {
                                FlowLayout1.Controls[i].Visible = true;
                            }
                        }
                        else
                        {
                            if (FlowLayout1.Controls[i].Visible)
                            {
                                FlowLayout1.Controls[i].Visible = false;
                            }
                        }
                    }
                }
                catch (Exception ex5)
                {
                    throw ex5;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resets the chart to the standard diameter and sets its title; the slice count itself is
        /// not changed here. Out-of-range indexes are ignored.
        /// </summary>
        public void SetNumberOfSlices( int ControlIndex, string PieName)
        {
            if (ControlIndex >= FlowLayout1.Controls.Count) return;

             ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).Size = new System.Drawing.Size(diameter, diameter);
            ((SeaUrchin1)(FlowLayout1.Controls[ControlIndex])).TextPieTitle = PieName;
        }

        #endregion
        #region events-event handlers
        /// <summary>
        /// Repaints only visible charts, and only while this panel is visible.
        /// </summary>
        public void InvalidateSeaUrchins()
        {
            if (Visible)
            {
                int numUrchins = FlowLayout1.Controls.Count;
                for (int i = 0; i < numUrchins; i++)
                {
                    if (((SeaUrchin1)(FlowLayout1.Controls[i])).Visible)
                    {
                        ((SeaUrchin1)(FlowLayout1.Controls[i])).Invalidate();
                    }
                }
            }
        }
        /// <summary>
        /// The index is cast to int and not range-checked against the chart count.
        /// </summary>
        public void InvalidateSeaUrchins(uint StringIndex)
        {
            if (Visible)
            {
                ((SeaUrchin1)(FlowLayout1.Controls[(int)StringIndex])).Invalidate();
            }
        }

        /// <summary>
        /// Repaints the charts on scroll so they redraw at their new positions.
        /// </summary>
        void OnScroll(object sender, ScrollEventArgs e)
        {
            InvalidateSeaUrchins();
        }
        #endregion
        #region pieslice event handlers
        /// <summary>
        /// A click in a chart's centre opens the real-time bar chart for that string; a slice click
        /// opens the cell history trend for the clicked cell. Both are modal over the parent form
        /// and are disposed explicitly, because a form shown with ShowDialog is not disposed when
        /// it closes.
        /// </summary>
        private void Handler(object sender, BrowsingTrendEventArgs args)
        {
            try
            {
                if (args.ClickType == BrowsingTrendEventArgs.EnumClickType.CenterClick)
                {                    
                    frmBarChart = new Form_RtBarChartForm(args.ViewType,(UInt32) args.NumCells,args.CurrentString);
                    frmBarChart.ShowDialog(this.ParentForm);
                    frmBarChart.Dispose();
                    frmBarChart = null;
                }
                else if (args.ClickType == BrowsingTrendEventArgs.EnumClickType.SliceClick)
                {
                    frmBarTrend = new Form_CellHistoryTrend1();
                    frmBarTrend.CellClickedToTrend = args.CellClicked;
                    // Before the trend dialog opens, the public BarChartCovUpdateEvent field is
                    // pointed at the dialog's own delegate.
                    BarChartCovUpdateEvent = frmBarTrend.BarChartCovUpdateEvent;
                    frmBarTrend.CurrentString = args.CurrentString;
                    frmBarTrend.viewParameterType = this.viewParameterType;
                    frmBarTrend.ShowDialog(this.ParentForm);
                    frmBarTrend.Dispose();
                    frmBarTrend = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or showing a dialog is caught here and does not
                // reach the chart that raised the click.
                string msg = ex.Message;
            }
        }
        public bool bEnableAllChartRings
        {
            set
            {
                try
                {
                    bool bEnable = value;
                    int numUrchins = FlowLayout1.Controls.Count;

                    int i = 0;
                    while (i < numUrchins)
                    {
                     

                        i++;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// These four flags pass straight through to the summary panel and choose which of its
        /// boxes are shown.
        /// </summary>
        public bool bShowCellThresholdsBox
        {
            get { return summaryInfoPanel1.bShowCellThresholdsBox; }
            set { summaryInfoPanel1.bShowCellThresholdsBox = value; }
        }
        public bool bShowSystemSummaryBox
        {
            get { return summaryInfoPanel1.bShowSystemSummaryBox; }
            set { summaryInfoPanel1.bShowSystemSummaryBox = value; }
        }
        public bool bShowStringSummaryBox
        {
            get { return summaryInfoPanel1.bShowStringSummaryBox; }
            set { summaryInfoPanel1.bShowStringSummaryBox = value; }
        }
        public bool bShowLegendBox
        {
            get { return summaryInfoPanel1.bShowLegendBox; }
            set { summaryInfoPanel1.bShowLegendBox = value; }
        }
        #endregion

        #region Bar Chart charting events
        /// <summary>
        /// Public delegate field, replaced each time a slice click opens a trend dialog.
        /// </summary>
        public barChartEventHandler BarChartCovUpdateEvent;

        #endregion
        #region Load Event
        /// <summary>
        /// The marshalling delegate is created before the design-time check and before
        /// registration, because OnStringHistoryFileDownloadedEvent calls it as soon as a
        /// notification arrives.
        /// </summary>
        void OnLoad(object sender, EventArgs e)
        {
            splitContainer1.SplitterDistance = 150;
            splitContainer1.Update();

            _OnDelegateOnHistoryFileHere = new DelegateOnHistoryFileHere(OnDelegateOnHistoryFileHere);

            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            SystemControllerClass.Instance.Register_FileDownLoadStatusChanged(OnStringHistoryFileDownloadedEvent);
        }        
        #endregion
        #region file download event and handler
        /// <summary>
        /// The controller may raise this from a worker thread. Invoke blocks until the UI thread
        /// has run the handler, and this panel replaces the original sender.
        /// </summary>
        void OnStringHistoryFileDownloadedEvent(object sender, DownloadedFileEventArgs e)
        {
            if (InvokeRequired)
            {
                object[] pList = { this,e };
                this.Invoke(_OnDelegateOnHistoryFileHere, pList);
            }
            else _OnDelegateOnHistoryFileHere(sender,e);
                       
        }
        DelegateOnHistoryFileHere _OnDelegateOnHistoryFileHere;
        /// <summary>
        /// Rebinds the same battery with IsInterCell set to false, then refreshes the readings.
        /// UpdateCellData still skips the refresh when the hardware is not connected.
        /// </summary>
        void OnDelegateOnHistoryFileHere(object Sender,DownloadedFileEventArgs e)
        {
            //files have been downloaded     
            if (null == _currentBattery) return;
            this.SetVowBattery(_currentBattery, false);

            this.UpdateCellData();            
        }
        #endregion
        #region unused code
        private void picPicUpDown_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Calling base raises VisibleChanged, which reaches the OnVisibleChanged(object,
        /// EventArgs) handler wired in InitializeComponent.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }         

        
        /// <summary>
        /// Asks the main form, when one exists, to switch layouts based on the shared static flag.
        /// </summary>
        private void ExpandOrMinimizeView()
        {
            if (!bExpandPanel)
            {
                if (MainApplicationForm.currentInstance != null)
                    MainApplicationForm.currentInstance.SetMainLayoutManually(PanelLayout.Layout_3);
            }
            else
            {
                if (MainApplicationForm.currentInstance != null)
                    MainApplicationForm.currentInstance.SetMainLayoutManually(PanelLayout.Layout_Fullsize);
            }
        }
        /// <summary>
        /// Keeps LegendPanel as wide as its parent (splitter Panel1). The guards return while the
        /// panel or its parent is not yet set.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (LegendPanel == null) return;
            if (LegendPanel.Parent == null) return;

            LegendPanel.Width = LegendPanel.Parent.Width;            
        }
        #endregion
        #region InitializeComponent
        /// <summary>
        /// Builds a horizontal split: the top pane holds LegendPanel with the summary panel, has a
        /// minimum of 30 pixels, and uses a fixed 1-pixel splitter at 150. The bottom pane holds
        /// the help label and the docked, auto-scrolling FlowLayout1, whose 20-pixel top padding
        /// leaves room for that label. pieChartControl1 is added to FlowLayout1 here, so it is the
        /// first control in it. VisibleChanged is wired to the splitter-restoring handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LegendPanel = new System.Windows.Forms.Panel();
            this.summaryInfoPanel1 = new SummaryInfoPanel();
            this.lblPieChartHelpText = new System.Windows.Forms.Label();
            this.FlowLayout1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pieChartControl1 = new SeaUrchin1();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.LegendPanel.SuspendLayout();
            this.FlowLayout1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.ForeColor = System.Drawing.Color.Black;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.LegendPanel);
            this.splitContainer1.Panel1MinSize = 30;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainer1.Panel2.Controls.Add(this.lblPieChartHelpText);
            this.splitContainer1.Panel2.Controls.Add(this.FlowLayout1);
            this.splitContainer1.Size = new System.Drawing.Size(990, 662);
            this.splitContainer1.SplitterDistance = 150;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            // 
            // LegendPanel
            // 
            this.LegendPanel.Controls.Add(this.summaryInfoPanel1);
            this.LegendPanel.Location = new System.Drawing.Point(3, 3);
            this.LegendPanel.Name = "LegendPanel";
            this.LegendPanel.Size = new System.Drawing.Size(959, 143);
            this.LegendPanel.TabIndex = 6;
            // 
            // summaryInfoPanel1
            // 
            this.summaryInfoPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.summaryInfoPanel1.bOpenedFromDialogBox = false;
            this.summaryInfoPanel1.bShowCellThresholdsBox = true;
            this.summaryInfoPanel1.bShowLegendBox = true;
            this.summaryInfoPanel1.bShowStringSummaryBox = true;
            this.summaryInfoPanel1.bShowSystemSummaryBox = true;
            this.summaryInfoPanel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.summaryInfoPanel1.LegendBoxType = NewMiniBatteryExplorer.Controls.SummaryInfoPanel.LegendType.Normal;
            this.summaryInfoPanel1.Location = new System.Drawing.Point(3, 3);
            this.summaryInfoPanel1.Name = "summaryInfoPanel1";
            this.summaryInfoPanel1.PanelTitle = "String Name:";
            this.summaryInfoPanel1.SiblingPanelType = EnumSiblingPanelType.GraphicalStringPanel;
            this.summaryInfoPanel1.Size = new System.Drawing.Size(920, 137);
            this.summaryInfoPanel1.TabIndex = 14;
            this.summaryInfoPanel1.TemperatureScale = BLayer.Misc.EnumUserPreferencesTemperature.Farenheight;
            this.summaryInfoPanel1.TrendMode = false;
            this.summaryInfoPanel1.viewParameterType = BLayer.Misc.EnumDataViewType.Temperature;
            // 
            // lblPieChartHelpText
            // 
            this.lblPieChartHelpText.AutoSize = true;
            this.lblPieChartHelpText.ForeColor = System.Drawing.Color.White;
            this.lblPieChartHelpText.Location = new System.Drawing.Point(3, 0);
            this.lblPieChartHelpText.Name = "lblPieChartHelpText";
            this.lblPieChartHelpText.Size = new System.Drawing.Size(454, 13);
            this.lblPieChartHelpText.TabIndex = 8;
            this.lblPieChartHelpText.Text = "Click on center of chart to view current readings.  Click on individual pie slice" +
    " to view cell trend.";
            // 
            // FlowLayout1
            // 
            this.FlowLayout1.AutoScroll = true;
            this.FlowLayout1.AutoScrollMargin = new System.Drawing.Size(0, 5);
            this.FlowLayout1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.FlowLayout1.Controls.Add(this.pieChartControl1);
            this.FlowLayout1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlowLayout1.Location = new System.Drawing.Point(0, 0);
            this.FlowLayout1.Margin = new System.Windows.Forms.Padding(0);
            this.FlowLayout1.Name = "FlowLayout1";
            this.FlowLayout1.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.FlowLayout1.Size = new System.Drawing.Size(990, 511);
            this.FlowLayout1.TabIndex = 7;
            // 
            // pieChartControl1
            // 
            this.pieChartControl1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.pieChartControl1.CausesValidation = false;
            this.pieChartControl1.CurrentString = null;
            this.pieChartControl1.GlobalHighThreshold = -100000F;
            this.pieChartControl1.GlobalLowThreshold = 100000F;
            this.pieChartControl1.HighThresholdType = NewMiniBatteryExplorer.Controls.EnumThresholdType.IHT;
            this.pieChartControl1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.pieChartControl1.IndividualHighThresholdEnable = false;
            this.pieChartControl1.IndividualLowThresholdEnable = false;
            this.pieChartControl1.IsInterCell = false;
            this.pieChartControl1.Location = new System.Drawing.Point(3, 23);
            this.pieChartControl1.LowThresholdType = NewMiniBatteryExplorer.Controls.EnumThresholdType.ILT;
            this.pieChartControl1.Name = "pieChartControl1";
            this.pieChartControl1.NumberOfCells = 24;
            this.pieChartControl1.Size = new System.Drawing.Size(137, 145);
            this.pieChartControl1.TabIndex = 0;
            this.pieChartControl1.TextPieTitle = "String 1";
            this.pieChartControl1.ViewType = BLayer.Misc.EnumDataViewType.Voltage;
            // 
            // GraphicalStringPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.splitContainer1);
            this.Name = "GraphicalStringPanel";
            this.Size = new System.Drawing.Size(990, 662);
            this.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.LegendPanel.ResumeLayout(false);
            this.FlowLayout1.ResumeLayout(false);
            this.ResumeLayout(false);
        
        }
        #endregion
    }
}
