/*
 * Keeps pending intertier assignment changes for a set of cells and writes them to the hardware.
 * The view raises DataChangedEvent with an AssignIntertierViewData as sender for each toggled
 * cell, and the handler moves the matching cell between a pending-assign list and a
 * pending-deassign list, keyed by BamCellID. WriteIntertiersToHardware sends the assigns, then the
 * deassigns, through HALSetupMode, copies the results into CellList, clears whichever pending list
 * succeeded and redraws the view. CellList must hold the cells before UpdateView or a write does
 * anything useful.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gigasoft.ProEssentials;
using BLayer.VOW;
using BLayer.VOW.Entities;
using SystemController;
using BLayer.HW.HardwareStartupConfig;
using BLayer.HW;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.Controls.Views
{
    #region CStartup_AssignIntertierMod

    public class CStartup_AssignIntertierMod
    {
        #region Class Members

        #region State Variables

        private IStartup_AssignIntertier m_assignIntertierView;
        /// <summary>
        /// The master list; every lookup by cell number and every view row comes from here.
        /// </summary>
        private List<CellBO> cellList = null;
        /// <summary>
        /// Pending assigns and pending deassigns. The change handler keeps a cell number in at most
        /// one of the two lists and never adds it twice.
        /// </summary>
        private List<CellBO> cellSelected = null;
        private List<CellBO> cellDeselected = null;
        #endregion State Variables

        #endregion Class Members

        #region Public Methods
        
        public CStartup_AssignIntertierMod(IStartup_AssignIntertier assignIntertierView)
        {
            cellList = new List<CellBO>();
            cellSelected = new List<CellBO>();
            cellDeselected = new List<CellBO>();

            m_assignIntertierView = assignIntertierView;
            m_assignIntertierView.DataChangedEvent += new EventHandler(m_assignIntertierView_DataChangedEvent);
        }

        public List<CellBO> CellList
        {
            get
            {
                return cellList;
            }
            set
            {
                cellList = value;
            }
        }

        public IStartup_AssignIntertier AssignIntertierView
        {
            get 
            { 
                return m_assignIntertierView; 
            }

            set
            {
                m_assignIntertierView = value;
            }
        }
        
        #region EventHandlers

        /// <summary>
        /// A sender of any other type is ignored. The CellBO that gets added is the entry from
        /// cellList, looked up by the event's cell number.
        /// </summary>
        void m_assignIntertierView_DataChangedEvent(object sender, EventArgs e)
        {
            AssignIntertierViewData assignIntertierView = sender as AssignIntertierViewData;

            if (assignIntertierView != null)
            {
                CellBO cellFound = FindMatchCellBO(assignIntertierView.CellNumber, cellList);
                CellBO tempFound = null;
                CellBO found = null;

                if (assignIntertierView.IsIntertierAssigned)
                {
                    tempFound = FindMatchCellBO(assignIntertierView.CellNumber, cellSelected);
                    if (tempFound == null)
                    {
                        cellSelected.Add(cellFound);
                    }

                    found = FindMatchCellBO(assignIntertierView.CellNumber, cellDeselected);
                    if (found != null)
                    {
                        cellDeselected.Remove(found);
                    }
                }
                else
                {
                    found = FindMatchCellBO(assignIntertierView.CellNumber, cellDeselected);
                    if (found == null)
                    {
                        cellDeselected.Add(cellFound);
                    }

                    tempFound = FindMatchCellBO(assignIntertierView.CellNumber, cellSelected);
                    if (tempFound != null)
                    {
                        cellSelected.Remove(tempFound);
                    }
                }
            }
        }

        #endregion EventHandlers
        
        #region UpdateView

        /// <summary>
        /// Rebuilds every view row from cellList, and returns without touching the view if cellList
        /// is null.
        /// </summary>
        public void UpdateView()
        {
            CVOWMgr vowMgr = SystemControllerClass.Instance.VOW;

            if (null == cellList) return;

            // Every SAM type of this system (EnumSamDeviceType) takes intertier assignments.
            m_assignIntertierView.EnableInterTierAssignment = true;
            m_assignIntertierView.IntertierAssignments.Clear();

            BAMBO bam;
            AssignIntertierViewData temp;
            foreach (CellBO cell in cellList)
            {
                bam = vowMgr.FindBamByCellAssignment(cell.Data.BamCellID, cell.Data.BatteryID, cell.Data.StringID);
                temp = new AssignIntertierViewData();
                if (bam != null)
                {
                    // Without a matching BAM, the row's BAMID keeps its default.
                    temp.BAMID = bam.Data.BAM_NODE_ID;
                }
                temp.CellNumber = cell.Data.BamCellID;
                // Example: an IntertierID of 5 shows as 5 and assigned, while
                // UnavailableFieldValue or 0 shows as 0 and unassigned.
                if (cell.Data.IntertierID != Constants.UnavailableFieldValue)
                {
                    temp.IntertierID = cell.Data.IntertierID;
                }
                else
                {
                    temp.IntertierID = 0;
                }

                if (temp.IntertierID != 0)
                {
                    temp.IsIntertierAssigned = true;
                }
                else
                {
                    temp.IsIntertierAssigned = false;
                }

                m_assignIntertierView.IntertierAssignments.Add(temp);
            }
            
            m_assignIntertierView.UpdateView();
        }

        #endregion UpdateView

        #region WriteData

        public bool WriteIntertiersToHardware()
        {
            bool retVal = false;
            bool assignFailed = false;

            m_assignIntertierView.UpdateData();

            // Assignments
            List<CellBO> collectedList = IterateCollectedIntertierList(cellSelected, true);
            // The same request and response objects serve both calls, so request.CellSelected
            // still holds the assign list when the deassign write runs.
            AssignIntertiersRequest request = new AssignIntertiersRequest();
            CAbsHWResponse response = new CAbsHWResponse();

            if (collectedList.Count > 0)
            {
                request.CellSelected = collectedList;
                retVal = NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.AssignIntertiers_Write(request, response);
                // Kept separately because retVal is overwritten by the deassign write.
                assignFailed = !retVal;

                // A failed list is not cleared, so its cells are considered again on the next
                // write.
                if (retVal)
                {
                    UpdateVOW(request.CellSelected);
                    cellSelected.Clear();
                }
                
            }

            // DeAssignments
            collectedList = IterateCollectedIntertierList(cellDeselected, false);

            if (collectedList.Count > 0)
            {
                request.CellDeSelected = collectedList;
                retVal = NewMiniBatteryExplorer.Hardware.HALSetupMode.Instance.DeAssignIntertiers_Write (request, response);

                if (retVal)
                {
                    UpdateVOW(request.CellDeSelected);
                    cellDeselected.Clear();
                }
            }

            // Redraws from cellList so the view matches the values just copied back.
            UpdateView();

            // Example: assigns succeed and there are no deassigns gives true; assigns fail and
            // deassigns succeed gives false; no pending changes at all gives false.
            retVal = retVal && !assignFailed;

            // Dirty stays set if any attempted write failed. If neither list had anything to send,
            // retVal stays false and the view stays dirty.
            m_assignIntertierView.IsDirty = !retVal;
            
            return retVal;
        }

        #endregion WriteData

        #endregion Public Methods


        #region Private Methods

        /// <summary>
        /// Keeps only the cells whose current state in cellList still needs the change: for an
        /// assign, an IntertierID of 0 or UnavailableFieldValue; for a deassign, a value above 0
        /// and below UnavailableFieldValue. The result holds the cellList entries themselves, not
        /// the pending-list entries.
        /// </summary>
        private List<CellBO> IterateCollectedIntertierList(List<CellBO> collectedList, bool assign)
        {
            List<CellBO> returnList = new List<CellBO>();
            CellBO found;

            foreach (CellBO cell in collectedList)
            {
                found = FindMatchCellBO(cell.Data.BamCellID, cellList);
                if (found != null)
                {
                    if (assign)
                    {
                        if (found.Data.IntertierID == 0 || found.Data.IntertierID == Constants.UnavailableFieldValue)
                        {
                            returnList.Add(found);
                        }
                    }
                    else
                    {
                        if (found.Data.IntertierID > 0 && found.Data.IntertierID < Constants.UnavailableFieldValue)
                        {
                            returnList.Add(found);
                        }
                    }
                }
            }
            return returnList;
        }
        
        /// <summary>
        /// Copies IntertierID from each updated cell into the cellList entry with the same
        /// BamCellID; i moves in step with the loop, so cellList[i] is the current cell.
        /// </summary>
        private void UpdateVOW(List<CellBO> updatedCells)
        {
            int i = 0;

            foreach (CellBO cell in cellList)
            {
                CellBO foundCell = FindMatchCellBO(cell.Data.BamCellID, updatedCells);

                if(  foundCell != null )
                {
                    cellList[i].Data.IntertierID = foundCell.Data.IntertierID;
                }
                
                i++;
            }
        }

        /// <summary>
        /// Returns the first cell with that BamCellID, or null when none matches; the empty-list
        /// check gives the same null that Find would.
        /// </summary>
        private CellBO FindMatchCellBO(UInt16 cellNum, List<CellBO> dataList)
        {
            CellBO returnObj;

            if (dataList.Count == 0)
            {
                return null;
            }

            returnObj = dataList.Find(cell => cell.Data.BamCellID == cellNum);

            return returnObj;
        }

        #endregion Private Methods

    }

    #endregion CStartup_AssignIntertierMod
}
