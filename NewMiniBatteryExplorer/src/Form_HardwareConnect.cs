/*
 * Shows a modal progress dialog while a battery monitor connection is made through the
 * SystemController's command and status queues. ConnectToMonitor clones the given hardware, and
 * DoConnect either refuses it or queues a connect command on fifoVelocityCmd and starts a
 * one-second timer. ConnectToMonitor then opens the dialog modally. The timer's tick runs
 * GetConnectionState on the UI thread, which reads messages from fifoVelocityStatus into the text
 * box until a FAILED message arrives or the controller reports Connected. On success it raises
 * OnConnectionComplete, queues RELOAD_VOW, can wait for data loading, and closes with OK; failures
 * show a message box and close with Cancel.
 */
namespace NewMiniBatteryExplorer {
  using System;
  using System.Diagnostics;
  using System.Drawing;
  using System.Threading;
  using System.Windows.Forms;
  using NewMiniBatteryExplorer.Controls;
  using NewMiniBatteryExplorer.Properties;

  using BLayer.VOW.Entities;

  using CustomUIControls1;
  using BLayer.HW;
  using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;
  using NewMiniBatteryExplorer.Controls.Views;

  public class Form_HardwareConnect : Form {
    private System.Windows.Forms.TextBox txtInfo;
    private System.Windows.Forms.PictureBox picBoxConnectionGraphic;
    private BLayer.VOW.Entities.ConnectionTypeEnum _connType;
    private CustomUIControls1.ThemeButton CancelButtonTheme;
    /// <summary>
    /// Set to the clone made in ConnectToMonitor; both the connect command and the later RELOAD_VOW
    /// command carry this object.
    /// </summary>
    public BLayer.VOW.Entities.HardwareBO _Payload;
    private string _textExtra;
    /// <summary>
    /// When true, the success path keeps the dialog open until data population finishes before
    /// closing.
    /// </summary>
    private bool m_waitForAllVOWData;
    /// <summary>
    /// Backing value for State; the State getter reports anything other than PASSED as FAILED.
    /// </summary>
    private ProgressConnectionState _connState;

