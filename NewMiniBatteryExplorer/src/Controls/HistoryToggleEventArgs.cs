/*
 * Carries a history-view mode change as event data, defaulting to REALTIME_VIEW, optionally tagged
 * with the sibling panel type it concerns.
 */
using System;

namespace NewMiniBatteryExplorer.Controls
{
	public class HistoryToggleEventArgs : EventArgs
	{
		public EnumHistoryView _bChange = EnumHistoryView.REALTIME_VIEW;
		public EnumSiblingPanelType _SiblingType = EnumSiblingPanelType.GraphicalStringPanel;

		/// <summary>
		/// The panel type keeps its GraphicalStringPanel default here.
		/// </summary>
		public HistoryToggleEventArgs(EnumHistoryView bChange)
		{
			_bChange = bChange;
		}

		public HistoryToggleEventArgs( EnumHistoryView bChange, EnumSiblingPanelType SiblingType )
		{
			_bChange = bChange;
			_SiblingType = SiblingType;
		}
	}
}
