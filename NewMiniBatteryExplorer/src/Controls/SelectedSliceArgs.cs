/*
 * Carries the readings for a hovered slice: the string and its name, the hovered cell, that cell's
 * value, the minimum and maximum with their cells, the average, and both threshold values. All of
 * these are set only by the constructor. The threshold types and the mouse angle are not
 * constructor inputs; they start at the enum default and -1.0 and are set through their
 * properties.
 */
using System;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls
{
	public class SelectedSliceArgs : EventArgs
	{
		private double _value;
		/// <summary>
		/// Unlike MouseOverCell, the min and max cell numbers are unsigned and are stored without
		/// any range check.
		/// </summary>
		private uint _CellWithMaxValue;
		private double _valueMin;
		private uint _CellWithMinValue;
		private double _valueMax;
		private double _valueAvg;
		private double _valueHighThreshold;
		private double _valueLowThreshold;
		private EnumThresholdType _HighThresholdType;
		private EnumThresholdType _LowThresholdType;
		private String _StringName = "";
		private int _MouseOverCell = -1;
		private double _MouseAngle = -1.0;

		private StringBO _currentString = null;



		public SelectedSliceArgs(StringBO str, String StringName,int MouseOverCell, double Value, uint CellWithMaxValue,
			double MaxValue, uint CellWithMinValue, double MinValue, double AvgValue,
			double thHigh, double thLow)
		{


			// The same clamp as the trend click arguments applies here: an out-of-range hovered
			// cell, such as MaxCellsInSystem itself, becomes -1.
			if (MouseOverCell < -1 || MouseOverCell > BLayer.Misc.Constants.MaxCellsInSystem - 1)
				MouseOverCell = -1;
			_currentString = str;
			_StringName = StringName;
			_MouseOverCell = MouseOverCell;
			_value = Value;
			_CellWithMinValue = CellWithMinValue;
			_valueMin = MinValue;
			_CellWithMaxValue = CellWithMaxValue;
			_valueMax = MaxValue;
			_valueAvg = AvgValue;

			_valueHighThreshold = thHigh;
			_valueLowThreshold = thLow;
		}
		public EnumThresholdType LowThresholdType
		{
			get { return _LowThresholdType; }
			set { _LowThresholdType = value; }
		}
		public EnumThresholdType HighThresholdType
		{
			get { return _HighThresholdType; }
			set { _HighThresholdType = value; }
		}



		/// <summary>
		/// Stays at -1.0 until a handler assigns an angle.
		/// </summary>
		public double MouseAngle
		{
			get { return _MouseAngle; }
			set { _MouseAngle = value; }
		}

		public StringBO CurrentString
		{ get { return _currentString; } }

		public double Threshold_High
		{
			get { return _valueHighThreshold; }
		}
		public double Threshold_Low
		{
			get { return _valueLowThreshold; }
		}

		public String SelectedStringName
		{ get { return _StringName; } }

		public int MouseOverCell
		{ get { return _MouseOverCell; } }



		public double Value
		{ get { return _value; } }
		public uint CellWithMinValue
		{ get { return _CellWithMinValue; } }
		public double ValueMin
		{ get { return _valueMin; } }
		public uint CellWithMaxValue
		{ get { return _CellWithMaxValue; } }
		public double ValueMax
		{ get { return _valueMax; } }

		public double ValueAvg
		{ get { return _valueAvg; } }
	}
}
