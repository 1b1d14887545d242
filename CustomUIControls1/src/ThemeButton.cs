/*
 * Gives a Button or a PictureBox a themed look by swapping its background image among
 * CustomTheme's inactive, hover, clicked and disabled images as mouse and enabled-state events
 * arrive, and by drawing its text itself with a brush chosen for that state. One instance wraps
 * one control: the constructor fixes thisType, and every handler branches on it to use _pbtn or
 * _btn. A press shows the clicked image with black text; a release reapplies the enabled or
 * disabled look at once and starts a 400 ms one-shot timer that restores the inactive image if the
 * control is still enabled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace CustomUIControls1
{
    public class ThemeButton
    {
        public enum ButtonTextAlignment
        { 
           NormalLeft,
           Centered
        };

        public enum ButtonType
        { 
            PictureBoxButton,
            StandardButton
        };

        private Font _TextFont = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        private StringFormat _sf = new StringFormat();
        private ButtonTextAlignment _TextAlignment = ButtonTextAlignment.NormalLeft;
        /// <summary>
        /// Fixed by the constructor; it decides which of _btn and _pbtn is used, and the other one
        /// stays null.
        /// </summary>
        private ButtonType thisType;
        /// <summary>
        /// One-shot delay started on mouse up; its Tick handler stops it before acting.
        /// </summary>
        private System.Windows.Forms.Timer _timer1;
        private Button _btn;
        private PictureBox _pbtn;
        private string _text;
        /// <summary>
        /// Brush for the text on the next paint: white normally, black while pressed, light gray
        /// when disabled.
        /// </summary>
        private Brush _CurrentBrush;
        private bool _bEnabled = true;
        private string _name;

        public ThemeButton(PictureBox btn, string text, bool bEnabled)
        {
            thisType = ButtonType.PictureBoxButton;
            Init(btn, text, bEnabled);
        }
        /// <summary>
        /// The overloads without bEnabled leave the control enabled.
        /// </summary>
        public ThemeButton(PictureBox btn, string text)
        {
            thisType = ButtonType.PictureBoxButton;
            Init(btn, text, true);
        }
        public ThemeButton(Button btn, string text, bool bEnabled)
        {
            thisType = ButtonType.StandardButton;
            Init(btn, text, bEnabled);
        }
        public ThemeButton(Button btn, string text)
        {
            thisType = ButtonType.StandardButton;
            Init(btn, text, true);
        }
        /// <summary>
        /// The font is released only here, when the wrapper is finalized.
        /// </summary>
        ~ThemeButton()
        {
            _TextFont.Dispose();
        }

        /// <summary>
        /// The handlers hooked here keep this wrapper reachable for as long as the control holds
        /// them.
        /// </summary>
        private void Init(PictureBox btn, string text, bool bEnabled)
        {
            _pbtn = btn;
            _text = text;

            btn.BackgroundImageLayout = ImageLayout.Stretch;
            btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
            btn.MouseDown += new MouseEventHandler(OnMouseClick_Buttons);
            btn.MouseLeave += new EventHandler(OnMouseLeave_Buttons);
            btn.MouseEnter += new EventHandler(OnMouseEnter_Buttons);
            btn.MouseUp += new MouseEventHandler(OnMouseUp_Buttons);
            btn.Paint += new PaintEventHandler(btn_Paint);
            btn.EnabledChanged += new EventHandler(btn_EnabledChanged);


            _CurrentBrush = System.Drawing.Brushes.White;

            _bEnabled = bEnabled;
            // If this changes the control's state, EnabledChanged runs ApplyEnabledDisabledTheme
            // through the handler hooked above.
            _pbtn.Enabled = bEnabled;

            // Attached but not started; only OnMouseUp_Buttons starts it.
            _timer1 = new System.Windows.Forms.Timer();
            _timer1.Interval = 400;
            _timer1.Tick += new EventHandler(_timer1_Tick);
        }

        /// <summary>
        /// Stopping first makes each start fire once; a control disabled in the meantime keeps its
        /// disabled look.
        /// </summary>
        void _timer1_Tick(object sender, EventArgs e)
        {
            _timer1.Stop();
            if (thisType == ButtonType.PictureBoxButton)
            {
                if (_pbtn.Enabled) OnLeaveFunction(_pbtn);
            }
            else
            {
                if (_btn.Enabled) OnLeaveFunction(_btn);
            }
        }
        /// <summary>
        /// Unlike the picture box path, it applies the theme style first and also puts the text
        /// into Button.Text.
        /// </summary>
        private void Init(Button btn, string text, bool bEnabled)
        {
            CustomTheme.SetButtonStyle(btn);

            _btn = btn;
            _text = text;
            btn.Text = _text;

            btn.BackgroundImageLayout = ImageLayout.Stretch;
            btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
            btn.MouseDown += new MouseEventHandler(OnMouseClick_Buttons);
            btn.MouseLeave += new EventHandler(OnMouseLeave_Buttons);
            btn.MouseEnter += new EventHandler(OnMouseEnter_Buttons);
            btn.MouseUp += new MouseEventHandler(OnMouseUp_Buttons);
            btn.Paint += new PaintEventHandler(btn_Paint);
            btn.EnabledChanged += new EventHandler(btn_EnabledChanged);


            _CurrentBrush = System.Drawing.Brushes.White;

            _bEnabled = bEnabled;
            _btn.Enabled = bEnabled;

            _timer1 = new System.Windows.Forms.Timer();
            _timer1.Interval = 400;
            _timer1.Tick += new EventHandler(_timer1_Tick);

        }

        /// <summary>
        /// Read by btn_Paint: NormalLeft keeps every line at the x that centres the whole text
        /// block, Centered centres each line on its own.
        /// </summary>
        public ButtonTextAlignment TextAlignment
        {
            get
            {
                return _TextAlignment;
            }

            set
            {
                _TextAlignment = value;
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }

            // Setting a new value also updates the wrapped control so the change appears.
            set
            {
                // A picture box is repainted here; a standard button also takes the new text in
                // its own Text property, which repaints it.
                _text = value;

                if (thisType == ButtonType.PictureBoxButton)
                {
                    _pbtn.Invalidate();
                }
                else
                {
                    _btn.Text = _text;
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        private void btn_EnabledChanged(object sender, EventArgs e)
        {
            ApplyEnabledDisabledTheme();
        }

        /// <summary>
        /// Disabled shows the disabled image with light-gray text and clears _bEnabled; enabled
        /// shows the inactive image with white text, which also undoes the hover and clicked looks.
        /// Update paints pending areas at once and Invalidate then queues another paint; the
        /// picture box passes true so its child controls repaint as well.
        /// </summary>
        private void ApplyEnabledDisabledTheme()
        {
            if (thisType == ButtonType.PictureBoxButton)
            {
                PictureBox btn = _pbtn;
                if (btn.Enabled == false)
                {
                    _bEnabled = false;
                    _CurrentBrush = System.Drawing.Brushes.LightGray;
                    btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonDisabled);
                }
                else
                {
                    _CurrentBrush = System.Drawing.Brushes.White;
                    btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
                }
                btn.Update();
                Thread.Sleep(1);
                btn.Invalidate(true);
            }
            else
            {
                Button btn = _btn;
                CustomTheme.SetButtonStyle(btn);
                if (btn.Enabled == false)
                {
                    _bEnabled = false;
                    _CurrentBrush = System.Drawing.Brushes.LightGray;
                    btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonDisabled);
                }
                else
                {
                    _CurrentBrush = System.Drawing.Brushes.White;
                    btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
                }
                btn.Update();
                Thread.Sleep(1);
                btn.Invalidate();
            }
        }


        /// <summary>
        /// Resets to the inactive look and white text without checking Enabled, so on a disabled
        /// control it covers the disabled image until the next EnabledChanged or mouse leave.
        /// </summary>
        public void SetUpButtonState()
        {
            if (thisType == ButtonType.PictureBoxButton)
            {
                _CurrentBrush = System.Drawing.Brushes.White;
                _pbtn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
                _pbtn.Update();
                _pbtn.Invalidate();
            }
            else
            {
                _CurrentBrush = System.Drawing.Brushes.White;
                _btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
                _btn.Update();
                _btn.Invalidate();
            }

        }

        /// <summary>
        /// Reapplies the enabled or disabled look immediately, then starts the timer unless it is
        /// already running, so further releases within 400 ms do not push the restore back.
        /// </summary>
        private void OnMouseUp_Buttons(object sender, MouseEventArgs e)
        {
            ApplyEnabledDisabledTheme();
            if(!_timer1.Enabled) _timer1.Start();
        } 
        
        /// <summary>
        /// Shows the hover image with white text; sender is cast to the type fixed by thisType, so
        /// the handler must only be hooked on the wrapped control.
        /// </summary>
        private void OnMouseEnter_Buttons(object sender, EventArgs e)
        {
            if (thisType == ButtonType.PictureBoxButton)
            {
                PictureBox p = (PictureBox)sender;
                _CurrentBrush = System.Drawing.Brushes.White;
                p.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonOver);
                p.Update();
                p.Invalidate();
            }
            else
            {
                Button btn = (Button)sender;
                CustomTheme.SetButtonStyle(btn);
                _CurrentBrush = System.Drawing.Brushes.White;
                btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonOver);
                btn.Update();
                btn.Invalidate();
            }
        }  
        
        /// <summary>
        /// Leaving goes through the enabled-state path, which shows the inactive image when the
        /// control is enabled and the disabled one otherwise.
        /// </summary>
        private void OnMouseLeave_Buttons(object sender, EventArgs e)
        {
            ApplyEnabledDisabledTheme();
        }

        /// <summary>
        /// Same result as the enabled branch of ApplyEnabledDisabledTheme, but without checking
        /// Enabled; the timer tick checks it before calling.
        /// </summary>
        private void OnLeaveFunction(object sender)
        {
            if (thisType == ButtonType.PictureBoxButton)
            {
                PictureBox p = (PictureBox)sender;
                _CurrentBrush = System.Drawing.Brushes.White;
                p.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
                p.Update();
                p.Invalidate();
            }
            else
            {
                Button btn = (Button)sender;
                CustomTheme.SetButtonStyle(btn);
                _CurrentBrush = System.Drawing.Brushes.White;
                btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonInactive);
                btn.Update();
                btn.Invalidate();
            }
        }

        /// <summary>
        /// Handles MouseDown: the clicked image and black text stay until the release reapplies the
        /// normal look.
        /// </summary>
        private void OnMouseClick_Buttons(object sender, MouseEventArgs e)
        {
            if (thisType == ButtonType.PictureBoxButton)
            {
                PictureBox p = (PictureBox)sender;
                _CurrentBrush = System.Drawing.Brushes.Black;
                p.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonClicked);
                p.Update();
                p.Invalidate();
            }
            else
            {
                Button btn = (Button)sender;
                CustomTheme.SetButtonStyle(btn);
                _CurrentBrush = System.Drawing.Brushes.Black;
                btn.BackgroundImage = CustomTheme.GetThemeButtonImage(CustomTheme.ButtonState.ButtonClicked);
                btn.Update();
                btn.Invalidate();
            }
        }


        /// <summary>
        /// Text is split on Environment.NewLine with empty entries dropped, so blank lines take no
        /// space. The start point centres the text measured as one piece, and lines are then
        /// stacked by their own heights. For a control 100 wide and 30 high with text measuring,
        /// say, 41 by 26, x is (100 − 41) / 2 = 29 by integer division and y is 2, so two 13-high
        /// lines go at 2 and 15.
        /// </summary>
        private void btn_Paint(object sender, PaintEventArgs e)
        {

            PictureBox pb;
            Button btn;
            int lblHeight = 0;
            int lblTxtWidth = 0;
            int lblTxtHeight = 0;
            float lblX = 0;
            float lblY = 0;
            float yLine = 0;

            SizeF s;
            string[] stringSeparators = new string[] { Environment.NewLine };
            // Paint reads Text, so Text must be non-null whenever the control repaints.
            string[] lines = Text.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

            s = e.Graphics.MeasureString(Text, _TextFont);
            if (thisType == ButtonType.PictureBoxButton)
            {
                pb = (PictureBox)sender;
                lblHeight = (int)pb.Height;
                lblTxtWidth = (int)s.Width;
                lblTxtHeight = (int)s.Height;


                lblX = (pb.Width - lblTxtWidth) / 2;
                lblY = (lblHeight - lblTxtHeight) / 2;

                yLine = lblY;

                for (int i = 0; i < lines.GetLength(0); i++)
                {
                    s = e.Graphics.MeasureString(lines[i], _TextFont);
                    lblTxtWidth = (int)s.Width;
                    lblTxtHeight = (int)s.Height;

                    // Only Centered recomputes x per line; with NormalLeft every line starts at
                    // the left edge of the centred block.
                    if (_TextAlignment == ButtonTextAlignment.Centered)
                    {
                        lblX = (pb.Width - lblTxtWidth) / 2;
                    }

                    //top to bottom
                    e.Graphics.DrawString(lines[i], _TextFont, _CurrentBrush, lblX, yLine);
                    yLine += s.Height; 
                }
            }
            else
            {
                btn = (Button)sender;
                // The Button path reapplies the theme style on every paint, before any text is
                // drawn.
                CustomTheme.SetButtonStyle(btn);
                lblHeight = (int)btn.Height;
                lblTxtWidth = (int)s.Width;
                lblTxtHeight = (int)s.Height;


                lblX = (btn.Width - lblTxtWidth) / 2;
                lblY = (lblHeight - lblTxtHeight) / 2;

                yLine = lblY;

                for (int i = 0; i < lines.GetLength(0); i++)
                {
                    s = e.Graphics.MeasureString(lines[i], _TextFont);
                    lblTxtWidth = (int)s.Width;
                    lblTxtHeight = (int)s.Height;

                    if (_TextAlignment == ButtonTextAlignment.Centered)
                    {
                        lblX = (btn.Width - lblTxtWidth) / 2;
                    }

                    //top to bottom
                    e.Graphics.DrawString(lines[i], _TextFont, _CurrentBrush, lblX, yLine);
                    yLine += s.Height;
                }
            }
        }
    }
}
