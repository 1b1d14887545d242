/*
 * Compares two ListView items by the text of one subitem column: integer order when both texts
 * parse as int, date order when both parse as DateTime, otherwise string comparison. The result is
 * negated for a descending sort.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls
{
    class ListViewItemComparer : System.Collections.IComparer 
    {
        private int col;
        private SortOrder m_order;
        /// <summary>
        /// m_order keeps its default, SortOrder.None, so results stay ascending.
        /// </summary>
        public ListViewItemComparer()
        {
            col = 0;
        }
        public ListViewItemComparer( int column , SortOrder order )
        {
            col = column;
            m_order = order;
        }
        public int Compare( object x , object y)
        {
            int returnVal = -1;
            // Both arguments must be ListViewItem with a subitem at index col, or the cast or
            // indexer throws.
            string a =((ListViewItem) x).SubItems[col].Text;
            string b =((ListViewItem) y).SubItems[col].Text;

            DateTime dx, dy;
            int intX, intY;
            // Example: "9" and "10" give -1 here, whereas string comparison would put "10" first.
            if (int.TryParse(a, out intX) && int.TryParse(b, out intY))
            {
                if (intX < intY)
                {
                    returnVal = -1;
                }
                else if (intX > intY)
                {
                    returnVal = 1;
                }
                else
                {
                    returnVal = 0;
                }
            }
            else if (DateTime.TryParse(a, out dx) && DateTime.TryParse(b, out dy))
            {
                returnVal = DateTime.Compare(dx, dy);
            }
            else
            {
                returnVal = String.Compare(a, b);
            }
            // Determine whether the sort order is descending.
            if (m_order == SortOrder.Descending)
                // Invert the comparison result.
                returnVal *= -1;
            return returnVal;
        }
    }
}
