/*
 * Edits one battery string's setup as a wizard page that implements IStringView: name,
 * installation date, cell manufacturer and model, capacity, baseline resistance, and measurement
 * point count and voltage. Values flow two ways: callers stage values through the property setters
 * and call UpdateView to push them into the controls, UpdateData copies control text back into the
 * staged fields, and the property getters read the controls live. The manufacturer and model combo
 * boxes are driven by a cross-reference table loaded once from BatteryConfigurations, and picking
 * a model prefills capacity, resistance and voltage from its row. Edits set a dirty flag and raise
 * DataChangedEvent, and EnableEvents detaches the control handlers while the view is filled in
 * code. ValidateUserInput checks the live text, and GetDefaultThresholdValues derives alarm
 * thresholds either from the table row or from fixed ratios.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Properties;
using SystemController;
using BLayer.Misc;
using BLayer.UI;


namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
	public partial class Setup_StringView : UserControl, IStringView
	{
		/// <summary>
		/// Staged values, set by the property setters or by UpdateData, and written into the
		/// controls only when UpdateView runs.
		/// </summary>
		private string mstr_stringName;
		private DateTime mdte_installationDate;
		private string mstr_cellManufacturer;
		private string mstr_cellModelNumber;
		private ushort mn_cellCapacity;
		private ushort mn_cellBaseLineResistance;
		private ushort mn_numberOfMeasurementPoints;
		private ushort mn_voltageOfMeasurementPoints;

		private List<string> m_cellManufacturers;
		private List<string> m_cellModelNumbers;

		/// <summary>
		/// True after any edit or selection change; cleared at the end of UpdateView and
		/// UpdateData.
		/// </summary>
		private bool mb_isDirty;

		/// <summary>
		/// Backing delegates for the three public events; the custom accessors below update them,
		/// and the handlers invoke them directly.
		/// </summary>
		private EventHandler DataChanged;
		private EventHandler CellManufacturerSelected;
		private EventHandler CellModelSelected;

		/// <summary>
		/// Full manufacturer/model cross-reference table, or an empty table when loading fails;
		/// m_manufacturersTable holds its distinct manufacturer names for the first combo box.
		/// </summary>
		private DataTable m_batteryConfigTable;
		private DataTable m_manufacturersTable;



		/// <summary>
		/// Constructor
		/// </summary>
		public Setup_StringView()
		{
			InitializeComponent();

			// Runtime-only setup is skipped in the designer, where the singletons and the data
			// file are not loaded.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				this.mstr_stringName = string.Empty;
				this.mdte_installationDate = DateTime.Now;
				this.mstr_cellManufacturer = string.Empty;
				this.mstr_cellModelNumber = string.Empty;
				this.mn_cellCapacity = 0;
				this.mn_cellBaseLineResistance = 0;
				this.mn_numberOfMeasurementPoints = 0;
				this.mn_voltageOfMeasurementPoints = 0;

				// These lengths replace the designer's MaxLength values, so the limits come from
				// the controller at run time.
				this.txtStringName.MaxLength = SystemControllerClass.Instance.GuiStrLength_StringNames;
				this.cboCellManufacturer.MaxLength = SystemControllerClass.Instance.GuiStrLength_cboCellManufacturer;
				this.cboCellModelNumber.MaxLength = SystemControllerClass.Instance.GuiStrLength_cboCellModelNumber;
				this.txtCellCapacity.MaxLength = SystemControllerClass.Instance.GuiStrLength_CellCapacity;
				this.txtCellResistance.MaxLength = SystemControllerClass.Instance.GuiStrLength_CellResistance;
				this.txtNumMeasurementPoints.MaxLength = SystemControllerClass.Instance.GuiStrLength_NumMeasurementPoints;
				this.cbVoltageMeasurementPoint.MaxLength = SystemControllerClass.Instance.GuiStrLength_VoltageMeasurementPoint;

				// Events
				this.DataChanged = null;
				this.mb_isDirty = false;
				this.CellManufacturerSelected = null;
				this.CellModelSelected = null;

				this.m_cellManufacturers = new List<string>();
				this.m_cellModelNumbers = new List<string>();
				// Loading runs before EnableEvents, so binding the manufacturer DataSource does
				// not reach the selection handler or mark the view dirty.
				LoadBatteryConfigurations();

				// The compiled help file is expected beside the executable; the designer already
				// sets this control's topic keyword.
				this.helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");

				// First subscription; from here on EnableEvents(false) and EnableEvents(true) must
				// be called in pairs, or each handler runs twice per change.
				EnableEvents(true);
			}
		}



		// EVENTS:
		#region DataChangedEvent
		public event System.EventHandler DataChangedEvent
		{
			// Lock-free add: read the current delegate, build the combined one, and swap it in
			// only if the field still holds what was read. If another thread changed it meanwhile,
			// CompareExchange returns the newer value and the loop retries with it.
			add
			{
				EventHandler handler = this.DataChanged;
				EventHandler newHandler;
				do
				{
					newHandler = handler;
					EventHandler addHandler = (EventHandler)System.Delegate.Combine(newHandler, value);

					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.DataChanged, addHandler, newHandler);
				} while (!object.ReferenceEquals(handler, newHandler));
			}

			// Same compare-and-swap loop as add; removing a handler that was never added leaves
			// the delegate unchanged, and the loop ends after one pass.
			remove
			{
				EventHandler handler = this.DataChanged;
				EventHandler newHandler;
				do
				{
					newHandler = handler;
					EventHandler removeHandler = (EventHandler)System.Delegate.Remove(newHandler, value);

					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.DataChanged, removeHandler, newHandler);
				} while (!object.ReferenceEquals(handler, newHandler));
			}
		}
		#endregion // DataChangedEvent

		#region CellManufacturerSelectedEvent
		/// <summary>
		/// Same add/remove pattern as DataChangedEvent, over the CellManufacturerSelected field.
		/// </summary>
		public event System.EventHandler CellManufacturerSelectedEvent
		{
			add
			{
				EventHandler handler = this.CellManufacturerSelected;
				EventHandler newHandler;
				do
				{
					newHandler = handler;
					EventHandler addHandler = (EventHandler)System.Delegate.Combine(newHandler, value);

					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.CellManufacturerSelected, addHandler, newHandler);
				} while (!object.ReferenceEquals(handler, newHandler));
			}

			remove
			{
				EventHandler handler = this.CellManufacturerSelected;
				EventHandler newHandler;
				do
				{
					newHandler = handler;
					EventHandler removeHandler = (EventHandler)System.Delegate.Remove(newHandler, value);

					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.CellManufacturerSelected, removeHandler, newHandler);
				} while (!object.ReferenceEquals(handler, newHandler));
			}
		}
		#endregion // CellManufacturerSelectedEvent

		#region CellModelSelectedEvent
		/// <summary>
		/// Same pattern, over the CellModelSelected field; it is raised after a model's row has
		/// filled the numeric boxes.
		/// </summary>
		public event System.EventHandler CellModelSelectedEvent
		{
			add
			{
				EventHandler handler = this.CellModelSelected;
				EventHandler newHandler;
				do
				{
					newHandler = handler;
					EventHandler addHandler = (EventHandler)System.Delegate.Combine(newHandler, value);

					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.CellModelSelected, addHandler, newHandler);
				} while (!object.ReferenceEquals(handler, newHandler));
			}

			remove
			{
				EventHandler handler = this.CellModelSelected;
				EventHandler newHandler;
				do
				{
					newHandler = handler;
					EventHandler removeHandler = (EventHandler)System.Delegate.Remove(newHandler, value);

					handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.CellModelSelected, removeHandler, newHandler);
				} while (!object.ReferenceEquals(handler, newHandler));
			}
		}
		#endregion // CellModelSelectedEvent


		// EVENT HANDLERS:
		#region OnComboBoxSelectedIndexChanged,
		private void cboCellManufacturer_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Set even when the rebinding below fails, so any selection counts as an edit.
			mb_isDirty = true;

			try
			{
				// Populate model number list box
				string str_cellManufacturer = cboCellManufacturer.Text;
				// Rebinding the model list to the chosen manufacturer's rows can change the model
				// box's selection and text, which is why UpdateView sets the model text only after
				// this handler has run.
				cboCellModelNumber.DataSource = BatteryConfigurations.Instance.GetTable("Models", "Manufacturer", str_cellManufacturer);
				cboCellModelNumber.DisplayMember = "CellModel";
				cboCellModelNumber.Update();

				if (CellManufacturerSelected != null)
				{
					// Raised only after the model list is rebound, so listeners see the new
					// choices; any exception here is written to debug output and swallowed.
					CellManufacturerSelected(this, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(string.Format("Setup_StringView::cboCellManufacturer_SelectedIndexChanged() has failed: {0}", ex.ToString()));
			}
		}


		/// <summary>
		/// Looks up the row for the current manufacturer and model text and copies its resistance,
		/// voltage and capacity into the form.
		/// </summary>
		private void cboCellModelNumber_SelectedIndexChanged(object sender, EventArgs e)
		{
			mb_isDirty = true;

			try
			{
				// Quotes are doubled before the values go into the filter, so a name like O'Neil
				// becomes 'O''Neil' instead of ending the literal early.
				DataRow[] dataRows = m_batteryConfigTable.Select(string.Format("Manufacturer = '{0}' And CellModel = '{1}'", EscapeFilterValue(CellManufacturer), EscapeFilterValue(CellModelNumber)));
				if (dataRows.Length == 0)
				{
					Debug.WriteLine(string.Format("No XREF data found for manufacturer '{0}' and cell model '{1}'", CellManufacturer, CellModelNumber));
					// With no matching row, the numeric boxes keep their current text and
					// CellModelSelected is not raised.
					return;
				}

				// When several rows share a manufacturer and model, only the first match is used.
				DataRow dataRow = dataRows[0];

				Debug.WriteLine("Manufacturer-Cell Model Number XREF:");
				for (int i = 0; i < dataRow.ItemArray.Length; i++)
				{
					Debug.WriteLine(string.Format("[{0}]='{1}'", i, dataRow[i]));
				}

				// Fill in the extra data in the Set Up form
				txtCellResistance.Text = dataRow["BaselineResistance"].ToString();
				// With events enabled, each of these assignments raises TextChanged and so also
				// DataChangedEvent.
				cbVoltageMeasurementPoint.Text = dataRow["Voltage"].ToString();
				txtCellCapacity.Text = dataRow["Capacity"].ToString();

				if (CellModelSelected != null)
				{
					CellModelSelected(this, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(string.Format("Setup_StringView::cboCellModelNumber_SelectedIndexChanged() has failed: {0}", ex.ToString()));
			}
		}
		#endregion // OnComboBoxSelectedIndexChanged


		#region EscapeFilterValue
		/// <summary>
		/// Null passes through unchanged; only single quotes are escaped.
		/// </summary>
		private static string EscapeFilterValue(string str_value)
		{
			// Quotes inside a filter expression literal must be doubled
			return (str_value == null) ? str_value : str_value.Replace("'", "''");
		}
		#endregion // EscapeFilterValue


		#region OnTextChanged
		/// <summary>
		/// Shared TextChanged handler for all eight input controls, attached and detached by
		/// EnableEvents.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
			NotifyDataChanged();
		}
		#endregion // OnTextChanged


		#region NotifyDataChanged
		private void NotifyDataChanged()
		{
			// Notify listeners that data within the view has changed
			mb_isDirty = true;
			// Listeners run synchronously, before the control's TextChanged returns.
			if (DataChanged != null)
			{
				DataChanged(this, EventArgs.Empty);
			}
		}
		#endregion // NotifyDataChanged



		#region LoadBatteryConfigurations
		private void LoadBatteryConfigurations()
		{
			try
			{
				// Load manufacturer and model number from XREF file
				if (BatteryConfigurations.Instance.Initialize())
				{
					// On success the file version replaces the designer's placeholder label text;
					// on failure the label keeps the placeholder.
					m_batteryConfigTable = BatteryConfigurations.Instance.GetTable();
					this.lblDataFileVersion.Text = BatteryConfigurations.Instance.FileVersionLoaded;
				}
				else
				{
					// An empty table keeps the later Select and Rows calls from meeting a null
					// table.
					m_batteryConfigTable = new DataTable();
				}
				

				DataView view = new DataView(m_batteryConfigTable);
				// With distinct set to true, each manufacturer gets one row, so a manufacturer
				// with several models is listed once.
				m_manufacturersTable = view.ToTable("Manufacturers", true, Resources.CellManufacturer);
				view.Dispose();

				// Load manufacturers list
				cboCellManufacturer.DataSource = m_manufacturersTable;
				cboCellManufacturer.DisplayMember = Resources.CellManufacturer;
				cboCellManufacturer.Update();
			}
			catch (Exception ex)
			{
				Debug.WriteLine(string.Format("Setup_StringView::LoadBatteryConfigurations() has failed: {0}", ex.ToString()));
			}
		}
		#endregion // LoadBatteryConfigurations


		#region IsDirty
		public bool IsDirty
		{
			get { return mb_isDirty; }
		}
		#endregion // IsDirty


		#region UpdateView
		public void UpdateView()
		{
			try
			{
				// Disable Field events...
				EnableEvents(false);

				// Refresh string control variables...
				txtStringName.Text = mstr_stringName;
				// Both bounds are exclusive, and DateTimePicker rejects values outside its range,
				// so out-of-range or boundary dates are replaced with the current time.
				if (mdte_installationDate > dteInstallationDate.MinDate &&
					mdte_installationDate < dteInstallationDate.MaxDate)
				{
					// UTC values are converted so the picker shows local time, and the converted
					// value is also kept in the field.
					if (mdte_installationDate.Kind == DateTimeKind.Utc)
					{		                
						mdte_installationDate = mdte_installationDate.ToLocalTime();
					}
					dteInstallationDate.Value = mdte_installationDate;
				}
				else
				{
					mdte_installationDate = DateTime.Now;
					dteInstallationDate.Value = mdte_installationDate;
				}
				cboCellManufacturer.Text = mstr_cellManufacturer;
				// The handlers are called directly because EnableEvents(false) has detached them.
				// The manufacturer must come first so the model list is rebound before the model
				// text is set.
				cboCellManufacturer_SelectedIndexChanged(cboCellManufacturer, EventArgs.Empty);
				cboCellModelNumber.Text = mstr_cellModelNumber;
				cboCellModelNumber_SelectedIndexChanged(cboCellModelNumber, EventArgs.Empty);
				// These run after the model handler, so the staged numbers overwrite whatever the
				// model's table row filled in.
				txtCellCapacity.Text = mn_cellCapacity.ToString();
				txtCellResistance.Text = mn_cellBaseLineResistance.ToString();
				txtNumMeasurementPoints.Text = mn_numberOfMeasurementPoints.ToString();
				cbVoltageMeasurementPoint.Text = mn_voltageOfMeasurementPoints.ToString();
			}
			catch (Exception ex)
			{
				// A failure part-way leaves the remaining controls as they were; the finally block
				// still re-enables events and clears the dirty flag.
				Debug.WriteLine(string.Format("Setup_StringView::UpdateView() has failed: {0}", ex.ToString()));
			}
			finally
			{
				// Enable Field events...
				EnableEvents(true);

				// Data validated...
				mb_isDirty = false;
			}
		}
		#endregion // UpdateView


		#region UpdateData
		/// <summary>
		/// Turns text into a ushort, returning 0 for anything that is not a number or does not fit.
		/// decimal.TryParse uses the current culture, and decimal.ToUInt16 truncates toward zero,
		/// so "12.9" gives 12 and "-0.5" gives 0. "70000" or "-1" throws OverflowException, which
		/// the empty catch turns into 0.
		/// </summary>
		private ushort ConvertStringValueToUShort(string str_value)
		{
			bool b_success;
			ushort n_value = 0;

			try
			{
				decimal d_value = 0;
				b_success = decimal.TryParse(str_value, out d_value);
				if (b_success)
				{
					n_value = decimal.ToUInt16(d_value);
				}
			}
			catch
			{ }

			return n_value;
		}


		/// <summary>
		/// Copies the controls into the staged fields without validating, so unparseable text
		/// becomes 0; call ValidateUserInput first if bad input should be reported instead. The
		/// installation date is not copied here.
		/// </summary>
		public void UpdateData()
		{
			// Refresh link control variables...
			mstr_stringName = txtStringName.Text;
			mstr_cellManufacturer = cboCellManufacturer.Text;
			mstr_cellModelNumber = cboCellModelNumber.Text;
			mn_cellCapacity = ConvertStringValueToUShort(txtCellCapacity.Text);
			mn_cellBaseLineResistance = ConvertStringValueToUShort(txtCellResistance.Text);
			mn_numberOfMeasurementPoints = ConvertStringValueToUShort(txtNumMeasurementPoints.Text);
			mn_voltageOfMeasurementPoints = ConvertStringValueToUShort(cbVoltageMeasurementPoint.Text);

			// Data validated...
			mb_isDirty = false;
		}
		#endregion // UpdateData


		#region ValidateUserInput
		/// <summary>
		/// Checks the live control text in order and returns at the first failure, naming the field
		/// and the reason; a passing result has empty field and reason strings.
		/// </summary>
		public ViewValidationResult ValidateUserInput()
		{
			ViewValidationResult returnCode = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

			// The three text fields are checked only for emptiness; their length limits come from
			// MaxLength.
			if (txtStringName.Text.Length < 1)
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "StringName";
				returnCode.Reason = "Provide a String name";
				return returnCode;
			}

			if (cboCellManufacturer.Text.Length < 1)
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "CellManufacturer";
				returnCode.Reason = "Select or provide a Cell Manufacturer name";
				return returnCode;
			}

			if (cboCellModelNumber.Text.Length < 1)
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "CellModelNumber";
				returnCode.Reason = "Select or provide a Cell Model number";
				return returnCode;
			}

			decimal capacity = 0;
			// A disabled box is skipped entirely, and empty text leaves capacity at 0, which
			// passes the 0-3000 range.
			if (txtCellCapacity.Enabled)
			{
				// Note: Empty cells return 0 value decimal but as valid - no error...
				if ((txtCellCapacity.Text.Length > 0) && (!decimal.TryParse(txtCellCapacity.Text, out capacity)))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "CellCapacity";
					returnCode.Reason = "Cell Capacity must contain a numeric value";
					return returnCode;
				}

				if ((capacity < 0) || (capacity > 3000))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "CellCapacity";
					returnCode.Reason = "Cell Capacity must be in the range 0-3000 Amp-Hrs";
					return returnCode;
				}
			}

			decimal resistance = 0;
			if (txtCellResistance.Enabled)
			{
				// Note: Empty cells return 0 value decimal but as valid - no error...
				if ((txtCellResistance.Text.Length > 0) && (!decimal.TryParse(txtCellResistance.Text, out resistance)))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "CellResistance";
					returnCode.Reason = "Cell Resistance must contain a numeric value";
					return returnCode;
				}

				// 65535 is the ushort maximum, matching the type the value is later stored in.
				if ((resistance < 0) || (resistance > 65535))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "CellResistance";
					returnCode.Reason = "Cell Resistance must be in the range 0 - 65535";
					return returnCode;
				}
			}

			decimal points = 0;
			if (txtNumMeasurementPoints.Enabled)
			{
				// Note: Empty cells return 0 value decimal but as valid - no error...
				if ((txtNumMeasurementPoints.Text.Length > 0) && (!decimal.TryParse(txtNumMeasurementPoints.Text, out points)))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "NumMeasurementPoints";
					returnCode.Reason = "Number of Measurement Points must contain a numeric value";
					return returnCode;
				}
			}

			// This range check sits outside the Enabled test, so empty text or a disabled box
			// leaves points at 0 and fails with the range message.
			if ((points < 1) || (points > BLayer.Misc.Constants.MaxCellsInSystem))
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "NumMeasurementPoints";
				returnCode.Reason = string.Format("Number of Measurement Points must be in the range 1 - {0}", BLayer.Misc.Constants.MaxCellsInSystem);
				return returnCode;
			}

			decimal voltage = 0;
			// The voltage list is a DropDownList of values from 2 to 16, so its text normally
			// parses; the check still applies the 0-65535 range.
			if (cbVoltageMeasurementPoint.Enabled)
			{
				// Note: Empty cells return 0 value decimal but as valid - no error...
				if ((cbVoltageMeasurementPoint.Text.Length > 0) && (!decimal.TryParse(cbVoltageMeasurementPoint.Text, out voltage)))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "VoltageMeasurementPoint";
					returnCode.Reason = "Voltage of Measurement Point must contain a numeric value";
					return returnCode;
				}

				if ((voltage < 0) || (voltage > 65535))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "VoltageMeasurementPoint";
					returnCode.Reason = "Voltage of Measurement Point must be in the range 0 - 65535";
					return returnCode;
				}
			}

			return returnCode;
		}
		#endregion // ValidateUserInput


		#region EnableEvents
		/// <summary>
		/// Subscribing twice in a row would attach each handler twice. Unsubscribing with new
		/// delegate instances still removes the earlier ones, because delegates compare equal by
		/// target and method.
		/// </summary>
		public void EnableEvents(bool b_enabled)
		{
			if (b_enabled)
			{
				txtStringName.TextChanged += new System.EventHandler(this.OnTextChanged);
				dteInstallationDate.TextChanged += new System.EventHandler(this.OnTextChanged);
				cboCellManufacturer.TextChanged += new System.EventHandler(this.OnTextChanged);
				cboCellModelNumber.TextChanged += new System.EventHandler(this.OnTextChanged);
				txtCellCapacity.TextChanged += new System.EventHandler(this.OnTextChanged);
				txtCellResistance.TextChanged += new System.EventHandler(this.OnTextChanged);
				txtNumMeasurementPoints.TextChanged += new System.EventHandler(this.OnTextChanged);
				cbVoltageMeasurementPoint.TextChanged += new System.EventHandler(this.OnTextChanged);
				cboCellManufacturer.SelectedIndexChanged += new System.EventHandler(this.cboCellManufacturer_SelectedIndexChanged);
				cboCellModelNumber.SelectedIndexChanged += new System.EventHandler(this.cboCellModelNumber_SelectedIndexChanged);
			}
			else
			{
				txtStringName.TextChanged -= new System.EventHandler(this.OnTextChanged);
				dteInstallationDate.TextChanged -= new System.EventHandler(this.OnTextChanged);
				cboCellManufacturer.TextChanged -= new System.EventHandler(this.OnTextChanged);
				cboCellModelNumber.TextChanged -= new System.EventHandler(this.OnTextChanged);
				txtCellCapacity.TextChanged -= new System.EventHandler(this.OnTextChanged);
				txtCellResistance.TextChanged -= new System.EventHandler(this.OnTextChanged);
				txtNumMeasurementPoints.TextChanged -= new System.EventHandler(this.OnTextChanged);
				cbVoltageMeasurementPoint.TextChanged -= new System.EventHandler(this.OnTextChanged);
				cboCellManufacturer.SelectedIndexChanged -= new System.EventHandler(this.cboCellManufacturer_SelectedIndexChanged);
				cboCellModelNumber.SelectedIndexChanged -= new System.EventHandler(this.cboCellModelNumber_SelectedIndexChanged);
			}
		}
		#endregion // EnableEvents


		#region GetDefaultThresholdValues
		/// <summary>
		/// When the table has no row for the chosen manufacturer and model, thresholds come from
		/// fixed ratios of the live form values; otherwise BatteryConfigurations derives them from
		/// that row. floatRatio and rippleRatio are used only in the second path.
		/// </summary>
		public DefaultGlobalThresholds GetDefaultThresholdValues(bool stringCurrentSelected, ushort stringRatio, ushort floatRatio, ushort rippleRatio)
		{
			DefaultGlobalThresholds defaultThresholds = new DefaultGlobalThresholds();
			try
			{
				DataRow[] dataRows = m_batteryConfigTable.Select(string.Format("Manufacturer = '{0}' And CellModel = '{1}'", EscapeFilterValue(CellManufacturer), EscapeFilterValue(CellModelNumber)));
				if (dataRows.Length == 0)
				{
					Debug.WriteLine(string.Format("No XREF data found for manufacturer '{0}' and cell model '{1}'", CellManufacturer, CellModelNumber));

					// Example with 2 V per point, 24 points and 100 Amp-Hrs: the overall voltage
					// low is 51.12 and high is 55.2, and the float current runs from 50 to 150.
					defaultThresholds.LowOverallVoltage = (float)(1.065 * VoltageOfMeasurementPoints * NumberOfMeasurementPoints);
					defaultThresholds.HighOverallVoltage = (float)(1.15 * VoltageOfMeasurementPoints * NumberOfMeasurementPoints);
					defaultThresholds.HighStringCurrent = (float)stringRatio;
					defaultThresholds.LowFloatCurrent = (float)(0.5 * CellCapacity);
					defaultThresholds.HighFloatCurrent = (float)(1.5 * CellCapacity);
					defaultThresholds.HighRippleCurrent = (float)10;
					defaultThresholds.ThermalRunaway_CellToAmbientTemperature = (float)TemperatureConversion.ToCelciusMagnitude(10.0);
					defaultThresholds.ThermalRunaway_CellToCellTemperature = (float)TemperatureConversion.ToCelciusMagnitude(10.0);
					defaultThresholds.ThermalRunaway_ChargerCurrentLevel1 = (float)10000;
					defaultThresholds.ThermalRunaway_ChargerCurrentLevel2 = (float)15000;
					
					// With 2 V per point the cell discharge level is 1.75, and with 24 points the
					// overall discharge level is 42.
					float dischargeValue = (float)(0.875 * VoltageOfMeasurementPoints);
					defaultThresholds.DischargeCellLowVoltage = dischargeValue;
					defaultThresholds.DischargeOverallVoltage = (float)(dischargeValue * NumberOfMeasurementPoints);
					defaultThresholds.DischargeHighStringCurrent = (float)stringRatio;
					// For a stringRatio of 500 the current detection level is 25; the voltage
					// detection level is set only when string current is not selected.
					defaultThresholds.DischargeDetectCurrentMode = (float)(0.05 * (float)stringRatio);
					if (!stringCurrentSelected)
						defaultThresholds.DischargeDetectVoltageMode = (float)(VoltageOfMeasurementPoints * 0.975);

					// VoltageOfMeasurementPoints / 2 is integer division, so 2 gives 1 * 1.65 =
					// 1.65 and 12 gives 6 * 1.65 = 9.9.
					defaultThresholds.LowCellVoltage = (float)(VoltageOfMeasurementPoints / 2 * 1.65);
					defaultThresholds.CellToAmbientTemperature = (float)TemperatureConversion.ToCelciusMagnitude(5.0);
					defaultThresholds.CellToCellTemperature = defaultThresholds.CellToAmbientTemperature;
					// For 2 V and 24 points, equalize is 55.92 and high cell voltage is 2.3; for a
					// 200 micro-Ohm baseline the resistance limits are 150 and 250.
					defaultThresholds.EqualizeModeVoltage = (float)(1.165 * VoltageOfMeasurementPoints * NumberOfMeasurementPoints);
					defaultThresholds.HighCellVoltage = 1.15f * VoltageOfMeasurementPoints;
					defaultThresholds.LowCellResistance = (float)(0.75 * CellBaseLineResistance);
					defaultThresholds.HighCellResistance = (float)(1.25 * CellBaseLineResistance);
					defaultThresholds.HighIntercellResistance = (ushort)20;
					defaultThresholds.HighIntertierResistance = (ushort)500;
					return defaultThresholds;
				}

				DataRow dataRow = dataRows[0];

				Debug.WriteLine("Manufacturer-Cell Model Number XREF:");
				for (int i = 0; i < dataRow.ItemArray.Length; i++)
				{
					Debug.WriteLine(string.Format("[{0}]='{1}'", i, dataRow[i]));
				}

				// Uses the staged point count and capacity rather than the live text the fallback
				// reads, so UpdateData must run first for these to match the form.
				defaultThresholds = BatteryConfigurations.Instance.GetDefaultGlobalThresholdValues(mn_numberOfMeasurementPoints, mn_cellCapacity, stringRatio, floatRatio, rippleRatio, dataRow);
			}
			catch (Exception ex)
			{
				Debug.WriteLine(string.Format("Setup_StringView::GetDefaultThresholdValues() has failed: {0}", ex.ToString()));
			}
			// After an exception the caller still gets a thresholds object, either new or partly
			// filled.
			return defaultThresholds;
		}
		#endregion // GetDefaultThresholdValues


		// PROPERTIES:
		#region StringName
		public string StringName
		{
			// Getters read the controls live, while setters only stage a value that appears after
			// UpdateView; setting and then reading without UpdateView returns the old control
			// text.
			get { return txtStringName.Text; }
			set { mstr_stringName = value; }
		}
		#endregion // StringName

		#region InstallationDate
		public DateTime InstallationDate
		{
			get { return dteInstallationDate.Value; }
			set { mdte_installationDate = value; }
		}
		#endregion // InstallationDate

		#region CellManufacturer
		public string CellManufacturer
		{
			get { return cboCellManufacturer.Text; }
			set { mstr_cellManufacturer = value; }
		}
		#endregion // CellManufacturer

		#region CellModelNumber
		public string CellModelNumber
		{
			get { return cboCellModelNumber.Text; }
			set { mstr_cellModelNumber = value; }
		}
		#endregion // CellModelNumber

		#region CellCapacity
		public ushort CellCapacity
		{
			get
			{
				ushort n_capacity = 0;
				// UIHelper.ParseAndCheckOverflow parses the box's text; the same helper backs the
				// other numeric getters.
				n_capacity = UIHelper.ParseAndCheckOverflow(txtCellCapacity); 
				return n_capacity;
			}
			set { mn_cellCapacity = value; }
		}
		#endregion // CellCapacity

		#region CellBaseLineResistance
		public ushort CellBaseLineResistance
		{
			get
			{
				ushort n_capacity = 0;
				n_capacity = UIHelper.ParseAndCheckOverflow(txtCellResistance);
				return n_capacity;
			}
			set { mn_cellBaseLineResistance = value; }
		}
		#endregion // CellBaseLineResistance

		#region NumberOfMeasurementPoints
		public ushort NumberOfMeasurementPoints
		{
			get
			{
				ushort n_capacity = 0;
				n_capacity = UIHelper.ParseAndCheckOverflow(txtNumMeasurementPoints); 
				return n_capacity;
			}
			set { mn_numberOfMeasurementPoints = value; }
		}
		#endregion // NumberOfMeasurementPoints

		#region VoltageOfMeasurementPoints
		public ushort VoltageOfMeasurementPoints
		{
			get
			{
				ushort n_capacity = 0;
				n_capacity = UIHelper.ParseAndCheckOverflow(cbVoltageMeasurementPoint); 
				return n_capacity;
			}
			set { mn_voltageOfMeasurementPoints = value; }
		}
		#endregion // VoltageOfMeasurementPoints


		/// <summary>
		/// Load handler; failures go to debug output so the page still opens.
		/// </summary>
		private void Setup_StringView_Load(object sender, EventArgs e)
		{
			try
			{
				InitialLoadData();
			}
			catch(Exception ex)
			{
				Debug.WriteLine(string.Format("Setup_StringView::Setup_StringView_Load() has failed: {0}", ex.ToString()));
			}
		}


		/// <summary>
		/// Prefills a blank form from the first table row.
		/// </summary>
		private void InitialLoadData()
		{
			// Populate the view when opened
			if(this.m_batteryConfigTable != null)
			{
				DataRow dataRow = null;
				// An empty table, as after a failed load, leaves the boxes as the designer set
				// them.
				if(this.m_batteryConfigTable.Rows.Count > 0)
				{
					dataRow = this.m_batteryConfigTable.Rows[0];
				}

				if (dataRow != null)
				{
					// Fill in the extra data in the Set Up form
					this.txtCellResistance.Text = dataRow["BaselineResistance"].ToString();
					this.cbVoltageMeasurementPoint.Text = dataRow["Voltage"].ToString();
					this.txtCellCapacity.Text = dataRow["Capacity"].ToString();
					// The measurement point count is fixed at 40 rather than read from the row.
					// Events are enabled by now, so these assignments mark the view dirty and
					// raise DataChangedEvent.
					this.txtNumMeasurementPoints.Text = "40";
				}
			}
		}
	}
}
