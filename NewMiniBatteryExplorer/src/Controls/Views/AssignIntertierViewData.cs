using System;
using System.Windows.Forms;
using BLayer.VOW.Entities;
using DataLayer;
using Gigasoft.ProEssentials.Enums;
using System.Resources;
using Gigasoft.ProEssentials;


namespace NewMiniBatteryExplorer.Controls.Views
{
    //************************************************************
    /// <summary>
    /// Model/Screen data class used to map BAM# data to cell #s
    /// </summary>
    public class AssignIntertierViewData
    {
        /// <summary>
        /// BAM id, cell number and intertier id are 16-bit unsigned, so each ranges from 0 to 65535
        /// and 0 is a legal value, not a sentinel.
        /// </summary>
        private UInt16 m_bamID;
        /// <summary>
        /// Gets/sets BAM module id
        /// </summary>
        public UInt16 BAMID
        {
            get { return m_bamID; }
            set { m_bamID = value; }
        }

        private UInt16 m_cellNumber;
        /// <summary>
        /// Gets/sets string's cell number
        /// </summary>
        public UInt16 CellNumber
        {
            get { return m_cellNumber; }
            set { m_cellNumber = value; }
        }

        private UInt16 m_intertierID;
        /// <summary>
        /// Gets/sets intertier to cell mapping
        /// </summary>
        public UInt16 IntertierID
        {
            get { return m_intertierID; }
            set { m_intertierID = value; }
        }

        /// <summary>
        /// Nothing in this class ties this flag to IntertierID; callers must keep them consistent,
        /// since an IntertierID of 0 does not by itself mean unassigned.
        /// </summary>
        private bool m_isAssigned;
        /// <summary>
        /// Gets/sets whether cell number has been assigned an intertier ID
        /// </summary>
        public bool IsIntertierAssigned
        {
            get { return m_isAssigned; }
            set { m_isAssigned = value; }
        }

    }//end..class AssignIntertierViewData

}//end..namespace NewMiniBatteryExplorer.Controls.Views
