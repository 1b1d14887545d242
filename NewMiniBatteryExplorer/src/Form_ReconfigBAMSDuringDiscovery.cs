/*
 * Dialog that lists the measurement modules found under one SAM node, flags those whose monitored
 * cell count differs from the most common count, and lets the user have the hardware layer
 * reconfigure all of them. The constructor builds the themed buttons, renames the module column,
 * loads the help text and fills the list; FillListView reads the modules from the VOW manager
 * again each time it runs. A successful Reconfigure repopulates the list so the new counts show,
 * while a failure shows an error box and leaves the list unchanged. Done closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using BLayer;
using BLayer.VOW;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Hardware;
using SystemController;
using CustomUIControls1;
using BLayer.HW;

namespace NewMiniBatteryExplorer
{
    public partial class Form_ReconfigBAMSDuringDiscovery : Form
    {
        #region Private Members

        private ThemeButton m_btnReconfig;
        private ThemeButton m_btnDone;
        /// <summary>
        /// Node whose modules are listed; fixed at construction.
        /// </summary>
        private ushort SAMNodeID;
        private string SAMTypeHardwareDescriptionString = "Module";
        /// <summary>
        /// When false, every row shows "1" as its ID instead of the module's BAM node ID.
        /// </summary>
        private bool UseBAMNodeIDs = false;


        #endregion

        #region Constructor/Destructor

        public Form_ReconfigBAMSDuringDiscovery(ushort SamNodeID, string HardwareDescriptionString, bool UseBAMNodeIDs)
        {
            InitializeComponent();
            m_btnReconfig = new ThemeButton(picReconfig, "Reconfigure");
            m_btnDone = new ThemeButton(picDone, "Done");

            this.UseBAMNodeIDs = UseBAMNodeIDs;

            SAMNodeID = SamNodeID;
            SAMTypeHardwareDescriptionString = HardwareDescriptionString;

            // Column 1 is the module column, after the narrow icon column.
            UXBMListViewEx.Columns[1].Text = SAMTypeHardwareDescriptionString;

            // Update the header display.
            UXBMListViewEx.Update();

            try
            {
                HelpRTF.Rtf = NewMiniBatteryExplorer.Properties.Resources.sw_UXBMReconfigure;
            }
            catch (Exception ex)
            {
                // If the RTF resource can't be applied, the help box shows the exception message
                // instead.
                HelpRTF.Text = ex.Message;
            }
            // Fill in the list.
            FillListView();
        }
        #endregion

        #region Private Methods

        private void FillListView()
        {
            uint correctMeasurementPointCount = 0;
            uint highestMeasurementPointCount = 0;

            // Rows are cleared before the manager and count checks, so a missing manager or an
            // empty result leaves an empty list, and TotalCountlbl keeps its previous text.
            UXBMListViewEx.RemoveAllEmbeddedControls();

            // remove existing items from the list, get the list 
            UXBMListViewEx.Items.Clear();

            CVOWMgr vowMgr = (CVOWMgr)SystemControllerClass.Instance.VOW;
            if (null == vowMgr)
                return;

            List<BAMBO> list = vowMgr.FindBAMsBySAMNodeID((ushort)SAMNodeID);
            if (0 == list.Count)
                return;

            // With a single module there is nothing to compare, so the majority count stays 0 and
            // that row is never flagged.
            if (1 != list.Count)
            {
                // sort through the list, find highest concentration of measurement point counts.
                Dictionary<uint, uint> dict = new Dictionary<uint, uint>();
                foreach (BAMBO bo in list)
                {
                    BAMBO tmpBO = bo;
                    uint measCount = tmpBO.Data.CellCountMonitored;
                    uint qty = 0;

                    // Builds a map from cell count to how many modules report it.
                    if (dict.TryGetValue(measCount, out qty))
                    {
                        dict.Remove(measCount);
                        dict.Add(measCount, ++qty);
                    }
                    else
                        dict.Add(measCount, 1);
                }

                // dict is now a Key(measurement count) Value(number of occurances) pair which
                // tells us how many UXBM devices have a given measurement count
                foreach (KeyValuePair<uint, uint> pair in dict)
                {
                    // The comparison is strict, so on a tie the first pair met while enumerating
                    // the dictionary keeps the majority.
                    if (highestMeasurementPointCount < pair.Value)
                    {
                        highestMeasurementPointCount = pair.Value;
                        correctMeasurementPointCount = pair.Key;
                    }
                    Debug.WriteLine(string.Format("** {0}, {1}", pair.Key, pair.Value));
                }

                Debug.WriteLine(string.Format("correctMeasurementPointCount:{0} highestMeasurementPointCount:{1}", correctMeasurementPointCount, highestMeasurementPointCount));
            }

            // add the item the list
            foreach (BAMBO bo in list)
            {
                BAMBO tmpBO = bo;

                // Example: counts 12, 12, 12, 8 give {12:3, 8:1}, so 12 is the majority and only
                // the 8 row gets "!" and a yellow background.
                bool showWarning = ((list.Count == 1) || (tmpBO.Data.CellCountMonitored == correctMeasurementPointCount))
                    ? false : true;

                uint qty = tmpBO.Data.CellCountMonitored;

                string bullet = (showWarning) ? "!" : " ";

                string id = tmpBO.Data.BAM_NODE_ID.ToString();
                if (!UseBAMNodeIDs)
                    id = "1";

                ListViewItem item = new ListViewItem(new string[] { bullet, id, qty.ToString() });
                if (showWarning)
                    item.BackColor = System.Drawing.Color.Yellow;

                UXBMListViewEx.Items.Add(item);
            }

            TotalCountlbl.Text = list.Count.ToString();

            // update the display
            UXBMListViewEx.Invalidate();
            UXBMListViewEx.Refresh();
        }

        private bool ReconfigureBams()
        {
            BLayer.HW.HardwareStartupConfig.ReconfigureAllBamsReq request = new BLayer.HW.HardwareStartupConfig.ReconfigureAllBamsReq();

            CAbsHWResponse response = new CAbsHWResponse();
            // Returns false in two cases: the setup call itself fails, or it runs but the response
            // code is not OK.
            if (false == HALSetupMode.Instance.ReconfigureBAMs(request, response))
                return false;

            if (response.ReturnCode != CAbsHWResponse.RETURN_CODE_OK)
                return false;

            return true;
        }

        #endregion

        #region Event Handlers

        private void picReconfig_Click(object sender, EventArgs e)
        {
            // The error box is prepared before the call but shown only on failure.
            Form_ThemeMessageBox dlg = new Form_ThemeMessageBox();
            dlg.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
            dlg.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;

            bool success = ReconfigureBams();

            if (success == true)
                FillListView();
            else
            {
                dlg.StatusText = "Failed to reconfigure UXBMs.";
                dlg.ShowDialog(this);
            }
        }

        private void picDone_Click(object sender, EventArgs e)
        {
            // Setting DialogResult tells the caller the dialog ended through Done.
            DialogResult = DialogResult.OK;
            Close();

        }

        #endregion

        private void UXBMListViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
