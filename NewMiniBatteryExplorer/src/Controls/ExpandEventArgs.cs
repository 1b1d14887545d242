/*
 * Carries an expand-or-collapse change as event data, optionally tagged with the sibling panel
 * type it concerns.
 */
using System;

namespace NewMiniBatteryExplorer.Controls
{
	public class ExpandEventArgs : EventArgs
	{
		public enumExpandColapse _bChange = enumExpandColapse.Colapse;
		public EnumSiblingPanelType _SiblingType = EnumSiblingPanelType.GraphicalStringPanel;

		/// <summary>
		/// The panel type keeps its GraphicalStringPanel default here.
		/// </summary>
		public ExpandEventArgs(enumExpandColapse bChange)
		{
			_bChange = bChange;
		}

		public ExpandEventArgs( enumExpandColapse bChange, EnumSiblingPanelType SiblingType )
		{
			_bChange = bChange;
			_SiblingType = SiblingType;
		}
	}
}
