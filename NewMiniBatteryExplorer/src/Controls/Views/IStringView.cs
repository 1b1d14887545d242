/*
 * The view for a battery string's cell details. It raises events when a cell manufacturer or model
 * is selected and builds default thresholds from the transducer ratios it is given.
 */
using System;
using NewMiniBatteryExplorer.BusinessLayer;

namespace NewMiniBatteryExplorer.Controls.Views
{
	public interface IStringView : IView
	{
		event EventHandler CellManufacturerSelectedEvent;
		event EventHandler CellModelSelectedEvent;

		DefaultGlobalThresholds GetDefaultThresholdValues( bool stringCurrentSelected, ushort stringTranducerRatio
																						, ushort floatTranducerRatio, ushort rippleTranducerRatio );

		string StringName
		{
			get;
			set;
		}

		DateTime InstallationDate
		{
			get;
			set;
		}

		string CellManufacturer
		{
			get;
			set;
		}

		string CellModelNumber
		{
			get;
			set;
		}

		/// <summary>
		/// These four values are ushort, so each is limited to 0 through 65535.
		/// </summary>
		ushort CellCapacity
		{
			get;
			set;
		}

		ushort CellBaseLineResistance
		{
			get;
			set;
		}

		ushort NumberOfMeasurementPoints
		{
			get;
			set;
		}

		ushort VoltageOfMeasurementPoints
		{
			get;
			set;
		}

	}

}
