/*
 * Event data for a history-record selection: an index plus either a rewind direction or a sibling
 * panel type, and whichever one is not passed keeps its default.
 */
using System;
using NewMiniBatteryExplorer;

namespace NewMiniBatteryExplorer.Controls
{
	public class HistoryRecordSelectEventArgs : EventArgs
	{
		/// <summary>
		/// Neither constructor sets this flag or the trend timestamp below.
		/// </summary>
		public bool _bNoRecords = true;
		public int _SelectedIndex = -1;
		public EnumRecRewind _Direction = EnumRecRewind.NONE;
		public DateTime _currentTrendDateTime = DateTime.MinValue;
		public EnumSiblingPanelType _SiblingType = EnumSiblingPanelType.GraphicalStringPanel;

		public HistoryRecordSelectEventArgs(int SelectedIndex, EnumRecRewind Direction)
		{
			_SelectedIndex = SelectedIndex;
			_Direction = Direction;
		}

		public HistoryRecordSelectEventArgs( int SelectedIndex, EnumSiblingPanelType SiblingType )
		{
			_SelectedIndex = SelectedIndex;
			_SiblingType = SiblingType;
		}
	}
}