    /// <summary>
    /// Builds the fixed layout: a 362x90 graphic above a scrolling multiline status box. The
    /// constructor then replaces the grey 77,77,77 colours with theme colours and the CenterScreen
    /// start position with CenterParent.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_HardwareConnect));
      this.picBoxConnectionGraphic = new System.Windows.Forms.PictureBox();
      this.txtInfo = new System.Windows.Forms.TextBox();
      ((System.ComponentModel.ISupportInitialize)(this.picBoxConnectionGraphic)).BeginInit();
      this.SuspendLayout();
      // 
      // picBoxConnectionGraphic
      // 
      this.picBoxConnectionGraphic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.picBoxConnectionGraphic.Location = new System.Drawing.Point(12, 12);
      this.picBoxConnectionGraphic.MaximumSize = new System.Drawing.Size(362, 90);
      this.picBoxConnectionGraphic.MinimumSize = new System.Drawing.Size(362, 90);
      this.picBoxConnectionGraphic.Name = "picBoxConnectionGraphic";
      this.picBoxConnectionGraphic.Size = new System.Drawing.Size(362, 90);
      this.picBoxConnectionGraphic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picBoxConnectionGraphic.TabIndex = 0;
      this.picBoxConnectionGraphic.TabStop = false;
      // 
      // txtInfo
      // 
      this.txtInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.txtInfo.ForeColor = System.Drawing.Color.White;
      this.txtInfo.Location = new System.Drawing.Point(12, 109);
      this.txtInfo.Multiline = true;
      this.txtInfo.Name = "txtInfo";
      this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.txtInfo.Size = new System.Drawing.Size(362, 140);
      this.txtInfo.TabIndex = 34;
      // 
      // Form_HardwareConnect
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.ClientSize = new System.Drawing.Size(385, 251);
      this.ControlBox = false;
      this.Controls.Add(this.picBoxConnectionGraphic);
      this.Controls.Add(this.txtInfo);
      this.ForeColor = System.Drawing.Color.White;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_HardwareConnect";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Connect To Hardware";
      ((System.ComponentModel.ISupportInitialize)(this.picBoxConnectionGraphic)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #region instances
    /// <summary>
    /// Last object taken from the status queue; it is overwritten on each poll that finds a
    /// message.
    /// </summary>
    private SystemController.msgStatusDataClass status = null;
    /// <summary>
    /// Static, so every instance of the form shares this last formatted message.
    /// </summary>
    private static string msg = "";
    /// <summary>
    /// A WinForms timer, so its Tick runs on the UI thread, and only while a message loop such as
    /// ShowDialog's is pumping.
    /// </summary>
    private System.Windows.Forms.Timer _Timer1 = new System.Windows.Forms.Timer();
    private DisplayType _display = DisplayType.HardwareConnect;
    private OperationModeEnum m_operationMode = OperationModeEnum.enNormal;
    #endregion

    /// <summary>
    /// Applies the theme colours over the designer values and wires the timer to
    /// GetConnectionState. ConnectToMonitor later overwrites the default title.
    /// </summary>
    public Form_HardwareConnect() {
    
      InitializeComponent();
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Display = DisplayType.NONE;
      this.BackColor = CustomUIControls1.CustomTheme.GetCurrentThemebackgroundColor();
      this.ForeColor = CustomUIControls1.CustomTheme.GetCurrentFontColor();
      m_waitForAllVOWData = false;
      _Timer1.Tick += new EventHandler(_Timer1_Tick);
      SetTitleText();
    }

    /// <summary>
    /// Selects the idle graphic for the connection type. Values other than the three listed leave
    /// the current image in place.
    /// </summary>
    public ConnectionTypeEnum ConnectionType {
      get { return _connType; }
      set {
        
        _connType = value;
        switch (_connType) {
          case ConnectionTypeEnum.Network:
            picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.NetworkAnimation;
            break;
          case ConnectionTypeEnum.USB:
            picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.USB;
            break;
          case ConnectionTypeEnum.OfflineDatabase:
            picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.Offline;
            break;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// ConnectToMonitor
    /// Method: 
    /// 1. open a connection form (this form)
    /// 2. determine which Hardware address the cached Hardware has
    /// 3. attempt the connection to the Hardware address by fifoing a msgStatusDataClass object
    /// 4. receive a status of success or failed, which causes the connection form to destroy itself with resuslts
    /// </summary>
    public bool ConnectToMonitor(HardwareBO hw) {
      bool bRet = false;

      _Payload = (HardwareBO)hw.Clone();

      if (hw.Data.NetworkAddress == "127.0.0.1") {
        this.Text = "Connecting Offline";
      } else {
        this.Text = "Connecting to Monitor: " + hw.Data.NetworkAddress;
      }
      
      // DoConnect returns false only after refusing the hardware and showing its own message box;
      // in that case nothing is queued and this dialog is never shown.
      bool rr = this.DoConnect();

      if (rr) {
        SystemController.SystemControllerClass.Instance.SetClientConnecting(true);
        MainApplicationForm.currentInstance.UpdateStatusbarConnectionState();

        // Blocks until CloseConnectionForm closes the form. The polling that ends the dialog runs
        // from the timer tick inside this modal loop.
        this.ShowDialog(MainApplicationForm.currentInstance);
        // The result is read from the controller's status after the dialog closes, not from
        // DialogResult, so the two can differ.
        bRet = SystemController.SystemControllerClass.Instance.bHardwareConnectioned == SystemController.SystemControllerClass.EnumConnectionStatus.Connected ? true : false;

      } else {
        this.DialogResult = DialogResult.Cancel;
      }

      return bRet;
    } //end mehod


    public bool WaitForAllVOWDataFlg {
      get { return m_waitForAllVOWData; }
      set { m_waitForAllVOWData = value; }
    }

    private void SetTitleText() {
      this.Text = "Connect To Monitor";
    }

    private void GetConnectionState() {
      try {
        // Polls on the UI thread until the controller reports Connected. DoEvents keeps the
        // dialog painting and the 300 ms sleep bounds CPU use, but there is no timeout: only a
        // "FAILED" message or an exception ends the loop early.
        while (SystemController.SystemControllerClass.Instance.bHardwareConnectioned != SystemController.SystemControllerClass.EnumConnectionStatus.Connected) {
          Application.DoEvents();

          //Wait for success
          Thread.Sleep(300);
          // At most one message is taken per pass, so a burst of five queued messages takes about
          // 1.5 s to drain at 300 ms each.
          if (SystemController.SystemControllerClass.Instance.fifoVelocityStatus.FifoSize > 0) {
            object o = new object();
            SystemController.SystemControllerClass.Instance.fifoVelocityStatus.GetDataFromHead(ref o);
            // A queued object of another type throws InvalidCastException here, which the catch
            // below turns into a failed close.
            status = (SystemController.msgStatusDataClass)o;

            if (status == null)
              continue;
            if (status.Message == null)
              continue;

            msg = string.Format("SysController Message=[{0}]", status.Message);
            Console.WriteLine(msg);

            // Messages are matched exactly and case-sensitively. Any other text, such as progress
            // notes, is only appended to the status box.
            switch (status.Message) {
              case "FAILED":
                msg = string.Format("Connection to Monitor status = [{0}]", status.Message);
                Console.WriteLine(msg);
                TxtNewStatus = msg;
                // State is set before DisplayUpdateSuccess so that the text line and the graphic
                // both show the failed variant.
                this.State = ProgressConnectionState.FAILED;
                this.DisplayUpdateSuccess();
                CloseConnectionForm(ProgressConnectionState.FAILED);
                return;
              // "SUCCESS" does nothing here. Success is detected only by the while condition
              // turning Connected, and it is handled after the loop.
              case "SUCCESS":
                //is set out side of while loop
                break;
              default:
                TxtNewStatus = status.Message;
                break;
            }//end switch
          } // if 
        } // while


        // The loop exits normally only once the status is Connected, so this branch always runs
        // then. The else branch can be reached only if the state changes between the loop test and
        // this test.
        if (SystemController.SystemControllerClass.Instance.bHardwareConnectioned == SystemController.SystemControllerClass.EnumConnectionStatus.Connected) {

          // PASSED must be set before DisplayUpdateSuccess runs further down. The 2 s sleep that
          // follows blocks the UI thread.
          State = ProgressConnectionState.PASSED;
          //Hardware conencntion successfull
          System.Threading.Thread.Sleep(2000);
          MainApplicationForm.currentInstance.StatusStripText = "Connected to Monitor: Success.";
          Debug.WriteLine(msg);
          CConnectionCompleteEventArgs x = new CConnectionCompleteEventArgs();
          x.m_connectionStatus = CConnectionCompleteEventArgs.Enum_Status.enSuccess;
          if (this.InvokeRequired) {
            if (OnConnectionComplete != null)
              OnConnectionComplete(this, x);
          } else {
            OnConnectionComplete(this, x);
          }

          // Queued only after OnConnectionComplete has been raised, for the same payload that was
          // used to connect.
          SystemController.msgStatusDataClass d = new SystemController.msgStatusDataClass(_Payload, "RELOAD_VOW");
          SystemController.SystemControllerClass.Instance.fifoVelocityCmd.AddToTail(d);

          // The do-while sleeps at least once for 1000 ms even if loading has already finished. It
          // pumps messages between checks of VowPopulationInProgress.
          if (this.m_waitForAllVOWData) {
            TxtNewStatus = "loading data, please wait...";
            //wait for VOW handler to finish.
            do {
              MainApplicationForm.currentInstance.StatusStripText = "loading data, please wait...";
              Thread.Sleep(1000);
              Application.DoEvents();
            } while (BLayer.Misc.StatusUpdateClass.Instance.VowPopulationInProgress);
            MainApplicationForm.currentInstance.StatusStripText = "ready";
            TxtNewStatus = "ready";
          }
          //Yippie
          TxtNewStatus = "Done.";
          DisplayUpdateSuccess();
          // JustConnected is set only on this path. The FAILED return leaves it untouched, and the
          // exception handler clears it.
          CloseConnectionForm(ProgressConnectionState.PASSED);
          MainApplicationForm.currentInstance.ApplicatationStateFlagSet(Enum_ApplicationStateFlgs.JustConnected);
        } else {
          MainApplicationForm.currentInstance.ApplicatationStateFlagClear(Enum_ApplicationStateFlgs.JustConnected);
        }
      } catch (Exception e) {
        // Any exception ends the attempt as failed, including one thrown by a subscriber of
        // OnConnectionComplete.
        Debug.WriteLine(e.ToString());
        CloseConnectionForm(ProgressConnectionState.FAILED);
        MainApplicationForm.currentInstance.ApplicatationStateFlagClear(Enum_ApplicationStateFlgs.JustConnected);
      }
    } //end method

    /// <summary>
    /// Builds a time update request flagged to take the PC clock and returns whatever
    /// UpdateLinkerTime reports.
    /// </summary>
    private bool SetDeviceTimeFromPCTime() {
      //set device time..
      CLinker_UpdateResetMod clum = new CLinker_UpdateResetMod();
      HardwareStartupConfig.LinkerUpdateTimeReq req = new HardwareStartupConfig.LinkerUpdateTimeReq();
      req.SetFromPCTime = true;

      CustomUIControls1.Form_ThemeMessageBox msgBox = new CustomUIControls1.Form_ThemeMessageBox();
      msgBox.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;

      bool bRet = clum.UpdateLinkerTime(req);
      return bRet;

    }

    /// <summary>
    /// Queues the connect command and starts the poll timer, or returns false without queuing when
    /// the hardware is refused.
    /// </summary>
    private bool DoConnect() {
      this.TxtNewStatus = "Connecting to Battery Monitor...";

      _Timer1.Interval = 1000;
      
      SystemController.msgStatusDataClass d = new SystemController.msgStatusDataClass(_Payload, "ConnectToDefaultConnection");
      // An empty address skips both checks and the command is still queued. Offline database
      // connections are never refused. For example, MacAddress 0 on a network connection with
      // allowIPConnectionsNoNetworkNumNoMacAddr false shows the message box and returns false.
      if (_Payload.Data.NetworkAddress.Length > 0) {
        //Offline "connection"
        if (_Payload.Data.ConnectionType == ConnectionTypeEnum.OfflineDatabase) {
          //Offline connection do nothing
        }

        //Checks if this is a VCM or UCM connection. This return zero overwise
        else if ((_Payload.Data.MacAddress == 0 || _Payload.Data.NetworkNumber == 0) && !SystemController.SystemControllerClass.Instance.allowIPConnectionsNoNetworkNumNoMacAddr) {
          //There is no mac address or network number. Assume simulator
          CustomUIControls1.Form_ThemeMessageBox msgBox = new CustomUIControls1.Form_ThemeMessageBox();
          msgBox.StatusText = "Connecting to Simulators is NOT supported at the moment." +
            "  Connect to UXCM using IP, network number, and mac address using the Advanced Network Connection tab.";
          msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
          msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
          msgBox.ShowDialog(this);
          return false;
        }
      }

      // The command is queued before the timer starts. The first tick comes about 1000 ms later,
      // once ShowDialog's loop is running.
      SystemController.SystemControllerClass.Instance.fifoVelocityCmd.AddToTail(d);
      _Timer1.Start();
      return true;
    }

    private void _Timer1_Tick(object sender, EventArgs e) {
      // Disabled first because GetConnectionState calls DoEvents, which would otherwise let
      // further ticks re-enter it; this way each Start yields one poll run.
      _Timer1.Enabled = false;
      GetConnectionState();
      _Timer1.Stop();
    }

    /// <summary>
    /// Stops any pending poll and closes the dialog as failed, which shows the failure message box.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e) {
      SetTitleText();
      _Timer1.Stop();
      
      CloseConnectionForm(ProgressConnectionState.FAILED);
    }

    public DisplayType Display {
      get { return _display; }
      set {
        _display = value;
        this.Update();
        this.Invalidate();

      }
    }

    public ProgressConnectionState State {
      get {
        // Any value other than PASSED, including the never-set default, reads as FAILED, so
        // DisplayUpdateSuccess always writes one of its two lines.
        if (_connState == ProgressConnectionState.PASSED)
          return _connState;
        else
          return ProgressConnectionState.FAILED;
      }
      set { _connState = value; }
    }

    public OperationModeEnum OperationMode {
      get { return m_operationMode; }
      set { m_operationMode = value; }
    }

    /// <summary>
    /// Each assignment appends to the current title, so setting " (A)" twice gives "... (A) (A)".
    /// </summary>
    public string TextExtraTitleInfo {
      set {
        _textExtra = value;
        this.Text += _textExtra;
      }
    }

    public string TxtNewStatus {
      set {
        // Clears the box once it holds more than 10000 characters. At 10001 characters everything
        // is erased before the new line is added, so older status text is lost.
        if (txtInfo.Text.Length > 10000)
          txtInfo.Text = "";
        txtInfo.AppendText(value + "\r\n");
        this.Update();
        this.Invalidate();
      }
    }
    /// <summary>
    /// Same size cap as TxtNewStatus, but with no line break, so later text continues on the same
    /// line.
    /// </summary>
    public string TxtNewStatusNoRTN {
      set {
        if (txtInfo.Text.Length > 10000)
          txtInfo.Text = "";
        txtInfo.AppendText(value);
        this.Update();
        this.Invalidate();
      }
    }

    /// <summary>
    /// Writes the result line from State and swaps the graphic to its passed or failed image for
    /// the current ConnectionType.
    /// </summary>
    private void DisplayUpdateSuccess() {

      if (State == ProgressConnectionState.PASSED) {
        this.txtInfo.AppendText("Update: Successful.\r\n");
      } else if (State == ProgressConnectionState.FAILED) {
        this.txtInfo.AppendText("Update: Failed.\r\n");
      }
      this.UpdatePicBoxConnectionGraphic(this.ConnectionType, State);
      this.Invalidate(true);
      this.Update();
    }

    #region update Connection Graph
    /// <summary>
    /// Holds a single State, which defaults to NONE.
    /// </summary>
    private class ProgressControlType {
      public ProgressConnectionState State = ProgressConnectionState.NONE;
    }

    private void UpdatePicBoxConnectionGraphic(ConnectionTypeEnum ConnectionType, ProgressConnectionState State) {
      // Called off the UI thread, it queues the same call onto the UI thread with BeginInvoke and
      // returns at once, before the image changes.
      if (this.picBoxConnectionGraphic.InvokeRequired) {
        var method = new MethodInvoker(() => UpdatePicBoxConnectionGraphic(ConnectionType, State));
        this.BeginInvoke(method);
      } else {

        // Connection types other than these three keep their current image and are only repainted.
        switch (ConnectionType) {
          case ConnectionTypeEnum.Network:
            if (State == ProgressConnectionState.PASSED) {
              picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.NetworkAnimation_Passed1;
            } else {
              picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.NetworkAnimation_Failed;
            }
            break;

          case ConnectionTypeEnum.OfflineDatabase:
            if (State == ProgressConnectionState.PASSED) {
              picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.Offline_Passed;
            } else {
              picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.Offline_Failed;
            }
            break;

          case ConnectionTypeEnum.USB:
            if (State == ProgressConnectionState.PASSED) {
              picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.USB_Passed;
            } else {
              picBoxConnectionGraphic.Image = global::NewMiniBatteryExplorer.Properties.Resources.USB_Failed;
            }
            break;
        }
        picBoxConnectionGraphic.Invalidate();
        picBoxConnectionGraphic.Update();
      }
    }
    #endregion


    /// <summary>
    /// Stops the poll timer and blocks the UI thread for 2 s, so the final status stays on screen
    /// before closing. PASSED closes with OK; any other result shows a failure message box and
    /// closes with Cancel.
    /// </summary>
    private void CloseConnectionForm(ProgressConnectionState result) {
      _Timer1.Stop();
      Thread.Sleep(2000);
      if (result == ProgressConnectionState.PASSED) {
        this.DialogResult = DialogResult.OK;

      } else {
        CustomUIControls1.Form_ThemeMessageBox msgBox = new CustomUIControls1.Form_ThemeMessageBox();
        msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
        msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
        msgBox.StatusText = "Connection attempt has failed.";

        this.DialogResult = DialogResult.Cancel;

        msgBox.ShowDialog(this);
        DialogResult = DialogResult.Cancel;

      }
      this.Close();
    }

    /// <summary>
    /// Invalidates the main window and its child controls on every move, so areas this dialog
    /// passes over get repainted.
    /// </summary>
    protected override void OnMove(EventArgs e) {
      MainApplicationForm.currentInstance.Invalidate(true);
      base.OnMove(e);
    }


    #region EventHandling

    /// <summary>
    /// Status defaults to enUnknown. In this file only enSuccess is ever assigned.
    /// </summary>
    public class CConnectionCompleteEventArgs : EventArgs {
      public Enum_Status m_connectionStatus = Enum_Status.enUnknown;
      public enum Enum_Status {
        enUnknown,
        enSuccess,
        enFailed,
        enTimedout
      }

    } // end 

    /// <summary>
    /// Raised from GetConnectionState after State becomes PASSED and before the RELOAD_VOW command
    /// is queued.
    /// </summary>
    public event EventHandler<CConnectionCompleteEventArgs> OnConnectionComplete;
    #endregion

    #region enums
    public enum DisplayType {
      NONE = 0,
      HardwareConnect,
      UpdateHardware
    }
    public enum OperationModeEnum {
      /// <summary>
      /// This is used. Standard operations such as connecting and updating the core
      /// </summary>
      enNormal = 0,
      /// <summary>
      /// This is used. Used when setup wizard runs to flag we are setup wizard connetion.
      /// </summary>
      enSetupWizard,
      /// <summary>
      /// Used by startup wizard to flag it is a connection for the startup wizard datalogger.
      /// </summary>
      enStartupWizard
    }
    #endregion

  } // end class
} // end namespace
