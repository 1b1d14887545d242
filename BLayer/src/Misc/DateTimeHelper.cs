/*
 * Returns copies of a table or a whole data set in which every DateTime cell is relabelled as UTC,
 * while all other cells are copied as they are. The data set overload clones the schema and turns
 * constraint checking off. It then fills each table from the table overload, which rebuilds the
 * rows one at a time, and finally restores the source's constraint setting.
 */
using System;
using System.Data;

namespace BLayer.Misc
{
    public static class DateTimeHelper
    {
        public static DataSet SetKindOnDateTimeValuesToUtc(DataSet ds)
        {
            DataSet retSet = ds.Clone();
            // The cloned tables keep their relations and are filled one by one from the table overload.
            retSet.EnforceConstraints = false;

            for(int i=0;i<ds.Tables.Count;i++)
            {
                retSet.Tables[i].Merge(DateTimeHelper.SetKindOnDateTimeValuesToUtc(ds.Tables[i]));
            }
            // Constraint checking is turned back on only once every table has been merged, so
            // relations between tables are checked against the complete data and not against a
            // half-filled set.
            retSet.EnforceConstraints = ds.EnforceConstraints;
            return retSet;
        }

        public static DataTable SetKindOnDateTimeValuesToUtc(DataTable sourceTable)
        {
            DataTable retTable = sourceTable.Clone();
            // Clone copies only the schema, so this leaves an empty table with the source's
            // columns, ready for the rebuilt rows.
            retTable.Rows.Clear();
            
            DataRow newRow;
            object newobj;
            Int32 colCount;
            foreach(DataRow sourceRow in sourceTable.Rows)
            {
                newRow = retTable.NewRow();
                // The column index restarts for each row, because ItemArray lists the values in
                // the same order as the columns.
                colCount = 0;
                foreach(object obj in sourceRow.ItemArray)
                {
                    newobj = obj;
                    // A missing value in a row is DBNull rather than null, and its type is not
                    // DateTime, so it is copied through unchanged.
                    if (obj != null)
                        if (obj.GetType() == Type.GetType("System.DateTime"))
                        {
                            // SpecifyKind changes only the Kind flag and keeps the clock value:
                            // 10:00 Unspecified becomes 10:00 Utc, not 10:00 shifted by the local
                            // offset.
                            newobj = DateTime.SpecifyKind((DateTime)obj, DateTimeKind.Utc);
                        }

                    newRow[colCount++] = newobj;
                }
                retTable.Rows.Add(newRow);

            }

            return retTable;
        }
    }
}
