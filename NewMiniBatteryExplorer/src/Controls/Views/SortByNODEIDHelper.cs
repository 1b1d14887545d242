using System;
using System.Collections.Generic;

using BLayer.VOW.Entities;
using BLayer.VOW;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Orders strings by the node number of their assigned sensor module, comparing the upper byte
    /// before the lower byte.
    /// </summary>
    public class SortByNODEIDHelper:System.Collections.Generic.IComparer<StringBO>
    {
        public int Compare(StringBO sa, StringBO sb)
        {
            // The manager of the first string is used to look up the modules of both strings.
            IVOWMgr vow = sa.VOWMgr;

            SAMBO sambo_a = vow.FindSAMByAssignment(sa.Data.BatteryID, sa.Data.ID);
            SAMBO sambo_b = vow.FindSAMByAssignment(sb.Data.BatteryID, sb.Data.ID);

            // A string with no assigned module throws instead of being ordered, which aborts the
            // sort.
            if (sambo_a == null || null == sambo_b) throw (new Exception(""));

            // The upper byte is compared first, so it decides the order ahead of the lower byte.
            if(sambo_a.Data.SAM_NODE_ID_UpperByte > sambo_b.Data.SAM_NODE_ID_UpperByte)
                return 1;

            else if (sambo_a.Data.SAM_NODE_ID_UpperByte < sambo_b.Data.SAM_NODE_ID_UpperByte)
                return -1;

            else
            {
                // The lower byte only breaks ties in the upper byte.
                if (sambo_a.Data.SAM_NODE_ID_LowerByte > sambo_b.Data.SAM_NODE_ID_LowerByte)
                    return 1;

                else if (sambo_a.Data.SAM_NODE_ID_LowerByte < sambo_b.Data.SAM_NODE_ID_LowerByte)
                    return -1;

                else
                {
                    // Equal node numbers compare as equal, so their relative order depends on the
                    // sort used.
                    return 0;
                }
            }
        }
    }
}
