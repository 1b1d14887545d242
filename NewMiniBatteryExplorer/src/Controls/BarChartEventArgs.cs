/*
 * Hands a bar chart selection to its handlers: the string name, the cell count and the cell list.
 * All three are fixed by the constructor and exposed read-only.
 */
using System;
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
	public class BarChartEventArgs : EventArgs
	{


		private String _StringName = "";
		private int _NumCells = 0;
		private List<CellBO> _vowCellBOs = null;
		
		public BarChartEventArgs(String StringName, int numcells, List<CellBO> CellBoArray)
		{
			_vowCellBOs = CellBoArray;
			_NumCells = numcells;
			_StringName = StringName;
		}

		public List<CellBO> CellList
		{ get { return _vowCellBOs; } }

		public String SelectedStringName
		{ get { return _StringName; } }

		public int NumCells
		{ get { return _NumCells; } }
		

	}
}
