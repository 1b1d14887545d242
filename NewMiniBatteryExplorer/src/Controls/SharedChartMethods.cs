/*
 * Picks a chart colour for one cell of the current battery string from that cell's alarm events.
 * GetCellColorFromVOW reads the current string from the user session. When the application-wide
 * ViewType is inter-tier resistance, it first maps the index through
 * GetCellIndexFromIntertierIndex. It then finds the cell by battery ID, string ID and a one-based
 * cell ID. Green comes back whenever there is no string, no matching cell, or no relevant event
 * that is active or set. Yellow marks a low-side event and red a high-side one.
 */
using System.Collections.Generic;
using System.Drawing;

using BLayer.VOW.Entities;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls
{
    class SharedChartMethods
    {
        #region methods

        #region chart renderers


        public Color GetCellColorFromVOW(int CellIndex,
                                            EnumDataViewType viewType)
        {
            CellBO curCell = null;
            Color color = Color.Green;
            StringBO curString = App.Instance.UserSessions.CurrentString;
            if (null == curString)
                return color; // should not happen

            // The translation is chosen by App.Instance.ViewType, not by the viewType argument, so
            // the two can differ.
            if (BLayer.Misc.App.Instance.ViewType == BLayer.Misc.EnumDataViewType.InterTierResistance)
            {
                // An inter-tier index becomes the BamCellID of the first cell whose IntertierID
                // matches it, or 0 when none matches.
                CellIndex = GetCellIndexFromIntertierIndex(CellIndex);
                if (0 == CellIndex)
                    return color; // cell 0 is reference, the first cell will never display intertier resistance.
            }

            // The lookup ID is the index plus one, so chart index 4 looks up cell ID 5. The cast
            // to ushort keeps only the low 16 bits of the sum.
            curCell = curString.VOWMgr.FindCell(curString.Data.BatteryID, curString.Data.ID, (ushort)(CellIndex+1));
            if (null == curCell)
            {
                return color;
            }

            switch (viewType)
            {
                case BLayer.Misc.EnumDataViewType.Voltage:
                    {
                        // The low event is tested first, so a cell with both low and high voltage
                        // events flagged shows yellow, not red.
                        if (curCell.Data.Event_lowCellVoltage.isActive ||
                            curCell.Data.Event_lowCellVoltage.isSet)
                            color = System.Drawing.Color.Yellow;
                        else if (curCell.Data.Event_highCellVoltage.isActive ||
                                 curCell.Data.Event_highCellVoltage.isSet)
                            color = System.Drawing.Color.Red;
                        break;
                    }
                case BLayer.Misc.EnumDataViewType.CellResistance:
                    {
                        if (curCell.Data.Event_lowInternalCellResistance.isActive ||
                            curCell.Data.Event_lowInternalCellResistance.isSet)
                            color = System.Drawing.Color.Yellow;
                        else if ((curCell.Data.Event_highInternalCellResistance.isActive) ||
                                 curCell.Data.Event_highInternalCellResistance.isSet)
                            color = System.Drawing.Color.Red;
                        break;
                    }
                // Inter-cell and inter-tier views test only a high event, so these cells are
                // either red or green.
                case BLayer.Misc.EnumDataViewType.InterCellResistance:
                    {
                        if ((curCell.Data.Event_highInterCellResistance.isActive) ||
                            curCell.Data.Event_highInterCellResistance.isSet)
                            color = System.Drawing.Color.Red;
                        break;
                    }
                case BLayer.Misc.EnumDataViewType.InterTierResistance:
                    {
                        if ((curCell.Data.Event_highInterTierResistance.isActive) ||
                        curCell.Data.Event_highInterTierResistance.isSet)
                            color = System.Drawing.Color.Red;
                        break;
                    }
                case BLayer.Misc.EnumDataViewType.Temperature:
                    {
                        if (curCell.Data.Event_lowCellTemperature.isActive ||
                           curCell.Data.Event_lowCellTemperature.isSet)
                            color = System.Drawing.Color.Yellow;
                        else if ((curCell.Data.Event_highCellTemperature.isActive) ||
                                (curCell.Data.Event_highCellTemperature.isSet))
                            color = System.Drawing.Color.Red;
                        break;
                    }
                // Only the low discharge-voltage event is tested here, so this view yields yellow
                // or green.
                case BLayer.Misc.EnumDataViewType.VoltageDischarge:
                    {
                        if (curCell.Data.Event_dischargeLowCellVoltage.isActive ||
                            curCell.Data.Event_dischargeLowCellVoltage.isSet)
                            color = System.Drawing.Color.Yellow;
                        break;
                    }
                // Any other view type leaves the cell green.
                default:
                    break;
            }
            return color;
        }

        /// <summary>
        /// Scans every cell of the current string in list order and returns the first match. It
        /// dereferences the current string without a null check, relying on the caller's earlier
        /// check.
        /// </summary>
        private int GetCellIndexFromIntertierIndex(int intertierIndex)
        {
            StringBO curString = App.Instance.UserSessions.CurrentString;
            
            List<CellBO> data_cells = curString.VOWMgr.FindCells(curString.Data.BatteryID, curString.Data.ID);
            foreach (CellBO cell in data_cells)
            {
                if (cell.Data.IntertierID == intertierIndex)
                    return cell.Data.BamCellID;
            }
            // A result of 0 makes the caller return green, the same as the reference cell.
            return 0;

        }

        #endregion



        #endregion
    }
}
