using System;
using PelnoRen;
using NordeTra.Schema;
using BLayer.VOW.Entities;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        /// <summary>
        /// Provisioning of the intertier links of a string: a cell is marked as the last cell
        /// before an intertier link (assign) or the mark is taken away (de-assign). Both commands
        /// go to the string of the cell and carry the cell's number in the string.
        /// </summary>
        public class InterTier
        {
            private static CDataPointInfo m_ProvisioningOfInterTier__val_bstg_assignInterTier = new CDataPointInfo();
            private static CDataPointInfo m_ProvisioningOfInterTier__val_bstg_deAssignInterTier = new CDataPointInfo();

            public static void Initialize(vClient client)
            {
                client.getDataPointInfo(CFDMGUIDs.m_ProvisioningOfInterTier__val_bstg_assignInterTier, m_ProvisioningOfInterTier__val_bstg_assignInterTier);
                client.getDataPointInfo(CFDMGUIDs.m_ProvisioningOfInterTier__val_bstg_deAssignInterTier, m_ProvisioningOfInterTier__val_bstg_deAssignInterTier);
            }

            private static V_ErrorCodes WriteCellNumber(vClient client, CDataPointInfo dp, CellBO cell)
            {
                ushort[] data = new ushort[dp.FieldWidth];
                data[0] = cell.Data.CellNumber;
                V_ErrorCodes err = client.writeServer(dp.ReportID, (byte)dp.FieldOffset, data, (byte)dp.FieldWidth, cell.Data.StringMMX, EnumSecLevel.enCommission);
                if (V_ErrorCodes.V_OK == err)
                    err = client.updateCache(CELL.m_Cell__val_cell_InterTierID.ReportID, EnumSecLevel.enCommission, cell.Data.MMX, cell.Data.MMX);
                return err;
            }

            public static V_ErrorCodes Assign_Intertier(vClient client, CellBO cell)
            {
                return WriteCellNumber(client, m_ProvisioningOfInterTier__val_bstg_assignInterTier, cell);
            }

            public static V_ErrorCodes DeAssign_Intertier(vClient client, CellBO cell)
            {
                return WriteCellNumber(client, m_ProvisioningOfInterTier__val_bstg_deAssignInterTier, cell);
            }
        }
    }
}
