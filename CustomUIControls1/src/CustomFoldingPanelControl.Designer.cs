namespace CustomUIControls1
{
    partial class CustomFoldingPanelControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFoldingPanelControl));
            this.btnExpandCollapse = new System.Windows.Forms.Button();
            this.btnTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.btnImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // btnExpandCollapse
            // 
            this.btnExpandCollapse.BackColor = System.Drawing.Color.Transparent;
            this.btnExpandCollapse.FlatAppearance.BorderSize = 0;
            this.btnExpandCollapse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExpandCollapse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExpandCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExpandCollapse.ImageIndex = 0;
            this.btnExpandCollapse.Location = new System.Drawing.Point(17, 21);
            this.btnExpandCollapse.Margin = new System.Windows.Forms.Padding(0);
            this.btnExpandCollapse.Name = "btnExpandCollapse";
            this.btnExpandCollapse.Size = new System.Drawing.Size(22, 20);
            this.btnExpandCollapse.TabIndex = 0;
            this.btnTooltip.SetToolTip(this.btnExpandCollapse, "Expand / Collapse");
            this.btnExpandCollapse.UseMnemonic = false;
            this.btnExpandCollapse.UseVisualStyleBackColor = false;
            this.btnExpandCollapse.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.btnExpandCollapse.Click += new System.EventHandler(this.btnOnCollapseExpand);
            this.btnExpandCollapse.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnBtnMouseDown);
            this.btnExpandCollapse.Enter += new System.EventHandler(this.OnBtnEnter);
            this.btnExpandCollapse.MouseHover += new System.EventHandler(this.OnMouseHover);
            this.btnExpandCollapse.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBtnMouseUp);
            // 
            // btnTooltip
            // 
            this.btnTooltip.AutoPopDelay = 5000;
            this.btnTooltip.InitialDelay = 200;
            this.btnTooltip.IsBalloon = true;
            this.btnTooltip.ReshowDelay = 100;
            this.btnTooltip.ShowAlways = true;
            this.btnTooltip.ToolTipTitle = "Action";
            // 
            // btnImageList
            // 
            this.btnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("btnImageList.ImageStream")));
            this.btnImageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.btnImageList.Images.SetKeyName(0, "colapse_highlighted.bmp");
            this.btnImageList.Images.SetKeyName(1, "colapse_pressed.bmp");
            this.btnImageList.Images.SetKeyName(2, "expand_highlighted.bmp");
            this.btnImageList.Images.SetKeyName(3, "expand_pressed.bmp");
            // 
            // CustomFoldingPanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExpandCollapse);
            this.DoubleBuffered = true;
            this.Name = CustomFoldingPanelControl.publicNameType;
            this.Size = new System.Drawing.Size(280, 97);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.Enter += new System.EventHandler(this.OnEnter);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
