/*
 * Lets the operator tick battery strings from the system data model and, on Send, runs a
 * BackgroundWorker pipeline: an optional device backup, one renamed report data file per string,
 * PDF export through a report host process, a password-protected zip, and a MAPI mail to the
 * configured recipient. The worker and the UI thread run in lock-step. Each step calls
 * ReportProgress with an Enum_WorkerInterrupts tag and then waits on m_userInterruptEvent, which
 * the ProgressChanged handler sets in its finally. Requests and answers pass through shared fields
 * rather than arguments: prompt text, type and result, progress text and the current state.
 * UpdateData must run before RunWorkerAsync so the worker sees the current checks, and
 * RunWorkerCompleted restores the controls and shows any abort or error text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

using SystemController;
using BEReports;
using GalmeRix;
using CustomUIControls1;

using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.BusinessLayer;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Dialog form whose only long-running work happens in m_backgroundThread. Every control
    /// access, including the backup and the mail send, stays on the UI thread.
    /// </summary>
    public class Form_CommissioningReportEmail : Form
    {
        #region Enums

        /// <summary>
        /// Tags passed as the UserState of ReportProgress. The ProgressChanged handler switches on
        /// them, and enUnknown has no case, so it would only move the progress bar and release the
        /// worker.
        /// </summary>
        private enum Enum_WorkerInterrupts
        {
            enUnknown = 0,
            enStateTransition,
            enUserPrompt,
            enProgressChange,
            enLinkerBackup,
            enSendEMail,
        }

        /// <summary>
        /// Stage of the worker, written to m_currentState on the worker thread and turned into
        /// status text by GetStateTransitionText on the UI thread. enLastEnumValue has the same
        /// value as enSendEmail, so it maps to the same text.
        /// </summary>
        private enum Enum_WorkerStates
        {
            enUnknown = 0,
            enCreateLinkerBackup,
            enCreateSourceReportFiles,
            enCreateFinalReportPDFs,
            enCreateZipFile,
            enSendEmail,
            enLastEnumValue = enSendEmail,
        }

        #endregion

        #region Form designer

        private SplitContainer splitContainer1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblWizardTitle;
        private Label lblWizardSubTitle;
        private PictureBox picLogo;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer3;
        private Label lblHelp;
        private PictureBox picClose;
        private PictureBox picSendReport;
        /// <summary>
        /// Read into m_includeBackup by UpdateData. The worker never reads the checkbox itself.
        /// </summary>
        private CheckBox chkIncludeBackup;
        /// <summary>
        /// Each row's Tag holds the CSelectStringData built by AddToListBox. Only checked rows, not
        /// selected ones, are sent by UpdateData to the worker.
        /// </summary>
        private ListView lstStrings;
        private ColumnHeader colStatus;
        private ColumnHeader colBattery;
        private ColumnHeader colString;
        private Label lblSelectStringsText;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Filled with keyed images at Load. AddToListBox refers to the "complete" and "incomplete"
        /// keys through ImageKey.
        /// </summary>
        private ImageList imageList1;
        private ColumnHeader colInclude;
        /// <summary>
        /// Hidden until OnSendReportStarted shows it. Values written by the ProgressChanged handler
        /// are clamped to its Minimum..Maximum.
        /// </summary>
        private ToolStripProgressBar toolStripProgressBar1;
        private PictureBox picCancel;
        /// <summary>
        /// Holds the list and the backup checkbox. It is disabled for the length of a run so the
        /// selection can't change while the worker reads it.
        /// </summary>
        private GroupBox grp01;
        /// <summary>
        /// Created in the constructor, not in InitializeComponent, and pointed at the help file
        /// there.
        /// </summary>
        private HelpProvider helpProvider1;
        /// <summary>
        /// Only the designer container, which owns imageList1, is disposed here before the base
        /// form.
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
        /// Builds the layout only. The three picture boxes get no images here and are given their
        /// button look in the constructor. The AddRange order on statusStrip1 makes Items[0] the
        /// progress bar and Items[1] the status label, and the code later relies on that index.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblWizardTitle = new System.Windows.Forms.Label();
            this.lblWizardSubTitle = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.grp01 = new System.Windows.Forms.GroupBox();
            this.lstStrings = new System.Windows.Forms.ListView();
            this.colInclude = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colBattery = new System.Windows.Forms.ColumnHeader();
            this.colString = new System.Windows.Forms.ColumnHeader();
            this.chkIncludeBackup = new System.Windows.Forms.CheckBox();
            this.lblSelectStringsText = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.Label();
            this.picCancel = new System.Windows.Forms.PictureBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.picSendReport = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();

            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.grp01.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendReport)).BeginInit();

            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(769, 579);
            this.splitContainer1.SplitterDistance = 72;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 14;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.Controls.Add(this.lblWizardTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblWizardSubTitle, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.picLogo, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(769, 72);
            this.tableLayoutPanel1.TabIndex = 84;
            // 
            // lblWizardTitle
            // 
            this.lblWizardTitle.AutoSize = true;
            this.lblWizardTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblWizardTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblWizardTitle.ForeColor = System.Drawing.Color.Black;
            this.lblWizardTitle.Location = new System.Drawing.Point(3, 0);
            this.lblWizardTitle.Name = "lblWizardTitle";
            this.lblWizardTitle.Size = new System.Drawing.Size(244, 20);
            this.lblWizardTitle.TabIndex = 79;
            this.lblWizardTitle.Text = "Commissioning Report E-Mail";
            // 
            // lblWizardSubTitle
            // 
            this.lblWizardSubTitle.AutoSize = true;
            this.lblWizardSubTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblWizardSubTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblWizardSubTitle.ForeColor = System.Drawing.Color.Black;
            this.lblWizardSubTitle.Location = new System.Drawing.Point(3, 39);
            this.lblWizardSubTitle.Margin = new System.Windows.Forms.Padding(3);
            this.lblWizardSubTitle.Name = "lblWizardSubTitle";
            this.lblWizardSubTitle.Padding = new System.Windows.Forms.Padding(3);
            this.lblWizardSubTitle.Size = new System.Drawing.Size(184, 21);
            this.lblWizardSubTitle.TabIndex = 81;
            this.lblWizardSubTitle.Text = "Report Generation Options";
            this.lblWizardSubTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picLogo
            // 
            this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLogo.Location = new System.Drawing.Point(622, 3);
            this.picLogo.Name = "picLogo";
            this.tableLayoutPanel1.SetRowSpan(this.picLogo, 2);
            this.picLogo.Size = new System.Drawing.Size(144, 66);
            this.picLogo.TabIndex = 80;
            this.picLogo.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainer2.Panel2.Controls.Add(this.picCancel);
            this.splitContainer2.Panel2.Controls.Add(this.picClose);
            this.splitContainer2.Panel2.Controls.Add(this.picSendReport);
            this.splitContainer2.Size = new System.Drawing.Size(769, 504);
            this.splitContainer2.SplitterDistance = 418;
            this.splitContainer2.SplitterWidth = 3;
            this.splitContainer2.TabIndex = 1;
            // 
            // splitContainer3
            // 
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainer3.Panel1.Controls.Add(this.grp01);
            this.splitContainer3.Panel1.Controls.Add(this.lblSelectStringsText);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.splitContainer3.Panel2.Controls.Add(this.lblHelp);
            this.splitContainer3.Size = new System.Drawing.Size(769, 418);
            this.splitContainer3.SplitterDistance = 523;
            this.splitContainer3.SplitterWidth = 3;
            this.splitContainer3.TabIndex = 2;
            // 
            // grp01
            // 
            this.grp01.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grp01.Controls.Add(this.lstStrings);
            this.grp01.Controls.Add(this.chkIncludeBackup);
            this.grp01.ForeColor = System.Drawing.Color.White;
            this.grp01.Location = new System.Drawing.Point(11, 63);
            this.grp01.Name = "grp01";
            this.grp01.Size = new System.Drawing.Size(497, 332);
            this.grp01.TabIndex = 16;
            this.grp01.TabStop = false;
            // 
            // lstStrings
            // 
            this.lstStrings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstStrings.CheckBoxes = true;
            this.lstStrings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colInclude,
            this.colStatus,
            this.colBattery,
            this.colString});
            this.lstStrings.FullRowSelect = true;
            this.lstStrings.GridLines = true;
            this.lstStrings.HideSelection = false;
            this.lstStrings.Location = new System.Drawing.Point(6, 14);
            this.lstStrings.Name = "lstStrings";
            this.lstStrings.Size = new System.Drawing.Size(485, 261);
            this.lstStrings.TabIndex = 13;
            this.lstStrings.UseCompatibleStateImageBehavior = false;
            this.lstStrings.View = System.Windows.Forms.View.Details;
            // 
            // colInclude
            // 
            this.colInclude.Text = "Include?";
            // 
            // colStatus
            // 
            this.colStatus.Text = "Startup Status";
            this.colStatus.Width = 113;
            // 
            // colBattery
            // 
            this.colBattery.Text = "Battery";
            this.colBattery.Width = 121;
            // 
            // colString
            // 
            this.colString.Text = "String";
            this.colString.Width = 123;
            // 
            // chkIncludeBackup
            // 
            this.chkIncludeBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIncludeBackup.AutoSize = true;
            this.chkIncludeBackup.Location = new System.Drawing.Point(6, 298);
            this.chkIncludeBackup.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.chkIncludeBackup.Name = "chkIncludeBackup";
            this.chkIncludeBackup.Size = new System.Drawing.Size(150, 17);
            this.chkIncludeBackup.TabIndex = 14;
            this.chkIncludeBackup.Text = "Include UXCM backup file";
            this.chkIncludeBackup.UseVisualStyleBackColor = true;
            // 
            // lblSelectStringsText
            // 
            this.lblSelectStringsText.AutoSize = true;
            this.lblSelectStringsText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.lblSelectStringsText.Location = new System.Drawing.Point(19, 20);
            this.lblSelectStringsText.Margin = new System.Windows.Forms.Padding(3, 0, 3, 20);
            this.lblSelectStringsText.Name = "lblSelectStringsText";
            this.lblSelectStringsText.Size = new System.Drawing.Size(319, 20);
            this.lblSelectStringsText.TabIndex = 15;
            this.lblSelectStringsText.Text = "Select battery strings to include in the report";
            // 
            // lblHelp
            // 
            this.lblHelp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.lblHelp.ForeColor = System.Drawing.Color.White;
            this.lblHelp.Location = new System.Drawing.Point(10, 20);
            this.lblHelp.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(222, 309);
            this.lblHelp.TabIndex = 0;
            this.lblHelp.Text = "Select battery strings to include in the commissioning report.  Optionally, selec" +
    "t to include a backup of the UXCM\'s data files.\r\n\r\nPress Send Report when ready.";
            // 
            // picCancel
            // 
            this.picCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picCancel.Location = new System.Drawing.Point(483, 16);
            this.picCancel.Name = "picCancel";

            this.picCancel.Size = new System.Drawing.Size(126, 36);
            this.picCancel.TabIndex = 24;
            this.picCancel.TabStop = false;
            // 
            // picClose
            // 
            this.picClose.Location = new System.Drawing.Point(12, 16);
            this.picClose.Name = "picClose";

            this.picClose.Size = new System.Drawing.Size(126, 36);
            this.picClose.TabIndex = 23;
            this.picClose.TabStop = false;
            // 
            // picSendReport
            // 
            this.picSendReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picSendReport.Location = new System.Drawing.Point(631, 16);
            this.picSendReport.Name = "picSendReport";

            this.picSendReport.Size = new System.Drawing.Size(126, 36);
            this.picSendReport.TabIndex = 22;
            this.picSendReport.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 557);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(769, 22);
            this.statusStrip1.TabIndex = 15;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(36, 17);
            this.toolStripStatusLabel1.Text = "ready";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Form_CommissioningReportEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.ClientSize = new System.Drawing.Size(769, 579);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.ForeColor = System.Drawing.Color.White;

            this.Name = "Form_CommissioningReportEmail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Commissioning Report E-Mail";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);

            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.grp01.ResumeLayout(false);
            this.grp01.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendReport)).EndInit();

            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout(); 
        }

        #endregion

        #region Vars

        /// <summary>
        /// Container passed to the ImageList constructor, so Dispose releases the image list
        /// through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stays null until Load runs outside the designer. UpdateView, the worker and the backup
        /// and mail handlers all call through it.
        /// </summary>
        private BLayer.VOW.CVOWMgr m_vowMgr = null;

        /// <summary>
        /// Rebuilt by UpdateData on the UI thread and read by the worker. It can't change mid-run
        /// because grp01 is disabled.
        /// </summary>
        private List<CSelectStringData> m_selectedStrings = null;
        /// <summary>
        /// Read on both threads during a run. It decides whether the backup step runs and whether
        /// the backup file is attached.
        /// </summary>
        private bool m_includeBackup = false;
                        
        /// <summary>
        /// Created once and reused for each send. IsBusy guards against starting a second run.
        /// </summary>
        private System.ComponentModel.BackgroundWorker m_backgroundThread = null;
        /// <summary>
        /// Set by the worker just before each state-transition report, so the handler reads the
        /// stage that is about to start.
        /// </summary>
        Enum_WorkerStates m_currentState;

        /// <summary>
        /// Text, box type and answer of a prompt raised from the worker. The handler also writes
        /// the OK or Cancel outcome of the backup and mail actions into m_userPromptResult.
        /// </summary>
        string m_userPromptText;
        Form_ThemeMessageBox.MsgBoxType m_userPromptType;
        DialogResult m_userPromptResult;

        /// <summary>
        /// Detail text appended in brackets to the stage text for enProgressChange reports.
        /// </summary>
        string m_progressChangeText;
        int m_progressChangePercent;

        /// <summary>
        /// Handshake between the threads. The handler sets it and the worker's WaitOne consumes it,
        /// and because it is an AutoResetEvent each set releases exactly one wait.
        /// </summary>
        private AutoResetEvent m_userInterruptEvent = null;

        /// <summary>
        /// Assigned at the start of the PDF phase from a new report host process. It is only called
        /// inside that phase.
        /// </summary>
        private BEReports.CRunner m_rptRunner;
        /// <summary>
        /// Performs the backup on the UI thread. The worker then checks its BackupFilePath and
        /// LastErrorDescription.
        /// </summary>
        private CLinker_UpdateResetMod m_linkerMod;

        /// <summary>
        /// The initial value is replaced by the worker before the zip is written. The mail handler
        /// attaches the file by this name from the assembly folder.
        /// </summary>
        private string m_zipFileName = "StringCommissioning.zip";
        /// <summary>
        /// Handed to ZipFiles as the archive password.
        /// </summary>
        private string m_zipFilePwd = "<zip-password>";
        /// <summary>
        /// Reloaded from the application settings on every Send click. An empty value stops the
        /// send.
        /// </summary>
        private string m_emailRecipient = "";
        /// <summary>
        /// The subject and body are built by the worker just before the enSendEMail report and read
        /// by the mail handler.
        /// </summary>
        private string m_emailSubject=string.Empty;
        private string m_emailBody=string.Empty;
        #endregion

        #region Construction

        /// <summary>
        /// InitializeComponent must come first so the controls exist before the theme, the button
        /// wrappers and the event handlers touch them.
        /// </summary>
        public Form_CommissioningReportEmail()
        {
            InitializeComponent();

            // help
            helpProvider1 = new HelpProvider();
            // The help file is expected next to the executable, and pressing F1 on the form opens
            // the given topic.
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, @"BEH_REP_BDSU_COMMISSION_VALIDATION.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            // init
            m_selectedStrings = new List<CSelectStringData>();
            // The choice is only meaningful once UpdateData copies the checkbox in.
            m_includeBackup = false;

            // Built signalled. DoWork resets it before its first wait.
            m_userInterruptEvent = new AutoResetEvent(true);
            // OK is the default box type, and the prompt handler resets to it after each prompt.
            m_userPromptType = Form_ThemeMessageBox.MsgBoxType.OK;

            m_linkerMod = new CLinker_UpdateResetMod();

            // back ground thread
            {
                // Cleared here and refilled by each run before the mail step.
                m_emailSubject = m_emailBody = string.Empty;

                m_backgroundThread = new BackgroundWorker();

                // ReportProgress throws unless WorkerReportsProgress is true, and the whole
                // handshake depends on ReportProgress.
                m_backgroundThread.WorkerReportsProgress = true;
                // CancelAsync throws unless cancellation support is on, so the Cancel button and
                // OnClosing depend on this.
                m_backgroundThread.WorkerSupportsCancellation = true;

                // DoWork runs on a pool thread, while ProgressChanged and RunWorkerCompleted are
                // raised through the captured synchronization context.
                m_backgroundThread.DoWork += new DoWorkEventHandler(m_backgroundThread_DoWork);
                m_backgroundThread.ProgressChanged += new ProgressChangedEventHandler(m_backgroundThread_ProgressChanged);
                m_backgroundThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundThread_RunWorkerCompleted);
            }

            // set theme

            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            this.ForeColor = CustomTheme.GetCurrentFontColor();

            this.statusStrip1.BackgroundImage = CustomTheme.GetStatusBarBackgroundImage();
            // Items[1] is the status label because of the AddRange order in InitializeComponent.
            this.statusStrip1.Items[1].ForeColor = this.ForeColor;
            this.statusStrip1.Items[1].BackColor = Color.Transparent;

            // The wrappers are kept only as locals. The picture boxes themselves still receive the
            // Click handlers wired below.
            ThemeButton tbClose = new ThemeButton(this.picClose, "Close");
            ThemeButton tbSend = new ThemeButton(this.picSendReport, "<< Send Report >>");
            ThemeButton tbCancel = new ThemeButton(this.picCancel, "<< Cancel Report >>");

            picLogo.BackgroundImage = CustomTheme.GetCalnorixLogoImageSmallTransparentBlack();
            picLogo.BackgroundImageLayout = ImageLayout.Center;

            // wire events
            this.Load += new EventHandler(Form_CommissioningReportEmail_Load);
            this.Resize += new EventHandler(Form_CommissioningReportEmail_Resize);

            this.picClose.Click += new EventHandler(picClose_Click);
            this.picSendReport.Click += new EventHandler(picSendReport_Click);
            this.picCancel.Click += new EventHandler(picCancel_Click);

            // Checking a row wipes a leftover error message, such as "No battery string selected",
            // from the status bar.
            this.lstStrings.ItemCheck += new ItemCheckEventHandler(lstStrings_ItemCheck);
        }

        /// <summary>
        /// Sizes the columns and, outside the designer, loads the data model, the status images and
        /// the list rows.
        /// </summary>
        private void Form_CommissioningReportEmail_Load(object sender, EventArgs e)
        {
            // Runs the resize logic once so the columns fit the list before the user resizes
            // anything.
            Form_CommissioningReportEmail_Resize(this, EventArgs.Empty);

            // Skipped in the designer, where the system controller and theme images aren't there.
            if (null == this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)))
            {
                // Must be set before UpdateView, which calls FindAllStrings on it.
                m_vowMgr = SystemController.SystemControllerClass.Instance.VOW;
                // Rows are cleared before the image list is filled, so no row is drawn without its
                // image source.
                lstStrings.Items.Clear();

                // Adding these keys twice would throw, so this block relies on Load running once
                // per form instance.
                imageList1.Images.Add("string", CustomTheme.GetStringNode_DefaultSpriteImage());
                imageList1.Images.Add("incomplete", CustomTheme.GetStringStartupCompletionStateImage(CustomTheme.Enum_StringStartupCompletionState.enIncomplete));
                imageList1.Images.Add("complete", CustomTheme.GetStringStartupCompletionStateImage(CustomTheme.Enum_StringStartupCompletionState.enComplete));

                lstStrings.SmallImageList = imageList1;
                lstStrings.View = View.Details;

                // Fills the list and leaves the status bar at "ready", or shows the no-strings
                // error.
                UpdateView();
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Any error while sizing is only written to the debug output, so a resize never shows a
        /// popup.
        /// </summary>
        private void Form_CommissioningReportEmail_Resize(object sender, EventArgs e)
        {
            try
            {
                // The three columns share what is left after the Include column and 10 px.
                // Example: client width 485 and Include 60 give (485-60-10)*0.333 = 138 each.
                float flt = (lstStrings.ClientSize.Width - colInclude.Width) - 10;
                // The cast truncates and 0.333 is just under a third, so the three columns leave a
                // few pixels spare rather than forcing a horizontal scroll bar.
                int width = (int)(flt * 0.333f);

                // make each of the other three columns the same width
                colStatus.Width = width;
                colBattery.Width = width;
                colString.Width = width;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Closing the form asks the worker to cancel. It does not wait, and base.OnClosing is not
        /// called.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            picCancel_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Goes through OnClosing, which requests cancellation before the form closes.
        /// </summary>
        private void picClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Launches the worker thread to generate and send the report
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picSendReport_Click(object sender, EventArgs e)
        {
            // Runs the checks in order: connection, at least one string, data loaded, recipient
            // configured, operator confirmation and network check. It starts the worker only if
            // all of them pass.
            try
            {
                this.UpdateData();

                // UpdateData runs first, so the checked strings and backup choice are captured
                // even when a check below returns early.
                if (SystemControllerClass.Instance.bHardwareConnectioned != SystemControllerClass.EnumConnectionStatus.Connected)
                {
                    DisplayError("You are not connected to a hardware monitor", "Offline");
                    return;
                }

                // An empty selection, or an UpdateData that threw on its first row, stops here
                // with a popup and a status bar message.
                if (m_selectedStrings.Count < 1)
                {
                    DisplayError("Select one or more battery strings to include in the report", "No battery string selected");
                    return;
                }

                // Clears earlier messages before the remaining checks, which may set a new one.
                ClearStatusBar();

                // Reaching here already means online, so in effect only the populated flag is
                // tested.
                if ((SystemControllerClass.Instance.bHardwareConnectioned == SystemControllerClass.EnumConnectionStatus.Connected)
                    && !SystemControllerClass.Instance.bVowIsPopulated)
                {
                    DisplayError("Loading startup data, please wait and try again later.", "");
                    return;
                }

                // obtain the recipient email address
                Properties.Settings.Default.Reload();
                // Reload rereads the stored settings, so a recipient changed in the config is
                // picked up without a restart.
                m_emailRecipient = Properties.Settings.Default.CommissioningReportEMailRecipient;
                if (string.IsNullOrEmpty(m_emailRecipient))
                {
                    DisplayError("Application configuration error. No recipient email address was specified.", "config error");
                    return;
                }

                // check with the operator
                Form_ThemeMessageBox msgForm = new Form_ThemeMessageBox();
                msgForm.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                msgForm.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                msgForm.Text = "Note";
                msgForm.StatusText = string.Format("Generate a string commissioning report and send it to {0}?", m_emailRecipient);
                // Any answer but Yes, including closing the box, ends the send with no message.
                DialogResult ret = msgForm.ShowDialog(this);
                if (ret != DialogResult.Yes)
                {
                    return;
                }

                // make sure there is a network connection, if not, the report will sit in the outbox of the mail app
                bool isConnected = IsConnectedToNetwork();
                if (!isConnected)
                {
                    msgForm = new Form_ThemeMessageBox();
                    msgForm.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                    msgForm.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                    msgForm.Text = "Note";
                    msgForm.StatusText = "You are not connected to a network, the commissioning report will be placed in the outbox folder of your email application.  Continue?";
                    ret = msgForm.ShowDialog(this);
                    if (ret != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // A second click while the worker is busy does nothing.
                if (!m_backgroundThread.IsBusy)
                {
                    // Disables the selection and Send, enables Cancel and shows the bar at 0
                    // before the worker starts.
                    OnSendReportStarted();

                    // The context is set before RunWorkerAsync so ProgressChanged and
                    // RunWorkerCompleted are marshalled to this UI thread.
                    System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

                    // Returns at once. The rest of the flow goes through ProgressChanged and
                    // RunWorkerCompleted on this thread.
                    m_backgroundThread.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {

                // Errors during the checks are both traced and shown, with "Internal Error" on the
                // status bar.
                Debug.WriteLine(ex.ToString());
                DisplayError(ex.Message, "Internal Error");
            }
        }
        
        /// <summary>
        /// Checks whether the host name resolves to an address other than the loopback address.
        /// </summary>
        /// <returns></returns>
        private bool IsConnectedToNetwork()
        {
            // Only the first entry of AddressList is compared, and only against the IPv4 loopback
            // text. Any lookup exception counts as not connected.
            bool bIsConnected = true;

            try
            {
                string hostName = Dns.GetHostName(); // Retrive the Name of HOST
                IPHostEntry iphostentry = Dns.GetHostEntry(hostName);
                if (iphostentry.AddressList[0].ToString() == "127.0.0.1")
                {
                    bIsConnected = false;
                }
                else
                {
                    bIsConnected = true;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                bIsConnected = false;
            }

            return bIsConnected;
        }

        /// <summary>
        /// CancelAsync only raises CancellationPending. DoWork polls it between steps and then
        /// returns with e.Cancel set.
        /// </summary>
        private void picCancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_backgroundThread.CancelAsync();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                DisplayError(ex.Message, "Internal Error");
            }
        }
        /// <summary>
        /// ItemCheck fires before the checkbox changes, so NewValue holds the state being applied.
        /// Unchecking leaves the status bar alone.
        /// </summary>
        private void lstStrings_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                ClearStatusBar();
            }
        }
        #endregion

        #region UI Update
        /// <summary>
        /// The mirror of OnSendReportCompleted. Together they bracket each run, set at start on the
        /// UI thread and restored in RunWorkerCompleted.
        /// </summary>
        private void OnSendReportStarted()
        {
            this.Cursor = Cursors.WaitCursor;
            SetStatusText("please wait...");
            grp01.Enabled = false;
            picSendReport.Enabled = false;
            picCancel.Enabled = true;
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = true;
        }

        /// <summary>
        /// Restores the idle state whether the run ended normally, by cancel or by error.
        /// </summary>
        private void OnSendReportCompleted()
        {
            this.Cursor = Cursors.Default;
            SetStatusText("ready");
            grp01.Enabled = true;
            picSendReport.Enabled = true;
            picCancel.Enabled = false;
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = false;
        }
        /// <summary>
        /// Invalidate followed by Update repaints the label at once. Text set just before a long
        /// UI-thread action, such as the backup or mail send, is then visible while it runs.
        /// </summary>
        private void SetStatusText(string str)
        {
            statusStrip1.Items[1].Text = str;
            statusStrip1.Items[1].Invalidate();
            statusStrip1.Update();
        }
        /// <summary>
        /// Maps a worker stage to its status text. enUnknown falls through to "...", and
        /// enLastEnumValue hits the enSendEmail case because the two values are equal.
        /// </summary>
        string GetStateTransitionText(Enum_WorkerStates state)
        {
            string ret = @"...";
            switch (state)
            {
                case Enum_WorkerStates.enCreateLinkerBackup:
                    ret = @"Creating UXCM backup file...";
                    break;
                case Enum_WorkerStates.enCreateSourceReportFiles:
                    ret = @"Generating report data...";
                    break;
                case Enum_WorkerStates.enCreateFinalReportPDFs:
                    ret = @"Generating report file...";
                    break;
                case Enum_WorkerStates.enCreateZipFile:
                    ret = @"Generating report package file...";
                    break;
                case Enum_WorkerStates.enSendEmail:
                    ret = @"Sending report package file...";
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Sets the status bar to an empty string instead of "ready".
        /// </summary>
        private void ClearStatusBar()
        {
            SetStatusText(string.Empty);
        }

        /// <summary>
        /// An empty text skips its part, so either the status bar or the popup can be used alone.
        /// </summary>
        private void DisplayError(string popupText, string statusBarText)
        {
            if (statusBarText.Length > 0)
            {
                SetStatusText(statusBarText);
            }

            if (popupText.Length > 0)
            {
                Form_ThemeMessageBox msgForm = new Form_ThemeMessageBox();
                msgForm.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgForm.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                msgForm.Text = string.Empty;
                msgForm.StatusText = popupText;
                msgForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Rebuilds the list from all strings. An empty list is reported as an error through the
        /// catch and not rethrown.
        /// </summary>
        private void UpdateView()
        {
            // Lists every string with its battery name and commissioning state, then selects the
            // first row.
            try
            {
                picCancel.Enabled = false;
                // Returns the strings the list is built from. Each is later looked up again in the
                // worker by battery and string ID.
                List<StringBO> lstBO = m_vowMgr.FindAllStrings(false);

                lstStrings.Items.Clear();
                BatteryBO bat;
                CSelectStringData data;
                foreach (StringBO s in lstBO)
                {
                    data = new CSelectStringData();
                    data.BatteryID = s.Data.BatteryID;
                    bat = m_vowMgr.FindBatteryByID(s.Data.BatteryID);
                    // A string whose battery can't be found is still listed, with "n/a" as the
                    // battery name.
                    if (null != bat)
                    {
                        data.BatteryName = bat.Data.Name;
                    }
                    else
                    {
                        data.BatteryName = @"n/a";
                    }

                    data.StringID = s.Data.ID;
                    data.StringName = s.Data.Name;

                    // Only the Commissioned status counts as complete. Every other value shows as
                    // "Not Commissioned".
                    if (s.StartupEngineerData.CommissionedStatus == EnumStringCommissionedStatus.Commissioned)
                    {
                        data.Status = CSelectStringData.Enum_Status.enComplete;
                    }
                    else
                    {
                        data.Status = CSelectStringData.Enum_Status.enNotComplete;
                    }
                    AddToListBox(data);
                }

                // The exception is caught below, so the user sees the message as a popup with
                // "Internal Error" on the status bar.
                if (lstStrings.Items.Count < 1)
                {
                    throw new Exception("NO STRINGS HAVE BEEN ASSIGNED, YET. RUN BATTERY MONITOR CONFIGURATION WIZARD.");
                }

                // Selecting the first row only highlights it. Inclusion in the report depends on
                // the checkbox column.
                if (lstStrings.SelectedIndices.Count < 1)
                {
                    lstStrings.SelectedIndices.Add(0);
                }
                SetStatusText("ready");

                this.Invalidate();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                DisplayError(ex.Message, "Internal Error");
            }
        }

        /// <summary>
        /// Reads the checkbox and the checked rows into fields the worker uses. Every checked row
        /// must carry a CSelectStringData tag, or the list is left partly filled and an error is
        /// shown.
        /// </summary>
        private void UpdateData()
        {
            // The catch shows the error but does not rethrow, so picSendReport_Click goes on with
            // whatever was collected.
            try
            {
                m_includeBackup = chkIncludeBackup.Checked;
                // Cleared first so a second send reflects the current checks, not the ones from
                // the last run.
                m_selectedStrings.Clear();

                CSelectStringData s;
                foreach (ListViewItem li in lstStrings.CheckedItems)
                {
                    s = li.Tag as CSelectStringData;
                    if (null == s)
                    {
                        throw new Exception("tag property is null");
                    }

                    m_selectedStrings.Add(s);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                DisplayError(ex.Message, "Internal Error");
            }
        }
        /// <summary>
        /// Builds one row from the string data. The status image key is chosen from the same status
        /// that gives the text.
        /// </summary>
        private void AddToListBox(CSelectStringData dat)
        {
            // Column order matches the header: include placeholder, status, "Battery (id)" and
            // "String (id)".
            ListViewItem item = new ListViewItem(new string[] { " ", (dat.Status == CSelectStringData.Enum_Status.enComplete ? "Commissioned" : "Not Commissioned"), string.Format("{0} ({1})", dat.BatteryName, dat.BatteryID), string.Format("{0} ({1})", dat.StringName, dat.StringID) });
            // This Tag is the object UpdateData collects, so every row must get it.
            item.Tag = dat;
            if (dat.Status == CSelectStringData.Enum_Status.enComplete)
            {
                item.ImageKey = "complete";
            }
            else
            {
                item.ImageKey = "incomplete";
            }
            lstStrings.Items.Add(item);
        }

        /// <summary>
        /// On cancel only the aborted message is shown. Otherwise the message comes from the
        /// exception the worker stored in Result, or from e.Error.
        /// </summary>
        private void m_backgroundThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread once DoWork returns, whether it finished, was cancelled or
            // failed.
            string statusText = string.Empty;
            Exception ex = null;
            try
            {
                // Controls are restored before any message box, so the form is usable again when
                // the popup closes.
                OnSendReportCompleted();
                if (e.Cancelled)
                {
                    statusText = @"The commissioning report creation has been aborted" + Environment.NewLine;
                }
                else
                {
                    // Result is only read in the not-cancelled branch, because reading it on a
                    // cancelled run throws InvalidOperationException.
                    if (e.Result != null)
                    {
                        ex = e.Result as Exception;
                    }
                    if (null == ex)
                    {
                        ex = e.Error;
                    }

                    if (null != ex)
                    {
                        statusText += ex.Message;
                    }
                }
                if (statusText.Length > 0)
                {
                    // An empty status bar text makes DisplayError show only the popup.
                    DisplayError(statusText, string.Empty);
                }

            }
            catch (Exception exp)
            {
                // Errors here go only to the trace, because the controls were already restored or
                // the failure is in showing the message.
                Trace.WriteLine(exp.ToString());
            }
        }

        /// <summary>
        /// UI-thread dispatcher for the worker. UserState picks the action, and the finally always
        /// signals m_userInterruptEvent so the worker cannot stall, even if the action throws.
        /// </summary>
        private void m_backgroundThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // The handler that picks the action from UserState. A value that is not an
                // Enum_WorkerInterrupts throws, is caught below, and the worker is still released.
                Enum_WorkerInterrupts typ = (Enum_WorkerInterrupts)e.UserState;
                m_progressChangePercent = e.ProgressPercentage;
                // Values are clamped to the bar's range, because setting Value outside
                // Minimum..Maximum throws.
                if (m_progressChangePercent < toolStripProgressBar1.ProgressBar.Minimum)
                {
                    m_progressChangePercent = toolStripProgressBar1.ProgressBar.Minimum;
                }

                if (m_progressChangePercent > toolStripProgressBar1.ProgressBar.Maximum)
                {
                    m_progressChangePercent = toolStripProgressBar1.ProgressBar.Maximum;
                }

                // Every report moves the bar, including prompt, backup and mail reports, which
                // repeat the last percentage.
                toolStripProgressBar1.Value = m_progressChangePercent;
                toolStripProgressBar1.Invalidate();

                switch (typ)
                {
                    case Enum_WorkerInterrupts.enStateTransition:
                        {
                            // Reads m_currentState, which the worker set before reporting and
                            // cannot change until this handler releases it.
                            string textUpdate = GetStateTransitionText(m_currentState);
                            this.SetStatusText(textUpdate);
                        }
                        break;
                    case Enum_WorkerInterrupts.enProgressChange:
                        {
                            // With two strings this shows, for example, "Generating report data...
                            // (Battery B String S)", using the text the worker stored.
                            string textUpdate = string.Format(@"{0} ({1})", GetStateTransitionText(m_currentState), m_progressChangeText);
                            this.SetStatusText(textUpdate);
                        }
                        break;
                    case Enum_WorkerInterrupts.enUserPrompt:
                        {
                            Form_ThemeMessageBox msgForm = new Form_ThemeMessageBox();
                            msgForm.BoxType = m_userPromptType;
                            msgForm.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;
                            msgForm.Text = "Note";
                            // An empty prompt shows a placeholder instead of a blank box.
                            if (m_userPromptText.Length < 1) m_userPromptText = @"<!unknown!>";
                            msgForm.StatusText = m_userPromptText;
                            // ShowDialog blocks this handler, and so the worker, until the
                            // operator answers. The answer is then read by the worker after its
                            // WaitOne.
                            m_userPromptResult = msgForm.ShowDialog(this);
                            // The prompt type is reset after each prompt, so a later prompt that
                            // doesn't set one shows as plain status text.
                            m_userPromptType = Form_ThemeMessageBox.MsgBoxType.OK;
                        }
                        break;
                    case Enum_WorkerInterrupts.enLinkerBackup:
                        {
                            // The backup runs here on the UI thread against the default hardware.
                            // Only its OK or Cancel outcome is passed back to the worker.
                            bool res = m_linkerMod.LinkerBackup(m_vowMgr.FindDefaultHardware(), @"uxcm.bkup");
                            m_userPromptResult = (res ? DialogResult.OK : DialogResult.Cancel);
                        }
                        break;
                    case Enum_WorkerInterrupts.enSendEMail:
                        // The zip is attached by its bare name from the folder of the running
                        // assembly.
                        string workingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                        // send email
                        MAPI msmap = new MAPI();

                        // attachments...
                        msmap.AddAttachment(Path.Combine(workingDir, m_zipFileName));
                        // The backup path is combined with the assembly folder. If BackupFilePath
                        // is absolute, Path.Combine returns it unchanged.
                        if (m_includeBackup && File.Exists(m_linkerMod.BackupFilePath))
                        {
                            msmap.AddAttachment(Path.Combine(workingDir, m_linkerMod.BackupFilePath));
                        }

                        // A single To recipient, taken from settings at Send time.
                        msmap.AddRecipientTo(m_emailRecipient);
                        // The subject and body are the ones the worker built just before this
                        // report.
                        int ret = msmap.SendMailDirect(m_emailSubject, m_emailBody);
                        // Restores the current directory afterwards, because the mail send may
                        // change it and the zip pattern is relative.
                        Directory.SetCurrentDirectory(workingDir);

                        {
                            // notify user
                            Form_ThemeMessageBox msgForm = new Form_ThemeMessageBox();
                            msgForm.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;

                            // A MAPI return of 0 counts as sent. Any other value shows the
                            // failure text together with MAPI's last error.
                            if (ret == 0)
                            {
                                m_userPromptResult = DialogResult.OK;
                                msgForm.ICON = Form_ThemeMessageBox.IconEnum.ICON_OK;
                                m_userPromptText = @"String commissioning report successfully sent.";
                            }
                            else
                            {
                                m_userPromptResult = DialogResult.Cancel;
                                msgForm.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                                m_userPromptText = string.Format("Unable to send string commissioning report file: {0}", m_zipFileName) + Environment.NewLine;
                                m_userPromptText += @"Please provide a copy of the zip file to Calnorix." + Environment.NewLine;
                                m_userPromptText += msmap.GetLastError();
                            }

                            msgForm.Text = @"Note";
                            msgForm.StatusText = m_userPromptText;
                            // The result box is shown here before the worker is released, so the
                            // run ends only after the operator closes it.
                            msgForm.ShowDialog(this);
                        }


                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                DisplayError(ex.Message, "Internal Error");
            }
            finally
            {
                try
                {
                    m_userInterruptEvent.Set();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and must not touch controls. Each ReportProgress is followed
        /// by WaitOne, so the UI handler runs fully (it sets m_userInterruptEvent in its finally)
        /// before the worker goes on. Shared fields such as m_userPromptResult and
        /// m_progressChangeText are only safe to read or write because of this lock-step.
        /// </summary>
        private void m_backgroundThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Produces one data file per call for the string passed to it. Its DataFilePath and
            // LastErrorDescription are checked after each call.
            CStartup_StringValidationReportMod valRp = new CStartup_StringValidationReportMod();

            bool ret;

            // Track only files confirmed to exist. The outer finally deletes exactly these on
            // every exit path.
            List<string> dataFiles = new List<string>();
            List<string> pdfFiles = new List<string>();

            // Whole-percent value passed to ReportProgress. It changes only after a step
            // completes, so per-string detail reports repeat it.
            int progress = 0;
            try
            {
                // Progress denominator: 1 + N data files + N PDFs + zip + send + backup. For 2
                // strings that is 1+2+2+1+1+1 = 8, so the first step shows round(1/8*100) = 12%.
                float floatCount = 1;
                floatCount += m_selectedStrings.Count;  // 1 report data files generation, per string report key value data
                floatCount += m_selectedStrings.Count;  // 2 report pdf generation, per string report key value data
                floatCount += 1;                        // 3 zip file creation
                floatCount++;                           // 4 zip file sending (e-mail)
                floatCount++;                           // 5 linker backup file creation
                // The backup slot is counted whether or not a backup is requested. With one string
                // and no backup, the count is 6 and the first stage shows (int)round(2/6*100, 2) =
                // 33.
                float floatProgress = 1;                // linker backup file creation

                // #1, #2
                m_userInterruptEvent.Reset();
                // Reset drops the signal the event was built with, so the first WaitOne really
                // waits for the handler.
                ret = true;

                if (m_includeBackup)
                {
                    m_currentState = Enum_WorkerStates.enCreateLinkerBackup;

                    // The (int) cast drops the two decimals Math.Round keeps, so the bar only ever
                    // sees whole percents.
                    progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);

                    m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enStateTransition);
                    // Blocks until the handler has shown the "Creating UXCM backup file..." text.
                    m_userInterruptEvent.WaitOne();

                    // The backup itself runs on the UI thread inside the enLinkerBackup handler.
                    // Its outcome comes back as OK or Cancel in m_userPromptResult.
                    m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enLinkerBackup);
                    m_userInterruptEvent.WaitOne();
                    // The handler maps a true LinkerBackup result to OK and anything else to
                    // Cancel.
                    ret = (m_userPromptResult == DialogResult.OK);
                    if (!ret)
                    {
                        // A failed backup only puts its error text on the status bar. Whether to
                        // go on is decided by the file check below.
                        m_progressChangeText = m_linkerMod.LastErrorDescription;
                        m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enProgressChange);
                        m_userInterruptEvent.WaitOne();
                    }
                }

                // Checked apart from the backup call's result. A missing backup file is offered to
                // the user as a continue-or-abort choice, and anything but Yes ends the run as
                // cancelled.
                if (m_includeBackup)
                {
                    if (!File.Exists(m_linkerMod.BackupFilePath))
                    {
                        m_userPromptText = @"Backup progress ended unexpectedly, continue sending report anyway?" + Environment.NewLine;
                        m_userPromptText += m_linkerMod.LastErrorDescription;

                        m_userPromptType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                        m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enUserPrompt);
                        m_userInterruptEvent.WaitOne();
                        if (m_userPromptResult != DialogResult.Yes)
                        {
                            // Setting e.Cancel makes RunWorkerCompleted show the aborted message.
                            // The finally still runs, but nothing has been created yet.
                            e.Cancel = true;
                            return;
                        }
                    }
                }

                // From here floatProgress counts finished steps. With one string and a count of 6,
                // it is 2 now, 3 after the data file, 4 after the PDF, 5 after the zip and 6 after
                // the mail.
                floatProgress++;

                // Cancellation is only polled between steps. A PDF export, zip or mail send
                // already running is not interrupted.
                if (m_backgroundThread.CancellationPending)
                {
                    // cancelling
                    e.Cancel = true;
                    return;
                }

                // Set before the report so the handler's text names this stage.
                m_currentState = Enum_WorkerStates.enCreateSourceReportFiles;

                progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);

                m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enStateTransition);
                m_userInterruptEvent.WaitOne();

                // get customer name for report name
                CustomerBO cust = m_vowMgr.FindCustomer();
                string customerName = string.Empty;
                // Up to 15 characters, trimmed, of the customer name go into every file name. An
                // empty name leaves file names starting with "-".
                if (null != cust && null!=cust.Data.Name)
                {
                    if (cust.Data.Name.Length > 15)
                        customerName = cust.Data.Name.Substring(0, 15).Trim();
                    else
                        customerName = cust.Data.Name.Trim();
                }

                // get uxcm serial for report name
                HardwareBO hw = m_vowMgr.FindDefaultHardware();
                // No default hardware leaves the serial empty in every file name, the zip name and
                // the subject.
                string uxcmSerial = string.Empty;
                if (null!=hw)
                    uxcmSerial = hw.Data.SerialNumber;

                // inits
                string batId = string.Empty;
                string strId = string.Empty;

                foreach (CSelectStringData strDat in m_selectedStrings)
                {
                    m_progressChangeText = string.Format(@"Battery {0} String {1}", strDat.BatteryName, strDat.StringName);
                    m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enProgressChange);
                    m_userInterruptEvent.WaitOne();

                    // A cancel is noticed before each string, after the text report has been
                    // answered.
                    if (m_backgroundThread.CancellationPending)
                    {
                        // cancelling
                        e.Cancel = true;
                        return;
                    }

                    // A string that no longer exists in the model fails the whole run through the
                    // outer catch.
                    StringBO str = m_vowMgr.FindBatteryString(strDat.BatteryID, strDat.StringID);
                    if (null == str)
                    {
                        throw new Exception("battery string object is null");
                    }

                    m_progressChangeText = string.Format(@"Battery {0} String {1}", strDat.BatteryName, strDat.StringName);
                    m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enProgressChange);
                    m_userInterruptEvent.WaitOne();

                    // A false result turns LastErrorDescription into the run's error message,
                    // shown by RunWorkerCompleted.
                    ret = valRp.GenerateStringValidationReportData(str, null, null);
                    if (!ret)
                    {
                        throw new Exception(valRp.LastErrorDescription);
                    }
                    // A true result is not trusted alone. The data file must exist as well.
                    if (!File.Exists(valRp.DataFilePath))
                    {
                        throw new Exception(@"unable to create string report file");
                    }

                    // rename
                    string filePathSrc = valRp.DataFilePath;

                    // Only the low byte of the string ID goes into the file name. IDs that differ
                    // only above bit 7 map to the same name and overwrite each other's file.
                    ushort strId16 = (ushort)(strDat.StringID & 0xFF);

                    // batId is the full battery ID, while strId is the masked low byte used in the
                    // file name.
                    batId = strDat.BatteryID.ToString();
                    strId = strId16.ToString();

                    // Example: "Acme-SN123-StringCommission_4_2.ext" for battery 4, string 2, in
                    // the folder of the generated data file.
                    string filePathDst = string.Format(@"{0}_{1}_{2}{3}", Path.Combine(Path.GetDirectoryName(filePathSrc), customerName + @"-" + uxcmSerial + @"-StringCommission"), strDat.BatteryID, strId16, Path.GetExtension(filePathSrc));

                    // File.Move throws if the target exists, so an earlier file of the same name
                    // is deleted first.
                    if (File.Exists(filePathDst)) File.Delete(filePathDst);
                    // Source and target share a folder, so the move acts as a rename.
                    File.Move(filePathSrc, filePathDst);

                    if (File.Exists(filePathDst))
                    {
                        // Only a file confirmed at its new name is recorded for PDF export and
                        // cleanup.
                        dataFiles.Add(filePathDst);
                    }
                    else
                    {
                        throw new Exception(@"unable to rename string report file");
                    }

                    floatProgress++;
                    progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);
                }

                // With one string and no backup, floatProgress is 3 here, so this stage opens at
                // (int)round(3/6*100, 2) = 50.
                m_currentState = Enum_WorkerStates.enCreateFinalReportPDFs;

                progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);

                m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enStateTransition);
                m_userInterruptEvent.WaitOne();

                // Filled by CreateReportHostInstance. It stays null if that call throws, and the
                // finally then skips the destroy.
                Process proc = null;
                // The report host process is destroyed in the finally, even when export fails or a
                // cancel returns from inside the loop.
                try
                {
                    // create report instance
                    m_rptRunner = CReportHostController.CreateReportHostInstance(out proc);

                    // run report aggregate file
                    string src;
                    for (int i = 0; i < dataFiles.Count; i++)
                    {
                        // One PDF per renamed data file, in the order the strings were processed.
                        src = dataFiles[i];
                        m_progressChangeText = string.Format(@"PDF from-> {0}", Path.GetFileNameWithoutExtension(src));
                        m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enProgressChange);
                        m_userInterruptEvent.WaitOne();

                        if (m_backgroundThread.CancellationPending)
                        {
                            // cancelling
                            e.Cancel = true;
                            return;
                        }

                        // The PDF is named after its data file, so the zip pattern below is
                        // expected to match each one.
                        string pdfFile = Path.Combine(Path.GetDirectoryName(src), string.Format(@"{0}.pdf", Path.GetFileNameWithoutExtension(src)));
                        // A stale PDF of the same name is removed first, so the Exists check after
                        // the export proves a new file was written.
                        if (File.Exists(pdfFile)) File.Delete(pdfFile);
                        m_rptRunner.ExportToPDF_StringValidation(src, pdfFile);

                        if (File.Exists(pdfFile))
                        {
                            pdfFiles.Add(pdfFile);
                        }
                        else
                        {
                            // A missing PDF fails the run. Files already in dataFiles and pdfFiles
                            // are still deleted by the outer finally.
                            throw new Exception(@"Unable to export report to pdf " + pdfFile);
                        }
                        floatProgress++;
                        progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    // Rethrown after tracing so the outer catch stores it in e.Result. The host
                    // process is destroyed first.
                    throw;
                }
                finally
                {
                    // destroy instance
                    if (null != proc)
                    {
                        // Destroys the process created for this run.
                        CReportHostController.DestroyReportHostInstance(proc);
                    }
                }

                // create zip file
                m_zipFileName = customerName + @"-" + uxcmSerial + @"-StringCommission";
                // The battery/string suffix is only added for a single string. batId and strId
                // then hold that string's values from the last pass of the loop.
                if (m_selectedStrings.Count == 1)
                {
                    // With one string, battery 4 and string 2, the name is
                    // customer-serial-StringCommission-4_2.zip. With more strings the suffix is
                    // left out.
                    m_zipFileName += @"-" + batId + @"_" + strId;
                }
                m_zipFileName += @".zip";
                
                // Set before the cancel check, so the status bar shows the zip stage even if the
                // run stops here.
                m_currentState = Enum_WorkerStates.enCreateZipFile;

                progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);

                m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enStateTransition);
                m_userInterruptEvent.WaitOne();

                if (m_backgroundThread.CancellationPending)
                {
                    // cancelling
                    e.Cancel = true;
                    return;
                }

                // write the zip file
                string filesPattern = string.Format(@"{0}*.pdf", customerName);
                m_progressChangeText = string.Format(@"ZIP from-> {0}", filesPattern);
                m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enProgressChange);
                m_userInterruptEvent.WaitOne();

                GalmeRix.CalnorixZip alberzip = new CalnorixZip();
                // Writes m_zipFileName, which the mail handler then attaches. The zip is not in
                // dataFiles or pdfFiles, so cleanup keeps it.
                alberzip.ZipFiles(filesPattern, m_zipFileName, true, m_zipFilePwd);

                // With one string the zip step brings floatProgress to 5, shown as
                // (int)round(5/6*100, 2) = 83.
                floatProgress++;
                progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);

                m_currentState = Enum_WorkerStates.enSendEmail;
                m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enStateTransition);
                m_userInterruptEvent.WaitOne();

                // The last cancel check. Once the mail report is sent the run can no longer be
                // cancelled.
                if (m_backgroundThread.CancellationPending)
                {
                    // cancelling
                    e.Cancel = true;
                    return;
                }

                // send email
                try
                {
                    // The customer name is already cut to 15 characters, and the serial may be
                    // empty.
                    m_emailSubject = customerName + @", " + uxcmSerial + @", String Commissioning Report";
                    m_emailBody = @"String Commissioning Report files attached";

                    // Without default hardware the body is only the single attachment line,
                    // without a final period or the user, machine, IP and serial lines.
                    HardwareBO hd = m_vowMgr.FindDefaultHardware();
                    if (null != hd)
                    {
                        m_emailBody += string.Format(@".{0}", Environment.NewLine);
                        m_emailBody += string.Format(@"{0}", Environment.NewLine);
                        m_emailBody += string.Format(@"User: {0}.{1}", Environment.UserName, Environment.NewLine);
                        m_emailBody += string.Format(@"Machine: {0}.{1}", Environment.MachineName, Environment.NewLine);
                        m_emailBody += string.Format(@"UXCM IP: {0}.{1}", hd.CurrentSessionInfo.NetworkAddress, Environment.NewLine);
                        m_emailBody += string.Format(@"UXCM Serial #: {0}.{1}", hd.Data.SerialNumber, Environment.NewLine);
                    }
                    
                    // The mail is sent on the UI thread through MAPI. The handler sets
                    // m_userPromptResult to OK or Cancel, and that ends up in ret.
                    m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enSendEMail);
                    // The handler builds and sends the mail and shows the result box before this
                    // wait returns.
                    m_userInterruptEvent.WaitOne();

                    ret = (m_userPromptResult == DialogResult.OK);

                    floatProgress++;
                    progress = (int)Math.Round((float)((floatProgress / floatCount) * 100), 2);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    throw;
                }

                // The bar is forced to 100 at the end, whatever the float sum reached.
                progress = 100;
                // The handler joins the send-stage text with the last progress text, so the bar
                // ends at 100 and the status keeps the last detail.
                m_backgroundThread.ReportProgress(progress, Enum_WorkerInterrupts.enProgressChange);
                m_userInterruptEvent.WaitOne();
            }
            catch (Exception exp)
            {
                // Errors are passed back through e.Result rather than rethrown. RunWorkerCompleted
                // looks at Result before Error.
                Debug.WriteLine(exp.ToString());
                // Only the exception is stored. RunWorkerCompleted shows its Message, not the
                // stack.
                e.Result = exp;
            }
            finally
            {
                // The data files and PDFs are deleted on every exit path, including cancel and
                // error. The zip and the backup file are kept for the mail.
                try
                {
                    // cleanup
                    for (int i = 0; i < dataFiles.Count; i++)
                    {
                        // Runs after a cancel or an error too, so no per-string data file stays on
                        // disk.
                        File.Delete(dataFiles[i]);
                    }

                    for (int i = 0; i < pdfFiles.Count; i++)
                    {
                        // PDFs are removed after the zip holds them, and on failure any partial
                        // set is removed as well.
                        File.Delete(pdfFiles[i]);
                    }

                }
                catch (Exception e2)
                {
                    Debug.WriteLine(e2.ToString());
                }
            }
        }

        #endregion
    }
}
