/*
 * A themed dialog that shows a message, an icon and up to four picture-box buttons, and returns a
 * DialogResult. The constructor builds the controls, wraps each picture box in a ThemeButton,
 * applies CustomTheme colors and fills a three-entry table of captions and results that the OK,
 * CANCEL_OK and YES_NO box types index as 0, 1 and 2. Callers set BoxType to pick the visible
 * buttons and their captions, and then may call ChangeButtonCaptions, which acts on whatever
 * BoxType is current at that time. A click on any button goes through OnClick1 to SetResult.
 * SetResult reads the table row for the current box type and picks the result by whether btn1 was
 * pressed, and then the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomUIControls1
{
    public class Form_ThemeMessageBox : System.Windows.Forms.Form
    {
        #region ---icon type---

        /// <summary>
        /// Each value selects which CustomTheme image the ICON setter puts on the icon picture box.
        /// </summary>
        public enum IconEnum
        {
            ICON_INFORMATION = 0,
            ICON_EXCLAMATION,
            ICON_ERROR,
            ICON_OK
        } ;
        #endregion

        #region ---messagebox type---
        /// <summary>
        /// OK, CANCEL_OK and YES_NO match rows 0, 1 and 2 of _ButtonInfo; NOBUTTONS has no row, and
        /// the BoxType setter hides every button for it.
        /// </summary>
        public enum MsgBoxType
        {
            OK = 0,
            CANCEL_OK,
            YES_NO,
            NOBUTTONS
        } ;
        #endregion

        #region ---message structure---
        /// <summary>
        /// One row of the caption and result table: Caption1/Option1 belong to btn1, the rightmost
        /// button at x=352, and Caption2/Option2 to btn2 to its left; the shorter constructors fill
        /// unused slots with "" and DialogResult.None.
        /// </summary>
        public struct ButtonInfo
        {
            public MsgBoxType _bType;
            public string Caption1;
            public string Caption2;
            public string Caption3;
            public string Caption4;
            public System.Windows.Forms.DialogResult Option1;
            public System.Windows.Forms.DialogResult Option2;
            public System.Windows.Forms.DialogResult Option3;
            public System.Windows.Forms.DialogResult Option4;
            public ButtonInfo(MsgBoxType bType,
                string caption1, string caption2,
                System.Windows.Forms.DialogResult option1,
                System.Windows.Forms.DialogResult option2)
            {
                _bType = bType;
                Caption1 = caption1;
                Caption2 = caption2;
                Caption3 = "";
                Caption4 = "";
                Option1 = option1;
                Option2 = option2;
                Option3 = System.Windows.Forms.DialogResult.None;
                Option4 = System.Windows.Forms.DialogResult.None;
            }

            public ButtonInfo(MsgBoxType bType,
                 string caption1, string caption2, string caption3,
                 System.Windows.Forms.DialogResult option1,
                 System.Windows.Forms.DialogResult option2,
                 System.Windows.Forms.DialogResult option3)
            {
                _bType = bType;
                Caption1 = caption1;
                Caption2 = caption2;
                Caption3 = caption3;
                Caption4 = "";
                Option1 = option1;
                Option2 = option2;
                Option3 = option3;
                Option4 = System.Windows.Forms.DialogResult.None;
            }

            public ButtonInfo(MsgBoxType bType,
                 string caption1, string caption2, string caption3, string caption4,
                 System.Windows.Forms.DialogResult option1,
                 System.Windows.Forms.DialogResult option2,
                 System.Windows.Forms.DialogResult option3,
                 System.Windows.Forms.DialogResult option4)
            {
                _bType = bType;
                Caption1 = caption1;
                Caption2 = caption2;
                Caption3 = caption3;
                Caption4 = caption4;
                Option1 = option1;
                Option2 = option2;
                Option3 = option3;
                Option4 = option4;
            }
        }
        #endregion

        #region === class members /  components ===
        IconEnum _IconType = IconEnum.ICON_INFORMATION;
        /// <summary>
        /// The default CANCEL_OK matches the constructor's initial "Cancel"/"Ok" captions and
        /// hidden btn3/btn4, so a box shown without setting BoxType already has consistent buttons
        /// and results.
        /// </summary>
        MsgBoxType _BoxType = MsgBoxType.CANCEL_OK;
        private System.Windows.Forms.GroupBox group;
        private System.Windows.Forms.PictureBox btn3;
        private System.Windows.Forms.PictureBox btn2;
        private System.Windows.Forms.PictureBox btn1;
        private System.Windows.Forms.PictureBox btn4;
        private System.Windows.Forms.PictureBox icon;
        private System.Windows.Forms.TextBox txtStatus;
        /// <summary>
        /// Only the BoxType setter, ChangeButtonCaptions and SetResult read or write it; captions
        /// written by ChangeButtonCaptions stay in the row, so a later BoxType assignment reuses
        /// them.
        /// </summary>
        private ButtonInfo[] _ButtonInfo;
        private ThemeButton btn1Theme;
        private ThemeButton btn2Theme;
        private ThemeButton btn3Theme;
        private ThemeButton btn4Theme;

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        #endregion
        
        #region === ctors and disposer ===

        public Form_ThemeMessageBox()
        {
            // Must run first: every following line touches controls that InitializeComponent
            // creates.
            InitializeComponent();

            icon.Width = 48;
            icon.Height = 48;
            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            txtStatus.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            txtStatus.ForeColor = CustomTheme.GetCurrentFontColor();
            group.ForeColor = CustomTheme.GetCurrentFontColor();

            // theme buttons
            txtStatus.WordWrap = true;
            // btn1 carries the negative caption and btn2 the affirmative one, the same order the
            // table rows use.
            btn1Theme = new ThemeButton(btn1, "Cancel");
            btn2Theme = new ThemeButton(btn2, "Ok");
            btn3Theme = new ThemeButton(btn3, "");
            btn4Theme = new ThemeButton(btn4, "");
            // SetResult tells btn1 apart from the others by these names, so they must stay equal
            // to the literal "btn1" it compares against.
            btn1Theme.Name = "btn1";
            btn2Theme.Name = "btn2";
            btn3Theme.Name = "btn3";
            btn4Theme.Name = "btn4";
            btn3.Visible = false;
            btn4.Visible = false;

            // Goes through the ICON setter so the information image is shown even if the caller
            // never sets ICON.
            ICON = IconEnum.ICON_INFORMATION;

            // The OK row repeats DialogResult.OK as Option2, but SetResult only ever reads Option1
            // for that type.
            _ButtonInfo = new ButtonInfo[3] {
                 new ButtonInfo(MsgBoxType.OK, "Ok", "", DialogResult.OK, DialogResult.OK),
                 new ButtonInfo(MsgBoxType.CANCEL_OK, "Cancel", "Ok", DialogResult.Cancel, DialogResult.OK),
                 new ButtonInfo(MsgBoxType.YES_NO, "No", "Yes", DialogResult.No, DialogResult.Yes)
           } ;
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                { components.Dispose(); }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region --- property/interface ---

        public string StatusText
        {
            get { return this.txtStatus.Text; }		// get current text
            // Appends instead of replacing. Assigning "" clears the box and still appends an empty
            // line. When the existing text is longer than 512 characters it is cleared first, so
            // setting "x" on 600 characters leaves just "x\r\n".
            set
            {	// append some text
                if (value == "") txtStatus.Text = "";		// clear to allow reset e.g redraw restore
                if (txtStatus.Text.Length > 512) txtStatus.Text = "";	// guard against overflow / need large capacity ?
                txtStatus.AppendText(value + "\r\n");		// add value and line break
                txtStatus.Update();
                txtStatus.Invalidate();
            }
        }

        public int StatusTextBoxHeight
        {
            get { return txtStatus.Height; }
            set
            {
                // Keeps the group's margin around the text box: the designer sizes give 73 - 48 =
                // 25, so setting 100 makes the group 125 high.
                int _diff = group.Height - txtStatus.Height;	// diff for later adjustment
                txtStatus.Height = value;
                group.Height = value + _diff;
            }
        }

        public Form_ThemeMessageBox.IconEnum ICON
        {
            // Write-only. The default branch falls back to the information image for values cast
            // from outside the enum.
            set
            {
                _IconType = value;
                this.icon.BackgroundImageLayout = ImageLayout.Center;
                switch (_IconType)
                {
                    case IconEnum.ICON_OK: this.icon.BackgroundImage = CustomTheme.GetOKImage(); break;
                    case IconEnum.ICON_INFORMATION: this.icon.BackgroundImage = CustomTheme.GetIconInformationImage(); break;
                    case IconEnum.ICON_EXCLAMATION: this.icon.BackgroundImage = CustomTheme.GetIconExclamationImage(); break;
                    case IconEnum.ICON_ERROR: this.icon.BackgroundImage = CustomTheme.GetERRORImage(); break;
                    default: this.icon.BackgroundImage = CustomTheme.GetIconInformationImage(); break;
                }
                icon.Update();
                this.Invalidate(true);
            }
        }

        // MsgBoxType.OK, MsgBoxType.YES_NO, MsgBoxType.CANCEL_OK, MsgBoxType.NOBUTTONS
        public Form_ThemeMessageBox.MsgBoxType BoxType
        {
            // Sets captions from the table row for the new type. It only ever hides buttons and
            // never makes one visible, so a button hidden by an earlier assignment stays hidden.
            set
            {
                _BoxType = value;
                switch (_BoxType)
                {
                    case MsgBoxType.OK:
                        btn1Theme.Text = _ButtonInfo[0].Caption1;
                        btn2Theme.Text = "";
                        btn3Theme.Text = "";
                        btn4Theme.Text = "";
                        btn2.Visible = false;
                        btn3.Visible = false;
                        btn4.Visible = false;
                        break;
                    case MsgBoxType.CANCEL_OK:
                        btn1Theme.Text = _ButtonInfo[1].Caption1;
                        btn2Theme.Text = _ButtonInfo[1].Caption2;
                        btn3Theme.Text = "";
                        btn4Theme.Text = "";
                        btn3.Visible = false;
                        btn4.Visible = false;
                        break;
                    case MsgBoxType.YES_NO:
                        btn1Theme.Text = _ButtonInfo[2].Caption1;
                        btn2Theme.Text = _ButtonInfo[2].Caption2;
                        btn3Theme.Text = "";
                        btn4Theme.Text = "";
                        btn3.Visible = false;
                        btn4.Visible = false;
                        break;
                    case MsgBoxType.NOBUTTONS:
                        btn1.Visible = false;
                        btn2.Visible = false;
                        btn3.Visible = false;
                        btn4.Visible = false;
                        break;
                }
                this.Update();
                this.Invalidate(true);

            }
        }

        // does not change button name (this is handled through member)
        public void ChangeButtonCaptions(string[] astrCaptions)
        {
            // An empty array changes nothing. The box type must be set before this call, because
            // the captions go to the row of the current type.
            if (astrCaptions.Length < 1)
                return;
            switch (_BoxType)
            {
                case MsgBoxType.OK:
                    // The OK type uses only the first element; any further elements are ignored.
                    _ButtonInfo[0].Caption1 = astrCaptions[0];
                    btn1Theme.Text = _ButtonInfo[0].Caption1;
                    btn2Theme.Text = "";
                    btn3Theme.Text = "";
                    btn4Theme.Text = "";
                    break;
                case MsgBoxType.CANCEL_OK:
                    // The first element goes to btn2, the affirmative button, and the optional
                    // second one to btn1; for example {"Save","Discard"} gives btn2 "Save" and
                    // btn1 "Discard". Elements past the second are ignored.
                    _ButtonInfo[1].Caption2 = astrCaptions[0];
                    if (astrCaptions.Length > 1)
                    {
                        _ButtonInfo[1].Caption1 = astrCaptions[1];
                    }
                    btn1Theme.Text = _ButtonInfo[1].Caption1;
                    btn2Theme.Text = _ButtonInfo[1].Caption2;
                    break;

                case MsgBoxType.YES_NO:
                    // Same mapping as CANCEL_OK, applied to the YES_NO row; NOBUTTONS matches no
                    // case and only repaints.
                    _ButtonInfo[2].Caption2 = astrCaptions[0];
                    if (astrCaptions.Length > 1)
                    {
                        _ButtonInfo[2].Caption1 = astrCaptions[1];
                    }
                    btn1Theme.Text = _ButtonInfo[2].Caption1;
                    btn2Theme.Text = _ButtonInfo[2].Caption2;
                    break;
            }
            this.Invalidate(true);
            this.Update();
        }
        #endregion
        
        #region ---- windows component dsigner generated code ---
        /// <summary>
        /// Places the buttons right to left: btn1 at x=352, btn2 at 248, btn3 at 144, btn4 at 40,
        /// all anchored to the bottom-left. Each one's Click goes to OnClick1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ThemeMessageBox));
            this.group = new System.Windows.Forms.GroupBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.btn3 = new System.Windows.Forms.PictureBox();
            this.btn2 = new System.Windows.Forms.PictureBox();
            this.btn1 = new System.Windows.Forms.PictureBox();
            this.btn4 = new System.Windows.Forms.PictureBox();
            this.icon = new System.Windows.Forms.PictureBox();
            this.group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
            this.SuspendLayout();
            // 
            // group
            // 
            this.group.Controls.Add(this.txtStatus);
            this.group.Location = new System.Drawing.Point(63, 6);
            this.group.Name = "group";
            this.group.Size = new System.Drawing.Size(390, 73);
            this.group.TabIndex = 0;
            this.group.TabStop = false;
            // 
            // txtStatus
            // 
            this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStatus.Location = new System.Drawing.Point(7, 15);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(362, 48);
            this.txtStatus.TabIndex = 0;
            this.txtStatus.TabStop = false;
            // 
            // btn3
            // 
            this.btn3.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.btn3.Location = new System.Drawing.Point(144, 85);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(98, 36);
            this.btn3.TabIndex = 1;
            this.btn3.TabStop = false;
            this.btn3.Click += new System.EventHandler(this.OnClick1);
            // 
            // btn2
            // 
            this.btn2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.btn2.Location = new System.Drawing.Point(248, 85);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(98, 36);
            this.btn2.TabIndex = 2;
            this.btn2.TabStop = false;
            this.btn2.Click += new System.EventHandler(this.OnClick1);
            // 
            // btn1
            // 
            this.btn1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.btn1.Location = new System.Drawing.Point(352, 85);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(98, 36);
            this.btn1.TabIndex = 3;
            this.btn1.TabStop = false;
            this.btn1.Click += new System.EventHandler(this.OnClick1);
            // 
            // btn4
            // 
            this.btn4.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.btn4.Location = new System.Drawing.Point(40, 85);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(98, 36);
            this.btn4.TabIndex = 4;
            this.btn4.TabStop = false;
            this.btn4.Click += new System.EventHandler(this.OnClick1);
            // 
            // icon
            // 
            this.icon.BackgroundImageLayout = ImageLayout.Center;
            this.icon.Location = new System.Drawing.Point(9, 21);
            this.icon.Margin = new System.Windows.Forms.Padding(0);
            this.icon.Name = "icon";
            this.icon.Size = new System.Drawing.Size(48, 48);
            this.icon.TabIndex = 5;
            this.icon.TabStop = false;
            // 
            // Form_ThemeMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 130);
            this.Controls.Add(this.icon);
            this.Controls.Add(this.btn4);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.group);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ThemeMessageBox";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Message";
            this.group.ResumeLayout(false);
            this.group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region ---- event handler for button clicks ---

        /// <summary>
        /// Any button other than btn1 gets Option2, so btn3 and btn4 behave like btn2. Under
        /// NOBUTTONS no case matches and DialogResult is left unchanged.
        /// </summary>
        private void SetResult(ThemeButton btn)
        {
            switch (_BoxType)
            {
                case MsgBoxType.YES_NO:
                    if (btn.Name == "btn1") this.DialogResult = _ButtonInfo[2].Option1; else
                        this.DialogResult = _ButtonInfo[2].Option2;
                    break;

                case MsgBoxType.CANCEL_OK:
                    if (btn.Name == "btn1") this.DialogResult = _ButtonInfo[1].Option1; else
                        this.DialogResult = _ButtonInfo[1].Option2;
                    break;

                case MsgBoxType.OK:
                    // Under OK the result is Option1 whichever button was clicked.
                    if (this._BoxType == MsgBoxType.OK) this.DialogResult = _ButtonInfo[0].Option1;
                    break;
            }
        }
        /// <summary>
        /// All four picture boxes share this handler; the sender's designer Name picks the matching
        /// ThemeButton wrapper.
        /// </summary>
        private void OnClick1(object sender, EventArgs e)
        {
            PictureBox btn = (PictureBox)sender;

            switch (btn.Name)
            {
                case "btn1":
                    SetResult(btn1Theme);
                    break;

                case "btn2":
                    SetResult(btn2Theme);
                    break;

                case "btn3":
                    SetResult(btn3Theme);
                    break;

                case "btn4":
                    SetResult(btn4Theme);
                    break;
            }
            // Runs after SetResult, so the form already carries its DialogResult when it closes,
            // and it also closes when no case matched.
            this.Close();
        }
        #endregion

    }


}
