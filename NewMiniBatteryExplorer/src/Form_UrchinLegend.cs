/*
 * Shows a small legend window: a themed legend picture beside "Bar Chart" and "Trend Parameter"
 * captions, with red, green and gold swatches labelled Over, Nominal and Under. The constructor
 * builds the controls through InitializeComponent, then takes the form background, the caption
 * colors and the legend image from CustomTheme.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer
{
	/// <summary>
	/// Summary description for Form_UrchinLegend.
	/// </summary>
	public class Form_UrchinLegend : System.Windows.Forms.Form
	{
		/// <summary>
		/// The theme's legend image is set as this box's BackgroundImage rather than its Image.
		/// </summary>
		private System.Windows.Forms.PictureBox picLegend;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label under;
		private System.Windows.Forms.Label nominal;
		private System.Windows.Forms.Label over;
		/// <summary>
		/// Each swatch lines up with the text label at the same height: red with Over at 120, green
		/// with Nominal at 140, gold with Under at 160.
		/// </summary>
		private System.Windows.Forms.Label labelyellow;
        private System.Windows.Forms.Label labelgreen;
		private System.Windows.Forms.Label labelred;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Theme values are applied after InitializeComponent, which would otherwise overwrite them
		/// with the designer settings.
		/// </summary>
		public Form_UrchinLegend()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
			// my visible parts
			label1.ForeColor = CustomTheme.GetCurrentFontColor();
			// Only the two captions take the theme font color; Over, Nominal and Under keep the
			// white set in InitializeComponent.
			label2.ForeColor = CustomTheme.GetCurrentFontColor();
            // The legend image comes from the current theme.
            picLegend.BackgroundImage = CustomTheme.GetUrhinLengendImage(); 
			// Resets the picture to the same 120 by 100 size the designer gives it.
			picLegend.Width = 120;
			picLegend.Height = 100;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are freed only on an explicit Dispose, not from the finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_UrchinLegend));
            this.picLegend = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.under = new System.Windows.Forms.Label();
            this.nominal = new System.Windows.Forms.Label();
            this.over = new System.Windows.Forms.Label();
            this.labelyellow = new System.Windows.Forms.Label();
            this.labelgreen = new System.Windows.Forms.Label();
            this.labelred = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picLegend)).BeginInit();
            this.SuspendLayout();
            // 
            // picLegend
            // 
            this.picLegend.Location = new System.Drawing.Point(0, 4);
            this.picLegend.Name = "picLegend";
            this.picLegend.Size = new System.Drawing.Size(120, 100);
            this.picLegend.TabIndex = 0;
            this.picLegend.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(122, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Trend Parameter";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(126, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Bar Chart";
            // 
            // under
            // 
            this.under.AutoSize = true;
            this.under.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.under.ForeColor = System.Drawing.Color.White;
            this.under.Location = new System.Drawing.Point(75, 160);
            this.under.Name = "under";
            this.under.Size = new System.Drawing.Size(36, 13);
            this.under.TabIndex = 11;
            this.under.Text = "Under";
            this.under.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nominal
            // 
            this.nominal.AutoSize = true;
            this.nominal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nominal.ForeColor = System.Drawing.Color.White;
            this.nominal.Location = new System.Drawing.Point(75, 140);
            this.nominal.Name = "nominal";
            this.nominal.Size = new System.Drawing.Size(45, 13);
            this.nominal.TabIndex = 10;
            this.nominal.Text = "Nominal";
            this.nominal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // over
            // 
            this.over.AutoSize = true;
            this.over.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.over.ForeColor = System.Drawing.Color.White;
            this.over.Location = new System.Drawing.Point(75, 120);
            this.over.Name = "over";
            this.over.Size = new System.Drawing.Size(30, 13);
            this.over.TabIndex = 9;
            this.over.Text = "Over";
            this.over.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelyellow
            // 
            this.labelyellow.BackColor = System.Drawing.Color.Gold;
            this.labelyellow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelyellow.ForeColor = System.Drawing.Color.DimGray;
            this.labelyellow.Location = new System.Drawing.Point(49, 160);
            this.labelyellow.Name = "labelyellow";
            this.labelyellow.Size = new System.Drawing.Size(16, 16);
            this.labelyellow.TabIndex = 8;
            // 
            // labelgreen
            // 
            this.labelgreen.BackColor = System.Drawing.Color.LawnGreen;
            this.labelgreen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelgreen.ForeColor = System.Drawing.Color.DimGray;
            this.labelgreen.Location = new System.Drawing.Point(49, 140);
            this.labelgreen.Name = "labelgreen";
            this.labelgreen.Size = new System.Drawing.Size(16, 16);
            this.labelgreen.TabIndex = 7;
            // 
            // labelred
            // 
            this.labelred.BackColor = System.Drawing.Color.Red;
            this.labelred.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelred.ForeColor = System.Drawing.Color.DimGray;
            this.labelred.Location = new System.Drawing.Point(49, 120);
            this.labelred.Name = "labelred";
            this.labelred.Size = new System.Drawing.Size(16, 16);
            this.labelred.TabIndex = 6;
            // 
            // Form_UrchinLegend
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.under, this.nominal, this.over, this.labelyellow, this.labelgreen, this.labelred,
                this.label2, this.label1, this.picLegend});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_UrchinLegend";
            ((System.ComponentModel.ISupportInitialize)(this.picLegend)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
