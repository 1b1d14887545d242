using System;
using System.Windows.Forms;

namespace BLayer.UI
{
    public static class UIHelper
    {
        /// <summary>
        /// Updates the UI control's value based on the min/max allowed range.
        /// </summary>
        /// <param name="ctrl">UI control to update.</param>
        /// <param name="value">New Value.</param>
        public static void PopulateCtrlWithinMinMaxRange(NumericUpDown ctrl, float value)
        {
            // The value is compared as a float against the decimal bounds. Only in-range values
            // are converted to decimal, so the conversion cannot throw for out-of-range input.
            if (value < (float)ctrl.Minimum)
            {
                ctrl.Value = ctrl.Minimum;
            }
            else if (value > (float)ctrl.Maximum)
            {
                ctrl.Value = ctrl.Maximum;
            }
            else
                ctrl.Value = (decimal)value;
        }

        /// <summary>
        /// Updates the UI control's value based on the min/max allowed range.
        /// </summary>
        /// <param name="ctrl">UI control to update.</param>
        /// <param name="value">New Value.</param>
        public static void PopulateCtrlWithinMinMaxRange(DateTimePicker ctrl, DateTime value)
        {
            if (value < ctrl.MinDate)
            {
                ctrl.Value = ctrl.MinDate;
            }
            else if (value > ctrl.MaxDate)
            {
                ctrl.Value = ctrl.MaxDate;
            }
            else
            {
                // UTC values are converted to local time only after the range check. The
                // comparisons above use the original UTC value.
                if (value.Kind == DateTimeKind.Utc)
                    value = value.ToLocalTime();

                ctrl.Value = value;
            }
        }

        /// <summary>
        /// Centers a control inside a parent.
        /// </summary>
        /// <param name="ctrl">Control to Move.</param>
        public static void CenterControlRelativeToParent(Control ctrl)
        {
            if (null == ctrl.Parent) return;

            int nParentWidth = ctrl.Parent.ClientRectangle.Width;
            int nParentHeight = ctrl.Parent.ClientRectangle.Height;

            // Integer division rounds both halves down. For example, a parent width of 101 and a
            // control width of 50 gives 50 - 25 = 25.
            ctrl.Left = nParentWidth / 2 - ctrl.Width / 2;
            ctrl.Top = nParentHeight / 2 - ctrl.Height / 2;
        }

        /// <summary>
        /// Converts a string input to a UInt16 value.
        /// </summary>
        /// <param name="str_value">Input String</param>
        /// <returns></returns>
        public static UInt16 ConvertStringValueToUShort(string str_value)
        {
            // Every non-digit character is stripped, including a sign or decimal point. "-1.5"
            // becomes "15", and "12a3" becomes "123".
            for (int i = 0; i < str_value.Length; i++)
            {
                if (!char.IsDigit(str_value[i]))
                {
                    str_value = str_value.Remove(i, 1);
                    i--;
                    // After i-- the loop's i++ brings the index back to the same position. The
                    // extra clamp keeps i at 0 when the first character was removed, so on the
                    // next pass i is 1. A non-digit now sitting at index 0 after such a removal is
                    // skipped.
                    if (i < 0) i = 0;
                }
            }

            UInt16 n_value = 0;
            try
            {
                decimal n = 0;
                bool b = decimal.TryParse(str_value, out n);
                if (b)
                {
                    // Digit strings above 65535 make ToUInt16 throw OverflowException. The empty
                    // catch turns that into a result of 0. An empty or all-stripped string fails
                    // TryParse and also gives 0.
                    n_value = decimal.ToUInt16(n);
                }
            }
            catch { }

            return n_value;
        }

        /// <summary>
        /// Call this function passing control to have enter key skip to the next control.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="bEnabled"></param>
        public static void AcceptEnterKey(Control ctrl, bool bEnabled)
        {
            if (bEnabled)
            {
                // Each call with true adds another subscription. Calling it twice runs the handler
                // twice per key press.
                ctrl.KeyUp += new KeyEventHandler(ctrl_KeyUp);
            }
            else
            {
                // The handler is a static method, so a fresh delegate still matches the one added
                // and is removed.
                ctrl.KeyUp -= new KeyEventHandler(ctrl_KeyUp);
            }
        }

        /// <summary>
        /// Forces Enter key to skip to next control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ctrl_KeyUp(object sender, KeyEventArgs e)
        {
            Control this_ctrl = sender as Control;
            if (null == this_ctrl) return;
            if (null == this_ctrl.Parent) return;

            if (e.KeyCode == Keys.Return)
            {
                // Moves forward to the next tab stop among the parent's children, nesting into
                // containers and wrapping around at the end.
                this_ctrl.Parent.SelectNextControl(this_ctrl, true, true, true, true);
            }
        }


        /// <summary>
        /// Parses a Uint value from a value and checks to make sure it is not over the 
        /// max value it can allow.  If it exceeds it, it uses the max.
        /// </summary>
        /// <param name="txtInput">Combo box to parse.</param>
        /// <returns>User Input or MAX Input</returns>
        public static UInt16 ParseAndCheckOverflow(ComboBox txtInput)
        {
            UInt16 u16_valueOut = 0;
            UInt32 u32_valueOut = 0;
            // Parsing into 32 bits lets values from 65536 to 4294967295 be detected and clamped.
            // Text that fails to parse, such as empty text, a sign or a number larger than 32
            // bits, returns 0 and leaves the box unchanged.
            if (UInt32.TryParse(txtInput.Text, out u32_valueOut))
            {
                if (u32_valueOut <= UInt16.MaxValue)
                    u16_valueOut = (UInt16)u32_valueOut;
                else
                {
                    u16_valueOut = UInt16.MaxValue;
                    // The control's text is rewritten to "65535" so the user sees the clamped
                    // value.
                    txtInput.Text = u16_valueOut.ToString();
                }
            }

            return u16_valueOut;
        }

        /// <summary>
        /// Parses a Uint value from a value and checks to make sure it is not over the 
        /// max value it can allow.  If it exceeds it, it uses the max.
        /// </summary>
        /// <param name="txtInput">Text box to parse.</param>
        /// <returns>User Input or MAX Input</returns>
        public static UInt16 ParseAndCheckOverflow(TextBox txtInput)
        {
            UInt16 u16_valueOut = 0;
            UInt32 u32_valueOut = 0;
            // Same rule as the ComboBox overload: in range is returned as typed, 65536 up to the
            // 32-bit limit is clamped to 65535 and written back, and anything unparsable gives 0.
            if (UInt32.TryParse(txtInput.Text, out u32_valueOut))
            {
                if (u32_valueOut <= UInt16.MaxValue)
                    u16_valueOut = (UInt16)u32_valueOut;
                else
                {
                    u16_valueOut = UInt16.MaxValue;
                    txtInput.Text = u16_valueOut.ToString();
                }
            }

            return u16_valueOut;
        }

    }
}
