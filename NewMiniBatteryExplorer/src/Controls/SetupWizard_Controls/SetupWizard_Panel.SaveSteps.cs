/*
 * Handles the wizard's save and populate steps: it copies values from the customer, location,
 * battery, string-name, string and optional-parameter views into business objects, and copies
 * stored values back into those views. When m_saveMode includes online, each save first sends the
 * objects through HALSetupMode.Instance.Update. Only if that succeeds, or the mode is
 * offline-only, is a clone of the new data written into the current customer, location, battery or
 * string. Saving the battery rebuilds template strings to match the battery view's string count,
 * and the string save depends on that count being right. The edit mode in m_editMode carries over
 * from one save to the next, and every step reports its progress through SetStatusMessage.
 */
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : UserControl
    {
        /// <summary>
        /// Builds a new customer object from the customer view's fields and returns true unless the
        /// online update fails.
        /// </summary>
        private bool OnSaveCustomer()
        {
            bool result = false;

            BLayer.VOW.Entities.CustomerBO vowCustomer
                = new BLayer.VOW.Entities.CustomerBO();

            vowCustomer.Data.Name = m_customerView.CustomerName;
            vowCustomer.Data.Address = m_customerView.Address;
            vowCustomer.Data.City = m_customerView.City;
            vowCustomer.Data.State = m_customerView.State;
            vowCustomer.Data.Zip = m_customerView.Zip;
            vowCustomer.Data.ContactPerson = m_customerView.ContactPerson;
            vowCustomer.Data.Phone = m_customerView.Phone;
            vowCustomer.Data.PhoneExt = m_customerView.PhoneExt;
            vowCustomer.Data.Cell = m_customerView.Cell;
            vowCustomer.Data.Fax = m_customerView.Fax;
            vowCustomer.Data.EMail = m_customerView.EMail;

            // Offline-only mode skips the update, so this true stands and the local copy is still
            // refreshed.
            result = true;

            if ((m_saveMode == Enum_SaveMode.enOnlineAndOffline) || (m_saveMode == Enum_SaveMode.enOnlineOnly))
            {
                result = HALSetupMode.Instance.Update(
                    vowCustomer, 
                    SystemController.msgStatusDataClass.CommandType.UPDATE);
            }

            if (result)
            {
                BLayer.VOW.Entities.CustomerBO currCustomerBO =
                    GetCurrentCustomer();

                // The current customer gets a clone of the data, not the data object built above.
                currCustomerBO.Data =
                    (BLayer.VOW.Entities.CustomerData)
                    vowCustomer.Data.Clone();

                SetStatusMessage("Updated customer information",
                    StatusMessageLevelEnum.enInformation);

                // Runs only on success, so after a failed update the view keeps what the user
                // typed.
                m_customerView.UpdateData();
            }
            else
            {
                SetStatusMessage("Unable to update customer information",
                    StatusMessageLevelEnum.enError);
            }

            return result;
        }

        /// <summary>
        /// Does the same as OnSaveCustomer but for the location view. It returns true unless the
        /// online update fails, and on success it clones the data into the current location.
        /// </summary>
        private bool OnSaveLocation()
        {
            bool result = false;

            BLayer.VOW.Entities.LocationBO vowLocation
                = new BLayer.VOW.Entities.LocationBO();

            vowLocation.Data.Name = m_locationView.LocationName;
            vowLocation.Data.Address = m_locationView.Address;
            vowLocation.Data.City = m_locationView.City;
            vowLocation.Data.State = m_locationView.State;
            vowLocation.Data.Zip = m_locationView.Zip;
            vowLocation.Data.ContactPerson = m_locationView.ContactPerson;
            vowLocation.Data.Phone = m_locationView.Phone;
            vowLocation.Data.PhoneExt = m_locationView.PhoneExt;
            vowLocation.Data.Cell = m_locationView.Cell;
            vowLocation.Data.Fax = m_locationView.Fax;
            vowLocation.Data.EMail = m_locationView.EMail;

            result = true;

            if ((m_saveMode == Enum_SaveMode.enOnlineAndOffline) || (m_saveMode == Enum_SaveMode.enOnlineOnly))
            {
                result = HALSetupMode.Instance.Update(
                    vowLocation, 
                    SystemController.msgStatusDataClass.CommandType.UPDATE);
            }

            if (result)
            {
                BLayer.VOW.Entities.LocationBO currLocationBO =
                    GetCurrentLocation();

                currLocationBO.Data =
                    (BLayer.VOW.Entities.LocationData)
                    vowLocation.Data.Clone();

                SetStatusMessage("Updated location information",
                    StatusMessageLevelEnum.enInformation);

                m_locationView.UpdateData();
            }
            else
            {
                SetStatusMessage("Unable to update location information",
                    StatusMessageLevelEnum.enError);
            }

            return result;
        }

        /// <summary>
        /// Loads the current battery's name and string count into the battery view.
        /// GetCurrentBattery must not return null here, because its Data is read with no check.
        /// </summary>
        private void PopulateBattery()
        {
            BLayer.VOW.Entities.BatteryBO currVowBattery =
                GetCurrentBattery();

            m_batteryView.BatteryName = currVowBattery.Data.Name;
            m_batteryView.NumberOfStrings = currVowBattery.Data.NumberOfStrings;
            m_batteryView.UpdateView();
        }

        /// <summary>
        /// Rebuilds the names list from the string count in the battery view, not from the stored
        /// strings. It uses a stored name where that index exists and a 1-based default otherwise.
        /// For example, with 3 strings in the view and 1 stored string the list is [stored name,
        /// String_2, String_3].
        /// </summary>
        private void PopulateStringNames()
        {
            BLayer.VOW.Entities.BatteryBO currVowBattery =
                GetCurrentBattery();

            int numStrings = m_batteryView.NumberOfStrings;

            // Clearing first means the list ends up exactly as long as the view's string count.
            // OnSaveString indexes into this list by string position.
            m_stringNamesView.Names.Clear();

            for (int i = 0; i < numStrings; i++)
            {
                if (i < currVowBattery.Strings.Count)
                {
                    m_stringNamesView.Names.Add(currVowBattery.Strings[i].Data.Name);
                }
                else
                {
                    m_stringNamesView.Names.Add(
                        string.Format("String_{0}", (i + 1)));
                }
            }

            m_stringNamesView.UpdateView();
        }

        /// <summary>
        /// Fills the string view from the current battery string. If there is none, the view keeps
        /// the blank defaults set below.
        /// </summary>
        private void PopulateStringView()
        {
            BLayer.VOW.Entities.StringBO
                currVowBatteryString = GetCurrentBatteryString();

            // The defaults come first so that no values from an earlier battery stay in the view
            // when there is no current string.
            m_stringView.StringName      = "";
            m_stringView.InstallationDate = DateTime.Now;
            m_stringView.CellManufacturer = "";
            m_stringView.CellModelNumber = "";
            m_stringView.CellCapacity = 0;
            m_stringView.CellBaseLineResistance = 0;
            m_stringView.NumberOfMeasurementPoints = 0;
            m_stringView.VoltageOfMeasurementPoints = 0;

            if (null != currVowBatteryString)
            {
                // With more than one string a single name can't stand for them all, so a
                // placeholder is shown. The cell values below still come from this one string, and
                // OnSaveString later applies them to every string.
                if (m_batteryView.NumberOfStrings > 1)
                {                    
                    m_stringView.StringName = "<<Multiple Strings>>";
                }
                else
                {
                    m_stringView.StringName = currVowBatteryString.Data.Name;
                }

                m_stringView.InstallationDate = currVowBatteryString.Data.InstallationDate;
                m_stringView.CellManufacturer = currVowBatteryString.Data.CellManufacturer;
                m_stringView.CellModelNumber = currVowBatteryString.Data.CellModelNumber;
                m_stringView.CellCapacity = currVowBatteryString.Data.CellRating;
                m_stringView.CellBaseLineResistance = currVowBatteryString.Data.CellMonoBlockbaseLineResistance;
                m_stringView.NumberOfMeasurementPoints = currVowBatteryString.Data.TotalMeasurementPoints;
                m_stringView.VoltageOfMeasurementPoints = currVowBatteryString.Data.CellMonoBlockVoltage;
            }

            m_stringView.UpdateView();
        }

        /// <summary>
        /// Fills the optional-parameters view from the current string's monitoring flags, probe
        /// count and current multipliers. It falls back to the fixed defaults below when there is
        /// no current string.
        /// </summary>
        private void PopulateOptionalParametersView()
        {
            BLayer.VOW.Entities.StringBO
                currVowBatteryString = GetCurrentBatteryString();

            m_optionalParametersView.StringCurrentSelected = false;
            m_optionalParametersView.FloatCurrentSelected = false;
            m_optionalParametersView.RippleCurrentSelected = false;
            m_optionalParametersView.AmbientTemperatureSelected = false;
            m_optionalParametersView.AmbientTemperatureCount = 2;
            m_optionalParametersView.IndividualCellTemperatureSelected = false;

            m_optionalParametersView.IntercellResistanceSelected = false;
            m_optionalParametersView.StringCurrentTransRatio = 600;
            m_optionalParametersView.FloatCurrentTransRatio = 5000;
            m_optionalParametersView.RippleCurrentTransRatio = 600;

            // Each flag becomes true only when it equals EnumMonitorEnable.Enabled, so any other
            // value leaves the checkbox cleared.
            if (null != currVowBatteryString)
            {
                m_optionalParametersView.StringCurrentSelected
                    = currVowBatteryString.Data.Enable_StringCurrentMonitoring
                    == BLayer.VOW.Entities.EnumMonitorEnable.Enabled;

                m_optionalParametersView.FloatCurrentSelected
                    = currVowBatteryString.Data.Enable_FloatCurrentMonitoring
                    == BLayer.VOW.Entities.EnumMonitorEnable.Enabled;

                m_optionalParametersView.RippleCurrentSelected
                    = currVowBatteryString.Data.Enable_RippleCurrentMonitoring
                    == BLayer.VOW.Entities.EnumMonitorEnable.Enabled;

                m_optionalParametersView.AmbientTemperatureSelected
                    = currVowBatteryString.Data.Enable_AmbientTempMonitoring
                    == BLayer.VOW.Entities.EnumMonitorEnable.Enabled;

                m_optionalParametersView.AmbientTemperatureCount
                    = currVowBatteryString.Data.NumberOfAmbientTemperatureProbes;

                m_optionalParametersView.IndividualCellTemperatureSelected
                    = currVowBatteryString.Data.Enable_IndividualCellTempMonitoring
                    == BLayer.VOW.Entities.EnumMonitorEnable.Enabled;

                m_optionalParametersView.IntercellResistanceSelected
                    = currVowBatteryString.Data.Enable_IntercellResistanceMonitoring
                    == BLayer.VOW.Entities.EnumMonitorEnable.Enabled;

                m_optionalParametersView.StringCurrentTransRatio
                    = currVowBatteryString.Data.StringCurrentMultiplier;

                m_optionalParametersView.FloatCurrentTransRatio
                    = currVowBatteryString.Data.FloatCurrentMultiplier;

                m_optionalParametersView.RippleCurrentTransRatio
                    = currVowBatteryString.Data.RippleCurrentMultiplier;
            }

            m_optionalParametersView.UpdateView();
        }

        /// <summary>
        /// Makes the battery's strings match the battery view's count. The existing strings are
        /// deleted only when the counts differ, but template strings are created in either case. It
        /// returns false if the delete fails or fewer strings than requested are created.
        /// </summary>
        private bool ResetAllBatteryStrings(BLayer.VOW.Entities.BatteryBO vowBat)
        {
            bool success = true;
            int numStringsAdded = 0;

            // check to see if sizes are different
            if (vowBat.Strings.Count != m_batteryView.NumberOfStrings)
            {
                
                SetStatusMessage("Resetting Battery Strings",
                    StatusMessageLevelEnum.enInformation);

                // delete all strings for battery if existing
                success = DeleteAllBatteryStrings(vowBat);

                if (success)
                {
                    SetStatusMessage("...Battery Strings reset success",
                        StatusMessageLevelEnum.enInformation);
                }
                else
                {
                    SetStatusMessage("...Battery Strings reset failed",
                        StatusMessageLevelEnum.enError);
                }
            }

            numStringsAdded = 0;

            if (success)
            {
                SetStatusMessage(string.Format(
                    "Creating {0} template Battery Strings",
                    m_batteryView.NumberOfStrings),
                    StatusMessageLevelEnum.enInformation);

                numStringsAdded = CreateEmptyStrings(
                    vowBat, m_batteryView.NumberOfStrings);

                // A partial create counts as failure, but the strings that were created stay in
                // place.
                success = (numStringsAdded == m_batteryView.NumberOfStrings);

                if (success)
                {
                    SetStatusMessage(string.Format(
                        "OK: created {0} template Battery Strings",
                        numStringsAdded),
                        StatusMessageLevelEnum.enInformation);
                }
                else
                {
                    SetStatusMessage(string.Format(
                        "Error: created {0} of {1} template Battery Strings",
                        numStringsAdded,
                        m_batteryView.NumberOfStrings),
                        StatusMessageLevelEnum.enError);
                }

                // The view data is saved first, then the string count is overwritten with the
                // count actually created before the view is redrawn. For example, if 4 are
                // requested and 2 are created, both the battery data and the view show 2.
                m_batteryView.UpdateData();
                vowBat.Data.NumberOfStrings = (ushort)numStringsAdded;
                m_batteryView.NumberOfStrings = (ushort)numStringsAdded;
                m_batteryView.UpdateView();

            }
            // When nothing was added, the string count written by the block above stands.
            if (numStringsAdded > 0)
            {
                SetStatusMessage(string.Format(
                            "Updating Battery with number of strings={0}",
                            numStringsAdded),
                    StatusMessageLevelEnum.enInformation);

                vowBat.Data.NumberOfStrings = (ushort)numStringsAdded;
            }

            return success;
        }

        /// <summary>
        /// Saves the battery page. It first decides whether this is an add or an edit, then either
        /// creates the battery with template strings or renames and updates an existing one. On
        /// success it refreshes the battery view and the string names list.
        /// </summary>
        private bool OnSaveBattery()
        {
            bool result = false;

            BLayer.VOW.Entities.BatteryBO currVowBattery =
                GetCurrentBattery();

            BLayer.VOW.Entities.HardwareBO vowHardware
                = GetCurrentHardware();

            // check to see if battery already exists
            bool batteryAlreadyExists = false;

            ushort vowMMX = 0;

            // The existence check runs only when there is a current battery and the mode isn't
            // offline-only. Otherwise m_editMode keeps whatever value it had from an earlier step.
            if ((null != currVowBattery)
                && (m_saveMode != Enum_SaveMode.enOfflineOnly))
            {
                // BatteryExists fills vowMMX through the ref parameter. That value is copied onto
                // the battery only when the battery is found.
                batteryAlreadyExists
                    = SystemController.FDM_ReportsClasses
                    .FDM_DataDefintionClass
                    .Battery
                    .BatteryExists(currVowBattery.Data.ID, ref vowMMX);

                if (batteryAlreadyExists)
                {
                    currVowBattery.Data.MMX = vowMMX;

                    m_editMode = EditModeEnum.enEdit;
                }
                else
                {
                    m_editMode = EditModeEnum.enAddNew;
                }
            }

            if (m_editMode == EditModeEnum.enAddNew)
            {
                Debug.WriteLine("===ADDING NEW BATTERY===");

                // ADD NEW BATTERY
                BLayer.VOW.Entities.HardwareBO vowHW
                    = new BLayer.VOW.Entities.HardwareBO();

                BLayer.VOW.Entities.BatteryBO vowBat
                    = new BLayer.VOW.Entities.BatteryBO();

                vowBat.Data.Name = m_batteryView.BatteryName;
                vowBat.Data.BatteryRating = 0;
                vowBat.Data.NumberOfStrings = 0;

                vowHW.Batteries.Add(vowBat);

                SetStatusMessage(string.Format(
                    "Adding battery '{0}'...",
                    vowBat.Data.Name),
                    StatusMessageLevelEnum.enInformation);

                result = true;

                if ((m_saveMode == Enum_SaveMode.enOnlineAndOffline) || (m_saveMode == Enum_SaveMode.enOnlineOnly))
                {
                    result = HALSetupMode.Instance.Update(
                        vowHW, SystemController.msgStatusDataClass.CommandType.ADD);
                }
                else
                {
                    // generate a copy of the battery and add it to the collection now.
                    BLayer.VOW.Entities.BatteryBO tempVowBat
                        = new BLayer.VOW.Entities.BatteryBO();

                    tempVowBat.Data = (BLayer.VOW.Entities.BatteryData)vowBat.Data.Clone();

                    vowHW.Batteries.Add(tempVowBat);
                }

                if (result)
                {
                    Debug.WriteLine("Ok, added new battery");

                    SetStatusMessage(string.Format(
                        "Battery was added to hardware"),
                        StatusMessageLevelEnum.enInformation);

                    BLayer.VOW.Entities.BatteryBO newVowBat = null;

                    // Index 1 is the entry after the battery added above. Online, it exists only
                    // if the update left a second entry in the list. If it doesn't, the else
                    // branch below reports an internal error.
                    if (2 <= (vowHW.Batteries.Count))
                    {
                        newVowBat = vowHW.Batteries[1];
                    }

                    if (null != newVowBat)
                    {
                        // A current battery that is missing or has no hardware parent is replaced
                        // by a new one created under the current hardware, so the new data always
                        // lands in a battery attached to vowHardware.
                        if (null == currVowBattery ||
                            null == currVowBattery.HardwareBOParent)
                        {
                            currVowBattery = m_vowMgr.CreateBattery(vowHardware);
                        }

                        currVowBattery.Data =
                            (BLayer.VOW.Entities.BatteryData)
                            newVowBat.Data.Clone();

                        SetCurrentBattery(currVowBattery);
                        // Once the battery exists, later saves in this session take the edit
                        // branch, unless the existence check above sets the mode again.
                        m_editMode = EditModeEnum.enEdit;
                    }
                    else
                    {
                        Debug.WriteLine("Internal error ocurred when adding battery");

                        SetStatusMessage(string.Format(
                            "Internal error ocurred when adding battery '{0}'...",
                            vowBat.Data.Name),
                            StatusMessageLevelEnum.enError);

                        result = false;
                    }
                }
                else
                {
                    Debug.WriteLine("Error, add new battery failed");

                    SetStatusMessage(string.Format(
                        "Unable to add battery '{0}'...",
                        vowBat.Data.Name),
                        StatusMessageLevelEnum.enError);
                }

                if (result && (null != currVowBattery))
                {
                    Debug.WriteLine("Resetting battery strings...");
                    // reset strings
                    if (0 < currVowBattery.Strings.Count)
                    {
                        SetCurrentBatteryString(
                            currVowBattery.Strings[0]);
                    }

                    currVowBattery.Strings.Clear();
                    result = ResetAllBatteryStrings(currVowBattery);

                    Debug.WriteLine(string.Format(
                        "...reset {0}",
                        (result ? "OK" : "FAILED")));
                }
            }
            else
            {
                Debug.WriteLine("===EDITING EXISTING BATTERY===");
                // EDIT EXISTING BATTERY
                BLayer.VOW.Entities.BatteryBO newVowBat
                    = new BLayer.VOW.Entities.BatteryBO();

                currVowBattery = this.GetCurrentBattery();

                result = true;

                // When the string count changed, only the name is set locally and the strings are
                // rebuilt. The battery's own Update call in the else branch is not made on this
                // path.
                if (currVowBattery.Strings.Count != m_batteryView.NumberOfStrings)
                {
                    currVowBattery.Data.Name = m_batteryView.BatteryName;
                    result = ResetAllBatteryStrings(currVowBattery);

                }
                else
                {
                    // The battery is updated through a renamed clone, so the current battery
                    // changes only if the update succeeds.
                    newVowBat.Data = (BLayer.VOW.Entities.BatteryData)
                            currVowBattery.Data.Clone();

                    newVowBat.Data.Name = m_batteryView.BatteryName;

                    SetStatusMessage("Updating Battery",
                        StatusMessageLevelEnum.enInformation);

                    result = true;

                    if ((m_saveMode == Enum_SaveMode.enOnlineAndOffline) || (m_saveMode == Enum_SaveMode.enOnlineOnly))
                    {
                        result = HALSetupMode.Instance.Update(
                            newVowBat, SystemController.msgStatusDataClass.CommandType.UPDATE);
                    }

                    if (result)
                    {
                        SetStatusMessage(string.Format(
                            "Battery '{0}' was updated",
                            newVowBat.Data.Name),
                            StatusMessageLevelEnum.enInformation);

                        currVowBattery.Data = (BLayer.VOW.Entities.BatteryData)
                            newVowBat.Data.Clone();

                        m_batteryView.UpdateData();
                        // Refreshes the view's string count from the stored data after the view
                        // data has been saved.
                        m_batteryView.NumberOfStrings = currVowBattery.Data.NumberOfStrings;
                        m_batteryView.UpdateView();
                    }
                    else
                    {
                        SetStatusMessage(string.Format(
                            "Unable to update Battery '{0}'",
                            currVowBattery.Data.Name),
                            StatusMessageLevelEnum.enError);
                    }
                }
            }

            // update the view                
            if (result)
            {
                m_batteryView.UpdateData();
                PopulateStringNames();
            }

            return result;
        }

        /// <summary>
        /// Creates up to n_numStrings template strings named String_1, String_2 and so on, each
        /// linked by ID and MMX to the given battery. It stops at the first failure and returns how
        /// many were added, so if 3 are requested and the second fails it returns 1.
        /// </summary>
        private int CreateEmptyStrings(BLayer.VOW.Entities.BatteryBO vowBat, int n_numStrings)
        {
            bool success = true;
            int numStringsAdded = 0;

            for (int i = 0; i < n_numStrings; i ++)
            {
                BLayer.VOW.Entities.StringData vowStr =
                    new BLayer.VOW.Entities.StringData();

                vowStr.BatteryID = vowBat.Data.ID;
                vowStr.BatteryMMX = vowBat.Data.MMX;
                vowStr.Name =  string.Format("String_{0}", (i + 1));

                success = CreateBatteryString(vowBat, vowStr);

                if (success)
                {
                    ++numStringsAdded;

                    SetStatusMessage(string.Format(
                        "Battery String #{0} '{1}' was added",
                        (i + 1), vowStr.Name),
                        StatusMessageLevelEnum.enInformation);
                }
                else
                {
                    SetStatusMessage(string.Format(
                        "Unable to add Battery String #{0} '{1}'",
                        (i + 1), vowStr.Name),
                        StatusMessageLevelEnum.enError);

                    break;
                }
            }
            return numStringsAdded;
        }

        /// <summary>
        /// Only copies the names view's state into its data and never fails. The names themselves
        /// are written to the strings later, in OnSaveString.
        /// </summary>
        private bool OnSaveStringNames()
        {
            bool result = true;

            m_stringNamesView.UpdateData();

            return result;
        }

        /// <summary>
        /// Checks the measurement-point limit, then writes the string view's values into every
        /// string of the current battery. If all string updates succeed, it recomputes and saves
        /// the battery rating.
        /// </summary>
        private bool OnSaveString()
        {
            bool result = false;
            result = OnBeforeSaveString();
            if (!result)
                return result;
            
            BLayer.VOW.Entities.BatteryBO currVowBattery =
                GetCurrentBattery();

            // The string count stored on the battery must match its actual list, which the battery
            // page sets up. If they differ, the user sees a dialog and nothing is saved.
            if (currVowBattery.Strings.Count !=
                currVowBattery.Data.NumberOfStrings)
            {
                    DialogResult resultDialog = new Form_ThemeMessageBox
                    {

                        BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                        StatusText = "Internal Error: Battery Setup page did not save properly"
                    }.ShowDialog(this);

                    return false;
            }

            for (int i = 0; i < currVowBattery.Strings.Count; i++)
            {
                BLayer.VOW.Entities.StringData vowStr =
                    new BLayer.VOW.Entities.StringData();

                // Starts from a clone of the stored string so that its other fields, such as the
                // monitoring settings, are kept. Only the fields set below change.
                vowStr = (BLayer.VOW.Entities.StringData)currVowBattery.Strings[i].Data.Clone();
                vowStr.BatteryID = currVowBattery.Data.ID;
                    vowStr.BatteryMMX = currVowBattery.Data.MMX;

                // A lone string takes its name from the editable string view. Otherwise names come
                // from the names list by position, so that list must have at least as many entries
                // as the battery has strings.
                if (1 == m_batteryView.NumberOfStrings)
                {
                    // SINGLE STRING allow editing
                    vowStr.Name = m_stringView.StringName;
                }
                else
                {
                    // MULTIPLE STRINGS use names list
                    vowStr.Name = m_stringNamesView.Names[i];
                }

                // Every string gets the same installation date and cell values from the single
                // string view.
                vowStr.InstallationDate = m_stringView.InstallationDate;
                vowStr.CellManufacturer = m_stringView.CellManufacturer;
                vowStr.CellModelNumber = m_stringView.CellModelNumber;
                vowStr.CellRating = m_stringView.CellCapacity;
                vowStr.CellMonoBlockbaseLineResistance = m_stringView.CellBaseLineResistance;
                vowStr.TotalMeasurementPoints = m_stringView.NumberOfMeasurementPoints;
                vowStr.CellMonoBlockVoltage = m_stringView.VoltageOfMeasurementPoints;

                result = UpdateBatteryString(vowStr);

                if (result)
                {
                    currVowBattery.Strings[i].Data = (BLayer.VOW.Entities.StringData)vowStr.Clone();
                    SetStatusMessage(string.Format(
                        "Battery String #{0} '{1}' was updated",
                        (i + 1), vowStr.Name),
                        StatusMessageLevelEnum.enInformation);
                }
                else
                {
                    SetStatusMessage(string.Format(
                        "Unable to update Battery String #{0} '{1}'",
                        (i + 1), vowStr.Name),
                        StatusMessageLevelEnum.enError);

                    // Stops at the first failed string. The strings before it stay updated, and
                    // because result is false the battery rating step below is skipped.
                    break;
                }
            }

            if (result && currVowBattery.Data.NumberOfStrings > 0)
            {
                // also update battery value
                BLayer.VOW.Entities.BatteryData vowBatUpdated =
                    new BLayer.VOW.Entities.BatteryData();

                vowBatUpdated = (BLayer.VOW.Entities.BatteryData)currVowBattery.Data.Clone();

                // Rating is the string count times the cell capacity. For example, 2 strings with
                // capacity 100 give a rating of 200.
                vowBatUpdated.BatteryRating = (ushort)(
                    currVowBattery.Data.NumberOfStrings *
                    m_stringView.CellCapacity
                );

                // Only reached when every string was updated, so the result reflects both
                // the string loop and the battery update.
                result = UpdateBattery(vowBatUpdated);

                if (result)
                {
                    currVowBattery.Data = (BLayer.VOW.Entities.BatteryData)vowBatUpdated.Clone();
                    SetStatusMessage(string.Format(
                            "Battery '{0}' updated",
                            currVowBattery.Data.Name),
                            StatusMessageLevelEnum.enInformation);
                }
                else
                {
                    SetStatusMessage(string.Format(
                            "Unable to update battery '{0}'",
                             currVowBattery.Data.Name),
                            StatusMessageLevelEnum.enError);
                }
            }

            if (result)
            {
                // The string view's data is saved, and edit mode is set, only when every update
                // succeeded.
                m_stringView.UpdateData();
                m_editMode = EditModeEnum.enEdit;
            }

            return result;
        }

        /// <summary>
        /// Checks that the measurement points of all other batteries plus this battery's new total
        /// fit under MaxCellsInSystem. If they don't, it shows a dialog with a per-string limit and
        /// returns false.
        /// </summary>
        private bool OnBeforeSaveString()
        {
            int max = BLayer.Misc.Constants.MaxCellsInSystem;
            int other_total_measuremnts = 0;
            int local_measurement = 0;

            BLayer.VOW.Entities.HardwareBO vowHardware = GetCurrentHardware();
            BLayer.VOW.Entities.BatteryBO currVowBattery = GetCurrentBattery();

            // Batteries are matched by name, so every battery with the same name as the current
            // one is left out of the other-batteries total.
            foreach (BLayer.VOW.Entities.BatteryBO battery in vowHardware.Batteries)
            {
                if (battery.Data.Name.Equals(currVowBattery.Data.Name)) continue; //getting the variable from the current battery will come later
                foreach (BLayer.VOW.Entities.StringBO str in battery.Strings)
                    other_total_measuremnts += str.Data.TotalMeasurementPoints;
            }

            // The current battery's share is the points per string from the string view times the
            // string count from the battery view, not the values stored on its strings.
            local_measurement = m_stringView.NumberOfMeasurementPoints * m_batteryView.NumberOfStrings;
            int proposedTotal = other_total_measuremnts + local_measurement;
            int pointsRemaining  = BLayer.Misc.Constants.MaxCellsInSystem - other_total_measuremnts;
            bool verdict;
            // A string count of zero is treated as one so the division below can't divide by zero.
            int cellByStringCount = m_batteryView.NumberOfStrings == 0? 1 : m_batteryView.NumberOfStrings;
            // The per-string limit shown to the user is the points left divided by the string
            // count. For example, if the limit were 100 and other batteries used 40 with 2 strings
            // at 35 points each, the total would be 110 and be rejected, and the advice would be
            // 60 / 2 = 30.
            int cellByString = (pointsRemaining / cellByStringCount);
            
            if (proposedTotal > max) 
            {
                verdict = false;
                string BreakText = string.Format("You would exceed the maximum number of measurement points ({0}) with this setting.{1}", max, Environment.NewLine);
                // The other-batteries line is added only when the hardware has more than one
                // battery.
                if (vowHardware.Batteries.Count > 1) BreakText += string.Format("The number of measurement points for other batteries is currently {0}.{1}", other_total_measuremnts, Environment.NewLine);
                BreakText += string.Format("The number of measurement points for the current battery would be set to {0}.{1}", local_measurement, Environment.NewLine);
                BreakText += string.Format("Do not exceed a value of {0} for your string settings.", cellByString);
                DialogResult result = new Form_ThemeMessageBox
                {
                    BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                    StatusText = BreakText
                }.ShowDialog(this);
            }
            else
                verdict = true;

            return verdict;
        }
    }
}
