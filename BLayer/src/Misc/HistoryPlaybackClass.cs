/*
 * Holds a settable handler for toolbar date/time load notifications and defines event arguments
 * that carry a newly chosen date/time together with a record view.
 */
using System;

namespace BLayer.Misc
{
    public class HistoryPlaybackClass
    {
        EventHandler<DateTimeToolbarPickerLoadArgs> _ToolbarStringDatesLoadedHandler = null;

        public HistoryPlaybackClass()
        {
        }
        public EventHandler<DateTimeToolbarPickerLoadArgs> ToolbarDateTimesLoadedHandler
        {
            get
            {
                return _ToolbarStringDatesLoadedHandler;
            }
            set
            {
                _ToolbarStringDatesLoadedHandler = value;
            }
        }
    }

    public class ToolbarDateTimeChangeArgs : EventArgs
    {
        public DateTime NewDateTime;
        /// <summary>
        /// The constructor does not set View, so it keeps its default value until a caller assigns
        /// it.
        /// </summary>
        public RecordView View;

        public ToolbarDateTimeChangeArgs(System.DateTime newDateTime)
        {
            this.NewDateTime = newDateTime;
        }
    }
}
