/*
 * Describes a center or slice click in a trend view. The string name, cell count and clicked cell
 * are fixed at construction. The current string and the view type start empty or at the enum
 * default, and the handler can set them later.
 */
using System;
using BLayer.Misc;
using BLayer.VOW.Entities;


namespace NewMiniBatteryExplorer.Controls
{
	public class BrowsingTrendEventArgs : EventArgs
	{
		public enum EnumClickType
		{
			CenterClick,
			SliceClick,
		}

		private EnumClickType _click;
		private String _StringName = "";

		private StringBO _currentString = null;
		private EnumDataViewType _viewType = default(EnumDataViewType);
		private int _currentCellClicked = -1;
		private int _NumCells = 0;


		public BrowsingTrendEventArgs(EnumClickType click, String StringName, int numcells, int currentCellClicked)
		{
			// Any index outside -1 to MaxCellsInSystem - 1 is stored as -1, the value that means
			// no cell. For example, -5 becomes -1.
			if (currentCellClicked < -1 || currentCellClicked > BLayer.Misc.Constants.MaxCellsInSystem - 1)
				currentCellClicked = -1;
			_NumCells = numcells;
			_click = click;
			_StringName = StringName;
			_currentCellClicked = currentCellClicked;
		}

		public StringBO CurrentString
		{
			get { return _currentString; }
			set { _currentString = value; }
		}

		public EnumClickType ClickType
		{ get { return _click; } }

		public EnumDataViewType ViewType
		{
			get { return _viewType; }
			set { _viewType = value; }
		}


		public String SelectedStringName
		{ get { return _StringName; } }

		public int CellClicked
		{ get { return _currentCellClicked; } }

		public int NumCells
		{ get { return _NumCells; } }
		
	}
}
