/*
 * Defines the wizard's enumerations for action mode, steps, step actions, status levels, save
 * prompts, edit mode and save mode, plus a helper that adds a battery string. The helper tags a
 * copy of the given string data with the battery's identifiers, saves it through the hardware
 * setup layer when the save mode includes online, and then creates the string through m_vowMgr
 * from the entry at index 1 of a temporary battery's string list.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Data;


using DataLayer;
using BLayer.VOW;
using BLayer.VOW.Entities;


using NewMiniBatteryExplorer.Hardware;


namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : UserControl
    {
        #region Enums

        public enum Enum_ActionMode
        {
            enSendConfigFile = 0,
            enEditConfigFile,
            enNewConfigFile
        }

        private enum WizardStepEnum
        {
            enInstructions = 0,
            enCustomer,
            enLocation,
            enBatterySelection,
            enBattery,
            enStringNames,
            enString,
            enOptionalParameters,
            enMoreQuestion
        }

        private enum WizardStepActionEnum
        {
            enBack = 0,
            enNext,
            enCommit,
            enClose,
            enSuspend
        }

        private enum StatusMessageLevelEnum
        {
            enInformation = 0,
            enWarning,
            enError
        }

        private enum PromptToSaveResultEnum
        {
            enNothingToSave = 0,
            enUserWantsToSave,
            enUserForcedToSave
        }

        private enum EditModeEnum
        {
            enViewOnly = 0,
            enEdit,
            enAddNew
        }

        /// <summary>
        /// Decides where CreateBatteryString saves: both online values send the string to the
        /// hardware setup layer, while offline keeps the work local.
        /// </summary>
        public enum Enum_SaveMode
        {
            enOnlineOnly = 0,
            enOfflineOnly,
            enOnlineAndOffline
        }

        #endregion

        #region Local Functions

        private bool CreateBatteryString(BatteryBO vowBat, StringData stringData)
        {
            bool actionOk = false;

            StringBO vowStr;
            StringBO vowStrTd = new StringBO();
            
            // Works on a clone of stringData, tagged with the owning battery's ID and MMX so the
            // string belongs to vowBat.
            vowStrTd.Data = (StringData)stringData.Clone();
            vowStrTd.Data.BatteryID = vowBat.Data.ID;
            vowStrTd.Data.BatteryMMX = vowBat.Data.MMX;

            // The temporary battery only carries the string, so its Strings list starts with the
            // tagged copy at index 0.
            BatteryBO updateBatteryForTemperatureFactors = new BatteryBO();
            updateBatteryForTemperatureFactors.Strings.Add(vowStrTd);

            actionOk = true;

            if( (m_saveMode == Enum_SaveMode.enOnlineOnly)||(m_saveMode == Enum_SaveMode.enOnlineAndOffline) )
            {
                // actionOk takes the update's result, so a failed online save skips string
                // creation and returns false.
                actionOk = HALSetupMode.Instance.Update<BatteryBO>(updateBatteryForTemperatureFactors, SystemController.msgStatusDataClass.CommandType.ADD);
            }
            else
            {
                // Offline, a second clone is placed at index 1, where the step below reads the
                // string to create.
                StringBO sDxdTc = new StringBO();

                sDxdTc.Data = (StringData)vowStrTd.Data.Clone();

                updateBatteryForTemperatureFactors.Strings.Add(sDxdTc);
            }

            if( actionOk == true )
            {
                StringBO sourceString = null;
                // Index 1 must exist; if only the original entry is there, the method reports an
                // internal error and returns false.
                if (updateBatteryForTemperatureFactors.Strings.Count < 2)
                {
                    actionOk = false;
                    SetStatusMessage(string.Format("Internal error. Unable to create Battery String '{0}'", vowStrTd.Data.Name), StatusMessageLevelEnum.enError);
                    return actionOk;
                }
                else
                {
                    sourceString = updateBatteryForTemperatureFactors.Strings[1];
                }
                if( sourceString == null )
                {
                    actionOk = false;
                    SetStatusMessage(string.Format("Internal error. Unable to create Battery String '{0}'", vowStrTd.Data.Name), StatusMessageLevelEnum.enError);
                    return actionOk;
                }

                // The string created for vowBat gets a copy of the index 1 data, replacing the
                // Data that CreateString gave it.
                vowStr = m_vowMgr.CreateString(vowBat);
                vowStr.Data = (StringData)sourceString.Data.Clone();
            }

            return actionOk;
        }

        #endregion

    }
}
