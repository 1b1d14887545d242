/*
 * Sends one hardware command and keeps a small dialog updated until the hardware reports an
 * outcome. The constructor stores the command payload, the operation mode and an optional timeout.
 * StartHardwareUpdate resets the default hardware's transfer progress and starts a
 * BackgroundWorker, whose DoWork queues the command on the shared command FIFO and polls the
 * status FIFO every 30 ms. Status messages become ReportProgress codes: 100 success, 99 failed, 80
 * tree repopulate, 75 timeout. The ProgressChanged handler cancels the worker, sets the final
 * state and closes the form with a matching DialogResult, while the polling loop also mirrors file
 * progress and file counts onto the bar and title.
 */
using NewMiniBatteryExplorer.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using SystemController;
using BLayer.VOW.Entities;
using CustomUIControls1;

namespace NewMiniBatteryExplorer
{
    public class Form_HardwareUpdate : Form
    {

        private System.Windows.Forms.Label Title;
        /// <summary>
        /// Static, so it is shared by every instance; the worker thread writes the last status
        /// message here, and the failure case of the progress handler overwrites it.
        /// </summary>
        private static string msg = "";

        private ProgressControl1 progressControl11;
        private System.Windows.Forms.ProgressBar embeddedProgressBar;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Must hold a msgStatusDataClass, because DoWork casts it and overwrites its Message
        /// according to the operation mode before queueing it.
        /// </summary>
        private object _Payload;

        // Control variables.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// -1 means no file index has been seen yet; the first index is then recorded without
        /// resetting the bar.
        /// </summary>
        private int LastFileIndex = -1;
        /// <summary>
        /// Set when the file index changes, so the worker skips one 100% reading left over from the
        /// previous file.
        /// </summary>
        private bool ChangedToNextFile = false;

        //Timeout Variable
        private TimeSpan? TimeOutTimeSpan;
        private bool TimedOut;

