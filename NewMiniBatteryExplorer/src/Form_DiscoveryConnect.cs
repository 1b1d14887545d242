/*
 * Shows the connection dialog where the user picks USB, a discovered network device, a manually
 * entered network address, or an offline backup file, and exposes the choice through SelectedNode
 * and Connection. Network discovery runs asynchronously: state handlers post command messages to
 * SystemControllerClass.Instance.fifoVelocityCmd and read replies from fifoVelocityStatus, and a
 * 500 ms UI timer steps the StateMachine that owns those handlers. A discovery pass enters
 * State_HardwareDiscovery and collects DiscoveryInfo payloads into mlst_IPs until a DONE reply. It
 * then passes through State_Found into State_HardwareDiscoveryExtended and returns to State_Idle
 * on the next DONE or after a cancel. mlst_IPs is loaded from discovery.xml next to the executable
 * on Load and written back on close, together with the user preferences. Offline mode instead
 * restores a backup archive into the offline viewer's folder and launches that viewer before the
 * dialog closes.
 */
namespace NewMiniBatteryExplorer
{
    using BLayer.Misc;
    using BLayer.VOW.Entities;
    using CustomUIControls1;
    using Microsoft.Win32;
    using NewMiniBatteryExplorer.Controls.Views;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using GalmeRix;
    using SystemController;

    /// <summary>
    /// This form is used to get the IP Addresses from the network through our driver code
    /// on another thread in SystemControllerLibrary, or to select a USB or offline database connection.
    /// </summary>
    public class Form_DiscoveryConnect : Form
    {
        /// <summary>
        /// maximum we will look for, return, and display
        /// </summary>
        private const int NaxDevices = 20;

        private HelpProvider helpProvider1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox ConnectionGroup;
        private System.Windows.Forms.RadioButton radiousb;
        private System.Windows.Forms.RadioButton radioethernet;
        private System.Windows.Forms.PictureBox picLogo;
        private NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageUSB;
        private System.Windows.Forms.TabPage tabPageNetwork;
        private System.Windows.Forms.PictureBox btnDiscovery;
        private System.Windows.Forms.PictureBox btnConnect;
        private System.Windows.Forms.GroupBox EthernetGroup;
        private System.Windows.Forms.TabPage tabPageNetworkAdvanced;
        private System.Windows.Forms.GroupBox groupBoxIpList;
        private System.Windows.Forms.Label Label_MacAddress;
        private System.Windows.Forms.Label label_NetworkNumber;
        private System.Windows.Forms.TextBox txtMacAddress;
        private System.Windows.Forms.TextBox TxtNetworkNumber;
        private System.Windows.Forms.ComboBox cboIPAddress;
        private System.Windows.Forms.Label Label_IpAddress;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkDoNotShowAgain;
        private System.Windows.Forms.RadioButton radioButtonAdvanced;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader colDeviceNum;
        private System.Windows.Forms.ColumnHeader colIPAddr;
        private System.Windows.Forms.ColumnHeader colDeviceType;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.Windows.Forms.RadioButton radioButtonOffline;
        private System.Windows.Forms.TabPage tabPageOffline;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtBackupFilePath;
        private System.Windows.Forms.PictureBox picBrowseBackupFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox picBoxConnectionType;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// number of devices discovered
        /// </summary>
        private int NumDevicesFound = 0;

        /// <summary>
        /// Keeps track of whether or not at least 1 IP was found in the SystemControllerClass
        /// FIFO... if NO IP was found, we show a message.
        /// </summary>
        private bool bOneIpFound = false;

        /// <summary>
        /// We keep track of the discovered devices in this List. It is loaded from and saved to
        /// the discovery data file.
        /// </summary>
        private List<DiscoveryInfo> mlst_IPs = new List<DiscoveryInfo>();

        /// <summary>
        /// Caption for the connect button in every mode except offline; OnOffline swaps in
        /// m_openFileButtonThemeText and the other mode handlers put this text back.
        /// </summary>
        private string m_connectButtonThemeText = "Connect to Battery" + Environment.NewLine + "Monitor";
        private string m_openFileButtonThemeText = "Open File";
        
        /// <summary>
        /// Counts the status messages actually taken from the status fifo during basic discovery;
        /// it is reset to 0 each time State_HardwareDiscovery is entered.
        /// </summary>
        private int CurrentDeviceIndex = 0;
        /// <summary>
        /// The current connection target, shared by the list selection, the IP combo box handlers,
        /// SaveEditNodeInfo and the discovery command. It is replaced by clones of list entries, so
        /// editing it never changes mlst_IPs itself.
        /// </summary>
        private DiscoveryInfo _SelectedNode = new DiscoveryInfo();
        private ThemeButton ConnectButtonTheme;
        private ThemeButton DiscoveryButtonTheme;
        private ThemeButton BrowseButtonTheme;
        /// <summary>
        /// Full path of discovery.xml in the application startup folder; Load reads it and
        /// OnFormClosing writes it.
        /// </summary>
        private string m_discoveryDataFilePath;
        /// <summary>
        /// Lock object that Open and Save take with Monitor, so a read and a write of the discovery
        /// file cannot overlap.
        /// </summary>
        private Object m_writerLock;
        /// <summary>
        /// Two-line caption of the discovery button; kept in a field so the exit handlers can
        /// restore it after it has been switched to "Cancel".
        /// </summary>
        private string DiscoveryButtonThemeText;
        /// <summary>
        /// True while OnFormClosing runs. Click, key and text handlers return early while it is
        /// set, so a closing form cannot start a connect or a discovery, and it also stops re-entry
        /// into OnFormClosing.
        /// </summary>
        private bool m_closingForm;

        /// <summary>
        /// Created in Load, not in the constructor, so anything that reaches it before Load has run
        /// would find it null.
        /// </summary>
        private StateMachine machine;

        /// <summary>
        /// State identifiers registered with the machine; they are cast to ushort wherever
        /// TransitionTo or CurrentState is used, so the values must stay unique.
        /// </summary>
        private enum StatesList : ushort
        {
            State_Idle = 0,
            State_HardwareDiscovery,
            State_Found,
            State_HardwareDiscoveryExtended,
            State_HardwareDiscoveryCancel
        }

        /// <summary>
        /// Builds the controls, then applies the theme, help file and paths. The list starts empty
        /// here and is filled from the discovery file only when the form loads.
        /// </summary>
        public Form_DiscoveryConnect()
        {
            InitializeComponent();
            m_writerLock = new Object();
            m_closingForm = false;

            // The designer sets Ascending sorting; it is turned off here so row order matches
            // mlst_IPs, because OnSelectionIndexChanged uses the row index as the list index.
            listView1.Sorting = SortOrder.None;
            listView1.ColumnClick += new ColumnClickEventHandler(ColumnClick);

            // discovery.xml lives beside the executable rather than in a per-user folder.
            m_discoveryDataFilePath = Path.Combine(Application.StartupPath, "discovery.xml");
            mlst_IPs = new List<DiscoveryInfo>();

            this.BackColor = CustomUIControls1.CustomTheme.GetCurrentThemebackgroundColor();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.DiscoveryButtonThemeText = "Find Battery" + Environment.NewLine + "Monitors";
            this.ConnectButtonTheme = new ThemeButton(this.btnConnect, m_connectButtonThemeText);
            this.DiscoveryButtonTheme = new ThemeButton(this.btnDiscovery, DiscoveryButtonThemeText);
            this.BrowseButtonTheme = new ThemeButton(this.picBrowseBackupFile, @"...");
            this.ConnectButtonTheme.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;
            this.DiscoveryButtonTheme.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;
            this.statusStrip1.BackgroundImage = CustomUIControls1.CustomTheme.GetStatusBarBackgroundImage();

            //Help
            this.helpProvider1.HelpNamespace = System.IO.Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            // Starting value only: Load checks the USB radio button and calls OnUsb, which sets
            // connection to USB before the dialog is used.
            connection = ConnectionTypeEnum.Network;
        }

