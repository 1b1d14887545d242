using System;

namespace CustomUIControls1
{
    /// <summary>
    /// Sent by DateTimeToolbarPicker.OnArrowButtonClick: which arrow (or the drop-down) changed
    /// the selection, how it was clicked, and the date now selected.
    /// </summary>
    public class DateTimeToolbarPickerArgs : EventArgs
    {
        public enum EnumButtonType
        {
            LeftArrow = 0,
            RightArrow,
            NoneDropdownChange
        }

        public enum EnumButtonClickType
        {
            NONE = 0,
            LeftArrowDown,
            RightArrowBtnDown
        }

        public EnumButtonType ArrowType = EnumButtonType.NoneDropdownChange;
        public EnumButtonClickType ArrowClickType = EnumButtonClickType.NONE;
        public DateTime DateTimeSelected;
    }
}
