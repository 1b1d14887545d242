/*
 * Defines a window filled by an ActiveReports viewer, docked to the whole 792 by 566 client area
 * and centered on screen, with no icon and no taskbar entry.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Viewer;




namespace BDSUReportGenerator
{
    internal class frmReportViewer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Internal, so other code in this assembly can hand a report or document to the viewer
        /// after it constructs the form.
        /// </summary>
        internal DataDynamics.ActiveReports.Viewer.Viewer viewer1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

        public frmReportViewer()
        {
            InitializeComponent();

        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            viewer1 = new DataDynamics.ActiveReports.Viewer.Viewer();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            SuspendLayout();
            // 
            // viewer1
            // 
            viewer1.AutoSize = true;
            viewer1.BackColor = System.Drawing.SystemColors.Control;
            viewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            viewer1.Location = new System.Drawing.Point(0, 0);
            viewer1.Name = "viewer1";
            viewer1.ReportViewer.CurrentPage = 0;
            viewer1.ReportViewer.MultiplePageCols = 3;
            viewer1.ReportViewer.MultiplePageRows = 2;
            viewer1.ReportViewer.RulerVisible = false;
            viewer1.ReportViewer.ViewType = DataDynamics.ActiveReports.Viewer.ViewType.Normal;
            viewer1.Size = new System.Drawing.Size(792, 566);
            viewer1.TabIndex = 0;
            viewer1.TableOfContents.Text = "Table Of Contents";
            viewer1.TableOfContents.Width = 200;
            viewer1.Toolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            // 
            // frmReportViewer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(792, 566);
            Controls.Add(viewer1);
            Name = "frmReportViewer";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Report";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

    }



}