        /// <summary>
        /// Designer-style layout code: a two-row table holds a split container (connection type
        /// above, the four tab pages below) and a fixed 120-pixel bottom panel with the connect and
        /// discovery buttons. The radio buttons, list view, combo box and picture buttons are wired
        /// to their handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_DiscoveryConnect));
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.picBoxConnectionType = new System.Windows.Forms.PictureBox();
            this.ConnectionGroup = new System.Windows.Forms.GroupBox();
            this.radioButtonOffline = new System.Windows.Forms.RadioButton();
            this.radioButtonAdvanced = new System.Windows.Forms.RadioButton();
            this.radiousb = new System.Windows.Forms.RadioButton();
            this.radioethernet = new System.Windows.Forms.RadioButton();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.tabControl1 = new NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl();
            this.tabPageUSB = new System.Windows.Forms.TabPage();
            this.tabPageNetwork = new System.Windows.Forms.TabPage();
            this.EthernetGroup = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.colDeviceNum = new System.Windows.Forms.ColumnHeader();
            this.colIPAddr = new System.Windows.Forms.ColumnHeader();
            this.colDeviceType = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.tabPageNetworkAdvanced = new System.Windows.Forms.TabPage();
            this.groupBoxIpList = new System.Windows.Forms.GroupBox();
            this.Label_MacAddress = new System.Windows.Forms.Label();
            this.label_NetworkNumber = new System.Windows.Forms.Label();
            this.txtMacAddress = new System.Windows.Forms.TextBox();
            this.TxtNetworkNumber = new System.Windows.Forms.TextBox();
            this.cboIPAddress = new System.Windows.Forms.ComboBox();
            this.Label_IpAddress = new System.Windows.Forms.Label();
            this.tabPageOffline = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.picBrowseBackupFile = new System.Windows.Forms.PictureBox();
            this.txtBackupFilePath = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnConnect = new System.Windows.Forms.PictureBox();
            this.btnDiscovery = new System.Windows.Forms.PictureBox();
            this.chkDoNotShowAgain = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxConnectionType)).BeginInit();
            this.ConnectionGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPageNetwork.SuspendLayout();
            this.EthernetGroup.SuspendLayout();
            this.tabPageNetworkAdvanced.SuspendLayout();
            this.groupBoxIpList.SuspendLayout();
            this.tabPageOffline.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBrowseBackupFile)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDiscovery)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(573, 554);
            this.tableLayoutPanel1.TabIndex = 65;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.picBoxConnectionType);
            this.splitContainer1.Panel1.Controls.Add(this.ConnectionGroup);
            this.splitContainer1.Panel1.Controls.Add(this.picLogo);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(567, 428);
            this.splitContainer1.SplitterDistance = 151;
            this.splitContainer1.TabIndex = 0;
            // 
            // picBoxConnectionType
            // 
            this.picBoxConnectionType.Image = NewMiniBatteryExplorer.Properties.Resources.Offline;
            this.picBoxConnectionType.Location = new System.Drawing.Point(14, 0);
            this.picBoxConnectionType.Name = "picBoxConnectionType";
            this.picBoxConnectionType.Size = new System.Drawing.Size(540, 90);
            this.picBoxConnectionType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxConnectionType.TabIndex = 69;
            this.picBoxConnectionType.TabStop = false;
            // 
            // ConnectionGroup
            // 
            this.ConnectionGroup.BackColor = System.Drawing.Color.Transparent;
            this.ConnectionGroup.Controls.Add(this.radioButtonOffline);
            this.ConnectionGroup.Controls.Add(this.radioButtonAdvanced);
            this.ConnectionGroup.Controls.Add(this.radiousb);
            this.ConnectionGroup.Controls.Add(this.radioethernet);
            this.ConnectionGroup.ForeColor = System.Drawing.Color.White;
            this.ConnectionGroup.Location = new System.Drawing.Point(13, 91);
            this.ConnectionGroup.Name = "ConnectionGroup";
            this.ConnectionGroup.Size = new System.Drawing.Size(542, 52);
            this.ConnectionGroup.TabIndex = 66;
            this.ConnectionGroup.TabStop = false;
            this.ConnectionGroup.Text = "Connection Type";
            // 
            // radioButtonOffline
            // 
            this.radioButtonOffline.AutoSize = true;
            this.radioButtonOffline.ForeColor = System.Drawing.Color.White;
            this.radioButtonOffline.Location = new System.Drawing.Point(281, 22);
            this.radioButtonOffline.Name = "radioButtonOffline";
            this.radioButtonOffline.Size = new System.Drawing.Size(144, 17);
            this.radioButtonOffline.TabIndex = 4;
            this.radioButtonOffline.Text = "Offline Database Viewing";
            this.radioButtonOffline.UseVisualStyleBackColor = true;
            this.radioButtonOffline.CheckedChanged += new System.EventHandler(this.OnOffline);
            // 
            // radioButtonAdvanced
            // 
            this.radioButtonAdvanced.AutoSize = true;
            this.radioButtonAdvanced.ForeColor = System.Drawing.Color.White;
            this.radioButtonAdvanced.Location = new System.Drawing.Point(186, 22);
            this.radioButtonAdvanced.Name = "radioButtonAdvanced";
            this.radioButtonAdvanced.Size = new System.Drawing.Size(74, 17);
            this.radioButtonAdvanced.TabIndex = 3;
            this.radioButtonAdvanced.Text = "Advanced";
            this.radioButtonAdvanced.UseVisualStyleBackColor = true;
            this.radioButtonAdvanced.CheckedChanged += new System.EventHandler(this.OnAdvanced);
            // 
            // radiousb
            // 
            this.radiousb.AutoSize = true;
            this.radiousb.Checked = true;
            this.radiousb.ForeColor = System.Drawing.Color.White;
            this.radiousb.Location = new System.Drawing.Point(27, 22);
            this.radiousb.Name = "radiousb";
            this.radiousb.Size = new System.Drawing.Size(47, 17);
            this.radiousb.TabIndex = 2;
            this.radiousb.TabStop = true;
            this.radiousb.Text = "USB";
            this.radiousb.UseVisualStyleBackColor = true;
            this.radiousb.CheckedChanged += new System.EventHandler(this.OnUsb);
            // 
            // radioethernet
            // 
            this.radioethernet.AutoSize = true;
            this.radioethernet.ForeColor = System.Drawing.Color.White;
            this.radioethernet.Location = new System.Drawing.Point(99, 22);
            this.radioethernet.Name = "radioethernet";
            this.radioethernet.Size = new System.Drawing.Size(65, 17);
            this.radioethernet.TabIndex = 1;
            this.radioethernet.Text = "Network";
            this.radioethernet.UseVisualStyleBackColor = true;
            this.radioethernet.CheckedChanged += new System.EventHandler(this.OnEthernet);
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.Transparent;
            this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLogo.Location = new System.Drawing.Point(0, 3);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(67, 87);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 68;
            this.picLogo.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageUSB);
            this.tabControl1.Controls.Add(this.tabPageNetwork);
            this.tabControl1.Controls.Add(this.tabPageNetworkAdvanced);
            this.tabControl1.Controls.Add(this.tabPageOffline);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(567, 273);
            this.tabControl1.TabIndex = 66;
            // 
            // tabPageUSB
            // 
            this.tabPageUSB.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.tabPageUSB.ForeColor = System.Drawing.Color.White;
            this.tabPageUSB.Location = new System.Drawing.Point(4, 22);
            this.tabPageUSB.Name = "tabPageUSB";
            this.tabPageUSB.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUSB.Size = new System.Drawing.Size(559, 247);
            this.tabPageUSB.TabIndex = 0;
            this.tabPageUSB.Text = "USB";
            // 
            // tabPageNetwork
            // 
            this.tabPageNetwork.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.tabPageNetwork.Controls.Add(this.EthernetGroup);
            this.tabPageNetwork.ForeColor = System.Drawing.Color.White;
            this.tabPageNetwork.Location = new System.Drawing.Point(4, 22);
            this.tabPageNetwork.Name = "tabPageNetwork";
            this.tabPageNetwork.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNetwork.Size = new System.Drawing.Size(559, 247);
            this.tabPageNetwork.TabIndex = 1;
            this.tabPageNetwork.Text = "Network";
            // 
            // EthernetGroup
            // 
            this.EthernetGroup.BackColor = System.Drawing.Color.Transparent;
            this.EthernetGroup.Controls.Add(this.listView1);
            this.EthernetGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EthernetGroup.ForeColor = System.Drawing.Color.White;
            this.EthernetGroup.Location = new System.Drawing.Point(3, 3);
            this.EthernetGroup.Name = "EthernetGroup";
            this.EthernetGroup.Size = new System.Drawing.Size(553, 241);
            this.EthernetGroup.TabIndex = 50;
            this.EthernetGroup.TabStop = false;
            this.EthernetGroup.Text = "Available Battery Monitors";
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDeviceNum,
            this.colIPAddr,
            this.colDeviceType,
            this.colDescription});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(3, 16);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(547, 222);
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.OnSelectionIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView1_KeyPress);
            // 
            // colDeviceNum
            // 
            this.colDeviceNum.Text = "Device #";
            // 
            // colIPAddr
            // 
            this.colIPAddr.Text = "IP Address";
            this.colIPAddr.Width = 103;
            // 
            // colDeviceType
            // 
            this.colDeviceType.Text = "Device Type";
            this.colDeviceType.Width = 108;
            // 
            // colDescription
            // 
            this.colDescription.Text = "Description";
            this.colDescription.Width = 125;
            // 
            // tabPageNetworkAdvanced
            // 
            this.tabPageNetworkAdvanced.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.tabPageNetworkAdvanced.Controls.Add(this.groupBoxIpList);
            this.tabPageNetworkAdvanced.ForeColor = System.Drawing.Color.White;
            this.tabPageNetworkAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabPageNetworkAdvanced.Name = "tabPageNetworkAdvanced";
            this.tabPageNetworkAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNetworkAdvanced.Size = new System.Drawing.Size(559, 247);
            this.tabPageNetworkAdvanced.TabIndex = 2;
            this.tabPageNetworkAdvanced.Text = "Netwrk Adv";
            // 
            // groupBoxIpList
            // 
            this.groupBoxIpList.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxIpList.Controls.Add(this.Label_MacAddress);
            this.groupBoxIpList.Controls.Add(this.label_NetworkNumber);
            this.groupBoxIpList.Controls.Add(this.txtMacAddress);
            this.groupBoxIpList.Controls.Add(this.TxtNetworkNumber);
            this.groupBoxIpList.Controls.Add(this.cboIPAddress);
            this.groupBoxIpList.Controls.Add(this.Label_IpAddress);
            this.groupBoxIpList.ForeColor = System.Drawing.Color.White;
            this.groupBoxIpList.Location = new System.Drawing.Point(9, 15);
            this.groupBoxIpList.Name = "groupBoxIpList";
            this.groupBoxIpList.Size = new System.Drawing.Size(542, 222);
            this.groupBoxIpList.TabIndex = 52;
            this.groupBoxIpList.TabStop = false;
            this.groupBoxIpList.Text = "Battery Monitor IP";
            // 
            // Label_MacAddress
            // 
            this.Label_MacAddress.AutoSize = true;
            this.Label_MacAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_MacAddress.ForeColor = System.Drawing.Color.White;
            this.Label_MacAddress.Location = new System.Drawing.Point(198, 100);
            this.Label_MacAddress.Name = "Label_MacAddress";
            this.Label_MacAddress.Size = new System.Drawing.Size(108, 13);
            this.Label_MacAddress.TabIndex = 60;
            this.Label_MacAddress.Text = "Bacnet MAC Address";
            // 
            // label_NetworkNumber
            // 
            this.label_NetworkNumber.AutoSize = true;
            this.label_NetworkNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_NetworkNumber.ForeColor = System.Drawing.Color.White;
            this.label_NetworkNumber.Location = new System.Drawing.Point(198, 54);
            this.label_NetworkNumber.Name = "label_NetworkNumber";
            this.label_NetworkNumber.Size = new System.Drawing.Size(87, 13);
            this.label_NetworkNumber.TabIndex = 59;
            this.label_NetworkNumber.Text = "Network Number";
            // 
            // txtMacAddress
            // 
            this.txtMacAddress.Location = new System.Drawing.Point(218, 118);
            this.txtMacAddress.MaxLength = 3;
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtMacAddress.Size = new System.Drawing.Size(101, 20);
            this.txtMacAddress.TabIndex = 58;
            // 
            // TxtNetworkNumber
            // 
            this.TxtNetworkNumber.Location = new System.Drawing.Point(218, 73);
            this.TxtNetworkNumber.MaxLength = 6;
            this.TxtNetworkNumber.Name = "TxtNetworkNumber";
            this.TxtNetworkNumber.Size = new System.Drawing.Size(101, 20);
            this.TxtNetworkNumber.TabIndex = 57;
            // 
            // cboIPAddress
            // 
            this.cboIPAddress.FormattingEnabled = true;
            this.cboIPAddress.Location = new System.Drawing.Point(218, 162);
            this.cboIPAddress.Name = "cboIPAddress";
            this.cboIPAddress.Size = new System.Drawing.Size(117, 21);
            this.cboIPAddress.TabIndex = 59;
            this.cboIPAddress.TextChanged += new System.EventHandler(this.cboIPAddress_TextChanged);
            this.cboIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboIPAddress_KeyPress);
            // 
            // Label_IpAddress
            // 
            this.Label_IpAddress.AutoSize = true;
            this.Label_IpAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label_IpAddress.ForeColor = System.Drawing.Color.White;
            this.Label_IpAddress.Location = new System.Drawing.Point(198, 143);
            this.Label_IpAddress.Name = "Label_IpAddress";
            this.Label_IpAddress.Size = new System.Drawing.Size(58, 13);
            this.Label_IpAddress.TabIndex = 51;
            this.Label_IpAddress.Text = "IP Address";
            // 
            // tabPageOffline
            // 
            this.tabPageOffline.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.tabPageOffline.Controls.Add(this.groupBox1);
            this.tabPageOffline.ForeColor = System.Drawing.Color.White;
            this.tabPageOffline.Location = new System.Drawing.Point(4, 22);
            this.tabPageOffline.Name = "tabPageOffline";
            this.tabPageOffline.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOffline.Size = new System.Drawing.Size(559, 247);
            this.tabPageOffline.TabIndex = 3;
            this.tabPageOffline.Text = "Offline";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.picBrowseBackupFile);
            this.groupBox1.Controls.Add(this.txtBackupFilePath);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(9, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(542, 226);
            this.groupBox1.TabIndex = 65;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Offline Database Viewing:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(107, 83);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 75;
            this.label1.Text = "Browse backup file:";
            // 
            // picBrowseBackupFile
            // 
            this.picBrowseBackupFile.Location = new System.Drawing.Point(381, 102);
            this.picBrowseBackupFile.Name = "picBrowseBackupFile";
            this.picBrowseBackupFile.Size = new System.Drawing.Size(43, 20);
            this.picBrowseBackupFile.TabIndex = 74;
            this.picBrowseBackupFile.TabStop = false;
            this.picBrowseBackupFile.Click += new System.EventHandler(this.picBrowseBackupFile_Click);
            // 
            // txtBackupFilePath
            // 
            this.txtBackupFilePath.Location = new System.Drawing.Point(110, 102);
            this.txtBackupFilePath.MaxLength = 1024;
            this.txtBackupFilePath.Name = "txtBackupFilePath";
            this.txtBackupFilePath.Size = new System.Drawing.Size(265, 20);
            this.txtBackupFilePath.TabIndex = 67;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.Controls.Add(this.btnConnect);
            this.panel2.Controls.Add(this.btnDiscovery);
            this.panel2.Controls.Add(this.chkDoNotShowAgain);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 437);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(567, 114);
            this.panel2.TabIndex = 1;
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnect.Location = new System.Drawing.Point(429, 18);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(125, 44);
            this.btnConnect.TabIndex = 54;
            this.btnConnect.TabStop = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDiscovery
            // 
            this.btnDiscovery.Location = new System.Drawing.Point(14, 18);
            this.btnDiscovery.Name = "btnDiscovery";
            this.btnDiscovery.Size = new System.Drawing.Size(125, 44);
            this.btnDiscovery.TabIndex = 53;
            this.btnDiscovery.TabStop = false;
            this.btnDiscovery.Click += new System.EventHandler(this.btnDiscovery_Click_1);
            // 
            // chkDoNotShowAgain
            // 
            this.chkDoNotShowAgain.AutoSize = true;
            this.chkDoNotShowAgain.BackColor = System.Drawing.Color.Transparent;
            this.chkDoNotShowAgain.ForeColor = System.Drawing.Color.White;
            this.chkDoNotShowAgain.Location = new System.Drawing.Point(4, 75);
            this.chkDoNotShowAgain.Name = "chkDoNotShowAgain";
            this.chkDoNotShowAgain.Size = new System.Drawing.Size(411, 17);
            this.chkDoNotShowAgain.TabIndex = 70;
            this.chkDoNotShowAgain.Text = "Do not show this screen again and  automatically connect using current selection.";
            this.chkDoNotShowAgain.UseVisualStyleBackColor = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 532);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(573, 22);
            this.statusStrip1.TabIndex = 66;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // Form_DiscoveryConnect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(77, 77, 77);
            this.ClientSize = new System.Drawing.Size(573, 554);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.helpProvider1.SetHelpKeyword(this, "BEH_CONNECT.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_DiscoveryConnect";
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Battery Monitor Connection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.Form_DiscoveryConnect_Load);
            this.Resize += new System.EventHandler(this.Form_DiscoveryConnect_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxConnectionType)).EndInit();
            this.ConnectionGroup.ResumeLayout(false);
            this.ConnectionGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPageNetwork.ResumeLayout(false);
            this.EthernetGroup.ResumeLayout(false);
            this.tabPageNetworkAdvanced.ResumeLayout(false);
            this.groupBoxIpList.ResumeLayout(false);
            this.groupBoxIpList.PerformLayout();
            this.tabPageOffline.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBrowseBackupFile)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDiscovery)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// timer1 is created in Load and never added to components, so it is stopped and disposed
        /// here separately before the container and base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (null != timer1)
            {
                timer1.Enabled = false;
                timer1.Dispose();
                timer1 = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resets the controls, fills the IP combo box from the saved connection history, restores
        /// the last used IP and the "do not show again" flag, and selects USB mode. It then loads
        /// the discovery file into the table and builds and starts the state machine. Any exception
        /// is only logged, so the form still opens with whatever has been set up so far.
        /// </summary>
        private void Form_DiscoveryConnect_Load(object sender, EventArgs e)
        {
            this.btnConnect.Enabled = true;
            this.m_closingForm = false;
            DiscoveryInfo dInfo;

            int ilist = 0;

            try
            {
                this.btnConnect.Enabled = this.btnDiscovery.Enabled = true;
                ConnectionGroup.Enabled = true;
                this.radiousb.Checked = true;
                this.cboIPAddress.Items.Clear();
                this.txtBackupFilePath.Text = string.Empty;

                // Every non-null entry of the stored connection history becomes a combo box item;
                // null entries are skipped.
                ilist = UserPreferences.Instance.UserPreference.LastIpConnectionsInfo.Count;
                for (int i = 0; i < ilist; ++i)
                {
                    dInfo = UserPreferences.Instance.UserPreference.LastIpConnectionsInfo[i];
                    if (null != dInfo)
                    {
                        this.cboIPAddress.Items.Add(dInfo);
                    }
                }

                DiscoveryInfo lastIp = UserPreferences.Instance.UserPreference.GetLastIpConnection();
                SetText setText = new SetText(SetIpText);
                bool chkShowDialog = UserPreferences.Instance.UserPreference.DoNotShowConnectionDialogAgain;
                string newIpText = string.Empty;
                if (null != lastIp)
                {
                    newIpText = lastIp.IpString;
                    // Invoke is called from the UI thread here, so SetIpText runs synchronously
                    // before the next line. Setting the combo text also fires
                    // cboIPAddress_TextChanged, which looks up the matching node.
                    this.Invoke(setText, new object[2]{newIpText, chkShowDialog});
                }
                else
                {
                    this.Invoke(setText, new object[2] { "", chkShowDialog });
                }

                // radiousb was checked just above, and checking one radio button in a group clears
                // the others, so the USB branch runs here and the list selection below is skipped.
                if (this.radioethernet.Checked)
                {
                    OnEthernet(this, EventArgs.Empty);
                }
                else if (this.radiousb.Checked)
                {
                    OnUsb(this, EventArgs.Empty);
                }

                //populate listview with ipAddresses
                try
                {
                    // A missing file leaves mlst_IPs empty; a file that fails to deserialize is
                    // only logged, so the form still opens.
                    this.Open(m_discoveryDataFilePath);
                }
                catch (Exception openEx)
                {
                    Debug.WriteLine(openEx.ToString());
                }
                this.PopulateDiscoveryInfo();
                if (this.radioethernet.Checked)
                {
                    this.SelectItemFromNetworkDiscoveryTable(newIpText);
                }

                machine = new StateMachine("HardwareDiscpveryStateMachine");

                // Timer ticks are delivered on this UI thread, so none can fire before this
                // handler returns; the states registered just after are therefore in place before
                // the first ProcessStates call.
                timer1 = new System.Windows.Forms.Timer();
                timer1.Interval = 500;
                timer1.Enabled = true;
                timer1.Tick += new System.EventHandler(timer1_Tick);

                this.LoadMachineStates();

                // Called once by hand so the last list column fills the remaining width before the
                // first real resize.
                this.Form_DiscoveryConnect_Resize(this, EventArgs.Empty);

                this.Invalidate(true);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Runs once per close: the m_closingForm flag guards against re-entry. If an extended
        /// discovery is still running, the handler posts a cancel and waits for the machine to
        /// reach State_Idle. It then stops the machine and timer and saves the last connection, the
        /// preferences and the discovery list. Errors in either phase are logged and do not stop
        /// the close.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            Debug.WriteLine("Entering OnFormClosing....");
            string msg;
            int started;
            int timeNow;

            try
            {
                if (this.m_closingForm) return;
                this.m_closingForm = true;

                //Is there still a pending hardware discovery request? Let's be nice and
                //wait on it to end before quitting the app, so as not to upset the
                //BACNet comm device.
                //
                msg = string.Empty;
                this.ValidateConnectionSettings(out msg);
                // Only the extended state is cancelled here; a basic discovery that is still
                // running is simply suspended with the machine.
                if (machine.CurrentState == (ushort)StatesList.State_HardwareDiscoveryExtended)
                {
                    this.btnConnect.Enabled = this.btnDiscovery.Enabled = false;
                    ConnectionGroup.Enabled = false;
                    this.toolStripStatusLabel1.Text = "cancel hardware discovery...";
                    Debug.WriteLine("Canceling pending discovery request...");
                    machine.TransitionTo((ushort)StatesList.State_HardwareDiscoveryCancel);
                    started = Environment.TickCount;
                    timeNow = started;
                    // Application.DoEvents keeps timer ticks flowing, so the cancel state can read
                    // its DONE reply and move the machine to Idle while this loop waits. The wait
                    // gives up after 2 * 60 * 1000 = 120000 ms.
                    while (machine.CurrentState != (ushort)StatesList.State_Idle)
                    {
                        toolStripStatusLabel1.Text = "please wait...";
                        Debug.WriteLine("zzz");
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(300);
                        timeNow = Environment.TickCount;
                        if (!((timeNow - started) < 2 * 60 * 1000))
                        {
                            Debug.WriteLine("Warning: timeout!");
                            break;
                        }
                    }
                    this.toolStripStatusLabel1.Text = "...done with pending hardware discovery";
                    Debug.WriteLine("...done with pending discovery request");
                }

                // The machine is suspended and the timer stopped before the clean-up below, so no
                // state handler touches controls while the form is going away.
                machine.SuspendStateMachine();
                timer1.Stop();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

            //Now do the clean-up stuff...
            try
            {
                // The last connection is only stored when the combo box holds some text; otherwise
                // the saved history is left as it was.
                if (cboIPAddress.Text.Length > 0)
                {
                    UserPreferences.Instance.UserPreference.SetLastIpConnection(_SelectedNode);
                }

                UserPreferences.Instance.UserPreference.DoNotShowConnectionDialogAgain = chkDoNotShowAgain.Checked;
                UserPreferences.Instance.SavePreferences(false);

                // The discovery file is only rewritten when the list has entries, so closing after
                // an empty or failed discovery keeps the previously saved devices.
                if (null != mlst_IPs && mlst_IPs.Count > 0)
                {
                    this.Save(m_discoveryDataFilePath);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }

            // The flag is cleared again so a later close of the same instance runs the full
            // sequence.
            this.DialogResult = DialogResult.Cancel;
            this.m_closingForm = false;
            Debug.WriteLine("...Leaving OnFormClosing");
        }

        /// <summary>
        /// Gives the last column whatever client width the other columns leave. For example, with a
        /// client width of 547 and column widths of 60 (the default), 103 and 108, the description
        /// column becomes 547 - 271 = 276.
        /// </summary>
        private void Form_DiscoveryConnect_Resize(object sender, EventArgs e)
        {
            int totalWidth = 0;
            for (int i = 0; i < this.listView1.Columns.Count - 1; i++)
            {
                totalWidth += this.listView1.Columns[i].Width;
            }
            
            this.listView1.Columns[this.listView1.Columns.Count - 1].Width = listView1.ClientSize.Width - totalWidth;
        }

        /// <summary>
        /// Common code to return the IP string as a byte[]...
        /// </summary>
        public byte[] IpAddressBytes { get
            {
                byte[] iPs = new byte[4];
                string strIPs = this.cboIPAddress.Text;
                if (strIPs.CompareTo("") != 0)
                {
                    char[] del = new char[1] { '.' };
                    string[] sAdd = strIPs.Split(del);
                    for (int ia = 0; ia < sAdd.Length; ia++)
                    {
                        iPs[ia] = Convert.ToByte(sAdd[ia]);
                    }
                }
                return iPs;
            }
        }

        /// <summary>
        /// Set by whichever mode handler ran last: Network for both network tabs, USB, or
        /// OfflineDatabase.
        /// </summary>
        public ConnectionTypeEnum Connection
        { get { return this.connection; } }

        /// <summary>
        /// GUI state handler
        /// </summary>
        /// <param name="src">event source</param>
        /// <param name="mea">event argument</param>
        private void State_Idle(object src, StateMachine.StateMachineEventArgs mea)
        {
            // On entry only, this shows "ready" in the status strip. Controls are re-enabled by
            // the exit handlers of the state being left, not here.
            try
            {
                if (mea._StateEvent == StateMachine.StateMachineEvents.StateEnterEvent)
                {
                    Debug.WriteLine("In GUI state: State_Idle...");
                    this.toolStripStatusLabel1.Text = "ready";
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// GUI state handler
        /// </summary>
        /// <param name="src">event source</param>
        /// <param name="mea">event argument</param>
        private void State_Found(object src, StateMachine.StateMachineEventArgs mea)
        {
            // Entry re-enables the buttons and redraws the table with what the basic pass
            // collected. The first run event then goes straight on to the extended pass, so Found
            // is never a resting state.
            try
            {
                if (mea._StateEvent == StateMachine.StateMachineEvents.StateEnterEvent)
                {
                    /* Do state entry code only */
                    Debug.WriteLine("In GUI state: State_Found...");
                    this.toolStripStatusLabel1.Text = "ready";
                    this.btnDiscovery.Enabled = true;
                    this.ConnectionGroup.Enabled = true;
                    this.btnConnect.Enabled = true;
                    PopulateDiscoveryInfo();
                }
                else if (mea._StateEvent == StateMachine.StateMachineEvents.StateRunEvent)
                {
                    //go on with the extended discovery of the devices found...
                    mea.Machine.TransitionTo((ushort)StatesList.State_HardwareDiscoveryExtended);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// GUI state handler
        /// </summary>
        /// <param name="src">event source</param>
        /// <param name="mea">event argument</param>
        private void State_HardwareDiscovery(object src, StateMachine.StateMachineEventArgs mea)
        {
            try
            {
                string msg;
                msgStatusDataClass msgObj;

                // Entry clears the table, the list and the counters and queues a
                // DiscoverHardwareByEthernet command carrying _SelectedNode. Each run event takes
                // at most one message from the status fifo. A DONE message ends the pass and moves
                // to State_Found, a DiscoveryInfo payload with an IP is appended to mlst_IPs, and
                // a message without a DiscoveryInfo payload sends the machine to State_Idle.
                switch (mea._StateEvent)
                {
                    case StateMachine.StateMachineEvents.StateEnterEvent:
                        //do state entry actions...
                        Debug.WriteLine("In GUI state: State_HardwareDiscovery...");
                        CurrentDeviceIndex = 0;
                        btnDiscovery.Enabled = false;
                        btnConnect.Enabled = false;
                        this.listView1.Items.Clear();
                        NumDevicesFound = 0;
                        mlst_IPs.Clear();
                        // _SelectedNode was just refreshed by SaveEditNodeInfo in the discovery
                        // click handler, so the command carries the network number and MAC address
                        // currently typed in.
                        msgObj = new msgStatusDataClass(_SelectedNode, "DiscoverHardwareByEthernet");
                        SystemControllerClass.Instance.fifoVelocityCmd.AddToTail(msgObj);
                        this.toolStripStatusLabel1.Text = "Searching for Battery Monitors On Network ...";
                        break;
                    case StateMachine.StateMachineEvents.StateRunEvent:
                        //handle the event... this is basically the "do this repeatedly while in this state" code...
                        if (this.NumDevicesFound >= NaxDevices)
                        {
                            mea.Machine.TransitionTo((ushort)StatesList.State_Found);
                        }
                        else if (SystemControllerClass.Instance.fifoVelocityStatus.FifoSize > 0)
                        {
                            object o = null;
                            // The counter only advances when GetDataFromHead reports success.
                            if (SystemControllerClass.Instance.fifoVelocityStatus.GetDataFromHead(ref o)) ++CurrentDeviceIndex;
                            msgObj = (msgStatusDataClass)o;

                            // A null message is only logged; the state stays the same and the next
                            // run event tries the fifo again.
                            if (null == o)
                            {
                                msg = string.Format("CURRENT STATE: GUI State_HardwareDiscovery [{0}] Num Event is fifo={1} - OBJ NULL", mea._currentState, mea.Machine.NumberEventInFifo);
                                Console.WriteLine(msg);

                            }
                            else if (msgObj.Message.CompareTo("DONE") == 0)
                            {
                                // The status text reflects bOneIpFound, which is true only if at
                                // least one payload with a non-empty IP arrived during this pass.
                                if (this.NumDevicesFound < NaxDevices)
                                {
                                    if (false == this.bOneIpFound)
                                        this.toolStripStatusLabel1.Text = "Could not Find any Devices...";
                                    else
                                        this.toolStripStatusLabel1.Text = "Found Battery Monitor(s) on Network ...";
                                    this.Invalidate(true);
                                }
                                // Forcing NumDevicesFound to NaxDevices makes any further
                                // StateRunEvent in this state go straight to State_Found without
                                // reading the status fifo again.
                                NumDevicesFound = NaxDevices;
                                mea.Machine.TransitionTo((ushort)StatesList.State_Found);
                            }
                            else
                            {
                                DiscoveryInfo deviceInfo = msgObj.Payload as DiscoveryInfo;
                                string ipString = string.Empty;
                                if (null != deviceInfo)
                                {
                                    ipString = deviceInfo.IpString;
                                    Debug.WriteLine(string.Format("GUI got IP: {0}", ipString));
                                }
                                else
                                {
                                    Debug.WriteLine("null, man");
                                    mea.Machine.TransitionTo((ushort)StatesList.State_Idle);
                                }

                                // ipString stays empty when the payload was not a DiscoveryInfo,
                                // so nothing is added to the list in that case.
                                if (ipString.Length > 0)
                                {
                                    bOneIpFound = true;
                                    Console.WriteLine("GUI State_HardwareDiscovery Finding HARDWARE DEVICES [" + ipString + "]\n");
                                    mlst_IPs.Add(deviceInfo);
                                }
                            }
                        }
                        break;
                    // Buttons are turned back on when this state is left, whichever state comes
                    // next.
                    case StateMachine.StateMachineEvents.StateExitEvent:
                        msg = string.Format("CURRENT STATE: GUI State_HardwareDiscovery - Max Devices found [{0}]", NumDevicesFound);
                        Console.WriteLine(msg);
                        btnConnect.Enabled = true;
                        btnDiscovery.Enabled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// GUI state handler
        /// </summary>
        /// <param name="src">event source</param>
        /// <param name="mea">event argument</param>
        private void State_HardwareDiscoveryExtended(object src, StateMachine.StateMachineEventArgs mea)
        {
            try
            {
                string msg;
                msgStatusDataClass msgObj;

                // Entry queues DiscoverHardwareByEthernetExtended with mlst_IPs and turns the
                // discovery button into a cancel button. Every non-null status message read while
                // in this state redraws the table from mlst_IPs, and a DONE message returns the
                // machine to State_Idle. The exit event restores the button caption and re-enables
                // connect.
                switch (mea._StateEvent)
                {
                    case StateMachine.StateMachineEvents.StateEnterEvent:
                        //do state entry actions...
                        Debug.WriteLine("In GUI state: State_HardwareDiscoveryExtended...");
                        this.toolStripStatusLabel1.Text = "hardware discovery in progress...";
                        msgObj = new msgStatusDataClass(mlst_IPs, "DiscoverHardwareByEthernetExtended");
                        SystemControllerClass.Instance.fifoVelocityCmd.AddToTail(msgObj);
                        // Discovery stays enabled here because its click handler turns into a
                        // cancel while in this state; the button text is changed to match and
                        // restored on StateExitEvent.
                        this.btnDiscovery.Enabled = true;
                        DiscoveryButtonTheme.Text = "Cancel";
                        this.btnConnect.Enabled = false;
                        break;
                    case StateMachine.StateMachineEvents.StateRunEvent:
                        if (SystemControllerClass.Instance.fifoVelocityStatus.FifoSize > 0)
                        {
                            object o = null;
                            SystemControllerClass.Instance.fifoVelocityStatus.GetDataFromHead(ref o);
                            msgObj = (msgStatusDataClass)o;
                            // Returning here skips the rest of this run event only; the next timer
                            // tick tries the fifo again.
                            if (o == null)
                            {
                                msg = string.Format("CURRENT STATE: GUI State_HardwareDiscoveryExtended [{0}] Num Event is fifo={1} - OBJ NULL",
                                    mea._currentState, mea.Machine.NumberEventInFifo);
                                Debug.WriteLine(msg);
                                return;
                            }

                            PopulateDiscoveryInfo();

                            if (msgObj.Message.CompareTo("DONE") == 0)
                            {
                                //switch back to the idle state which restores the GUI controls...
                                this.toolStripStatusLabel1.Text = "...hardware discovery complete";
                                mea.Machine.TransitionTo((ushort)StatesList.State_Idle);
                            }
                        }
                        break;
                    case StateMachine.StateMachineEvents.StateExitEvent:
                        DiscoveryButtonTheme.Text = DiscoveryButtonThemeText;
                        this.btnConnect.Enabled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        private void State_HardwareDiscoveryCancel(object src, StateMachine.StateMachineEventArgs mea)
        {
            try
            {
                string msg;
                msgStatusDataClass msgObj;

                // Entry disables both buttons and queues a DiscoverHardwareByEthernetCancel
                // command. Run events wait for a DONE reply and then move to State_Idle. On exit,
                // the buttons are only re-enabled when the form is not closing, so they stay
                // disabled during OnFormClosing's wait.
                switch (mea._StateEvent)
                {
                    case StateMachine.StateMachineEvents.StateEnterEvent:
                        //do state entry actions...
                        Debug.WriteLine("In GUI state: State_HardwareDiscoveryCancel...");
                        this.toolStripStatusLabel1.Text = "cancel hardware discovery...";
                        this.btnDiscovery.Enabled = false;
                        this.btnConnect.Enabled = false;
                        msgObj = new msgStatusDataClass((string)null, "DiscoverHardwareByEthernetCancel");
                        SystemControllerClass.Instance.fifoVelocityCmd.AddToTail(msgObj);
                        break;
                    case StateMachine.StateMachineEvents.StateRunEvent:
                        if (SystemControllerClass.Instance.fifoVelocityStatus.FifoSize > 0)
                        {
                            object o = null;
                            SystemControllerClass.Instance.fifoVelocityStatus.GetDataFromHead(ref o);
                            // The cast uses as, so a message of another type gives a null msgObj
                            // even though o itself is not null.
                            msgObj = o as msgStatusDataClass;
                            if (null == o)
                            {
                                msg = string.Format("CURRENT STATE: GUI State_HardwareDiscoveryCancel [{0}] Num Event is fifo={1} - OBJ NULL",
                                    mea._currentState, mea.Machine.NumberEventInFifo);
                                Debug.WriteLine(msg);
                                return;
                            }
                            if (msgObj.Message.CompareTo("DONE") == 0)
                            {
                                //switch back to the idle state which restores the GUI controls...
                                this.toolStripStatusLabel1.Text = "...hardware discovery canceled";
                                mea.Machine.TransitionTo((ushort)StatesList.State_Idle);
                            }
                        }
                        break;
                    case StateMachine.StateMachineEvents.StateExitEvent:
                        DiscoveryButtonTheme.Text = DiscoveryButtonThemeText;
                        if (!this.m_closingForm)
                        {
                            this.btnDiscovery.Enabled = true;
                            this.btnConnect.Enabled = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// The node chosen in the dialog; SaveEditNodeInfo fills its fields for the selected mode
        /// when Connect succeeds.
        /// </summary>
        public DiscoveryInfo SelectedNode
        {
            get
            {
                return _SelectedNode;
            }
        }

        /// <summary>
        /// Populates state machine with those states/code you want to run while in the approriate
        /// state.
        /// </summary>
        private void LoadMachineStates()
        {
            // Each StatesList value is bound to its handler; TransitionTo and CurrentState use
            // these same ushort keys.
            machine.Add_State((ushort)StatesList.State_Idle, State_Idle);
            machine.Add_State((ushort)StatesList.State_HardwareDiscovery, State_HardwareDiscovery);
            machine.Add_State((ushort)StatesList.State_Found, State_Found);
            machine.Add_State((ushort)StatesList.State_HardwareDiscoveryExtended, State_HardwareDiscoveryExtended);
            machine.Add_State((ushort)StatesList.State_HardwareDiscoveryCancel, State_HardwareDiscoveryCancel);
            //start the timer and our state-machine...
            timer1.Start();
        }

        /// <summary>
        /// The timer is disabled while ProcessStates runs, so a slow handler cannot cause
        /// overlapping ticks. It is only re-enabled if the form has not been disposed in the
        /// meantime.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            machine.ProcessStates();
            if (false == IsDisposed) { timer1.Enabled = true; }
        }

        /// <summary>
        /// The same button both starts and cancels: while the extended pass runs, a click moves to
        /// the cancel state instead of starting a new search.
        /// </summary>
        private void btnDiscovery_Click_1(object sender, EventArgs e)
        {
            if (this.m_closingForm) return;

            if (machine.CurrentState != (ushort)StatesList.State_HardwareDiscoveryExtended)
            {
                // Leftover status messages from an earlier run are dropped first, so the new pass
                // does not read them as results.
                SystemControllerClass.Instance.fifoVelocityStatus.ClearFifoData();
                bOneIpFound = false;
                this.SaveEditNodeInfo();
                ConnectionGroup.Enabled = false;
                machine.TransitionTo((ushort)StatesList.State_HardwareDiscovery);
            }
            else
            {
                machine.TransitionTo((ushort)StatesList.State_HardwareDiscoveryCancel);
            }
        }

        /// <summary>
        /// Copies the current mode and its input fields into _SelectedNode, creating it if null.
        /// Both network modes parse the network number as ushort and the MAC address as byte,
        /// storing 0 when parsing fails; for example "300" for the MAC does not fit a byte and
        /// becomes 0. The IP is only replaced when the combo box has text. USB clears the address
        /// fields, and offline stores fixed address values plus the backup path as the description.
        /// </summary>
        private void SaveEditNodeInfo()
        {
            ushort uNetworkNumber = 0;
            byte uMacAddress = 0;

            if (null == _SelectedNode)
                _SelectedNode = new DiscoveryInfo();

            if (this.radioButtonAdvanced.Checked || this.radioethernet.Checked)
            {
                if (!ushort.TryParse(TxtNetworkNumber.Text, out uNetworkNumber))
                    _SelectedNode.NetworkNumber = 0;
                else
                    _SelectedNode.NetworkNumber = uNetworkNumber;

                if (!byte.TryParse(txtMacAddress.Text, out uMacAddress))
                    _SelectedNode.MacAddress = 0;
                else
                    _SelectedNode.MacAddress = uMacAddress;

                if (cboIPAddress.Text.Length > 0)
                    _SelectedNode.IpString = cboIPAddress.Text;

                _SelectedNode.DeviceType = "ethernet";
            }
            else if (this.radiousb.Checked)
            {

                _SelectedNode.NetworkNumber = 0;
                _SelectedNode.MacAddress = 0;
                _SelectedNode.IpString = "";
                _SelectedNode.DeviceType = "usb";
            }
            else if (this.radioButtonOffline.Checked)
            {
                _SelectedNode.IpString = "127.0.0.1";  // IP_ADDRESS_LOCALHOST;
                _SelectedNode.NetworkNumber = ushort.Parse( "1001" );
                _SelectedNode.MacAddress = (byte)8;
                _SelectedNode.Description = this.txtBackupFilePath.Text;
                _SelectedNode.DeviceType = "database";
            }
        }

        /// <summary>
        /// Validates the selected mode. In offline mode it then restores the backup and starts the
        /// viewer. On success it stores the selection in _SelectedNode, queues a DONE command for
        /// the controller and closes the form with an OK result. On failure it shows a themed
        /// message box, but only when validation produced a message.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (m_closingForm) return;

            msgStatusDataClass dataMsg;
            string errMsg = string.Empty;

            bool bNoErrors = true;

            bNoErrors = this.ValidateConnectionSettings(out errMsg);
            if (bNoErrors && this.radioButtonOffline.Checked)
            {
                bNoErrors = RunOfflineViewer(this.txtBackupFilePath.Text, out errMsg);
            }

            if (bNoErrors)
            {
                // The node is filled in only after validation and the offline launch succeed, so a
                // failed attempt leaves _SelectedNode as the list or combo box last set it.
                SaveEditNodeInfo();

                dataMsg = new msgStatusDataClass("DONE");
                SystemControllerClass.Instance.fifoVelocityCmd.AddToTail(dataMsg);

                this.Close();

                this.DialogResult = DialogResult.OK;
            }
            else
            {
                if (errMsg.Length > 0)
                {
                    Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                    msgBox.StatusText = errMsg;
                    msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.CANCEL_OK;
                    msgBox.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Builds the viewer path in an OfflineViewer folder under the assembly's folder, stops any
        /// running viewer, and, when a backup path is given, replaces the .db files there with the
        /// archive contents. It requires exactly three .db files after extraction. Then it starts
        /// the viewer hidden and waits one second. Any exception becomes the error message and a
        /// false result.
        /// </summary>
        private bool RunOfflineViewer(string backupFilePath, out string strErrorMsg)
        {
            string filePath;
            string fileName;
            bool bNoErrors = true;

            strErrorMsg = string.Empty;
            filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            filePath += "\\OfflineViewer\\";
            fileName = "UXCM-Offline.exe";
            filePath = Path.Combine(filePath, fileName);

            try
            {
                // The path came from CodeBase, which is a URI, so it is turned back into a plain
                // file path with escapes decoded; for example "%20" becomes a space.
                UriBuilder uri = new UriBuilder(filePath);
                filePath = Uri.UnescapeDataString(uri.Path);

                Process p = new Process();
                p.StartInfo.FileName = filePath;
                p.StartInfo.Arguments = "";
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(filePath);
                p.StartInfo.UseShellExecute = false; //keep these values as false, otherwise the offline database will be read only.
                p.StartInfo.RedirectStandardError = false;
                p.StartInfo.RedirectStandardInput = false;
                p.StartInfo.RedirectStandardOutput = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // The running viewer is stopped before its database files are deleted or
                // overwritten.
                KillOfflineViewer();

                if (!string.IsNullOrEmpty(backupFilePath))
                {
                    //Restore offline database from backup file
                    //
                    DeleteDBFiles(filePath);

                    // The archive is extracted straight into the viewer's folder, so the restored
                    // .db files are the ones the viewer opens.
                    string dbPath = Path.GetDirectoryName(filePath);
                    CalnorixZip m_calnorixZip_Restore = new CalnorixZip();
                    m_calnorixZip_Restore.ExtractFiles(backupFilePath, dbPath, "*.*");

                    //Invalid backup file if the number of database extracted is not three
                    //see TddbDatalogger.Resource.OfflineBackupItems
                    //
                    string[] databaseFiles = System.IO.Directory.GetFiles(dbPath, "*.db");
                    if (databaseFiles.Length != 3)
                    {
                        strErrorMsg = "Backup file is invalid or corrupt.";
                        return false;
                    }
                }
                
                //Launch the offline viewer process
                bool processStarted = p.Start();
                bool notRunning = p.HasExited;
                string machineName = p.MachineName;
                DateTime startTime = p.StartTime;
                System.Threading.Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                strErrorMsg = ex.Message;
                bNoErrors = false;
            }
            return bNoErrors;
        }

        /// <summary>
        /// Deletes every .db file in the folder of the given path, but only when more than one
        /// exists; a folder with one or no .db file is left untouched.
        /// </summary>
        private static void DeleteDBFiles(string fullPath)
        {
            string filePath = Path.GetDirectoryName(fullPath);

            //Get all the db files in the current dir
            //if the count is greater than 1 delete it.
            //
            string[] databaseFiles = System.IO.Directory.GetFiles(filePath, "*.db");
            if (databaseFiles.Length > 1)
            {
                foreach(string databaseFile in databaseFiles)
                    File.Delete(databaseFile);
            }
        }

        public static void KillOfflineViewer()
        {
            KillApp("UXCM-Offline.exe");
        }

        /// <summary>
        /// Matches processes by lower-cased name without extension, so "UXCM-Offline.exe" matches a
        /// process named "uxcm-offline". The try covers the whole loop, so an exception on one
        /// process ends the search for the rest.
        /// </summary>
        private static void KillApp(string fileName)
        {
            try
            {
                string fn = Path.GetFileNameWithoutExtension(fileName).ToLower();
                Process aProc;
                Process[] curProcesses = Process.GetProcesses();
                for (int ix = 0; ix < curProcesses.Length; ix++)
                {
                    aProc = curProcesses[ix];
                    if (aProc.ProcessName.ToLower().Equals(fn))
                    {
                        Console.WriteLine("process kill2...");
                        aProc.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("2. Can't end server process- " + ex.ToString());
            }
        }

        /// <summary>
        /// Copies the selected row's entry into a fresh clone in _SelectedNode and enables Connect.
        /// The row index is only used as a list index when the table and mlst_IPs have the same
        /// count, because PopulateDiscoveryInfo skips null entries, and a skip would shift the
        /// rows. In Advanced mode the typed fields are left alone; otherwise the IP, network number
        /// and MAC boxes are filled, with zero values shown as empty.
        /// </summary>
        private void OnSelectionIndexChanged(object sender, EventArgs e)
        {
            TxtNetworkNumber.ReadOnly = false;
            TxtNetworkNumber.Update();
            txtMacAddress.ReadOnly = false;
            txtMacAddress.Update();

            string ip = "";
            string networkNumber = "";
            string macAddress = "";
            string description = "";

            ListView.SelectedIndexCollection Idx = this.listView1.SelectedIndices;
            if (Idx.Count > 0 && this.mlst_IPs.Count == this.listView1.Items.Count)
            {
                int ipIndex = Idx[0];
                DiscoveryInfo diResult = this.mlst_IPs[ipIndex];
                ip = diResult.IpString;
                networkNumber = diResult.NetworkNumber.ToString();
                macAddress = diResult.MacAddress.ToString();
                description = diResult.Description;
                _SelectedNode = (DiscoveryInfo)diResult.Clone();

                if (!radioButtonAdvanced.Checked)
                {
                    cboIPAddress.Text = ip;

                    if (_SelectedNode.NetworkNumber <= 0)
                    {
                        TxtNetworkNumber.Text = "";
                    }
                    else
                    {
                        TxtNetworkNumber.Text = _SelectedNode.NetworkNumber.ToString();
                    }

                    if (_SelectedNode.MacAddress <= 0)
                    {
                        txtMacAddress.Text = "";
                    }
                    else
                    {
                        txtMacAddress.Text = _SelectedNode.MacAddress.ToString();
                    }
                }

                btnConnect.Enabled = true;
            }
        }

        private void ColumnClick(Object o, ColumnClickEventArgs e)
        {
            if (this.m_closingForm) return;
        }

        private ConnectionTypeEnum connection;

        /// <summary>
        /// These four handlers are wired to CheckedChanged and do not look at Checked, so they also
        /// run when their button is being unchecked. Each sets the connect caption, the discovery
        /// button, the "do not show again" box, the connection type, the tab and the banner image.
        /// </summary>
        private void OnEthernet(object sender, EventArgs e)
        {
            this.ConnectButtonTheme.Text = this.m_connectButtonThemeText;

            this.btnDiscovery.Enabled = true;
            this.chkDoNotShowAgain.Visible = true;
            this.connection = ConnectionTypeEnum.Network;
            //Switch to network tab
            tabControl1.SelectedTab = tabPageNetwork;
            // Discovery is only enabled in plain Network mode; Advanced, USB and offline all turn
            // it off.
            btnDiscoverySetEnable(true);
            this.picBoxConnectionType.Image = NewMiniBatteryExplorer.Properties.Resources.Network_Static;
            this.Invalidate();
        }

        private void OnAdvanced(object sender, EventArgs e)
        {
            ConnectButtonTheme.Text = this.m_connectButtonThemeText;

            this.btnDiscovery.Enabled = false;
            this.chkDoNotShowAgain.Visible = true;
            this.connection = ConnectionTypeEnum.Network;
            //Switch to advanced network tab
            tabControl1.SelectedTab = tabPageNetworkAdvanced;
            btnDiscoverySetEnable(false);
            this.picBoxConnectionType.Image = NewMiniBatteryExplorer.Properties.Resources.Network_Static;
            this.Invalidate();
        }

        private void OnUsb(object sender, EventArgs e)
        {
            ConnectButtonTheme.Text = this.m_connectButtonThemeText;
            
            this.btnDiscovery.Enabled = false;
            this.chkDoNotShowAgain.Visible = false;
            this.connection = ConnectionTypeEnum.USB;
            tabControl1.SelectedTab = tabPageUSB;
            btnDiscoverySetEnable(false);
            this.picBoxConnectionType.Image = NewMiniBatteryExplorer.Properties.Resources.USB_Static;
            this.Invalidate();
        }

        private void OnOffline(object sender, EventArgs e)
        {
            ConnectButtonTheme.Text = this.m_openFileButtonThemeText;
            this.btnDiscovery.Enabled = false;
            this.chkDoNotShowAgain.Visible = false;
            this.connection = ConnectionTypeEnum.OfflineDatabase;
            //Switch to offline tab
            this.tabControl1.SelectedTab = this.tabPageOffline;
            btnDiscoverySetEnable(false);
            this.picBoxConnectionType.Image = NewMiniBatteryExplorer.Properties.Resources.Offline_Static;
            this.Invalidate();

        }

        /// <summary>
        /// Marshals to the UI thread with BeginInvoke when called from another thread, so the call
        /// then returns before the button changes.
        /// </summary>
        private void btnDiscoverySetEnable(bool enable) 
        {
            MethodInvoker method = null;
            if (btnDiscovery.InvokeRequired)
            {
                if (null == method) method = delegate { btnDiscoverySetEnable(enable); };
                this.BeginInvoke(method);
            }
            else
            {
                btnDiscovery.Enabled = enable;
                btnDiscovery.Invalidate();
            }
        }

        /// <summary>
        /// Double-click and Enter in the list reuse the full connect path, including validation.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (!m_closingForm)
            {
                this.btnConnect_Click(this, EventArgs.Empty);
            }
        }

        private void listView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!m_closingForm)
            {
                if (e.KeyChar == (char)13)
                {
                    this.btnConnect_Click(this, EventArgs.Empty);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// PopulateDiscoveryInfo will put the <b>mlst_IPs</b> List<BLayer.Misc.DiscoveryInfo> object
        /// into the listview/table control... the IP address is the one we're interested in the most.
        /// </summary>
        private void PopulateDiscoveryInfo()
        {
            string networkNumber = "";
            string macAddress = "";
            string description = "";
            ListViewItem item = null;
            if (null == mlst_IPs)
                return;

            try
            {
                listView1.BeginUpdate();

                //we want to be sure to reselect the item in the list
                //...so we save it if we can.
                int selectedIndex = -1;
                if (listView1.SelectedItems.Count > 0)
                {
                    selectedIndex = listView1.SelectedItems[0].Index;
                }

                listView1.Items.Clear();
                for (int i = 0; i < this.mlst_IPs.Count; i++)
                {
                    if (null == mlst_IPs[i])
                        continue;

                    // Zero network numbers and MAC addresses are formatted as "N/A"; the table has
                    // no columns for them, so these strings are not shown.
                    if (mlst_IPs[i].NetworkNumber == 0)
                        networkNumber = "N/A";
                    else
                        networkNumber = mlst_IPs[i].NetworkNumber.ToString();

                    if (mlst_IPs[i].MacAddress == 0)
                        macAddress = "N/A";
                    else
                        macAddress = mlst_IPs[i].MacAddress.ToString();

                    description = mlst_IPs[i].Description;
                    item = new ListViewItem((i + 1).ToString(), 0);
                    item.SubItems.Add(mlst_IPs[i].IpString);
                    item.Tag = mlst_IPs[i].IpString;
                    item.SubItems.Add(mlst_IPs[i].DeviceType);
                    item.SubItems.Add(description);
                    listView1.Items.Add(item);
                }
                //put back the selected item if we can, so that a click on the "Connect" button
                //won't make us loose the selected item...
                //Note: no need to check for uniqueness of the network number, as the listed IP
                //will be unique
                if (selectedIndex >= 0 && selectedIndex < this.listView1.Items.Count)
                {
                    this.listView1.SelectedIndices.Add(selectedIndex);
                }
                else
                {
                    SelectItemFromNetworkDiscoveryTable(this.cboIPAddress.Text);
                }
            }
            finally
            {
                listView1.EndUpdate();
            }
        }

        /// <summary>
        /// Selects the row of the discovery table whose IP matches the given string
        /// </summary>
        /// <param name="IpString">dotted decimal IP as string</param>
        private void SelectItemFromNetworkDiscoveryTable(string IpString)
        {
            //no work to do...
            if (IpString.Length < 1)
                return;

            // Any previous selection is cleared first, and only the first row whose Tag equals the
            // string exactly is selected. Focus moves to the list even when nothing matched.
            this.listView1.SelectedIndices.Clear();
            ListViewItem item;
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                item = this.listView1.Items[i];
                if (IpString.Equals(item.Tag))
                {
                    this.listView1.SelectedIndices.Add(i);
                    break;
                }
            }
            this.listView1.Focus();
        }

        /// <summary>
        /// We use the contents of the <seealso cref="_SelectedNode" /> object to determine
        /// whether the entered connection information is valid or not...
        /// </summary>
        /// <param name="errorMessage">if validataiton fails, the string is populated for GUI msg</param>
        /// <returns>true if validation passes, otherwise false</returns>
        private bool ValidateConnectionSettings(out string errorMessage)
        {
            // The IP message is the default, so every network failure below returns it without
            // setting its own text. Offline failures replace it with a specific message, and
            // success clears it. Every failure also sets the main form's status text to
            // "Canceled". USB always passes, and so does a state in which no mode button is
            // checked.
            errorMessage = string.Empty;
            errorMessage = "Select or enter a valid IP address";

            if (radioButtonAdvanced.Checked)
            {
                if (this.cboIPAddress.Text.Length < 1)
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    return false;
                }
                else if (IsValidIPAddressString(this.cboIPAddress.Text) == false)
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    return false;
                }
            }
            else if (radioethernet.Checked)
            {
                if (null == _SelectedNode)
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    return false;
                }
                // Plain Network mode requires a selected row and a valid IP in _SelectedNode; text
                // typed into the combo box alone is not enough.
                if (listView1.SelectedItems.Count < 1)
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    return false;
                }
                else if (_SelectedNode.IpString.Length < 1)
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    return false;
                }
                else if (IsValidIPAddressString(_SelectedNode.IpString) == false)
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    return false;
                }
            }
            else if (radiousb.Checked)
            {
                //implies always OK
                return true;
            }
            else if (this.radioButtonOffline.Checked)
            {
                if (string.IsNullOrEmpty(this.txtBackupFilePath.Text))
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    errorMessage = "Please provide a valid backup file path";
                    return false;
                }
                else if (File.Exists(this.txtBackupFilePath.Text) == false)
                {
                    MainApplicationForm.currentInstance.StatusStripText = "Canceled";
                    errorMessage = "The backup file you specified does not exist";
                    return false;
                }
            }

            errorMessage = string.Empty;
            return true;
        }

        private bool IsValidIPAddressString(string str_value)
        {
            string[] ipSegments = str_value.Split(new char[] { '.' });

            if ((ipSegments == null) || (ipSegments.Length != 4))
                return false;
            else
            {
                string token;
                bool bIpIsValid = true;

                for (int i = 0; i < ipSegments.Length; i++)
                {
                    token = ipSegments[i];
                    if (token.Length > 3)
                    {
                        bIpIsValid = false;
                        break;
                    }

                    for (int j = 0; j < token.Length; j++)
                    {
                        ushort tokenValue = 0;
                        if (!UInt16.TryParse(token[j].ToString(), out tokenValue))
                        {
                            bIpIsValid = false;
                            break;
                        }
                    }

                    ushort byteTokenValue = 0;
                    // The part's numeric value is only checked against the upper bound; the digit
                    // check above has already marked non-numeric parts as invalid.
                    UInt16.TryParse(token, out byteTokenValue);

                    if (byteTokenValue >= 255)
                    {
                        bIpIsValid = false;
                        break;
                    }
                }

                if (!bIpIsValid)
                    return false;
                else
                {
                    return true;
                }
            }
        }

        #region Persist Network Discovery Info

        /// <summary>
        /// Both IP text handlers forward to OnIPComboBoxTextChanged, so typing or selecting an IP
        /// updates _SelectedNode and the MAC and network number boxes.
        /// </summary>
        private void cboIPAddress_TextChanged(object sender, EventArgs e)
        {
            this.OnIPComboBoxTextChanged(sender, e);
        }

        private void cboIPAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!m_closingForm)
            {
                if (e.KeyChar == (char)13)
                {
                    this.btnConnect_Click(this, EventArgs.Empty);
                    e.Handled = true;
                }
            }
        }

        #region Persist Network Discovery Info

        ///<summary>
        /// Opens a file to deserialize the discovery info list from.
        ///</summary>
        ///<param name="configFileName">Full file name for the serialized configuration file,
        ///                             includes path</param>
        public void Open(string configFileName)
        {
            string fileName = configFileName;
            try
            {
                //specify waiting until released...
                Monitor.Enter(m_writerLock);

                if (File.Exists(fileName))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<DiscoveryInfo>));
                    XmlReader xr = XmlReader.Create(fileName);
                    mlst_IPs = xs.Deserialize(xr) as List<DiscoveryInfo>;
                    xr.Close();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("Unable to deserialize: {0}", ex.ToString()));
                throw;
            }
            finally
            {
                Monitor.PulseAll(m_writerLock);
                Monitor.Exit(m_writerLock);
            }
        }

        /// <summary>
        /// Persist the discovery info list to an XML file that can get read in on
        /// restart.
        /// </summary>
        /// <param name="configFileName">The full file path and name.</param>
        public void Save(string configFileName)
        {
            string fileName = configFileName;
            try
            {
                //specify waiting until released...
                Monitor.Enter(m_writerLock);

                XmlSerializer xs = new XmlSerializer(typeof(List<DiscoveryInfo>));
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                XmlWriter xw = XmlWriter.Create(fileName);
                xs.Serialize(xw, mlst_IPs);
                xw.Close();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("Unable to serialize: {0}", ex.ToString()));
                throw;
            }
            finally
            {
                Monitor.PulseAll(m_writerLock);
                Monitor.Exit(m_writerLock);
            }
        }

        #endregion



        /// <summary>
        /// Signature used with Invoke in Load to set the combo text and the "do not show again" box
        /// in one call.
        /// </summary>
        private delegate void SetText(string text, bool bChecked);

        private void SetIpText(string text, bool bChecked)
        {
            this.cboIPAddress.Text = text;
            this.chkDoNotShowAgain.Checked = bChecked;
        }

        #endregion

        /// <summary>
        /// Same Enter-to-connect behavior as cboIPAddress_KeyPress.
        /// </summary>
        private void cboIPAddressOffline_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!m_closingForm)
            {
                if (e.KeyChar == (char)13)
                {
                    this.btnConnect_Click(this, EventArgs.Empty);
                    e.Handled = true;
                }
            }
        }

        private void cboIPAddressOffline_TextChanged(object sender, EventArgs e)
        {
            OnIPComboBoxTextChanged(sender, e);
        }

        /// <summary>
        /// Finds the DiscoveryInfo for the typed IP: a clone of the matching list entry when the
        /// discovered list has items, otherwise the saved connection history, falling back to a new
        /// empty node. When the list has items but none matches, _SelectedNode keeps its previous
        /// value. The MAC and network number boxes are only refilled when the node's IP equals the
        /// trimmed text.
        /// </summary>
        private void OnIPComboBoxTextChanged(object sender, EventArgs e)
        {
            if (m_closingForm) return;

            ComboBox cbo = sender as ComboBox;
            string ip = cbo.Text.Trim();
            //find the correct item from the list
            if (null != this.mlst_IPs && this.mlst_IPs.Count > 0)
            {
                foreach (DiscoveryInfo di in this.mlst_IPs)
                {
                    if (ip.Equals(di.IpString))
                    {
                        //work with a clone, not the list object itself... if all goes well, we save to file...
                        _SelectedNode = (DiscoveryInfo)di.Clone();
                        break;
                    }
                }
            }
            else
            {
                _SelectedNode = UserPreferences.Instance.UserPreference.FindIpConnection(ip);
                if (null == _SelectedNode)
                {
                    _SelectedNode = new DiscoveryInfo();
                }
            }
            //we want to populate the controls to the correct MAC and Nwk#, if they exist
            if (null != _SelectedNode && _SelectedNode.IpString.Equals(ip))
            {
                if (_SelectedNode.MacAddress > 0)
                {
                    txtMacAddress.Text = _SelectedNode.MacAddress.ToString();
                }
                else
                {
                    txtMacAddress.Text = "";
                }

                if (_SelectedNode.NetworkNumber > 0)
                {
                    TxtNetworkNumber.Text = _SelectedNode.NetworkNumber.ToString();
                }
                else
                {
                    TxtNetworkNumber.Text = "";
                }
            }

            // In every mode except USB, Connect is only enabled while the IP text is non-empty.
            if (this.radioethernet.Checked || this.radioButtonAdvanced.Checked || this.radioButtonOffline.Checked)
            {
                this.btnConnect.Enabled = (!string.IsNullOrEmpty(ip));
            }
        }

        /// <summary>
        /// Asks CLinker_UpdateResetMod for a backup file path. On success the path goes into the
        /// text box; otherwise that object's last error text is shown in the status strip and the
        /// box is left unchanged.
        /// </summary>
        private void picBrowseBackupFile_Click(object sender, EventArgs e)
        {
            CLinker_UpdateResetMod mod = new CLinker_UpdateResetMod();
            string strRestoreLinkFile = string.Empty;
            bool bResult = mod.LinkerRestore_PromptForFilePath("Select Existing Backup File to Open", out strRestoreLinkFile);
            if (bResult)
            {
                this.txtBackupFilePath.Text = strRestoreLinkFile;
                this.toolStripStatusLabel1.Text = "ready";
            }
            else
            {
                this.toolStripStatusLabel1.Text = mod.LastErrorDescription;
            }
        }
    }
}