        private msgStatusDataClass status = null;
        private OperationModeEnum m_operationMode = OperationModeEnum.enNormal;
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_HardwareUpdate));
            this.Title = new System.Windows.Forms.Label();
            this.embeddedProgressBar = new System.Windows.Forms.ProgressBar();
            this.progressControl11 = new NewMiniBatteryExplorer.Controls.ProgressControl1();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.Location = new System.Drawing.Point(12, 8);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(250, 23);
            this.Title.TabIndex = 5;
            this.Title.Text = "Update Hardware Configuration";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // embeddedProgressBar
            // 
            this.embeddedProgressBar.Location = new System.Drawing.Point(12, 34);
            this.embeddedProgressBar.Name = "embeddedProgressBar";
            this.embeddedProgressBar.Size = new System.Drawing.Size(250, 22);
            this.embeddedProgressBar.Step = 1;
            this.embeddedProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.embeddedProgressBar.TabIndex = 6;
            this.embeddedProgressBar.Visible = false;
            // 
            // progressControl11
            // 
            this.progressControl11.Location = new System.Drawing.Point(12, 62);
            this.progressControl11.MaximumSize = new System.Drawing.Size(250, 64);
            this.progressControl11.MinimumSize = new System.Drawing.Size(250, 64);
            this.progressControl11.Name = "progressControl11";
            this.progressControl11.Size = new System.Drawing.Size(250, 64);
            this.progressControl11.State = NewMiniBatteryExplorer.Controls.ProgressConnectionState.EMPTY;
            this.progressControl11.TabIndex = 4;
            // 
            // Form_HardwareUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 134);
            this.ControlBox = false;
            this.Controls.Add(this.embeddedProgressBar);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.progressControl11);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_HardwareUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Hardware Configuration";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Called from both the worker thread and the UI thread; off the UI thread it re-posts
        /// itself with BeginInvoke and returns without waiting.
        /// </summary>
        public void UpdateProgressBar(ushort percentage)
        {
            // Asked of the form: Mono answers InvokeRequired from the thread that created the
            // control's own handle, and the hidden bar may have none yet (or one made by the worker).
            if (this.InvokeRequired)
            {
                MethodInvoker mi = delegate
                {
                    UpdateProgressBar(percentage);
                };
                BeginInvoke(mi);
            }
            else
            {
                // The value must lie in the bar's range, which stays at the default 0 to 100 since
                // InitializeComponent sets no Minimum or Maximum.
                embeddedProgressBar.Value = (int)percentage;

                // While the bar is still hidden it is reset to 0 before being shown: a first call
                // with 40 shows an empty bar, and only the next call shows a real value.
                if (!embeddedProgressBar.Visible)
                {
                    embeddedProgressBar.Value = 0;
                    embeddedProgressBar.Invalidate();
                    embeddedProgressBar.Visible = true;
                }
                // Invalidate followed by Update repaints the bar at once instead of waiting for
                // the next paint message.
                embeddedProgressBar.Invalidate();
                embeddedProgressBar.Update();
            }
        }
		 
        /// <summary>
        /// The title always shows the count, so 2 and 5 give "Transferring file 2 of 5"; a change
        /// in filesXferred resets the bar to 0 and sets ChangedToNextFile.
        /// </summary>
        public void UpdateFileTransferCount(int filesXferred, int totalFiles)
        {
            if (Title.InvokeRequired)
            {
                MethodInvoker mi = delegate
                {
                    UpdateFileTransferCount(filesXferred, totalFiles);
                };
                BeginInvoke(mi);
            }
            else
            {
                if (-1 == LastFileIndex)
                {
                    LastFileIndex = filesXferred;
                }
                else
                {
                    if (filesXferred != LastFileIndex)
                    {
                         Debug.WriteLine("BatteryExplorer: Form_HardwareUpdate: UpdateFileTransferCount: new file detected, setting progress bar to 0");

                         // This branch already runs on the UI thread, so the bar is reset directly
                         // rather than posted.
                         UpdateProgressBar(0);

                        LastFileIndex = filesXferred;
                        ChangedToNextFile = true;
                    }
                }

                string str = "Transferring file " + filesXferred + " of " + totalFiles;

                Title.Text = str;
            }
        }

        /// <summary>
        /// Uses the default title and no timeout; the empty text keeps the designer caption.
        /// </summary>
        public Form_HardwareUpdate(object payload, OperationModeEnum operation) :
            this(payload, operation, "Update Hardware Configuration", string.Empty, null)
        {
        }

        public Form_HardwareUpdate(object payload, OperationModeEnum operation, string str_title, string text) :
            this(payload, operation, str_title, text, null)
        {
        }

        /// <summary>
        /// enBypass has no case in DoWork, so the payload is sent with whatever Message it already
        /// carries.
        /// </summary>
        public enum OperationModeEnum
        {
            enNormal = 0,         
            enSetupWizard = 1,
            enStartupWizard = 2,
            enBypass = 3
        }

	 	/// <summary>
	 	/// Builds the controls, then replaces the designer colours and title font with the current
	 	/// theme; nothing is sent until StartHardwareUpdate is called.
	 	/// </summary>
	 	public Form_HardwareUpdate(object payload, OperationModeEnum operation, string str_title, string text, TimeSpan? timeOutTimeSpan)
        {
            InitializeComponent();
            TimeOutTimeSpan = timeOutTimeSpan;
            TimedOut = false;

            // This replaces the CenterParent position set in InitializeComponent.
            StartPosition = FormStartPosition.CenterScreen;

            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            this.ForeColor = CustomTheme.GetCurrentFontColor();
            Title.Font = CustomTheme.Font_Arial_10F_Regular();

            Title.Text = str_title;

            if (!string.IsNullOrEmpty(text))
            {
                this.Text = text;
            }
            _Payload = payload;

            m_operationMode = operation;
        }

        /// <summary>
        /// Each call makes a new worker that supports progress and cancellation, wires all three
        /// handlers and starts it at once.
        /// </summary>
        private void InitializeBackgoundWorker()
        {
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// The polling loop shows any non-zero progress, so upload and download progress are zeroed
        /// first to keep values from an earlier transfer off the bar.
        /// </summary>
        public void StartHardwareUpdate()
        {
            HardwareBO hardware = SystemControllerClass.Instance.VOW.FindDefaultHardware();
            if (null != hardware)
            {
                hardware.Data.FileUploadProgress = 0;
                hardware.Data.FileDownloadProgress = 0;
            }
           
            progressControl11.State = ProgressConnectionState.TRANSMITTING;
            InitializeBackgoundWorker();
        }

        private void backgroundWorker1_DoWork(object sender,
                   DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            // A cancellation that is already pending stops the work before anything is queued.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                SystemControllerClass.Instance.fifoVelocityStatus.ClearFifoData();
                SystemControllerClass.Instance.fifoVelocityCmd.ClearFifoData();

                // A payload of another type throws here; the exception ends DoWork, and
                // RunWorkerCompleted then finds the control not PASSED and shows the error box.
                msgStatusDataClass HW_CMD = (msgStatusDataClass)_Payload;

                switch (OperationMode)
                {
                    case OperationModeEnum.enSetupWizard:
                        HW_CMD.Message = "GOTO_SETUPWIZARD";
                        break;
                    case OperationModeEnum.enNormal:
                        HW_CMD.Message = "UPDATE_HARDWARE";
                        break;
                    case OperationModeEnum.enStartupWizard:
                        HW_CMD.Message = "HARDWARE_STARTUP";
                        break;
                }

                // Both FIFOs are emptied again just before queueing, so the status FIFO should
                // hold only replies that arrive after this command.
                SystemControllerClass.Instance.fifoVelocityCmd.ClearFifoData();
                SystemControllerClass.Instance.fifoVelocityStatus.ClearFifoData();

                SystemControllerClass.Instance.fifoVelocityCmd.AddToTail(HW_CMD);

                // This is looked up once; a null result does not stop the loop, it only skips the
                // progress mirroring.
                HardwareBO hardware = SystemControllerClass.Instance.VOW.FindDefaultHardware();

                if (!worker.CancellationPending)
                {
                    DateTime StartTime = DateTime.Now;

                    // The loop ends only through cancellation or timeout; each ReportProgress
                    // leads the handler to call CancelAsync, so polling stops on the pass after
                    // the first reported outcome.
                    while (true)
                    {

                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        if (TimeOutTimeSpan != null)
                        {
                            TimeSpan CheckTimeout = DateTime.Now - StartTime;

                            // With a 60 s timeout, a pass at 61 s elapsed sets e.Cancel and
                            // TimedOut, shows TIMEDOUT on the control and reports 75, which the
                            // handler turns into an Abort result.
                            if (CheckTimeout > TimeOutTimeSpan)
                            {
                                //TimeOut!!
                                e.Cancel = true;
                                TimedOut = true;
                                SetState(ProgressConnectionState.TIMEDOUT);
                                worker.ReportProgress(75); // Timed out!
                                break;
                            }
                        }

                        try
                        {
                            if (SystemControllerClass.Instance.fifoVelocityStatus.FifoSize > 0)
                            {
                                // The placeholder only satisfies the ref parameter; the cast below
                                // expects the dequeued entry to be a msgStatusDataClass or null,
                                // and any other type throws into the catch.
                                object obj = new object();

                                SystemControllerClass.Instance.fifoVelocityStatus.GetDataFromHead(ref obj);

                                status = (msgStatusDataClass)obj;

                                // A null entry, or one without a message, goes straight to the
                                // next pass without the 30 ms sleep.
                                if (null == status)
                                    continue;

                                if (null == status.Message)
                                    continue;

                                Console.WriteLine(string.Format("status message={0}", status.Message));

                                // Each recognised message maps to a code the ProgressChanged
                                // handler decodes; any other message only updates msg.
                                switch (status.Message)
                                {
                                    case "UPDATESUCCESS":
                                        UpdateProgressBar(100);
                                        worker.ReportProgress(100); // UPGRADE SUCCESS!!
                                        break;

                                    case "SUCCESS":
                                        UpdateProgressBar(100);
                                        worker.ReportProgress(100); // SETUP WIZARD SUCCESS!!
                                        break;

                                    case "FAILED":
                                        // UserState carries the text into the message the handler
                                        // logs.
                                        worker.ReportProgress(99, status.Message); // FAILED
                                        break;

                                    case "RE_POPULATE_TREE":
                                        worker.ReportProgress(80);
                                        break;

                                    case "UPDATETIMEDOUT":
                                        worker.ReportProgress(75); // Timed out!
                                        break;
                                    default:
                                        break;
                                }
                                msg = status.Message;
                            }
                            if (null != hardware)
                            {
                                // Whichever direction is moving is shown: an upload of 0 and a
                                // download of 42 give 42.
                                ushort progress = Math.Max(hardware.Data.FileUploadProgress, hardware.Data.FileDownloadProgress);
                                if (progress != 0)
                                {
                                    if (ChangedToNextFile && progress == 100)
                                    {
                                        //This is a check for when the latest file comes through as 100%, but still contains good data
                                        //if it is the last file, then this will glitch to 100% before the backgroundworker can finish.
                                        //This code ensures that when the next progress = 0, the first update will be 100%.
                                        ChangedToNextFile = false;
                                    }
                                    else
                                    {
                                        UpdateProgressBar(progress);
                                    }
                                }
                                else if (hardware.Data.BamSamUpgradeInProgress)
                                {
                                    //If we got to the last file in the last FAT section (last 0% to 100% before switching to BAMSAM upgrade).
                                    //We need to check to force the last smart step to 100%.
                                    UpdateProgressBar(hardware.Data.BamSamUpgradeProgress);

                                    // Clearing the flag and the value makes this a one-time push,
                                    // so later zero readings fall through without touching the
                                    // bar.
                                    hardware.Data.BamSamUpgradeInProgress = false;
                                    hardware.Data.BamSamUpgradeProgress = 0;
                                }

                                if (null != hardware.Data.TransferFileCount)
                                {
                                    // Only non-zero counts reach the title, so "file 0 of N" is
                                    // never shown.
                                    if (0 != hardware.Data.TransferFileCount.TotalFiles && 0 != hardware.Data.TransferFileCount.FilesTransferred)
                                    {
                                        UpdateFileTransferCount(hardware.Data.TransferFileCount.FilesTransferred, hardware.Data.TransferFileCount.TotalFiles);
                                    }
                                }                                
                            }
                            else
                            {
                                Debug.WriteLine(string.Format("Form_HardwareUpdate: HW is null"));
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception in one pass is only logged; the loop still sleeps and
                            // polls again.
                            System.Diagnostics.Debug.WriteLine("EXCEPTION IN FORM Form_HardwareConnect :: " + ex.Message);
                        }

                        System.Threading.Thread.Sleep(30);
                    }
                }
            }
        }

        /// <summary>
        /// Invoke, unlike BeginInvoke, waits until the UI thread has applied the state, so the
        /// control shows TIMEDOUT before the worker reports 75.
        /// </summary>
        private void SetState(ProgressConnectionState state)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker mi = delegate
                {
                    SetState(state);
                };
                this.Invoke(mi);
            }
            else
            {
                State = state;
            }
        }

        /// <summary>
        /// Returns a random number in the range [min, max).
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        private int RandomNumber(int min, int max)
        {
            Random random = new Random();
            return random.Next(min, max);
        }

        /// <summary>
        /// Only final outcomes pass through: PASSED, CANCELED and TIMEDOUT are returned as they
        /// are, and every other state, including TRANSMITTING or EMPTY, reads as FAILED.
        /// </summary>
        public ProgressConnectionState State
        {
            get
            {
                if (progressControl11.State == ProgressConnectionState.PASSED ||
                    progressControl11.State == ProgressConnectionState.CANCELED ||
                    progressControl11.State == ProgressConnectionState.TIMEDOUT)
                    return progressControl11.State;
                else
                    return ProgressConnectionState.FAILED;
            }
            set
            {
                // Update repaints the control right after each assignment instead of waiting for
                // the next paint message.
                progressControl11.State = value;
                progressControl11.Update();
                progressControl11.Validate(true);
            }
        }

        public OperationModeEnum OperationMode
        {
            get
            {
                return m_operationMode;
            }
            set
            {
                m_operationMode = value;
            }
        }

        /// <summary>
        /// Runs after DoWork ends for any reason; any final control state other than PASSED,
        /// including failure, timeout or an exception in DoWork, brings up an error box over the
        /// main form.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (progressControl11.State != ProgressConnectionState.PASSED)
            {
                CustomUIControls1.Form_ThemeMessageBox theMsgBox = new CustomUIControls1.Form_ThemeMessageBox();
                theMsgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                theMsgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
                theMsgBox.StatusText = "Unable to apply changes, hardware update has failed.";
                theMsgBox.ShowDialog(MainApplicationForm.currentInstance);
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            // Cancel first: DoWork checks CancellationPending on each pass, so any reported
            // outcome ends the polling.
            backgroundWorker1.CancelAsync();

            // Codes come from DoWork: 99 FAILED, 75 timeout, 80 RE_POPULATE_TREE, 100
            // UPDATESUCCESS or SUCCESS; any other value changes nothing but the cancellation.
            switch (e.ProgressPercentage)
            {
                case 99:
                    // UserState carries the message of the FAILED entry that triggered this
                    // code.
                    msg = string.Format("Connection to hardware status = [{0}]", e.UserState);
                    Console.WriteLine(msg);

                    State = ProgressConnectionState.FAILED;

                    progressControl11.State = ProgressConnectionState.FAILED;
                    MainApplicationForm.currentInstance.StatusStripText = "Updating Hardware: Failed.";
                    Update();
                    Invalidate(true);
                    // After the forced repaint, the FAILED state stays on screen for three
                    // seconds, blocking the UI thread, before the form closes.
                    System.Threading.Thread.Sleep(3000);
                    Close();

                    // The Cancel result is set after Close and marks a failure to whoever showed
                    // the dialog.
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;

                // Reached by the local timeout or an UPDATETIMEDOUT message; the form closes at
                // once with Abort, with no three-second hold.
                case 75:
                    State = ProgressConnectionState.TIMEDOUT;
                    progressControl11.State = ProgressConnectionState.TIMEDOUT;
                    MainApplicationForm.currentInstance.StatusStripText = "Hardware Update Timed Out.";
                    Update();
                    Invalidate(true);
                    Close();
                    this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                    break;

                case 80:
                    Console.WriteLine("vCMD.TransitionStrings.RE_POPULATE_TREE From HW Update Form");
                    // Setting PASSED keeps RunWorkerCompleted from showing the error box; this
                    // case closes at once with OK and leaves the status strip text unchanged.
                    progressControl11.State = ProgressConnectionState.PASSED;
                    Close();

                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;

                case 100:
                    // DoWork has already requested 100 once, and the bar is set again here before
                    // the three-second hold so the final repaint shows it full.
                    State = ProgressConnectionState.PASSED;
                    progressControl11.State = ProgressConnectionState.PASSED;
                    UpdateProgressBar(100);
                    MainApplicationForm.currentInstance.StatusStripText = "Updating Hardware: Success.";
                    Update();
                    Invalidate(true);
                    System.Threading.Thread.Sleep(3000);
                    Close();
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;
            }
        }
    }
}
