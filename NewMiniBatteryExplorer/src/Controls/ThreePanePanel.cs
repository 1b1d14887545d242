/*
 * Builds a three-pane view: a node tree with its icon legend, a stack of setup panels beside it,
 * and a row of data tabs below, and switches between them as tree nodes are selected. After the
 * control loads at runtime, a tree adapter reports each selection by node type. A handler for each
 * type picks the setup panel and data tab to show, sets the splitter layout, enables the matching
 * main-form menu items, may store the selected string in the user session, and raises one of seven
 * public events to outside listeners. The Fire* helpers raise the same events without touching any
 * panels. The order of setup matters: the constructor builds the controls, Load creates the tree
 * adapter, and OnInitializeAfterMainFormLoad creates the alarm and discharge modules; the
 * TreeCtrlAdapter, AlarmsMod and DischargeMod accessors return null before those steps. SetLayout
 * and RotatePanelLayout share _currentlayout, so the rotation always continues from the layout
 * last set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Properties;
using NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls;
using BLayer.VOW.Entities;
using SystemController;
using NewMiniBatteryExplorer.Controls.Views;
using System.IO;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// Implements ISelectedNodeEventDispatcher with seven events, each backed by a private delegate
    /// field. The node handlers and Fire* helpers raise an event by invoking that field directly,
    /// so the field's null check stands in for "no subscribers".
    /// </summary>
    public class ThreePanePanel : UserControl, ISelectedNodeEventDispatcher
    {
        /// <summary>
        /// Outer splitter. Its top row (Panel1) holds the vertical splitter with the tree and setup
        /// panels, and its bottom row (Panel2) holds the tool strip container with the data tabs.
        /// SetLayout collapses one row or neither.
        /// </summary>
        public System.Windows.Forms.SplitContainer splitContainerHorizontal;
        /// <summary>
        /// Its timers are started on every node selection apart from explorer nodes, through
        /// TreeControlNodeSelected_Enter. Only string nodes make it the visible data tab.
        /// </summary>
        public RealTimeTabPanel realTimeTabPanel1;
        /// <summary>
        /// Becomes the visible data tab for battery, location and customer nodes. Its Alarms_Panel1
        /// is also handed to the alarm module in OnInitializeAfterMainFormLoad.
        /// </summary>
        public BatteryViewTabPanel batteryViewTabPanel1;
        /// <summary>
        /// Starts hidden and becomes visible only for alarm nodes. It supplies the active,
        /// graphical-history and tabular-history views to CAlarms_Mod.
        /// </summary>
        public AlarmTabPanel alarmTabPanel1;
        /// <summary>
        /// Becomes visible only for discharge nodes. The discharge delegate setters, the recovery
        /// label methods and CDischargeMod all reach it through this field.
        /// </summary>
        public DischargesTabPanel dischargesTabPanel;
        /// <summary>
        /// Hosts the four data tabs, all docked to fill its content panel and stacked on top of
        /// each other, so setting Visible decides which one shows. Only its top tool strip panel is
        /// kept visible.
        /// </summary>
        public System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        /// <summary>
        /// Panel1 holds the tree and legend splitter. Panel2 stacks the seven setup panels, each
        /// docked to fill the pane, so the node handlers choose which one is on top through their
        /// Visible flags.
        /// </summary>
        public System.Windows.Forms.SplitContainer splitContainerVertical;
        /// <summary>
        /// Splits the tree from the legend. Its Resize event, attached in the constructor, keeps
        /// the legend column fitted to the list width.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainerTreeAndLegend;
        /// <summary>
        /// Given to CTreeControlAdapter in Load. From then on the adapter, not this class, turns
        /// clicks on this tree into the typed node events handled below.
        /// </summary>
        private MyTreeViewControl treeView1;
        /// <summary>
        /// Shown as a details list with a single column, and passed to the tree adapter as the
        /// legend. The column is the one resized by splitContainerTreeAndLegend_Resize.
        /// </summary>
        private System.Windows.Forms.ListView lstLegend;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        /// <summary>
        /// One of seven setup panels sharing Panel2 of the vertical splitter. Every node handler
        /// except the explorer one sets all seven Visible flags, leaving exactly one of them shown.
        /// </summary>
        public NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_ExplorerNodePanel setup_ExplorerNodePanel1;
        /// <summary>
        /// Handed to CAlarms_Mod as the alarm setup panel. It is shown only when an alarm node is
        /// selected.
        /// </summary>
        public NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_AlarmsPanel setup_AlarmsPanel1;
        /// <summary>
        /// Has a help topic set in InitializeComponent. It also receives SetVelocityLimits and gets
        /// its update handler added when a battery node is selected.
        /// </summary>
        public NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_BatteryPanel setup_BatteryPanel1;
        /// <summary>
        /// Before the hardware event is raised, this panel is given the selected hardware through
        /// OnNodeSelected_Linker and then receives focus.
        /// </summary>
        public NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_BdsuPanel setup_BdsuPanel1;
        /// <summary>
        /// Shown for string nodes. UpdateRealtimeData_SetupPanels pushes realtime data into its
        /// logging module only while it is visible.
        /// </summary>
        public NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_StringPanel setup_StringPanel1;
        /// <summary>
        /// Serves both customer/region and location nodes. The handlers switch ConfigType between
        /// CUSTOMER_OR_REGION and LOCATION and change its help keyword on each selection.
        /// </summary>
        public NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_CustomerRegionPanel setup_CustomerRegionPanel1;
        /// <summary>
        /// Starts hidden, is shown for discharge nodes, and is passed to CDischargeMod as the setup
        /// side of the discharge module.
        /// </summary>
        public NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_DischargesPanel1 setup_dischargesPanel1;

        /// <summary>
        /// Backing field of OnMainBatteryNodeSelected. It stays null while nobody subscribes and is
        /// written only through the compare-and-swap accessors further down.
        /// </summary>
        private OnMainBatteryNodeSelectedHandler m_onMainBatteryNodeSelected;
        /// <summary>
        /// Raised with BatteryStringEventArgs, both by the string node handler and by
        /// FireStringNodeSelectedEvent.
        /// </summary>
        private OnBatteryStringNodeSelectedHandler m_onBatteryStringNodeSelected;
        /// <summary>
        /// Raised with LocationMonitorEventArgs, both by the BDSU node handler and by
        /// FireHardwareNodeSelectedEvent.
        /// </summary>
        private OnLocationMonitorNodeSelectedHandler m_onLocationMonitorNodeSelected;
        /// <summary>
        /// Raised with CustomerRegionEventArgs, both by the customer node handler and by
        /// FireCustomerNodeSelectedEvent.
        /// </summary>
        private OnCustomerRegionNodeSelectedHandler m_onCustomerRegionNodeSelected;
        /// <summary>
        /// Raised with RegionLocationEventArgs, both by the location node handler and by
        /// FireLocationNodeSelectedEvent.
        /// </summary>
        private OnRegionLocationNodeSelectedHandler m_onRegionLocationNodeSelected;
        /// <summary>
        /// Raised only from the alarm node handler, with StringAlarmEventArgs. There is no Fire*
        /// helper for it.
        /// </summary>
        private OnStringAlarmNodeSelectedHandler m_onStringAlarmNodeSelected;
        /// <summary>
        /// Raised only from the discharge node handler, and it carries a BatteryStringEventArgs
        /// rather than an alarm-style argument.
        /// </summary>
        private OnStringDischargesSelectedHandler m_onStringDischargesNodeSelected;

        /// <summary>
        /// Created in Load, and only at runtime. The TreeCtrlAdapter accessor returns null before
        /// Load and always in the designer.
        /// </summary>
        private CTreeControlAdapter m_treeControlAdapter;
        /// <summary>
        /// Created in OnInitializeAfterMainFormLoad. The AlarmsMod accessor returns null before
        /// that call.
        /// </summary>
        private CAlarms_Mod m_alarmsMod;
        /// <summary>
        /// Created and initialised in OnInitializeAfterMainFormLoad. The DischargeMod accessor
        /// returns null before that call.
        /// </summary>
        private CDischargeMod m_dischargeMod;

        /// <summary>
        /// Holds the PanelLayout whose integer value is 0 until SetLayout writes it. Load collapses
        /// the data row directly and does not update this field; only SetLayout assigns it.
        /// </summary>
        private PanelLayout _currentlayout;

        /// <summary>
        /// The base class disposes the child controls held in Controls. The components container is
        /// disposed here only on an explicit Dispose call, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both checks are needed: disposing is false on the finalizer path, and components is
            // only disposed when it has been assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerHorizontal = new System.Windows.Forms.SplitContainer();
            this.splitContainerVertical = new System.Windows.Forms.SplitContainer();
            this.splitContainerTreeAndLegend = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new NewMiniBatteryExplorer.Controls.MyTreeViewControl();
            this.lstLegend = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.setup_ExplorerNodePanel1 = new NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_ExplorerNodePanel();
            this.setup_AlarmsPanel1 = new NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_AlarmsPanel();
            this.setup_BatteryPanel1 = new NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_BatteryPanel();
            this.setup_BdsuPanel1 = new NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_BdsuPanel();
            this.setup_StringPanel1 = new NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_StringPanel();
            this.setup_CustomerRegionPanel1 = new NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_CustomerRegionPanel();
            this.setup_dischargesPanel1 = new NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.Setup_DischargesPanel1();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.batteryViewTabPanel1 = new NewMiniBatteryExplorer.Controls.BatteryViewTabPanel();
            this.realTimeTabPanel1 = new NewMiniBatteryExplorer.Controls.RealTimeTabPanel();
            this.alarmTabPanel1 = new NewMiniBatteryExplorer.Controls.AlarmTabPanel();
            this.dischargesTabPanel = new NewMiniBatteryExplorer.Controls.DischargesTabPanel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHorizontal)).BeginInit();
            this.splitContainerHorizontal.Panel1.SuspendLayout();
            this.splitContainerHorizontal.Panel2.SuspendLayout();
            this.splitContainerHorizontal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerVertical)).BeginInit();
            this.splitContainerVertical.Panel1.SuspendLayout();
            this.splitContainerVertical.Panel2.SuspendLayout();
            this.splitContainerVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTreeAndLegend)).BeginInit();
            this.splitContainerTreeAndLegend.Panel1.SuspendLayout();
            this.splitContainerTreeAndLegend.Panel2.SuspendLayout();
            this.splitContainerTreeAndLegend.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerHorizontal
            // 
            this.splitContainerHorizontal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainerHorizontal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerHorizontal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerHorizontal.Location = new System.Drawing.Point(0, 0);
            this.splitContainerHorizontal.Name = "splitContainerHorizontal";
            this.splitContainerHorizontal.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerHorizontal.Panel1
            // 
            this.splitContainerHorizontal.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainerHorizontal.Panel1.Controls.Add(this.splitContainerVertical);
            // 
            // splitContainerHorizontal.Panel2
            // 
            this.splitContainerHorizontal.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainerHorizontal.Panel2.Controls.Add(this.toolStripContainer1);
            this.splitContainerHorizontal.Size = new System.Drawing.Size(865, 789);
            this.splitContainerHorizontal.SplitterDistance = 358;
            this.splitContainerHorizontal.TabIndex = 0;
            // 
            // splitContainerVertical
            // 
            this.splitContainerVertical.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainerVertical.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainerVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerVertical.Location = new System.Drawing.Point(0, 0);
            this.splitContainerVertical.Name = "splitContainerVertical";
            // 
            // splitContainerVertical.Panel1
            // 
            this.splitContainerVertical.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainerVertical.Panel1.Controls.Add(this.splitContainerTreeAndLegend);
            // 
            // splitContainerVertical.Panel2
            // 
            this.splitContainerVertical.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainerVertical.Panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.splitContainerVertical.Panel2.Controls.Add(this.setup_ExplorerNodePanel1);
            this.splitContainerVertical.Panel2.Controls.Add(this.setup_AlarmsPanel1);
            this.splitContainerVertical.Panel2.Controls.Add(this.setup_BatteryPanel1);
            this.splitContainerVertical.Panel2.Controls.Add(this.setup_BdsuPanel1);
            this.splitContainerVertical.Panel2.Controls.Add(this.setup_StringPanel1);
            this.splitContainerVertical.Panel2.Controls.Add(this.setup_CustomerRegionPanel1);
            this.splitContainerVertical.Panel2.Controls.Add(this.setup_dischargesPanel1);
            this.splitContainerVertical.Size = new System.Drawing.Size(865, 358);
            this.splitContainerVertical.SplitterDistance = 201;
            this.splitContainerVertical.TabIndex = 0;
            // 
            // splitContainerTreeAndLegend
            // 
            this.splitContainerTreeAndLegend.BackColor = System.Drawing.Color.Transparent;
            this.splitContainerTreeAndLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTreeAndLegend.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTreeAndLegend.Name = "splitContainerTreeAndLegend";
            this.splitContainerTreeAndLegend.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerTreeAndLegend.Panel1
            // 
            this.splitContainerTreeAndLegend.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainerTreeAndLegend.Panel2
            // 
            this.splitContainerTreeAndLegend.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainerTreeAndLegend.Panel2.Controls.Add(this.lstLegend);
            this.splitContainerTreeAndLegend.Size = new System.Drawing.Size(199, 356);
            this.splitContainerTreeAndLegend.SplitterDistance = 268;
            this.splitContainerTreeAndLegend.TabIndex = 1;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(199, 268);
            this.treeView1.TabIndex = 0;
            // 
            // lstLegend
            // 
            this.lstLegend.BackColor = System.Drawing.Color.DarkGray;
            this.lstLegend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLegend.FullRowSelect = true;
            this.lstLegend.Location = new System.Drawing.Point(0, 0);
            this.lstLegend.Name = "lstLegend";
            this.lstLegend.Size = new System.Drawing.Size(199, 84);
            this.lstLegend.TabIndex = 1;
            this.lstLegend.UseCompatibleStateImageBehavior = false;
            this.lstLegend.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Icon Legend";
            this.columnHeader1.Width = 187;
            // 
            // setup_ExplorerNodePanel1
            // 
            this.setup_ExplorerNodePanel1.AutoScroll = true;
            this.setup_ExplorerNodePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.setup_ExplorerNodePanel1.BackgroundImage = global::NewMiniBatteryExplorer.Properties.Resources.AltariaGrey50x50;
            this.setup_ExplorerNodePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_ExplorerNodePanel1.Location = new System.Drawing.Point(0, 0);
            this.setup_ExplorerNodePanel1.Margin = new System.Windows.Forms.Padding(4);
            this.setup_ExplorerNodePanel1.Name = "setup_ExplorerNodePanel1";
            this.setup_ExplorerNodePanel1.Size = new System.Drawing.Size(658, 356);
            this.setup_ExplorerNodePanel1.TabIndex = 5;
            this.setup_ExplorerNodePanel1.Load += new System.EventHandler(this.setup_ExplorerNodePanel1_Load);
            // 
            // setup_AlarmsPanel1
            // 
            this.setup_AlarmsPanel1.AutoScroll = true;
            this.setup_AlarmsPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.setup_AlarmsPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_AlarmsPanel1.Location = new System.Drawing.Point(0, 0);
            this.setup_AlarmsPanel1.Name = "setup_AlarmsPanel1";
            this.setup_AlarmsPanel1.Size = new System.Drawing.Size(658, 356);
            this.setup_AlarmsPanel1.TabIndex = 5;
            // 
            // setup_BatteryPanel1
            // 
            this.setup_BatteryPanel1.AutoScroll = true;
            this.setup_BatteryPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.setup_BatteryPanel1.BatteryCapacity = 0;
            this.setup_BatteryPanel1.BatteryNumStrings = 0;
            this.setup_BatteryPanel1.bDirty = false;
            this.setup_BatteryPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.setup_BatteryPanel1, "BEH_VIEW_MOD_BAT_INFO.htm");
            this.helpProvider1.SetHelpNavigator(this.setup_BatteryPanel1, System.Windows.Forms.HelpNavigator.Topic);
            this.setup_BatteryPanel1.Location = new System.Drawing.Point(0, 0);
            this.setup_BatteryPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.setup_BatteryPanel1.Name = "setup_BatteryPanel1";
            this.helpProvider1.SetShowHelp(this.setup_BatteryPanel1, true);
            this.setup_BatteryPanel1.Size = new System.Drawing.Size(658, 356);
            this.setup_BatteryPanel1.TabIndex = 4;
            // 
            // setup_BdsuPanel1
            // 
            this.setup_BdsuPanel1.AutoScroll = true;
            this.setup_BdsuPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.setup_BdsuPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_BdsuPanel1.Location = new System.Drawing.Point(0, 0);
            this.setup_BdsuPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.setup_BdsuPanel1.Name = "setup_BdsuPanel1";
            this.setup_BdsuPanel1.Size = new System.Drawing.Size(658, 356);
            this.setup_BdsuPanel1.TabIndex = 2;
            // 
            // setup_StringPanel1
            // 
            this.setup_StringPanel1.AutoScroll = true;
            this.setup_StringPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.setup_StringPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.setup_StringPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_StringPanel1.Location = new System.Drawing.Point(0, 0);
            this.setup_StringPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.setup_StringPanel1.Name = "setup_StringPanel1";
            this.setup_StringPanel1.Size = new System.Drawing.Size(658, 356);
            this.setup_StringPanel1.TabIndex = 1;
            // 
            // setup_CustomerRegionPanel1
            // 
            this.setup_CustomerRegionPanel1.AutoScroll = true;
            this.setup_CustomerRegionPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.setup_CustomerRegionPanel1.bDirty = false;
            this.setup_CustomerRegionPanel1.ConfigType = NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls.LocEnum.CUSTOMER_OR_REGION;
            this.setup_CustomerRegionPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.setup_CustomerRegionPanel1, "BEH_VIEW_MOD_CUST_REGION_INFO.htm");
            this.helpProvider1.SetHelpNavigator(this.setup_CustomerRegionPanel1, System.Windows.Forms.HelpNavigator.Topic);
            this.setup_CustomerRegionPanel1.Location = new System.Drawing.Point(0, 0);
            this.setup_CustomerRegionPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.setup_CustomerRegionPanel1.Name = "setup_CustomerRegionPanel1";
            this.helpProvider1.SetShowHelp(this.setup_CustomerRegionPanel1, true);
            this.setup_CustomerRegionPanel1.Size = new System.Drawing.Size(658, 356);
            this.setup_CustomerRegionPanel1.TabIndex = 0;
            // 
            // setup_dischargesPanel1
            // 
            this.setup_dischargesPanel1.AutoScroll = true;
            this.setup_dischargesPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.setup_dischargesPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_dischargesPanel1.ForeColor = System.Drawing.Color.White;
            this.helpProvider1.SetHelpKeyword(this.setup_dischargesPanel1, "BEH_VIEW_MOD_DISCHAG_THRES_INFO.htm");
            this.helpProvider1.SetHelpNavigator(this.setup_dischargesPanel1, System.Windows.Forms.HelpNavigator.Topic);
            this.setup_dischargesPanel1.Location = new System.Drawing.Point(0, 0);
            this.setup_dischargesPanel1.Name = "setup_dischargesPanel1";
            this.helpProvider1.SetShowHelp(this.setup_dischargesPanel1, true);
            this.setup_dischargesPanel1.Size = new System.Drawing.Size(658, 356);
            this.setup_dischargesPanel1.TabIndex = 6;
            this.setup_dischargesPanel1.Visible = false;
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.toolStripContainer1.ContentPanel.Controls.Add(this.batteryViewTabPanel1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.realTimeTabPanel1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.alarmTabPanel1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dischargesTabPanel);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(863, 400);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(863, 425);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            // Mono's ToolStripPanel takes no transparent colour, so it gets the colour behind it.
            this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            // 
            // batteryViewTabPanel1
            // 
            this.batteryViewTabPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.batteryViewTabPanel1.BackgroundImage = global::NewMiniBatteryExplorer.Properties.Resources.AltariaGrey50x50;
            this.batteryViewTabPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.batteryViewTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.batteryViewTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.batteryViewTabPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.batteryViewTabPanel1.Name = "batteryViewTabPanel1";
            this.batteryViewTabPanel1.Size = new System.Drawing.Size(863, 400);
            this.batteryViewTabPanel1.TabIndex = 1;
            // 
            // realTimeTabPanel1
            // 
            this.realTimeTabPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.realTimeTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.realTimeTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.realTimeTabPanel1.Name = "realTimeTabPanel1";
            this.realTimeTabPanel1.Size = new System.Drawing.Size(863, 400);
            this.realTimeTabPanel1.TabIndex = 0;
            // 
            // alarmTabPanel1
            // 
            this.alarmTabPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.alarmTabPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarmTabPanel1.Location = new System.Drawing.Point(0, 0);
            this.alarmTabPanel1.Name = "alarmTabPanel1";
            this.alarmTabPanel1.Size = new System.Drawing.Size(863, 400);
            this.alarmTabPanel1.TabIndex = 1;
            this.alarmTabPanel1.Visible = false;
            // 
            // dischargesTabPanel
            // 
            this.dischargesTabPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.dischargesTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dischargesTabPanel.Location = new System.Drawing.Point(0, 0);
            this.dischargesTabPanel.Name = "dischargesTabPanel";
            this.dischargesTabPanel.Size = new System.Drawing.Size(863, 400);
            this.dischargesTabPanel.TabIndex = 0;
            // 
            // ThreePanePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.splitContainerHorizontal);
            this.Name = "ThreePanePanel";
            this.Size = new System.Drawing.Size(865, 789);
            this.Load += new System.EventHandler(this.ThreePanePanel_Load);
            this.splitContainerHorizontal.Panel1.ResumeLayout(false);
            this.splitContainerHorizontal.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHorizontal)).EndInit();
            this.splitContainerHorizontal.ResumeLayout(false);
            this.splitContainerVertical.Panel1.ResumeLayout(false);
            this.splitContainerVertical.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerVertical)).EndInit();
            this.splitContainerVertical.ResumeLayout(false);
            this.splitContainerTreeAndLegend.Panel1.ResumeLayout(false);
            this.splitContainerTreeAndLegend.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTreeAndLegend)).EndInit();
            this.splitContainerTreeAndLegend.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion        

        /// <summary>
        /// Each of the seven events uses explicit add and remove accessors. They update the backing
        /// field with a compare-and-swap loop, and the raising code reads that field directly.
        /// </summary>
        public event OnMainBatteryNodeSelectedHandler OnMainBatteryNodeSelected
        {
            add
            {
                // The field is read once before the loop. Each retry then works from the value
                // CompareExchange returned, so the field is not read again.
                OnMainBatteryNodeSelectedHandler eventHandler = this.m_onMainBatteryNodeSelected;
                OnMainBatteryNodeSelectedHandler eventHandler1;
                // The loop ends when CompareExchange returns the same delegate it compared
                // against, which means the combined delegate was stored. Any other return value
                // means another thread changed the field first.
                do
                {
                    eventHandler1 = eventHandler;
                    // Lock-free subscribe: the combined delegate is stored only if the field still
                    // holds the value that was read, otherwise the loop retries with the newer
                    // value. This keeps a handler from being lost when two threads subscribe at
                    // once.
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnMainBatteryNodeSelectedHandler>(ref this.m_onMainBatteryNodeSelected, (OnMainBatteryNodeSelectedHandler)Delegate.Combine(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
            remove
            {
                OnMainBatteryNodeSelectedHandler eventHandler = this.m_onMainBatteryNodeSelected;
                OnMainBatteryNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    // Same compare-and-swap retry as in add; Delegate.Remove on a handler that is
                    // not in the list returns the list unchanged, so removing twice does nothing.
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnMainBatteryNodeSelectedHandler>(ref this.m_onMainBatteryNodeSelected, (OnMainBatteryNodeSelectedHandler)Delegate.Remove(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern as above, here for selections of string nodes.
        /// </summary>
        public event OnBatteryStringNodeSelectedHandler OnBatteryStringNodeSelected
        {
            add
            {
                OnBatteryStringNodeSelectedHandler eventHandler = this.m_onBatteryStringNodeSelected;
                OnBatteryStringNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    // Combining with a null field gives back the new handler itself, so the first
                    // subscriber is stored as-is.
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnBatteryStringNodeSelectedHandler>(ref this.m_onBatteryStringNodeSelected, (OnBatteryStringNodeSelectedHandler)Delegate.Combine(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
            remove
            {
                OnBatteryStringNodeSelectedHandler eventHandler = this.m_onBatteryStringNodeSelected;
                OnBatteryStringNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    // Removing the last handler leaves the field null, which the raising code
                    // reads as "no subscribers".
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnBatteryStringNodeSelectedHandler>(ref this.m_onBatteryStringNodeSelected, (OnBatteryStringNodeSelectedHandler)Delegate.Remove(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
        }

        /// <summary>
        /// Same pattern, for hardware (BDSU) node selections.
        /// </summary>
        public event OnLocationMonitorNodeSelectedHandler OnLocationMonitorNodeSelected
        {
            add
            {
                OnLocationMonitorNodeSelectedHandler eventHandler = this.m_onLocationMonitorNodeSelected;
                OnLocationMonitorNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnLocationMonitorNodeSelectedHandler>(ref this.m_onLocationMonitorNodeSelected, (OnLocationMonitorNodeSelectedHandler)Delegate.Combine(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
            remove
            {
                OnLocationMonitorNodeSelectedHandler eventHandler = this.m_onLocationMonitorNodeSelected;
                OnLocationMonitorNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnLocationMonitorNodeSelectedHandler>(ref this.m_onLocationMonitorNodeSelected, (OnLocationMonitorNodeSelectedHandler)Delegate.Remove(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
        }

        /// <summary>
        /// Same pattern, for customer/region node selections.
        /// </summary>
        public event OnCustomerRegionNodeSelectedHandler OnCustomerRegionNodeSelected
        {
            add
            {
                OnCustomerRegionNodeSelectedHandler eventHandler = this.m_onCustomerRegionNodeSelected;
                OnCustomerRegionNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnCustomerRegionNodeSelectedHandler>(ref this.m_onCustomerRegionNodeSelected, (OnCustomerRegionNodeSelectedHandler)Delegate.Combine(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);

            }
            remove
            {
                OnCustomerRegionNodeSelectedHandler eventHandler = this.m_onCustomerRegionNodeSelected;
                OnCustomerRegionNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnCustomerRegionNodeSelectedHandler>(ref this.m_onCustomerRegionNodeSelected, (OnCustomerRegionNodeSelectedHandler)Delegate.Remove(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);

            }
        }

        /// <summary>
        /// Same pattern, for location node selections.
        /// </summary>
        public event OnRegionLocationNodeSelectedHandler OnRegionLocationNodeSelected
        {
            add
            {
                OnRegionLocationNodeSelectedHandler eventHandler = this.m_onRegionLocationNodeSelected;
                OnRegionLocationNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnRegionLocationNodeSelectedHandler>(ref this.m_onRegionLocationNodeSelected, (OnRegionLocationNodeSelectedHandler)Delegate.Combine(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);

            }
            remove
            {
                OnRegionLocationNodeSelectedHandler eventHandler = this.m_onRegionLocationNodeSelected;
                OnRegionLocationNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnRegionLocationNodeSelectedHandler>(ref this.m_onRegionLocationNodeSelected, (OnRegionLocationNodeSelectedHandler)Delegate.Remove(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
        }

        /// <summary>
        /// Same pattern, for alarm node selections.
        /// </summary>
        public event OnStringAlarmNodeSelectedHandler OnStringAlarmNodeSelected
        {
            add
            {
                OnStringAlarmNodeSelectedHandler eventHandler = this.m_onStringAlarmNodeSelected;
                OnStringAlarmNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnStringAlarmNodeSelectedHandler>(ref this.m_onStringAlarmNodeSelected, (OnStringAlarmNodeSelectedHandler)Delegate.Combine(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);

            }
            remove
            {
                OnStringAlarmNodeSelectedHandler eventHandler = this.m_onStringAlarmNodeSelected;
                OnStringAlarmNodeSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnStringAlarmNodeSelectedHandler>(ref this.m_onStringAlarmNodeSelected, (OnStringAlarmNodeSelectedHandler)Delegate.Remove(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
        }

        /// <summary>
        /// Same pattern, for discharge node selections.
        /// </summary>
        public event OnStringDischargesSelectedHandler OnStringDischargesNodeSelected
        {
            add
            {
                OnStringDischargesSelectedHandler eventHandler = this.m_onStringDischargesNodeSelected;
                OnStringDischargesSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnStringDischargesSelectedHandler>(ref this.m_onStringDischargesNodeSelected, (OnStringDischargesSelectedHandler)Delegate.Combine(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
            remove
            {
                OnStringDischargesSelectedHandler eventHandler = this.m_onStringDischargesNodeSelected;
                OnStringDischargesSelectedHandler eventHandler1;
                do
                {
                    eventHandler1 = eventHandler;
                    eventHandler = System.Threading.Interlocked.CompareExchange<OnStringDischargesSelectedHandler>(ref this.m_onStringDischargesNodeSelected, (OnStringDischargesSelectedHandler)Delegate.Remove(eventHandler1, value), eventHandler1);

                }
                while ((object)eventHandler != (object)eventHandler1);
            }
        }

        /// <summary>
        /// No code in this class assigns it, and Dispose disposes it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls. Everything that needs the running application, such as the
        /// tree adapter, its events and the help file, waits until Load.
        /// </summary>
        public ThreePanePanel()
        {
            try
            {
                InitializeComponent();

                // The resize handler is attached only after InitializeComponent succeeds. A
                // failure in either step is written to debug output, and the control is left
                // partly built.
                splitContainerTreeAndLegend.Resize += new EventHandler(splitContainerTreeAndLegend_Resize);
            }
            catch (Exception ex)
            {
                // Debug.WriteLine is compiled only into DEBUG builds, so in other builds a failure
                // here leaves no output at all.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Runs when the control first loads. Everything in it is guarded, so that at design time
        /// the tree stays unwired and no help file is set.
        /// </summary>
        private void ThreePanePanel_Load(object sender, EventArgs e)
        {
            // Skipped in the designer: a null IDesignerHost service together with the Runtime
            // usage mode means the control runs in the real application, so the tree adapter, its
            // events and the help file are wired up only there.
            if (this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) == null && LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // This makes the slider work
                splitContainerVertical.Panel1.AutoScroll = false;

                // Only the setup row shows when the panel first loads; the data row stays hidden
                // until a node selection or a layout change calls SetLayout with a layout that
                // expands Panel2.
                splitContainerHorizontal.Panel2Collapsed = true;

                // Stretch layout is set on this control, while the splitters and panels below only
                // receive the image. If BackgroundImage is unset, null is copied to all six.
                this.BackgroundImageLayout = ImageLayout.Stretch;
                splitContainerHorizontal.BackgroundImage = this.BackgroundImage;
                splitContainerHorizontal.Panel1.BackgroundImage = this.BackgroundImage;
                splitContainerHorizontal.Panel2.BackgroundImage = this.BackgroundImage;

                splitContainerVertical.BackgroundImage = this.BackgroundImage;
                splitContainerVertical.Panel1.BackgroundImage = this.BackgroundImage;
                splitContainerVertical.Panel2.BackgroundImage = this.BackgroundImage;

                // Makes sure the tree pane shows even if a layout had collapsed it before Load
                // ran.
                splitContainerVertical.Panel1Collapsed = false;

                // We need to create the tree control adapter here instead of in its own OnInitializeRuntime() 
                // because it fires events for node select events
                m_treeControlAdapter = new CTreeControlAdapter(this.treeView1, lstLegend);
                // Eight subscriptions, one for each node type. Each handler arranges the panes for
                // that type and, except for explorer nodes, raises the matching public event.
                m_treeControlAdapter.OnNodeSelectedBatteryExplorer += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeBatteryExplorer>>(m_treeControlAdapter_OnNodeSelectedBatteryExplorer);
                m_treeControlAdapter.OnNodeSelectedCustomer += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeCustomer>>(m_treeControlAdapter_OnNodeSelectedCustomer);
                m_treeControlAdapter.OnNodeSelectedLocation += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeLocation>>(m_treeControlAdapter_OnNodeSelectedLocation);
                m_treeControlAdapter.OnNodeSelectedBDSU += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeBDSU>>(m_treeControlAdapter_OnNodeSelectedBDSU);
                m_treeControlAdapter.OnNodeSelectedBattery += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeBattery>>(m_treeControlAdapter_OnNodeSelectedBattery);
                m_treeControlAdapter.OnNodeSelectedString += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeString>>(m_treeControlAdapter_OnNodeSelectedString);
                m_treeControlAdapter.OnNodeSelectedAlarm += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeAlarm>>(m_treeControlAdapter_OnNodeSelectedAlarm);
                m_treeControlAdapter.OnNodeSelectedDischarge += new EventHandler<CTreeControlNodeSelectedEventArgs<CTreeControlNodeDischarge>>(m_treeControlAdapter_OnNodeSelectedDischarge);
                // The context-menu bindings need the adapter created just above, so this call must
                // stay after the constructor and the event subscriptions.
                TreeNodeFunctions.BindTreeControlCtxMenuEvents(this.m_treeControlAdapter);

                // The help file is looked up beside the executable; a help keyword set on a
                // control opens that topic in this file.
                this.helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
                
            }
        }

        private void splitContainerTreeAndLegend_Resize(object sender, EventArgs e)
        {
            // The legend's single column is kept 10 pixels narrower than the list's client area.
            // For example, a client width of 199 gives a column of 189. Widths of 10 or less leave
            // the column unchanged, so the width is never zero or negative.
            if (this.lstLegend.ClientSize.Width - 10 > 0)
            {
                // Columns[0] always exists, because InitializeComponent adds columnHeader1 to the
                // list.
                this.lstLegend.Columns[0].Width = this.lstLegend.ClientSize.Width - 10;
            }
        }

        /// <summary>
        /// Must be called after the main form has loaded, since the modules it creates tie together
        /// panels that other code reaches through the accessors. Each call creates new module
        /// instances and replaces the stored ones.
        /// </summary>
        public void OnInitializeAfterMainFormLoad()
        {
            // Do not execute when at Design time
            if (this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) == null && LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // The alarm module ties the three alarm views, the alarm setup panel and the
                // battery view's alarm panel together. The accessor returns null until this method
                // has run at runtime.
                this.m_alarmsMod = new CAlarms_Mod(alarmTabPanel1.AlarmsView_Active,   // Alarms Mod Alarms tab instance
                                                    alarmTabPanel1.AlarmsView_GraphicalHistory, // Alarms Mod Discharges Tab Instance
                                                    alarmTabPanel1.AlarmsView_TabularHistory,// Alarms Mod Discharges Tab Instance
                                                    setup_AlarmsPanel1, // Explorer Config Alarms Panel instance
                                                    batteryViewTabPanel1.Alarms_Panel1 // Batteryview Alarms Panel instance
                    );

                // The discharge module ties the discharge setup panel to the discharges tab; the
                // DischargeMod accessor is null until this method has run.
                this.m_dischargeMod = new CDischargeMod(this.setup_dischargesPanel1,       // Setup Config Discharge Panel interface
                                                    this.dischargesTabPanel);              // Discharges View Tab discharge panel inteface
                // Only the discharge module receives an OnAppInitialize call here; the alarm
                // module is just constructed.
                this.m_dischargeMod.OnAppInitialize();
            }
        }


        #region ACCESSORS

        /// <summary>
        /// Hidden from designer serialization, so the designer never writes this runtime-only value
        /// into InitializeComponent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CTreeControlAdapter TreeCtrlAdapter
        {
            get
            {
                return this.m_treeControlAdapter;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CAlarms_Mod AlarmsMod
        {
            get
            {
                return this.m_alarmsMod;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDischargeMod DischargeMod
        {
            get
            {
                return this.m_dischargeMod;
            }
        }

        #endregion ACCESSORS

   

        /// <summary>
        /// Forwards the call to the discharges tab; this class keeps no state of its own for it.
        /// </summary>
        public void SetVowRebuiltDelegate_Discharges()
        {
            this.dischargesTabPanel.SetVowRebuiltDelegate();
        }

        /// <summary>
        /// Forwards the call to the discharges tab as well, with nothing stored here.
        /// </summary>
        public void SetCellEntitiesLoadedDelegate_Discharges()
        {
            this.dischargesTabPanel.SetCellEntitiesLoadedDelegate();
        }

        public void RotatePanelLayout()
        {
            // Cycles through the enum values 0, 1, 2 and wraps back to 0. For example, a current
            // layout of 2 becomes 3, which is above 2, so it resets to 0. Adding a PanelLayout
            // value means changing the bound of 2.
            int int_Layout = (int)_currentlayout;
            int_Layout++;
            if (int_Layout > 2)
                int_Layout = 0;

            _currentlayout = (PanelLayout)int_Layout;
            // SetLayout applies the panes and stores the layout again, so the field always matches
            // what it last applied.
            this.SetLayout(_currentlayout);
        }

        /// <summary>
        /// Read-only. Callers change the layout through SetLayout or RotatePanelLayout.
        /// </summary>
        public PanelLayout Currentlayout
        {
            get { return _currentlayout; }
        }

        /// <summary>
        /// Every layout keeps both split containers visible and both vertical panes expanded; the
        /// layouts differ only in which row of the horizontal splitter is collapsed.
        /// Layout_Fullsize collapses the tree/setup row, and Layout_vertical collapses the data
        /// row. A value not matched by the switch leaves the panes as they are but is still stored
        /// as the current layout.
        /// </summary>
        public void SetLayout(PanelLayout Layout)
        {
            switch (Layout)
            {
                // All four panes are expanded: tree and setup on top, data tabs below.
                case PanelLayout.Layout_3:  
                    this.splitContainerHorizontal.Visible = true;
                    this.splitContainerVertical.Visible = true;
                    this.splitContainerHorizontal.Panel1Collapsed  = false;
                    this.splitContainerHorizontal.Panel2Collapsed = false;
                    this.splitContainerVertical.Panel1Collapsed = false;
                    this.splitContainerVertical.Panel2Collapsed = false;
                    break;
                case PanelLayout.Layout_Fullsize:
                    this.splitContainerHorizontal.Visible = true;
                    this.splitContainerVertical.Visible = true;
                    this.splitContainerHorizontal.Panel1Collapsed = true;
                    this.splitContainerHorizontal.Panel2Collapsed = false;
                    this.splitContainerVertical.Panel1Collapsed = false;
                    this.splitContainerVertical.Panel2Collapsed = false;  
                    break;
                case PanelLayout.Layout_vertical:
                    this.splitContainerHorizontal.Visible = true;
                    this.splitContainerVertical.Visible = true;
                    this.splitContainerHorizontal.Panel1Collapsed = false;
                    this.splitContainerHorizontal.Panel2Collapsed = true;
                    this.splitContainerVertical.Panel1Collapsed = false;
                    this.splitContainerVertical.Panel2Collapsed = false;
                    break;
            }
            // Layout, update and invalidate run in this order so the collapsed panes are laid out
            // and repainted at once, not at the next idle paint.
            this.PerformLayout();
            this.Update();
            this.Invalidate();
            // Stored after the switch, so a direct call keeps Currentlayout matching what is on
            // screen and RotatePanelLayout goes on from this layout.
            _currentlayout = Layout;
        }


        /// <summary>
        /// Starts the real-time panel's timers for the one second graph update.
        /// </summary>
        private void TreeControlNodeSelected_Enter()
        {
            // Called by every node handler except the explorer one, so the timers are started
            // whether or not the real-time tab ends up visible.
            this.realTimeTabPanel1.StartTimers();
        }

        /// <summary>
        /// Public Helper function to fire customer node selected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="vowBO"></param>
        public void FireCustomerNodeSelectedEvent(object sender, CustomerBO vowBO)
        {
            // Any exception thrown by a subscriber is written to the trace and not passed to the
            // caller. The Fire* helpers below all follow this rule, unlike the tree handlers,
            // which let subscriber exceptions through.
            try
            {
                if (this.m_onCustomerRegionNodeSelected != null)
                {
                    // Raises the same event as a customer tree selection, but leaves out the
                    // panel, layout, menu and help keyword changes that the tree handler makes.
                    this.m_onCustomerRegionNodeSelected(sender, new CustomerRegionEventArgs(vowBO));
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Public Helper function to fire location node selected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="vowBO"></param>
        public void FireLocationNodeSelectedEvent(object sender, LocationBO vowBO)
        {
            try
            {
                if (this.m_onRegionLocationNodeSelected != null)
                {
                    // Raises the same event as a location tree selection, without switching the
                    // setup panel's ConfigType or the visible panes.
                    this.m_onRegionLocationNodeSelected(sender, new RegionLocationEventArgs(vowBO));
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Public Helper function to fire hardware node selected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="vowBO"></param>
        public void FireHardwareNodeSelectedEvent(object sender, HardwareBO vowBO)
        {
            try
            {
                if (this.m_onLocationMonitorNodeSelected != null)
                {
                    // Unlike the BDSU tree handler, this does not pass the hardware to
                    // setup_BdsuPanel1.OnNodeSelected_Linker before raising the event.
                    this.m_onLocationMonitorNodeSelected(sender, new LocationMonitorEventArgs(vowBO));
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Public Helper function to fire battery node selected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="vowBO"></param>
        public void FireBatteryNodeSelectedEvent(object sender, BatteryBO vowBO)
        {
            try
            {
                if (this.m_onMainBatteryNodeSelected != null)
                {
                    // Raises the battery event only. The battery setup panel and the battery view
                    // tab keep whatever visibility they had.
                    this.m_onMainBatteryNodeSelected(sender, new MainBatteryEventArgs(vowBO));
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Public Helper function to fire string node selected event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="vowBO"></param>
        public void FireStringNodeSelectedEvent(object sender, StringBO vowBO)
        {
            try
            {
                if (this.m_onBatteryStringNodeSelected != null)
                {
                    // Unlike the string tree handler, this leaves the session string, the
                    // intercell lookup and the download filter IDs unchanged.
                    this.m_onBatteryStringNodeSelected(sender, new BatteryStringEventArgs(vowBO));
                }
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Calls back to Discharges Tab Panel to update the tool strip label
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="flashing"></param>
        public void UpdateDischargeRecoveryIndicatorToolsStripLabel(string txt, Boolean flashing)
        {
            this.dischargesTabPanel.UpdateRecoveryIndicatorDischargeToolStripLabel(txt);
        }

        public void SetDischargeRecoveryToolStripLableForeColor(Color color)
        {
            // Forwards the colour straight to the discharges tab.
            this.dischargesTabPanel.SetDischargeRecoveryToolStripLableForeColor(color);
        }

        #region EVENT_HANDLERS

        /// <summary>
        /// Shows the discharge setup panel and the discharges tab in the three-pane layout, turns
        /// off the BDSU and string menu items, and hides the string tool strip. The cursor goes
        /// back to Default only at the end, so an exception on the way leaves the wait cursor
        /// showing.
        /// </summary>
        private void m_treeControlAdapter_OnNodeSelectedDischarge(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeDischarge> e)
        {
            TreeControlNodeSelected_Enter();

            this.Cursor = Cursors.WaitCursor;
            // Here the layout is set before the panels are switched, so the data row is expanded
            // before the discharges tab is made visible.
            SetLayout(PanelLayout.Layout_3);
            this.setup_BatteryPanel1.Visible = false;
            this.setup_CustomerRegionPanel1.Visible = false;
            this.setup_StringPanel1.Visible = false;
            this.setup_BdsuPanel1.Visible = false;
            this.setup_ExplorerNodePanel1.Visible = false;
            this.setup_AlarmsPanel1.Visible = false;
            this.setup_dischargesPanel1.Visible = true;
            m_EnableBDSUNodeMenuOptions(false);
            m_EnableSTRINGNodeMenuOptions(false);
            this.realTimeTabPanel1.Visible = false;
            this.batteryViewTabPanel1.Visible = false;           
            this.alarmTabPanel1.Visible = false;
            this.dischargesTabPanel.Visible = true;     
            // This is the only handler that hides the string tool strip. The others that change it
            // pass true, and the explorer handler leaves it alone.
            MainApplicationForm.currentInstance.ToolStripStringVisible(false);    

            // If no handler is subscribed, a null string still throws in the else branch, so a
            // discharge node must always carry a string. The current string is set before the
            // event fires so subscribers can read it.
            StringBO stringBO = e.TreeNode.VOWNode;
 
            if (this.m_onStringDischargesNodeSelected != null)
            {
                if (null == stringBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnStringDischargesNodeSelected' when arg is NULL");
                }
                App.Instance.UserSessions.CurrentString = stringBO;
                this.m_onStringDischargesNodeSelected(this, new BatteryStringEventArgs(stringBO));     // fires event to update the discharge view
            }
            else
            {
                if (null == stringBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnStringDischargesNodeSelected' when arg is NULL");
                }
                App.Instance.UserSessions.CurrentString = stringBO;
            }

            this.Cursor = Cursors.Default;       
        }


        /// <summary>
        /// Shows the alarm setup panel and the alarm tab in the three-pane layout and turns off the
        /// BDSU and string menu items. The data tabs are switched before the event fires, unlike in
        /// the string and battery handlers.
        /// </summary>
        private void m_treeControlAdapter_OnNodeSelectedAlarm(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeAlarm> e)
        {
            TreeControlNodeSelected_Enter();
            
            this.Cursor = Cursors.WaitCursor;
            SetLayout(PanelLayout.Layout_3);
            this.setup_BatteryPanel1.Visible = false;
            this.setup_CustomerRegionPanel1.Visible = false;
            this.setup_StringPanel1.Visible = false;
            this.setup_BdsuPanel1.Visible = false;
            this.setup_ExplorerNodePanel1.Visible = false;
            this.setup_AlarmsPanel1.Visible = true;
            this.setup_dischargesPanel1.Visible = false;
            m_EnableBDSUNodeMenuOptions(false);
            m_EnableSTRINGNodeMenuOptions(false);
            // Toolbar items are turned off for alarm and battery nodes and turned on for string
            // nodes. The other handlers leave the toolbar as it was.
            MainApplicationForm.currentInstance.EnableToolBarItems(false);

            this.alarmTabPanel1.Visible = true;
            this.realTimeTabPanel1.Visible = false;
            this.batteryViewTabPanel1.Visible = false;
            this.dischargesTabPanel.Visible = false;    
            MainApplicationForm.currentInstance.ToolStripStringVisible(true);

            // For alarm nodes the current string is updated only when one is present; a null
            // string throws only when a handler is subscribed.
            StringBO stringBO = e.TreeNode.VOWNode;
            if (null != stringBO)
            {
                App.Instance.UserSessions.CurrentString = stringBO;
            }                     
 
            // A subscriber that throws leaves the wait cursor set, because the cursor is restored
            // only after this block.
            if (this.m_onStringAlarmNodeSelected != null)
            {
                if (null == stringBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnStringAlarmNodeSelected' when arg is NULL");
                }
                this.m_onStringAlarmNodeSelected(this, new StringAlarmEventArgs(stringBO));
            }    
       
            this.Cursor = Cursors.Default; 
        }


        /// <summary>
        /// Shows the string setup panel and the real-time tab, and enables the string menu items
        /// and toolbar. When a subscriber exists, it also records the string in the session, the
        /// intercell lookup and the download filter before raising the event.
        /// </summary>
        private void m_treeControlAdapter_OnNodeSelectedString(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeString> e)
        {
            TreeControlNodeSelected_Enter();

            this.Cursor = Cursors.WaitCursor;
            this.setup_BatteryPanel1.Visible = false;
            this.setup_CustomerRegionPanel1.Visible = false;
            this.setup_StringPanel1.Visible = true;
            this.setup_BdsuPanel1.Visible = false;
            this.setup_ExplorerNodePanel1.Visible = false;
            this.setup_AlarmsPanel1.Visible = false;
            this.setup_dischargesPanel1.Visible = false;
            m_EnableBDSUNodeMenuOptions(false);
            // String menu items are enabled only by this handler. Every other handler except the
            // customer one turns them off.
            m_EnableSTRINGNodeMenuOptions(true);
            MainApplicationForm.currentInstance.EnableToolBarItems(true);
            MainApplicationForm.currentInstance.ToolStripStringVisible(true);  
            // The layout is set after the setup panel visibility here, unlike in the discharge and
            // alarm handlers, which set it first.
            SetLayout(PanelLayout.Layout_3);
            // Each handler adds the update handler for the setup panel it has just shown. The
            // discharge and alarm handlers add none.
            setup_StringPanel1.AddUpdateHandler();

            // The session string, intercell lookup and download filter are updated only inside
            // this check. With no subscriber, selecting a string node leaves them pointing at the
            // previous string.
            if (this.m_onBatteryStringNodeSelected != null)
            {    
                StringBO stringBO = e.TreeNode.VOWNode;
                if (null == stringBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnBatteryStringNodeSelected' when arg is NULL");
                }
                    
                // Store the current string selected here as the UserSession.CurrentString for later referencing anywhere in the app...
                // and update the InterCellLookupClass.Instance.CurrentString and SystemController.SystemControllerClass.Instance.FileDownloadFilter.
                App.Instance.UserSessions.CurrentString = stringBO;
                InterCellLookupClass.Instance.CurrentString = stringBO;
                // The filter gets the string's own ID and its parent battery's ID, so downloads
                // are limited to the selected string.
                SystemControllerClass.Instance.FileDownloadFilter.StringID = stringBO.Data.ID;
                // This assumes the string has a parent battery; a string without one throws here
                // before the event is raised.
                SystemControllerClass.Instance.FileDownloadFilter.BatteryID = stringBO.BatteryBOParent.Data.ID;

                this.m_onBatteryStringNodeSelected(this, new BatteryStringEventArgs(stringBO));
            }

            this.Cursor = Cursors.Default;
            // The data tabs are switched after the event has fired, so handlers run while the
            // earlier tab is still the visible one.
            this.realTimeTabPanel1.Visible = true;
            this.batteryViewTabPanel1.Visible = false;
            this.alarmTabPanel1.Visible = false;
            this.dischargesTabPanel.Visible = false;   
        }


        /// <summary>
        /// Shows the battery setup panel and the battery view tab in the three-pane layout, and
        /// turns off the BDSU and string menu items and the toolbar. The battery is checked for
        /// null only when a subscriber exists.
        /// </summary>
        private void m_treeControlAdapter_OnNodeSelectedBattery(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeBattery> e)
        {
            TreeControlNodeSelected_Enter();

            this.Cursor = Cursors.WaitCursor;
            this.setup_BatteryPanel1.Visible = true;
            this.setup_CustomerRegionPanel1.Visible = false;
            this.setup_StringPanel1.Visible = false;
            this.setup_BdsuPanel1.Visible = false;
            this.setup_ExplorerNodePanel1.Visible = false;
            this.setup_AlarmsPanel1.Visible = false;
            this.setup_dischargesPanel1.Visible = false;
            this.SetLayout(PanelLayout.Layout_3);

            // Call Add UpdateHandler for the currently visible setup_panel
            setup_BatteryPanel1.AddUpdateHandler();
            m_EnableBDSUNodeMenuOptions(false);
            m_EnableSTRINGNodeMenuOptions(false);
            MainApplicationForm.currentInstance.EnableToolBarItems(false);
            
            if (this.m_onMainBatteryNodeSelected != null)
            {
                BatteryBO batteryBO = e.TreeNode.VOWNode;
                if (null == batteryBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnMainBatteryNodeSelected' when arg is NULL");
                }
                // Raised before the battery view tab is made visible, so subscribers run while the
                // previous data tab is still showing.
                m_onMainBatteryNodeSelected(this, new MainBatteryEventArgs(batteryBO));
            }      

            this.Cursor = Cursors.Default; 
            this.realTimeTabPanel1.Visible = false;
            this.batteryViewTabPanel1.Visible = true;
            this.alarmTabPanel1.Visible = false;
            this.dischargesTabPanel.Visible = false; 
            MainApplicationForm.currentInstance.ToolStripStringVisible(true);        
        }


        /// <summary>
        /// Shows the BDSU setup panel in the layout that collapses the data row. The data tabs'
        /// Visible flags are left unchanged, so the previously chosen tab comes back when the data
        /// row is expanded again.
        /// </summary>
        private void m_treeControlAdapter_OnNodeSelectedBDSU(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeBDSU> e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.setup_BatteryPanel1.Visible = false;
            this.setup_CustomerRegionPanel1.Visible = false;
            this.setup_StringPanel1.Visible = false;
            this.setup_BdsuPanel1.Visible = true;
            this.setup_ExplorerNodePanel1.Visible = false;
            this.setup_AlarmsPanel1.Visible = false;
            this.setup_dischargesPanel1.Visible = false;
            SetLayout(PanelLayout.Layout_vertical);

            // Call Add UpdateHandler for the currently visible setup_panel
            setup_BdsuPanel1.AddUpdateHandler();
            // BDSU menu items such as firmware upgrade and calibration are enabled only here.
            // Every other handler turns them off.
            m_EnableBDSUNodeMenuOptions(true);
            m_EnableSTRINGNodeMenuOptions(false);
            MainApplicationForm.currentInstance.ToolStripStringVisible(true);

            if (this.m_onLocationMonitorNodeSelected != null)
            {
                HardwareBO hardwareBO = e.TreeNode.VOWNode;
                if (null == hardwareBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnLocationMonitorNodeSelected' when arg is NULL");
                }

                // Call setup_bdsu.OnNodeSelected_Linker(obj) instead so myParent will be exposed for firmware upgrade and
                // logging setup can refresh the tree after IDs are changed.
                setup_BdsuPanel1.OnNodeSelected_Linker(hardwareBO);
                // The hardware is passed to the setup panel first, so the panel already knows it
                // when subscribers react to the event.
                this.m_onLocationMonitorNodeSelected(this, new LocationMonitorEventArgs(hardwareBO));                
            }
            this.Cursor = Cursors.Default; 
            // Sets the hardware help topic on both the main form and this control. No other
            // handler resets these two keywords, so they stay after later selections.
            MainApplicationForm.currentInstance.helpProvider1.SetHelpKeyword(MainApplicationForm.currentInstance, "BEH_VIEW_MOD_HARDWARE_INFO.htm");
            helpProvider1.SetHelpKeyword(this, "BEH_VIEW_MOD_HARDWARE_INFO.htm");
            this.setup_BdsuPanel1.Focus();

            // This handler starts the real-time timers last, after focus moves to the setup panel;
            // the other node handlers start them first.
            TreeControlNodeSelected_Enter();
        }


        /// <summary>
        /// Follows the customer handler's steps, except that it sets ConfigType to LOCATION and
        /// adds the location-specific update handler on the shared customer/region panel.
        /// </summary>
        private void m_treeControlAdapter_OnNodeSelectedLocation(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeLocation> e)
        {
            // Use the same handler code for both locations and customers
            helpProvider1.SetHelpKeyword(this.setup_CustomerRegionPanel1, "BEH_VIEW_MOD_LOCATION_INFO.htm");

            TreeControlNodeSelected_Enter();

            this.Cursor = Cursors.WaitCursor;
            this.setup_BatteryPanel1.Visible = false;
            this.setup_CustomerRegionPanel1.Visible = true;
            // ConfigType is set after the panel is made visible, so the panel shows location data
            // from this point on.
            this.setup_CustomerRegionPanel1.ConfigType = LocEnum.LOCATION;
            this.setup_StringPanel1.Visible = false;
            this.setup_BdsuPanel1.Visible = false;
            this.setup_ExplorerNodePanel1.Visible = false;
            this.setup_AlarmsPanel1.Visible = false;
            this.setup_dischargesPanel1.Visible = false;
            SetLayout(PanelLayout.Layout_vertical);

            // Call Add UpdateHandler for the currently visible setup_panel
            setup_CustomerRegionPanel1.AddUpdateHandlerLocation();
            m_EnableBDSUNodeMenuOptions(false);
            m_EnableSTRINGNodeMenuOptions(false);
            if (this.m_onRegionLocationNodeSelected != null)
            {
                LocationBO locationBO = e.TreeNode.VOWNode;
                if (null == locationBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnRegionLocationNodeSelected' when arg is NULL");
                }
                this.m_onRegionLocationNodeSelected(this, new RegionLocationEventArgs(locationBO));
            }
            this.Cursor = Cursors.Default;  
            // The tabs are switched even though the vertical layout has collapsed the data row.
            // The battery view tab appears once a layout that expands the row is applied.
            this.realTimeTabPanel1.Visible = false;
            this.batteryViewTabPanel1.Visible = true;
            this.alarmTabPanel1.Visible = false;
            setup_dischargesPanel1.Visible = false;
            this.dischargesTabPanel.Visible = false;
            MainApplicationForm.currentInstance.ToolStripStringVisible(true);
        }


        /// <summary>
        /// Shows the shared customer/region panel in CUSTOMER_OR_REGION mode, in the layout that
        /// collapses the data row, then raises the customer event when a subscriber exists.
        /// </summary>
        private void m_treeControlAdapter_OnNodeSelectedCustomer(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeCustomer> e)
        {
            // The help keyword is set on each selection, because the location handler changes it
            // on this same panel.
            helpProvider1.SetHelpKeyword(this.setup_CustomerRegionPanel1, "BEH_VIEW_MOD_CUST_REGION_INFO.htm");

            TreeControlNodeSelected_Enter();

            this.Cursor = Cursors.WaitCursor;
            this.setup_BatteryPanel1.Visible = false;
            this.setup_CustomerRegionPanel1.Visible = true;
            this.setup_CustomerRegionPanel1.ConfigType = LocEnum.CUSTOMER_OR_REGION;
            this.setup_StringPanel1.Visible = false;
            this.setup_BdsuPanel1.Visible = false;
            this.setup_ExplorerNodePanel1.Visible = false;
            this.setup_AlarmsPanel1.Visible = false;
            this.setup_dischargesPanel1.Visible = false;
            SetLayout(PanelLayout.Layout_vertical); 

            // Call Add UpdateHandler for the currently visible setup_panel
            setup_CustomerRegionPanel1.AddUpdateHandler(); 

            if (this.m_onCustomerRegionNodeSelected != null)
            {
                CustomerBO customerBO = e.TreeNode.VOWNode;
                if (null == customerBO)
                {
                    throw new System.NullReferenceException("Cannot raise event 'OnCustomerRegionNodeSelected' when arg is NULL");
                }
                this.m_onCustomerRegionNodeSelected(this, new CustomerRegionEventArgs(customerBO));
            }
            this.Cursor = Cursors.Default;
            this.realTimeTabPanel1.Visible = false;
            this.batteryViewTabPanel1.Visible = true;
            this.alarmTabPanel1.Visible = false;
            this.dischargesTabPanel.Visible = false;
            MainApplicationForm.currentInstance.ToolStripStringVisible(true);
            // This handler turns off the BDSU menu items but leaves the string menu items as the
            // previous selection set them.
            m_EnableBDSUNodeMenuOptions(false);
        }


        private void m_treeControlAdapter_OnNodeSelectedBatteryExplorer(object sender, CTreeControlNodeSelectedEventArgs<CTreeControlNodeBatteryExplorer> e)
        {
            // Only the explorer panel is shown here. The other setup panels keep whatever
            // visibility they had from the previous selection, and no event is raised.
            helpProvider1.SetHelpKeyword(this.setup_CustomerRegionPanel1, "BEH_VIEW_MOD_BAT_INFO.htm");

            this.Cursor = Cursors.WaitCursor;
            setup_ExplorerNodePanel1.Visible = true;
            m_EnableBDSUNodeMenuOptions(false);
            m_EnableSTRINGNodeMenuOptions(false);
            // The vertical layout collapses the data row, so only the tree and the setup panes
            // remain visible.
            this.SetLayout(PanelLayout.Layout_vertical);
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// This method is not called anywhere in this class.
        /// </summary>
        private void mEnableSetupWizardMenuOptions(Boolean enable)
        {
            // Each call passes a menu name and the flag to the main form's current menu theme,
            // which does the lookup.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Wizards", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Setup_", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Startup", enable);
        }


        /// <summary>
        /// Toggles five hardware-related menu items together. They are enabled only by the BDSU
        /// handler; the other handlers pass false, apart from the string handler.
        /// </summary>
        private void m_EnableBDSUNodeMenuOptions(bool enable)
        {
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Firmware_Upgrade", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("LinkerBackup", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("LinkerRestore", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Diagnostics", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Calibration", enable);
        }

        /// <summary>
        /// Toggles the string-level views, charts and reports together. They are enabled only by
        /// the string handler; the discharge, alarm, battery, BDSU, location and explorer handlers
        /// pass false.
        /// </summary>
        private void m_EnableSTRINGNodeMenuOptions(bool enable)
        {
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Details", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Cell Voltage", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Cell Resistance", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Intercell Resistance", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Cell Temperature", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Trend", enable);

            // These five names are enabled a second time with the same value, so doing it again
            // changes nothing.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Cell Voltage", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Cell Resistance", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Intercell Resistance", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Cell Temperature", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Overall Voltage", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("String Current", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Float Current", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Ripple Current", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Ambient Temperature 1", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Ambient Temperature 2", enable);

            // These report items follow the same flag, so they become available only while a
            // string node is selected.
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Summary", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Discharge", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("HardwareConfiguration", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("PreventativeMaintenance", enable);
            MainApplicationForm.currentInstance.CurrentMenuTheme.MenuItem_Enable("Commissioning", enable);
        }

        #endregion EVENT_HANDLERS


        /// <summary>
        /// Forwards the call to the battery and customer/region setup panels only. The other five
        /// setup panels are not told.
        /// </summary>
        public void SetVelocityLimits()
        {
            this.setup_BatteryPanel1.SetVelocityLimits();
            this.setup_CustomerRegionPanel1.SetVelocityLimits();
        }

        /// <summary>
        /// Updates the view panels below the graph with the realtime, on-demand downloaded data.
        /// </summary>
        public void  UpdateRealtimeData_SetupPanels()
	{
            try
            {
                // Realtime data is pushed only into the string setup panel, and only while it is
                // visible. Errors are traced rather than thrown so a failed update does not stop
                // the caller.
                if (this.setup_StringPanel1.Visible == true)
                {
                    // Reached only through the string panel's logging module. The other setup
                    // panels get no realtime data from this method.
                    this.setup_StringPanel1.SetupLoggingMod.UpdateView_RealtimeData();
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(e.ToString());
            }
	}

        /// <summary>
        /// Left empty. InitializeComponent attaches it to the panel's Load event, so that line must
        /// go too if this method is removed.
        /// </summary>
        private void setup_ExplorerNodePanel1_Load(object sender, EventArgs e)
        {

        }

    }
}
