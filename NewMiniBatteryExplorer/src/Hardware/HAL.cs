/*
 * Sends add, update and delete requests for business objects to the hardware layer through a
 * single process-wide instance. Each public method pairs one of eight BO types with a command kind
 * and hands both to the generic Update. That method picks a message ID from the object's runtime
 * type, wraps object, ID and command in a msgStatusDataClass, and returns the result of
 * TreeNodeFunctions.CommitChangesToHardware. Callers get that bool back unchanged. An object whose
 * type matches no branch, including null, raises InvalidCastException instead of returning false.
 */
using System;
using System.Windows.Forms;
using SystemController;
using BLayer.VOW;
using BLayer;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Hardware
{
    public class HAL
    {
        /// <summary>
        /// Private, so Instance is the only way to obtain a HAL.
        /// </summary>
        private HAL() { }
        /// <summary>
        /// Created on first access to Instance and kept for the life of the process.
        /// </summary>
        private static HAL m_this = null;
        private static object myLock = new object();
        
        public static HAL Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists. The inner one, under
                // myLock, stops two threads that both saw null from each creating an instance.
                if (null == m_this)
                {
                    lock (myLock)
                    {
                        if (null == m_this)
                        {
                            m_this = new HAL();
                        }
                    }
                }
                return m_this;
            }
        }

        /// <summary>
        /// Every Update, Delete and Add method below differs only in the BO type and the
        /// CommandType it passes. The success flag comes straight from the generic Update.
        /// </summary>
        public bool UpdateCustomer(CustomerBO bo)
        {
            bool bSuccess = Update<CustomerBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        public bool UpdateLocation(LocationBO bo)
        {
            bool bSuccess = Update<LocationBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        public bool UpdateHardware(HardwareBO bo)
        {
            bool bSuccess = Update<HardwareBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        public bool UpdateCell(CellBO bo)
        {
            bool bSuccess = Update<CellBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        public bool UpdateBattery(BatteryBO bo)
        {
            bool bSuccess = Update<BatteryBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        public bool UpdateString(StringBO bo)
        {
            bool bSuccess = Update<StringBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        public bool UpdateStringAlarm(StringAlarmBO bo)
        {
            bool bSuccess = Update<StringAlarmBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        public bool UpdateStringDischarge(StringDischargeBO bo)
        {
            bool bSuccess = Update<StringDischargeBO>(bo, msgStatusDataClass.CommandType.UPDATE);
            return bSuccess;
        }
        /// <summary>
        /// Delete requests reuse the same per-type message IDs as updates; only the command type
        /// changes to DELETE.
        /// </summary>
        public bool DeleteCustomer(CustomerBO bo)
        {
            bool bSuccess = Update<CustomerBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        public bool DeleteLocation(LocationBO bo)
        {
            bool bSuccess = Update<LocationBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        public bool DeleteHardware(HardwareBO bo)
        {
            bool bSuccess = Update<HardwareBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        public bool DeleteCell(CellBO bo)
        {
            bool bSuccess = Update<CellBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        public bool DeleteBattery(BatteryBO bo)
        {
            bool bSuccess = Update<BatteryBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        public bool DeleteString(StringBO bo)
        {
            bool bSuccess = Update<StringBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        public bool DeleteStringAlarm(StringAlarmBO bo)
        {
            bool bSuccess = Update<StringAlarmBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        public bool DeleteStringDischarge(StringDischargeBO bo)
        {
            bool bSuccess = Update<StringDischargeBO>(bo, msgStatusDataClass.CommandType.DELETE);
            return bSuccess;
        }
        /// <summary>
        /// Add requests likewise reuse the per-type message ID, with CommandType.ADD.
        /// </summary>
        public bool AddCustomer(CustomerBO bo)
        {
            bool bSuccess = Update<CustomerBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }
        public bool AddLocation(LocationBO bo)
        {
            bool bSuccess = Update<LocationBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }
        public bool AddHardware(HardwareBO bo)
        {
            bool bSuccess = Update<HardwareBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }
        public bool AddCell(CellBO bo)
        {
            bool bSuccess = Update<CellBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }
        public bool AddBattery(BatteryBO bo)
        {
            bool bSuccess = Update<BatteryBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }
        public bool AddString(StringBO bo)
        {
            bool bSuccess = Update<StringBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }
        public bool AddStringAlarm(StringAlarmBO bo)
        {
            bool bSuccess = Update<StringAlarmBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }
        public bool AddStringDischarge(StringDischargeBO bo)
        {
            bool bSuccess = Update<StringDischargeBO>(bo, msgStatusDataClass.CommandType.ADD);
            return bSuccess;
        }

        private bool Update<T>(T bo, msgStatusDataClass.CommandType cmdType)
        {
            bool bSuccess = true;
            string sMessageID = string.Empty;
            // Types are tested in this order, so an object that is an instance of more than one
            // listed type gets the first ID that matches. For example, a StringBO gives
            // "STRINGBO". A null bo matches none of the is tests and leaves the ID empty.
            if (bo is CustomerBO) sMessageID = "CustomerRegion";
            else if (bo is LocationBO) sMessageID = "RegionLocation";
            else if (bo is HardwareBO) sMessageID = "BDSU_SETUPINFO";
            else if (bo is CellBO) sMessageID = "CELLBO";
            else if (bo is BatteryBO) sMessageID = "BATTERYBO";
            else if (bo is StringBO) sMessageID = "STRINGBO";
            else if (bo is StringAlarmBO) sMessageID = "STRINGALARMBO";
            else if (bo is StringDischargeBO) sMessageID = "STRINGDISCHARGEBO";
            else if (bo is CellData) sMessageID = "ASSIGN_INTERTIERS";

            // An empty ID means no branch matched, and the exception is thrown rather than
            // returning false, so callers of the public methods must be ready for it.
            if (sMessageID.Length > 0)
            {
                msgStatusDataClass statusData = new msgStatusDataClass(bo, sMessageID, cmdType);
                // string.Format with "{0}" yields sMessageID unchanged, so MessageID ends up equal
                // to the ID given to the constructor.
                statusData.MessageID = string.Format("{0}", sMessageID);
                // This bool is the whole success result. The initial true is overwritten on every
                // path that does not throw.
                bSuccess = TreeNodeFunctions.CommitChangesToHardware(statusData);
            }
            else throw new InvalidCastException(string.Format("HAL::Update cannot use this BO type: '{0}'",sMessageID));
            return bSuccess;
        }
    }
}
