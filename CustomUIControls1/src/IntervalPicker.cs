/*
 * Draws a horizontal track with evenly spaced tick marks and a draggable thumb image, and reports
 * the thumb's place on the track as a fraction from 0 to 1. The mouse handlers only record the
 * pressed state and the pointer X, then invalidate. The Paint handler does all the geometry: it
 * turns the stored X, or a position set by SetSlider, into the thumb's drawn position and into
 * Percentage. Mouse up then raises OnSliderValueChanged when that painted value differs from the
 * last one reported. The thumb bitmap is taken from the image list, index 0 normally and index 1
 * while the button is held, so the list must hold at least two images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

namespace CustomUIControls1
{
    public partial class IntervalPicker : UserControl
    {
        /// <summary>
        /// Count of ticks and of track intervals; _Inc is the track width divided by it, recomputed
        /// on every paint.
        /// </summary>
        private int _TickNumber = 10;
        /// <summary>
        /// Pixel spacing between ticks; OnMouseMove clamps the pointer with the value from the last
        /// paint.
        /// </summary>
        private float _Inc = 0.0f;
        /// <summary>
        /// Inset of the track from each side in pixels; the first tick and the 0 position sit at
        /// 1.5 times it.
        /// </summary>
        int W = 5;//bar side
        float _Percentage = 0.0f;
        /// <summary>
        /// Last value sent through OnSliderValueChanged; it starts at 0, so a first release at 0
        /// raises nothing.
        /// </summary>
        float _OldPercentage = 0.0f;
        const float _BarHeight = 6.0f;

        private System.Drawing.Brush _SliderInternalColorBrush = Brushes.WhiteSmoke;
        private int _middle = 0;
        private float _start = 0;
        private float _Barwidth = 0;
        /// <summary>
        /// Position stored by SetSlider; it stays -1,-1 until that is called.
        /// </summary>
        private Point _tempPosition = new Point(-1, -1);
        /// <summary>
        /// Becomes true after the first paint that draws the thumb while OnLoadSliderVisible has a
        /// handler, and is never reset.
        /// </summary>
        private bool _bControlLoaded = false;
        /// <summary>
        /// Set by SetSlider and cleared by the next paint that uses _tempPosition.
        /// </summary>
        private bool _bManualOverride = false;
        private Color _TickColor = System.Drawing.Color.Black;

        private Bitmap _SliderImage = null;

        public EventHandler<SliderValueArgs> OnSliderValueChanged = null;//event up
        public EventHandler OnLoadSliderVisible = null;

        /// <summary>
        /// Pointer position captured while dragging; the thumb is drawn centred on its X, and its Y
        /// is ignored by paint.
        /// </summary>
        Point _mouse = new Point();
        Point _SliderPos = new Point();

        /// <summary>
        /// Both pens are static, so every IntervalPicker shares them; the TickColor setter replaces
        /// this one for all instances.
        /// </summary>
        private static Pen _TickColorPen = new Pen(Color.Black, 0.5f);
        private static Pen _BorderPen = new Pen(Color.Black, 0.3f);

        bool _bMouseDown = false;

        /// <summary>
        /// Carries the Percentage that was current when the mouse button was released.
        /// </summary>
        public class SliderValueArgs : EventArgs
        {
            private float _percent = 0.0f;
            public SliderValueArgs(float Percentage)
            {
                _percent = Percentage;
            }

            public float Percent
            {
                get { return _percent; }
                set { _percent = value; }
            }
        }

        public IntervalPicker()
        {
            InitializeComponent();
            _TickNumber = 10;
            // Replaces the designer's images with theme images; if this throws, the message goes
            // to the console and the list keeps whatever was added before the failure.
            SetThemeSliderImages();
        }

        /// <summary>
        /// Value computed by the latest paint; SetSlider changes it only once the control repaints.
        /// </summary>
        public float Percentage
        {
            get { return _Percentage; }
        }

        /// <summary>
        /// Only stores a pixel position; Percentage is recomputed on the next paint. For example,
        /// width 134, W 5 and percent 0.5 give 7.5 + 115.5 × 0.5 ≈ 65. The clamp branches read
        /// _SliderImage, so it must already be set.
        /// </summary>
        public void SetSlider(float percent)
        {
            _Barwidth = (this.Width - W * 2);
            _Inc = _Barwidth / _TickNumber;
            _start = W * 1.5f;
            _tempPosition.X = (int)(_start + (_Inc * _TickNumber - 1 - _start) * percent);
            _tempPosition.Y = this.Height / 2;

            if (_tempPosition.X < W * 1.5f)
            {
                _tempPosition.X = (int)(W * 1.5f) - _SliderImage.Width / 2;
            }
            else if (_tempPosition.X > _Inc * _TickNumber)
            {
                _tempPosition.X = (int)(_Inc * _TickNumber - _SliderImage.Width - W * 1.5f);
            }
            _mouse = _tempPosition;
            _bManualOverride = true;
            this.Invalidate();
        }

        public System.Drawing.Brush SlicerInternalColor
        {
            get { return _SliderInternalColorBrush; }
            set { _SliderInternalColorBrush = value; }
        }

        public Color TickColor
        {
            get { return _TickColor; }
            set
            {
                _TickColor = value;
                if(_TickColorPen != null) _TickColorPen.Dispose();
                // The new pen is 1 pixel wide and shared, so the colour reaches the ticks of every
                // instance on their next paint.
                _TickColorPen = new Pen(_TickColor, 1.0f);
            }
        }

        /// <summary>
        /// A replacement list takes effect on the next paint, since OnPaint reloads the thumb from
        /// its entries 0 and 1.
        /// </summary>
        public ImageList SliderImages
        {
            set { imageList1 = value; }
            get { return imageList1; }
        }
        public int TickNumber
        {
            get { return _TickNumber; }
            set { _TickNumber = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Each paint that draws the thumb overwrites this with entry 0 or 1 of the image list.
        /// </summary>
        public Bitmap SliderImage
        {
            get { return _SliderImage; }
            set { _SliderImage = value; }
        }
        
        /// <summary>
        /// Fills entries 0 and 1 with unrotated images built with false and true, and 2 and 3 with
        /// versions rotated 90 degrees; this control draws only 0 and 1.
        /// </summary>
        public void SetThemeSliderImages()
        {
            try
            {
                if (imageList1 != null)
                {
                    imageList1.Images.Clear();

                    imageList1.Images.Add(CustomTheme.GetTrackSliderImage(false));
                    imageList1.Images.Add(CustomTheme.GetTrackSliderImage(true));
                    imageList1.Images.Add(CustomTheme.GetTrackSliderImage(false, RotateFlipType.Rotate90FlipNone));
                    imageList1.Images.Add(CustomTheme.GetTrackSliderImage(true, RotateFlipType.Rotate90FlipNone));

                    _SliderImage = (Bitmap)(imageList1.Images[0]);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("SetThemeSliderImages:: " + ex.Message);
            }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Brush brush = null;
            if (imageList1 != null)
            {
                if (imageList1.Images.Count > 0)
                {
                    if (imageList1.Images[0] != null)
                        _SliderImage = (Bitmap)(imageList1.Images[0]);
                }
            }

            // A transparent BackColor skips the fill and leaves the default background painting to
            // show through.
            if (this.BackColor != Color.Transparent)
            {
                brush = new SolidBrush(this.BackColor);
                e.Graphics.FillRectangle(brush, 0, 0, this.Width + 3, this.Height);
            }

            if (this.BackgroundImage != null)
                e.Graphics.DrawImage(this.BackgroundImage, 0, 0, this.Width + 3, this.Height);


            // The 6-pixel bar is centred vertically: with height 27 the middle is 13 and the bar
            // spans rows 10 to 16.
            _middle = this.Height / 2;
            e.Graphics.FillRectangle(_SliderInternalColorBrush,
                                     W,
                                     (int)(_middle - _BarHeight / 2),
                                     (int)(this.Width - W * 2),
                                     (int)_BarHeight);
            e.Graphics.DrawRectangle(_BorderPen,
                                    W,
                                    (int)(_middle - _BarHeight / 2),
                                    (int)(this.Width - W * 2),
                                    (int)_BarHeight);

            // With width 134 and W 5 the bar is 124 wide, ticks are 12.4 apart starting at 7.5,
            // end is 123 and len is 115.5.
            _Barwidth = (this.Width - W * 2);
            _Inc = _Barwidth / _TickNumber;
            _start = W * 1.5f;
            float end = (_Inc * _TickNumber) - 1;
            float len = end - _start;

            // Ten ticks end at 7.5 + 9 × 12.4 = 119.1; each is W pixels long and starts W below
            // the bar, rows 21 to 26 for height 27.
            for (int i = 0; i < _TickNumber; i++)
            {
                e.Graphics.DrawLine(_TickColorPen,
                                     W * 1.5f + (i * _Inc),
                                     _middle + _BarHeight / 2 + W,
                                     W * 1.5f + (i * _Inc),
                                     _middle + _BarHeight / 2 + W * 2);
            }

            if (_SliderImage != null)
            {
                // The stored X is the thumb's centre; subtracting half the image width gives its
                // left edge, and Y is always recomputed to centre it on the track.
                _SliderPos = _mouse;

                if (_bControlLoaded && _bManualOverride)
                {
                    _SliderPos = _tempPosition;
                    _bManualOverride = false;
                }

                _SliderPos.Y = _middle - (_SliderImage.Height / 2);
                _SliderPos.X -= (_SliderImage.Width / 2);

                // A centre left of _start gives 0, and a left edge beyond _Inc × _TickNumber gives 1.
                if (_SliderPos.X + (_SliderImage.Width / 2) < W * 1.5f)
                {
                    _SliderPos.X = (int)(W * 1.5f) - (_SliderImage.Width / 2);
                    _Percentage = 0.0f;
                }
                else if (_SliderPos.X > _Inc * _TickNumber)
                {
                    _SliderPos.X = (int)(_Inc * _TickNumber - _SliderImage.Width - W * 1.5f);
                    _Percentage = 1.0f;
                }
                else
                {
                    // Uses the thumb's centre past _start over len. For example, a centre of 50
                    // gives 42.5 / 115.5 ≈ 0.368; anything above 1 is capped below.
                    _Percentage = (_SliderPos.X + _SliderImage.Width / 2 - _start) / len;
                }

                if (_Percentage > 1.0f) _Percentage = 1.0f;
                if(_bMouseDown)
                    _SliderImage = (Bitmap)(imageList1.Images[1]);
                else
                    _SliderImage = (Bitmap)(imageList1.Images[0]);
                e.Graphics.DrawImage(_SliderImage, _SliderPos);

                // Fires once, on the first paint that draws the thumb, and only if a handler is
                // attached at that moment.
                if (OnLoadSliderVisible != null && ! _bControlLoaded)
                {
                    OnLoadSliderVisible(this, new EventArgs());
                    _bControlLoaded = true;
                }
            }

            if (brush != null) brush.Dispose();
        }

        /// <summary>
        /// Only sets the pressed flag; the thumb does not jump to the click point until the pointer
        /// moves.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            _bMouseDown = true;
            this.Invalidate();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // While the button is up, moves leave the thumb alone but still repaint. X is capped
            // at the track's right end, 124 for width 134; the left limit is applied by paint.
            if (_bMouseDown)
            {
                _mouse.X = e.X;
                if (e.X > _Inc * _TickNumber) _mouse.X = (int)(_Inc * _TickNumber);
                _mouse.Y = e.Y;
            }
            this.Invalidate();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            _bMouseDown = false;

            // The value compared is the one from the last paint before release, so a press and
            // release without a move keeps the previous value and raises nothing.
            if(_OldPercentage != _Percentage)
            {
                _OldPercentage = _Percentage;
                SliderValueArgs args = new SliderValueArgs(_Percentage);
                if (OnSliderValueChanged != null) OnSliderValueChanged(this, args);
            }
            this.Invalidate();
        }

    }
}
