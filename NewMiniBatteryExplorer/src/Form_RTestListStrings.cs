/*
 * Shows a fixed dialog that lists battery strings. Each row has a START/STOP button and a status
 * bar, so the user can start or stop a string resistance test. LoadListView builds the rows,
 * either from a caller's list or from every string the VOW manager holds (via OnLoad), and then
 * starts a 750 ms timer whose ticks repaint each row from the string's operating-mode flags. A
 * button click sends a start or stop request through a hardware delegate and, on success, puts the
 * string into starting or stopping mode. If a string stays in that mode for over a minute, the
 * tick flags it as timed out, and a background thread re-reads the string report every 10 seconds
 * until the string leaves the mode or a retry limit forces it out. All of this shares state only
 * through the string's operating-mode data in the VOW manager, while Run instead queues tests on
 * the application's RTest object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CustomUIControls1;
using BLayer.Misc;
using BLayer.HW.HardwareStartupConfig;
using BLayer.HW;
using BLayer.VOW;
using BLayer.VOW.Entities;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using static BLayer.Misc.RTestProgress;
using BLayer;
using NewMiniBatteryExplorer.Controls.Views;




//Create a new form to show a list of strings to let user manage resistance test.
namespace NewMiniBatteryExplorer
{
    public class Form_RTestListStrings : Form
    {
        #region local enums

        /// <summary>
        /// Allowed changes to the Resistance Test Running flag.
        /// </summary>
        private enum OperatingModeActionType
        {
            SetResistanceTestRunningOn,
            ClearResistanceTestRunning,
            SetResistanceTestStoppingModeOn,
            SetResistanceTestStartingModeOn,
            ClearResistanceNormalization,
            ClearDischargeNormalization,
            SetTimedOutWaitingForCOVOn,
            ClearTimedOutWaitingForCOV,
            SetTimeEnteredResistanceTestRunningMode
        }

        /// <summary>
        /// Chosen by the caller of Run: Start queues the request as built, and Stop switches its
        /// contact state to Stop before queueing it.
        /// </summary>
        public enum EnumTestAction
        {
            Start = 0,
            Stop = 1
        }

        #endregion local enums

        #region delegates

        /// <summary>
        /// Delegate to send a message over the hardware bus.
        /// </summary>
        /// <param name="req">Hardware request.</param>
        /// <param name="res">Hardware response.</param>
        /// <returns>Data.</returns>
        public delegate bool MsgSendDelegate(CAbsHWRequest req, CAbsHWResponse res);

        /// <summary>
        /// Shape of RTestLeaveHistoricalViewDelegate; btn_Click calls it only after a successful
        /// start request and ignores the bool it returns.
        /// </summary>
        public delegate bool SimpleDelegate();
        #endregion delegates

        #region private const data
        #region DTS22745
        /// <summary>
        /// Max number of attempts by the math to see a new read string report time.
        /// </summary>
        private const uint ReadStringReportSuccessMaxRetries = 10;

        /// <summary>
        /// Wait this amount of time after a Read String Report Time attempt.
        /// </summary>
        private const int ReportTimeoutSleepTime = 10000;

        /// <summary>
        /// Wait this amount of time after a successful poll for new Read String Report time by the math.
        /// </summary>
        private const int ReportSuccessSleepTime = 10000;

        /// <summary>
        /// Max number of timed out attempts to read the string report.
        /// </summary>
        private const uint ReadStringReportTimeoutMaxRetries = 5;
        #endregion DTS22745
        #endregion private const data

        #region UI controls
        //Use custom ListView Control (with embedded controls)
        private ListViewEx listViewEx1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        //Set the columns for the lit view control.
        private ColumnHeader columnBatteryName;
        private ColumnHeader columnStringName;
        private ColumnHeader columnAction;
        private ColumnHeader columnStatus;

        /// <summary>
        /// Holds the designer components such as the image list and tooltip, so that Dispose can
        /// release them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ImageList stringRtestImageList;

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Created in the constructor but left stopped; LoadListView starts it once rows exist, and
        /// OnFormClosing stops it.
        /// </summary>
        private System.Windows.Forms.Timer _timer;
        #endregion UI controls

        #region Stop-watch implementation
        /// <summary>
        /// How long a string may stay in starting or stopping mode before _timer_Tick flags it as
        /// timed out. For example, a string that entered starting mode 61 seconds ago is past this
        /// limit, while one at 59 seconds is not.
        /// </summary>
        private TimeSpan StartStopTimeout = new TimeSpan(0, 1, 0); // 1 minute timeout of StartStop watch
        private TimeSpan ReadReportTimeout = new TimeSpan(0, 0, 10); // 10 second timeout of read report
        #endregion

        /// <summary>
        /// The center of it all, reads and writes data to the VOW tables.
        /// </summary>
        private CVOWMgr VOWmgr;

        /// <summary>
        /// The delegate to the public "SendMsg" function in the hardware app.
        /// </summary>
        private MsgSendDelegate _msgRtestStartStopSendDelegate;

        /// <summary>
        /// The delegate to notify HW app to send TDS_STRING_OPERATING_MODE_UPDATE request message.
        /// </summary>
        private MsgSendDelegate _msgUpdateStringVowDelegate;

        /// <summary>
        /// The delegate to notify the math to reset the all data to default when starting resistance test.
        /// </summary>
        private SimpleDelegate _leaveHistoricalView;

        #region DTS23258
        //Context sensitive help
        private HelpProvider helpProvider1;
        #endregion DTS23258

        #region DISPOSE FUNCTION
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not on the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion DISPOSE FUNCTION

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_RTestListStrings));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.stringRtestImageList = new System.Windows.Forms.ImageList(this.components);
      this.label5 = new System.Windows.Forms.Label();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.listViewEx1 = new CustomUIControls1.ListViewEx();
      this.columnBatteryName = new System.Windows.Forms.ColumnHeader();
      this.columnStringName = new System.Windows.Forms.ColumnHeader();
      this.columnAction = new System.Windows.Forms.ColumnHeader();
      this.columnStatus = new System.Windows.Forms.ColumnHeader();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.listViewEx1, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.label5, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(594, 361);
      this.tableLayoutPanel1.TabIndex = 1;
      // 
      // stringRtestImageList
      // 
      this.stringRtestImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stringRtestImageList.ImageStream")));
      this.stringRtestImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.stringRtestImageList.Images.SetKeyName(0, "Copy of String_28x18x1.bmp");
      this.stringRtestImageList.Images.SetKeyName(1, "String.ico");
      // 
      // label5
      // 
      this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.label5.AutoSize = true;
      this.label5.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.ForeColor = System.Drawing.Color.White;
      this.label5.Location = new System.Drawing.Point(3, 5);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(310, 29);
      this.label5.TabIndex = 19;
      this.label5.Text = "Resistance Test Manager";
      this.toolTip1.SetToolTip(this.label5, "Start / Stop R-Test on String.\r\n - Show Status of each R-Test on a String.");
      // 
      // statusStrip1
      // 
      this.statusStrip1.Location = new System.Drawing.Point(0, 339);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(594, 22);
      this.statusStrip1.TabIndex = 2;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolTip1
      // 
      this.toolTip1.IsBalloon = true;
      this.toolTip1.ShowAlways = true;
      // 
      // listViewEx1
      // 
      this.listViewEx1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.listViewEx1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnBatteryName,
            this.columnStringName,
            this.columnAction,
            this.columnStatus});
      this.listViewEx1.FullRowSelect = true;
      this.listViewEx1.GridLines = true;
      this.listViewEx1.LargeImageList = this.stringRtestImageList;
      this.listViewEx1.Location = new System.Drawing.Point(3, 42);
      this.listViewEx1.MultiSelect = false;
      this.listViewEx1.Name = "listViewEx1";
      this.listViewEx1.ShowItemToolTips = true;
      this.listViewEx1.Size = new System.Drawing.Size(588, 316);
      this.listViewEx1.SmallImageList = this.stringRtestImageList;
      this.listViewEx1.TabIndex = 0;
      this.listViewEx1.UseCompatibleStateImageBehavior = false;
      this.listViewEx1.View = System.Windows.Forms.View.Details;
      // 
      // columnBatteryName
      // 
      this.columnBatteryName.Text = "Battery Name";
      this.columnBatteryName.Width = 139;
      // 
      // columnStringName
      // 
      this.columnStringName.Text = "String Name";
      this.columnStringName.Width = 90;
      // 
      // columnAction
      // 
      this.columnAction.Text = "Action";
      this.columnAction.Width = 75;
      // 
      // columnStatus
      // 
      this.columnStatus.Text = "Status";
      this.columnStatus.Width = 280;
      // 
      // Form_RTestListStrings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(594, 361);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.tableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "Form_RTestListStrings";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "String Resistance Test";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

        }
        #endregion

        #region props
        /// <summary>
        /// Gets or sets the delegate to the public "SendMsg" function in the hardware app.
        /// </summary>
        [CLSCompliant(false)]
        public MsgSendDelegate RTestStartStopMessageSendDelegate
        {
            get
            {
                return this._msgRtestStartStopSendDelegate;
            }
            set
            {
                // Replaces the start/stop sender that the constructor wired; while this is null,
                // btn_Click still runs its checks but sends nothing.
                this._msgRtestStartStopSendDelegate = value;
            }
        }
        /// <summary>
        /// Gets or sets the delegate to notify HW app to send TDS_STRING_OPERATING_MODE_UPDATE request message.
        /// </summary>
        [CLSCompliant(false)]
        public MsgSendDelegate RTestUpdateStringVowDelegate
        {
            get
            {
                return this._msgUpdateStringVowDelegate;
            }
            set
            {
                // While this is null, UpdateStringOperationModeInVow returns false, so every
                // TimeoutProcessing pass counts as a failed report read.
                this._msgUpdateStringVowDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets the delegate to notify the math to reset the all data to default.
        /// </summary>
        [CLSCompliant(false)]
        public SimpleDelegate RTestLeaveHistoricalViewDelegate
        {
            get
            {
                return this._leaveHistoricalView;
            }
            set
            {
                // While this is null, a successful start simply skips this notification; the rest
                // of btn_Click runs unchanged.
                this._leaveHistoricalView = value;
            }
        }

        /// <summary>
        /// Get the operating mode of the string.
        /// </summary>
        /// <param name="MMX">MMX number of the string in question.</param>
        /// <returns>The operating mode data of the string.</returns>
        [CLSCompliant(false)]
        public StringData.StringOperatingModeType getOperatingMode(ushort MMX)
        {
            // The string is looked up by MMX on every call rather than held by the form.
            StringBO sbo = VOWmgr.FindBatteryStringByMMX(MMX);
            StringData.StringOperatingModeType data = sbo.Data.StringOperatingMode;
            return data;
        }
        #endregion props

        /// <summary>
        /// Conditionally update the TDS_STRING_OPERATING_MODE.
        /// </summary>
        /// <param name="MMX">MMX number of the string in question.</param>
        /// <param name="action">chnage to make.</param>
        private void UpdateStringOperatingMode(ushort MMX, OperatingModeActionType action)
        {
            // A missing string or missing operating-mode data makes the whole update a silent
            // no-op, so callers such as TimeoutProcessing need no checks of their own.
            StringBO sbo = VOWmgr.FindBatteryStringByMMX(MMX);
            if (sbo == null)
                return;
            StringData.StringOperatingModeType operatingData = sbo.Data.StringOperatingMode;
            if (operatingData == null)
                return;
            switch (action)
            {
                case OperatingModeActionType.SetResistanceTestStoppingModeOn:
                    // Stopping mode is entered only when the string is not in its normal state. A
                    // stop on a normal string leaves the flag and timestamp unchanged, so
                    // _timer_Tick never arms a timeout for it.
                    if (operatingData.IsInNormalState == false)
                    {
                        sbo.Data.StringOperatingMode.IsInResistanceTestStoppingMode = true;
                        // This timestamp is what _timer_Tick compares against StartStopTimeout.
                        sbo.Data.StringOperatingMode.TimeEnteredResistanceTestStoppingMode = DateTime.Now;
                    }
                    break;
                case OperatingModeActionType.SetResistanceTestStartingModeOn:
                    // A start on a string that already reports running does not enter starting
                    // mode, so no timeout is armed for it.
                    if (operatingData.IsInResistanceTestRunningMode == false)
                    {
                        sbo.Data.StringOperatingMode.IsInResistanceTestStartingMode = true;
                        sbo.Data.StringOperatingMode.TimeEnteredResistanceTestStartingMode = DateTime.Now;
                    }
                    break;
                case OperatingModeActionType.ClearResistanceTestRunning:
                    //none of the modes that are affected by start/stop actions.
                    break;

                case OperatingModeActionType.ClearTimedOutWaitingForCOV:
                    sbo.Data.StringOperatingMode.TimedOutWaitingForCOV = false;
                    break;

                case OperatingModeActionType.SetTimedOutWaitingForCOVOn:
                    // Set when _timer_Tick starts a timeout thread. While it is true, the tick
                    // skips the string, so only one thread polls it at a time;
                    // ResetStringTimeOutData clears it when that thread finishes.
                    sbo.Data.StringOperatingMode.TimedOutWaitingForCOV = true;
                    break;

                case OperatingModeActionType.SetResistanceTestRunningOn:
                    {
                        // TimeoutProcessing uses this when its retries run out while the string is
                        // still starting: the string is then treated as running, and the running
                        // timestamp restarts.
                        sbo.Data.StringOperatingMode.IsInResistanceTestRunningMode = true;
                        sbo.Data.StringOperatingMode.TimeEnteredResistanceTestRunningMode = DateTime.Now;
                        break;
                    }
                case OperatingModeActionType.SetTimeEnteredResistanceTestRunningMode:
                    // Refreshes only the running timestamp and changes no flag.
                    sbo.Data.StringOperatingMode.TimeEnteredResistanceTestRunningMode = DateTime.Now;
                    break;
            } //end switch( action )
        }

        //Main Form
        public Form_RTestListStrings(CVOWMgr VowMgr)
        {
            // The controls must exist before the theme colour and status-strip image below are
            // applied to them.
            InitializeComponent();

            // Every lookup in this form goes through the VOW manager, so construction fails at
            // once without one.
            if (null == VowMgr)
            {
                throw new Exception("Must pass in non-null VOW Mgr");
            }

            VOWmgr = VowMgr;
            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            statusStrip1.BackgroundImage = CustomTheme.GetStatusBarBackgroundImage();
            statusStrip1.BackgroundImageLayout = ImageLayout.Stretch;

            //DISPLAY STATUS
            //Adding a new timer.
            _timer = new System.Windows.Forms.Timer();
            _timer.Enabled = true;
            // 750 ms between status refreshes, which also sets how soon after the one-minute limit
            // a start/stop timeout is noticed.
            _timer.Interval = 750;
            _timer.Tick += new EventHandler(_timer_Tick);
            // Stop keeps the configured timer idle; ticks begin only when LoadListView calls Start
            // after the rows exist.
            _timer.Stop();

            // Start/stop requests and string report reads go to the monitor through CString_Tests.
            CString_Tests stringTests = new CString_Tests();
            // The casts mean these delegates accept only the matching request type; passing any
            // other CAbsHWRequest subtype throws InvalidCastException. Both delegates share the
            // one CString_Tests instance.
            _msgRtestStartStopSendDelegate = (req, res) => stringTests.StringResistanceTest((StringResistanceTestReq)req, res);
            _msgUpdateStringVowDelegate = (req, res) => stringTests.UpdateStringOperatingMode((StringUpdateOperatingModeReq)req, res);


            #region Context sensitive help
            helpProvider1 = new HelpProvider();
            // The help file is looked for next to the executable, and F1 on the form opens the
            // named topic.
            helpProvider1.HelpNamespace = System.IO.Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, "BEH_RUN_STRING_RESIST_TESTS.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
            #endregion
        }

        /// <summary>
        /// Modify the UI or the TDS_STRING_OPERATING_MODE table
        /// if TIMED_OUT_WAITING_FOR_COV is still on, start and stop timers.
        /// </summary>
        /// <param name="MMX">MMX number of the string in question.</param>
        private void TimeoutProcessing(Object MMX)
        {
            // DTS22745 - Resistance tests get stuck in stopping mode after a restart.
            // Poll the read string report every 10 seconds until the string leaves
            // the starting/stopping modes, or until the maximum number of successful
            // reads or read timeouts has been reached.
            ushort MMX_val = (ushort)MMX;

            // Each pass force-reads the report and counts the outcome. It exits if the string has
            // left starting/stopping mode, exits if there have been too many reads, and otherwise
            // sleeps 10 s and repeats. Starting from zero counts, there are at most 16 reads with
            // 15 sleeps (about 150 s). For example, after 10 successes and 5 failures, one more
            // success (11 > 10) or one more failure (6 > 5) ends the loop.
            while (true)
            {
                int sleepTime;

                StringBO sbo = VOWmgr.FindBatteryStringByMMX(MMX_val);
                // The string can vanish from the VOW manager while the thread sleeps; the thread
                // then ends without resetting any data.
                if (sbo == null)
                {
                  break;
                }
                Debug.WriteLine("RTest: TimeoutProcessing: Read Report");
                StringData.StringOperatingModeType sdata;
                //Force-read the latest string report.
                bool success = UpdateStringOperationModeInVow(sbo.Data.MMX);

                if (false == success)
                {
                    Debug.WriteLine("RTest: TimeoutProcessing: Read Report FAILED, incrementing ReadStringReportTimeoutCount.");
                    // The counters live in the string's operating-mode data, so they persist
                    // across passes and are zeroed only by ResetStringTimeOutData.
                    sbo.Data.StringOperatingMode.ReadStringReportTimeoutCount++;
                    sleepTime = ReportTimeoutSleepTime;
                }
                else
                {
                    Debug.WriteLine("RTest: TimeoutProcessing: Read Report: SUCCESS");
                    sbo.Data.StringOperatingMode.ReadStringReportSuccessCount++;

                    // The flags are fetched after the report read, so any change that read made is
                    // seen here.
                    sdata = getOperatingMode(sbo.Data.MMX);

                    // looks like BE was started too late and string is in
                    // "normal" state, so recover and exit timeoutProcessing.
                    if ((sdata.IsInResistanceTestStartingMode == false) &&
                        (sdata.IsInResistanceTestStoppingMode == false))
                    {
                      // string in "normal" state, exit the loop
                      Debug.WriteLine("RTest: TimeoutProcessing: Read Report: String in 'normal' state:");
                      sdata.DisplayStatusToDebug();

                      Debug.WriteLine("RTest: TimeoutProcessing: Reseting String Timeout Data, leaving TimeoutProcessing");
                      // can't abort a running thread, must let the while loop return
                      ResetStringTimeOutData(sbo.Data.MMX);

                      break;
                    }
                    // else do nothing and look for the next update to the read string report.
                    Debug.WriteLine("RTest: TimeoutProcessing: Read Report: String still in Starting or Stopping mode.");
                    sleepTime = ReportSuccessSleepTime;
                }

                // Re-read after either branch; on the failure path sdata has not been set before
                // this point.
                sdata = getOperatingMode(sbo.Data.MMX);

                // after that many read string reports or Read String report timeouts, exit anyway
                if ((sdata.ReadStringReportSuccessCount > ReadStringReportSuccessMaxRetries) ||
                     (sdata.ReadStringReportTimeoutCount > ReadStringReportTimeoutMaxRetries)
                     )
                {
                  // The comparisons are strict, so exiting here takes 11 successful reads or 6
                  // failed ones.
                  if(sdata.ReadStringReportSuccessCount > ReadStringReportSuccessMaxRetries)
                    Debug.WriteLine("RTest: TimeoutProcessing: did MAXIMUM ReadStringReportSuccessMaxRetries.");
                  else
                    Debug.WriteLine("RTest: TimeoutProcessing: did MAXIMUM ReadStringReportTimeoutMaxRetries.");

                    // Starting is checked before stopping. A string still starting at the limit is
                    // taken to be running. A string still stopping is only reset below, which
                    // clears its starting and stopping flags and leaves its running flag as it is.
                    if (sbo.Data.StringOperatingMode.IsInResistanceTestStartingMode == true)
                    {
                      Debug.WriteLine("RTest: TimeoutProcessing: putting string into RUNNING mode");
                      // putting string into RUNNING state
                        UpdateStringOperatingMode(sbo.Data.MMX, OperatingModeActionType.SetResistanceTestRunningOn);
                        UpdateStringOperatingMode(sbo.Data.MMX, OperatingModeActionType.SetTimeEnteredResistanceTestRunningMode);
                    }
                    else if (sbo.Data.StringOperatingMode.IsInResistanceTestStoppingMode == true)
                    {
                      Debug.WriteLine("RTest: TimeoutProcessing: putting string into STOPPED/NORMAL mode");
                      // putting string into STOPPED/NORMAL state
                        UpdateStringOperatingMode(sbo.Data.MMX, OperatingModeActionType.ClearResistanceTestRunning);
                    }
                    Debug.WriteLine("RTest: TimeoutProcessing:  Reseting String Timeout Data");
                    ResetStringTimeOutData(sbo.Data.MMX);

                    break;
                }

                Debug.WriteLine("RTest: TimeoutProcessing: Sleeping...");
                // Blocks only this worker thread; the form's UI thread keeps ticking in the
                // meantime.
                Thread.Sleep(sleepTime);
            }
 
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Every string the manager returns is refreshed; SetRowStatus ignores strings that
            // have no row in the list.
            List<StringBO> StringBOlist = VOWmgr.FindAllStrings(false);
            foreach (StringBO sbo in StringBOlist)
            {
                SetRowStatus(sbo.Data.MMX, sbo.Data.StringOperatingMode);
                // After a minute with no COV for a start or stop, the string is flagged as timed
                // out and a thread polls its string report until it leaves that mode.
                if (!sbo.Data.StringOperatingMode.TimedOutWaitingForCOV)
                {
                    // Starting is tested before stopping, so at most one timeout per string can be
                    // armed on a tick.
                    if (sbo.Data.StringOperatingMode.IsInResistanceTestStartingMode)
                    {
                        // ResetStringTimeOutData sets these timestamps to DateTime.MaxValue, and
                        // subtracting that gives a negative span. A reset string therefore never
                        // times out until a new start or stop stamps the time again.
                        if ((DateTime.Now - sbo.Data.StringOperatingMode.TimeEnteredResistanceTestStartingMode) > StartStopTimeout)
                        {
                            string str = "ResistanceTestManager(Form_RTestListStrings): _timer_Tick: ERROR - Timed out waiting for START COV";
                            Debug.WriteLine(str);
                            // The flag is set before the thread starts, so the next tick 750 ms
                            // later does not start a second thread for the same string.
                            UpdateStringOperatingMode(sbo.Data.MMX, OperatingModeActionType.SetTimedOutWaitingForCOVOn);
                            CreateNewTimeoutProcessingThread(sbo.Data.MMX);
                        }
                    }
                    else if (sbo.Data.StringOperatingMode.IsInResistanceTestStoppingMode)
                    {
                        if ((DateTime.Now - sbo.Data.StringOperatingMode.TimeEnteredResistanceTestStoppingMode) > StartStopTimeout)
                        {
                            string str = "ResistanceTestManager(Form_RTestListStrings): _timer_Tick: ERROR - Timed out waiting for STOP COV";
                            Debug.WriteLine(str);
                            UpdateStringOperatingMode(sbo.Data.MMX, OperatingModeActionType.SetTimedOutWaitingForCOVOn);
                            CreateNewTimeoutProcessingThread(sbo.Data.MMX);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create a new thread to do the required timeout processing.
        /// </summary>
        /// <param name="MMX">MMX number of the string in question.</param>
        private void CreateNewTimeoutProcessingThread(ushort MMX)
        {
            // TimeoutProcessing takes an object, so the MMX is boxed here as a ushort and unboxed
            // there; passing any other type would fail that unboxing cast.
            ParameterizedThreadStart threadData = new ParameterizedThreadStart(TimeoutProcessing);
            Thread timeoutProcessngThread = new Thread(threadData);
            // Each call starts an independent thread that nothing joins or stops; it ends only
            // when TimeoutProcessing breaks out of its loop.
            timeoutProcessngThread.Start(MMX);
        }

        /// <summary>
        /// Reset the timeout elements of the StringOperatingMode data.
        /// </summary>
        /// <param name="MMX">MMX number of the string in question.</param>
        private void ResetStringTimeOutData(ushort MMX)
        {
            StringBO sbo = VOWmgr.FindBatteryStringByMMX(MMX);

            sbo.Data.StringOperatingMode.ReadStringReportSuccessCount = 0;
            sbo.Data.StringOperatingMode.ReadStringReportTimeoutCount = 0;
            sbo.Data.StringOperatingMode.TimedOutWaitingForCOV = false;
            sbo.Data.StringOperatingMode.IsInResistanceTestStartingMode = false;
            sbo.Data.StringOperatingMode.IsInResistanceTestStoppingMode = false;
            // MaxValue makes the elapsed-time checks in _timer_Tick come out negative, which keeps
            // a reset string from timing out.
            sbo.Data.StringOperatingMode.TimeEnteredResistanceTestStartingMode = DateTime.MaxValue;
            sbo.Data.StringOperatingMode.TimeEnteredResistanceTestStoppingMode = DateTime.MaxValue;
        }

        #region UI
        #region DISPLAY STRING R-TEST STATUS


        public void SetRowStatus(ushort MMX, StringData.StringOperatingModeType OpMode)
        {
            // Both lookups walk the rows. If the MMX has no row, they return the last row's
            // controls, which the tag check below rejects; they return null only when the list has
            // no rows at all.
            ProgressBar pbar = GetProgressBar(MMX);
            Button btn = GetButton(MMX);
            if (pbar == null || btn == null)
                return;

            ushort Tag_mmx = (ushort)pbar.Tag;
            if (MMX != Tag_mmx)
                return;

            Color fontcolor = CustomTheme.GetCurrentFontColor();

            // The priority is stopping, then starting, then running, then idle. While a request is
            // pending, the button is disabled and shows STOPPING or STARTING, even if the running
            // flag is also set.
            if (OpMode.IsInResistanceTestStoppingMode == true)
            {
                btn.Text = "STOPPING";
                btn.Enabled = false;
            }
            else if (OpMode.IsInResistanceTestStartingMode == true)
            {
                btn.Text = "STARTING";
                btn.Enabled = false;
            }
            else if (OpMode.IsInResistanceTestRunningMode == true)
            {
                // The style check keeps a repeated tick from resetting the marquee every 750 ms;
                // only the switch into running configures it.
                if (pbar.Style != ProgressBarStyle.Marquee)
                {
                    pbar.Enabled = true;
                    pbar.Visible = true;
                    pbar.ForeColor = fontcolor;
                    pbar.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
                    pbar.Style = ProgressBarStyle.Marquee;
                    // The marquee speed comes from the application's RTest settings, not from this
                    // form.
                    pbar.MarqueeAnimationSpeed = App.Instance.RTest.MarqueTime;
                }
                btn.Text = "STOP";
                btn.Enabled = true;
            }
            else
            {
                // Likewise, the bar is disabled and hidden only on the transition away from the
                // marquee style.
                if (pbar.Style != ProgressBarStyle.Continuous)
                {
                    pbar.Enabled = false;
                    pbar.Visible = false;

                    pbar.Style = ProgressBarStyle.Continuous;
                }
                btn.Text = "START";
                btn.Enabled = true;

                // The first matching mode, in the order below, supplies the message; if none
                // matches, only spaces are drawn.
                string message = "                                     ";
                if (OpMode.IsInDischargeMode)
                {
                    message = "Discharge Mode";
                }
                else if (OpMode.IsInMaintenanceMode)
                {
                    message = "Maintenance Mode";
                }
                else if (OpMode.IsInTemperatureMonitorAlertMode)
                {
                    message = "Temperature Monitor Alert Mode";
                } 
                else if (OpMode.IsInDischargeNormalizationMode)
                {
                    message = "Discharge Normalization Mode";
                }
                else if (OpMode.IsInResistanceTestNormalizationMode)
                {
                    message = "Resistance Test Normalization Mode";
                }
                // The text is drawn straight onto the bar's surface at an offset from its centre.
                // For a 100 x 23 bar the point is (100/2 - 10, 23/2 - 7) = (40, 4), using integer
                // division.
                pbar.CreateGraphics().DrawString(message, new Font("Arial", 8.25f, System.Drawing.FontStyle.Bold), Brushes.Black, new PointF(pbar.Width / 2 - 10, pbar.Height / 2 - 7));

            }
            // Invalidate followed by Update makes both controls repaint at once rather than
            // waiting for the next paint message.
            pbar.Invalidate();
            btn.Invalidate();
            pbar.Update();
            btn.Update();
        }
        private bool bIsRtestRunning(ushort MMX)
        {
            // An unknown MMX counts as not running, so its button offers START.
            StringBO sbo = VOWmgr.FindBatteryStringByMMX(MMX);
            if (null == sbo)
            {
                return false;
            }

            return sbo.Data.StringOperatingMode.IsInResistanceTestRunningMode;
        }

        private StringData.StringOperatingModeType GetStringOperatingMode(ushort MMX)
        {
            StringBO sbo = VOWmgr.FindBatteryStringByMMX(MMX);
            return sbo.Data.StringOperatingMode;
        }
        #endregion DISPLAY STRING R-TEST STATUS

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Stopping the timer first keeps ticks from reaching the rows while the form closes;
            // timeout threads that have already started are not affected.
            _timer.Stop();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Unless the caller listed strings, every string of the monitor is listed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A caller that called LoadListView before showing the form has already set
            // _StringList, so this default listing of every string is skipped.
            if (_StringList == null)
            {
                List<StringInfoStruct> strings = new List<StringInfoStruct>();
                foreach (StringBO sbo in VOWmgr.FindAllStrings(true))
                {
                    StringInfoStruct info = new StringInfoStruct();
                    info.StringName = sbo.Data.Name;
                    info.MMX = sbo.Data.MMX;
                    info.BatteryID = sbo.Data.BatteryID;
                    info.StringID = sbo.Data.ID;
                    info.BatteryMMX = sbo.Data.BatteryMMX;
                    // A string without a parent battery gets an empty battery name.
                    info.BatteryName = (sbo.BatteryBOParent != null) ? sbo.BatteryBOParent.Data.Name : string.Empty;
                    strings.Add(info);
                }
                LoadListView(strings);
            }
        }

        /// <summary>
        /// Set by LoadListView. Run needs it to find a string's battery and string IDs, and does
        /// nothing while it is null.
        /// </summary>
        private List<StringInfoStruct> _StringList = null;

        public void LoadListView(List<StringInfoStruct> StringList)
        {
            // A null list leaves the current rows, the stored list and the timer as they were.
            if (StringList == null)
                return;
            _StringList = StringList;
            int i = 0;
            //remove all controls before adding them back
            listViewEx1.RemoveAllEmbeddedControls();
            listViewEx1.Items.Clear();
            //add an Item To ListView... 
            foreach (StringInfoStruct data in StringList)
            {
                // The Action and Status text is covered by the embedded button and bar; image
                // index 1 selects the second image in the image list.
                ListViewItem item1 = new ListViewItem(new string[] { data.BatteryName, data.StringName, "Action", "Status" }, 1, new ListViewGroup());
                listViewEx1.Items.Add(item1);

                Button btn = new System.Windows.Forms.Button();
                // The initial caption comes from the running flag alone; the first tick replaces
                // it using the full priority order in SetRowStatus.
                bool running = bIsRtestRunning(data.MMX);
                if (running)
                {
                    btn.Text = "STOP";
                }
                else
                {
                    btn.Text = "START";
                }
                btn.Height = 10;
                btn.Click += new EventHandler(btn_Click);
                // The MMX tag on the button and on the bar is how btn_Click, GetButton and
                // GetProgressBar map a control back to its string; each of them unboxes it as a
                // ushort.
                btn.Tag = data.MMX;

                //Adding Progressbar
                ProgressBar progBar = new ProgressBar();

                //Assigning MMx to Tags for processing purpose
                progBar.Tag = data.MMX;
                progBar.Name = string.Format("Progress{0}", i);
                progBar.Enabled = true;
                progBar.Visible = true;
                progBar.Value = 0;
                progBar.Minimum = 0;
                progBar.Maximum = 100;
                progBar.Style = ProgressBarStyle.Continuous;


                try
                {
                    // Column 2 is Action and column 3 is Status. Row i is the item just added, so
                    // the list order and the control rows stay aligned.
                    listViewEx1.AddEmbeddedControl(btn, 2, i, DockStyle.Fill);
                    listViewEx1.AddEmbeddedControl(progBar, 3, i, DockStyle.Fill);

                }
                catch
                {
                    // If embedding fails, the button only gets a generic caption, and the loop
                    // moves on to the next string.
                    btn.Text = "Start/Stop";
                }
                progBar.Show();
                i += 1;
            }
            // Status refresh starts only after every row has its controls.
            _timer.Start();
        }
        public ProgressBar GetProgressBar(ushort MMX)
        {
            int SubItemIndex = 0;
            ushort MMX_tag = 0;
            ProgressBar pbar = null;
            foreach (ListViewItem item in listViewEx1.Items)
            {
                // Rows are visited by position, relying on row n holding the bar for item n as
                // LoadListView built them. DoEvents between rows lets queued messages run during
                // the walk.
                pbar = (ProgressBar)listViewEx1.GetEmbeddedControl(3, SubItemIndex);
                MMX_tag = (ushort)pbar.Tag;
                if (MMX_tag == MMX)
                    break;
                SubItemIndex++;
                Application.DoEvents();
            }
            return pbar;
        }
        public Button GetButton(ushort MMX)
        {
            int SubItemIndex = 0;
            ushort MMX_tag = 0;
            Button btn = null;
            foreach (ListViewItem item in listViewEx1.Items)
            {
                // The same walk as GetProgressBar, over the button column.
                btn = (Button)listViewEx1.GetEmbeddedControl(2, SubItemIndex);
                MMX_tag = (ushort)btn.Tag;
                if (MMX_tag == MMX)
                    break;
                SubItemIndex++;
                Application.DoEvents();
            }
            return btn;
        }
        private void btn_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            ushort MMX = (ushort)btn.Tag;
            // The action follows the string's running flag, not the button's caption.
            bool rtestrunning = bIsRtestRunning(MMX);

            StringResistanceTestReq sstr = new StringResistanceTestReq();
            CAbsHWResponse res = new CAbsHWResponse();
            sstr.StringMMX = MMX;

            if (!rtestrunning)
            {
                sstr.ResistanceTestAction = Enum_StringResistanceTestAction.Start;
            }
            else
            {
                sstr.ResistanceTestAction = Enum_StringResistanceTestAction.Stop;
            }

            //Verify that resistance test can be performed
            if (sstr.ResistanceTestAction == Enum_StringResistanceTestAction.Start)
            {

                // Only starts are checked. A discharging string is refused outright, and one in
                // discharge normalization proceeds only if the user confirms; stops are never
                // blocked here.
                StringData.StringOperatingModeType Opmode = getOperatingMode(MMX);
                //Check if we're discharging
                if (Opmode.IsInDischargeMode)
                {
                    NegativeAck("String is in discharge state, resistance test cannot be initiated.");
                    return;
                }
                else if (Opmode.IsInDischargeNormalizationMode)
                {
                    //Are we normalizing;  ask for permission
                    if (!GetConfirmationFromUser("String is recharging from last discharge, proceeding with resistance test can result in distorted readings.  Continue?"))
                        return;
                }
            }

            // With no sender wired, the click has no further effect after the checks above.
            if (null != RTestStartStopMessageSendDelegate)
            {
                // The UI status is set and the change event fired before the send, so listeners
                // see the processing state while the request is in flight.
                App.Instance.RTest.SetUIStatus(MMX, EnumRTestStatus.ProcessingStartStopMsg);
                RTestStatusChangedArgs args = new RTestStatusChangedArgs();
                args.StringMMX = MMX;
                args.NewStatus = EnumRTestStatus.ProcessingStartStopMsg;
                App.Instance.RTest.FireOnRTestStatusChanged(this, args);
                // The delegate's bool result is ignored; success is judged only by the response's
                // return code.
                RTestStartStopMessageSendDelegate(sstr, res);
                if (res.ReturnCode == CAbsHWResponse.RETURN_CODE_OK)
                {//-- Successfully Send the Message
                    if (Enum_StringResistanceTestAction.Stop == sstr.ResistanceTestAction)
                    {
                        // On success, the string enters stopping or starting mode, subject to the
                        // conditions in UpdateStringOperatingMode. The next tick then shows
                        // STOPPING or STARTING and starts the one-minute timeout clock.
                        UpdateStringOperatingMode(MMX, OperatingModeActionType.SetResistanceTestStoppingModeOn);
                    }
                    else if (sstr.ResistanceTestAction == Enum_StringResistanceTestAction.Start)
                    {
                        UpdateStringOperatingMode(MMX, OperatingModeActionType.SetResistanceTestStartingModeOn);
                    }
                    if ((null != RTestLeaveHistoricalViewDelegate) && (Enum_StringResistanceTestAction.Start == sstr.ResistanceTestAction))
                    {
                        // Called only after a start has been sent successfully.
                        RTestLeaveHistoricalViewDelegate();
                    }
                }
                else
                {
                    Form_ThemeMessageBox frmMessageBox = new Form_ThemeMessageBox();
                    frmMessageBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                    frmMessageBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                    // On failure, the string's operating-mode data is left unchanged, and the user
                    // sees the response's description.
                    frmMessageBox.StatusText = res.ReturnCodeDescription;
                    frmMessageBox.ShowDialog();
                }
            }
        }

        private bool UpdateStringOperationModeInVow(uint MMX)
        {
            // Returns false without sending anything when no delegate is set; TimeoutProcessing
            // counts that as a failed read.
            if(null == this.RTestUpdateStringVowDelegate)
            {
                return false;
            }
            StringUpdateOperatingModeReq req = new StringUpdateOperatingModeReq();
            CAbsHWResponse res = new CAbsHWResponse();
            req.StringMMX = (ushort)MMX;
            RTestUpdateStringVowDelegate(req, res);
            return (res.ReturnCode == CAbsHWResponse.RETURN_CODE_OK);
        }

        //Ui Only
        private static bool GetConfirmationFromUser(string MessageBoxText)
        {
            Form_ThemeMessageBox frmMessageBox = new Form_ThemeMessageBox();
            frmMessageBox = new Form_ThemeMessageBox();
            frmMessageBox.BoxType = Form_ThemeMessageBox.MsgBoxType.CANCEL_OK;
            frmMessageBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
            frmMessageBox.StatusText = MessageBoxText;
            frmMessageBox.ShowDialog();

            // Only OK counts as consent; closing the box any other way returns false, and
            // btn_Click abandons the start.
            return (frmMessageBox.DialogResult == DialogResult.OK);
        }

        //Ui Only
        private static void NegativeAck(string MessageBoxText)
        {
            Form_ThemeMessageBox frmMessageBox = new Form_ThemeMessageBox();
            frmMessageBox = new Form_ThemeMessageBox();
            frmMessageBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
            frmMessageBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
            frmMessageBox.StatusText = MessageBoxText;
            // Only informs the user; btn_Click returns right after this without sending a request.
            frmMessageBox.ShowDialog();
        }

        public void Run(ushort mmx, EnumTestAction Action)
        {
            // Without a loaded list no string can be matched, so nothing is queued.
            if (_StringList == null)
                return;
            ushort strnum = 0;
            ushort strmmx = 0;
            ushort parnum = 0;
            //Find Parent Batteryname
            foreach (StringInfoStruct item in _StringList)
            {
                // Only the first entry with this MMX is used; if no entry matches, nothing is
                // queued.
                if (mmx == item.MMX)
                {
                    strnum = item.StringID;
                    strmmx = item.MMX;
                    parnum = item.BatteryID;

                    // The request is built with contact Start, so the Stop branch's check is
                    // always true. Stop queues the same request with the contact Open.
                    StringResTestReq Rtest = new StringResTestReq(EnumStringResistanceTestContact.Start, mmx);
                    // The battery and string IDs come from the loaded list, not from the VOW
                    // manager.
                    Rtest.BatteryID = parnum;
                    Rtest.StringID = strnum;
                    if (Action == EnumTestAction.Start)
                    {
                        // Run only queues the request on the application's RTest object. It
                        // neither calls the hardware delegates nor changes the string's
                        // operating-mode flags, so the row changes only when those flags change.
                        App.Instance.RTest.QueueUp_Rtests(Rtest);
                    }
                    else
                    {
                        if (Rtest.ContactState == EnumStringResistanceTestContact.Start)
                        {
                            Rtest.ContactState = EnumStringResistanceTestContact.Stop;
                            App.Instance.RTest.QueueUp_Rtests(Rtest);
                            // The stop path returns here, skipping the DoEvents that the start
                            // path runs before its break.
                            return;
                        }
                    }
                    Application.DoEvents();
                    break;
                }
                Application.DoEvents();
            }
        }
        #endregion UI
    }
}
