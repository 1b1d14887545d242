/*
 * Reads hardware discovery data from a linker device into discoveredData. It reads the customer
 * name first, then one battery entry per index up to Constants.MaxBatteriesInSystem, then one
 * battery-string entry per index up to Constants.MaxStringsInSystem. Each field is located by the
 * ReportID, FieldOffset and FieldWidth held in Linker_ConfigAndSetup, with the loop index
 * selecting the entry, and is fetched through client.readCache or client.ReadString. NoError and
 * NeedToPollFirst both count as success, and any other status ends reading.
 * vCmd_States.GotCancelDiscoveryRequest is polled after each successful read, so a cancel stops
 * the work too.
 */
using PelnoRen;
using BLayer.Misc;
using BLayer.VOW.Entities;
using System;
using System.Diagnostics;

namespace SystemController.FDM_ReportsClasses
{
    public partial class FDM_DataDefintionClass
    {
        public partial class HardwareDiscovery
        {
            private static object UpdateCellConfigLock = new Object();
            /// <summary>
            /// Returns the status of the last read attempted, or AbortedByPC after a cancel. The
            /// batteryDiscovery and stringDiscovery lists in discoveredData must already exist,
            /// since entries are added to them directly.
            /// </summary>
            private static V_ErrorCodes Read_LinkerDiscoveryReports(vClient client, ref HardwareDiscoveryData discoveredData)
            {
                ushort reportid, offset, width;
                ushort[] tempdata;
                ushort index;

                // Starts as 0 and is overwritten through the ref argument of ReadString or by the
                // cast result of readCache.
                V_ErrorCodes status = 0;
                BatteryDiscovery batdiscover;
                BatteryStringDiscovery stringDiscover;
                bool wasCanceled = false;

                // get customer name
                reportid = (ushort)Linker_ConfigAndSetup.m_DiscoveryInformation__str_dis_customerName.ReportID;
                offset = (ushort)Linker_ConfigAndSetup.m_DiscoveryInformation__str_dis_customerName.FieldOffset;
                width = (ushort)Linker_ConfigAndSetup.m_DiscoveryInformation__str_dis_customerName.FieldWidth;

                // The customer name is a single field, so entry index 0 is passed.
                discoveredData.customerName = client.ReadString(reportid, (byte)offset, 0, width, ref status);

                // If this read fails, neither loop runs and the failing status is returned as is.
                if (status == V_ErrorCodes.NoError || V_ErrorCodes.NeedToPollFirst == status)
                {
                    wasCanceled = vCmd_States.GotCancelDiscoveryRequest();

                    // The loop stops early when a cancel was already seen before the first
                    // battery, or through the breaks below.
                    for (int i = 0; !wasCanceled && i < Constants.MaxBatteriesInSystem; i++)
                    {
                        index = (ushort)i;
                        batdiscover = new BatteryDiscovery();

                        // bat id 
                        reportid = (ushort)Linker_ConfigAndSetup.m_BatteryDiscovery__val_dbat_batteryId.ReportID;
                        offset = (ushort)Linker_ConfigAndSetup.m_BatteryDiscovery__val_dbat_batteryId.FieldOffset;
                        width = (ushort)Linker_ConfigAndSetup.m_BatteryDiscovery__val_dbat_batteryId.FieldWidth;

                        // The buffer is sized to the field width, but only element 0 is kept as
                        // the ID. It is assigned before the status check, and on failure the entry
                        // is simply never added.
                        tempdata = new ushort[width];
                        status =(V_ErrorCodes) client.readCache(tempdata, reportid, (byte)offset, index, width);

                        batdiscover.batteryID = tempdata[0];

                        if (status == V_ErrorCodes.NoError || V_ErrorCodes.NeedToPollFirst == status)
                        {
                            wasCanceled = vCmd_States.GotCancelDiscoveryRequest();
                        
                            if (wasCanceled) 
                            {
                                break;
                            }
                        }
                        else break;

                        // get battery name
                        reportid = (ushort)Linker_ConfigAndSetup.m_BatteryDiscovery__str_dbat_batteryName.ReportID;
                        offset = (ushort)Linker_ConfigAndSetup.m_BatteryDiscovery__str_dbat_batteryName.FieldOffset;
                        width = (ushort)Linker_ConfigAndSetup.m_BatteryDiscovery__str_dbat_batteryName.FieldWidth;

                        batdiscover.batteryName = client.ReadString(reportid, (byte)offset, index, width, ref status);

                        if (status == V_ErrorCodes.NoError || V_ErrorCodes.NeedToPollFirst == status)
                        {
                            wasCanceled = vCmd_States.GotCancelDiscoveryRequest();
                        
                            if (wasCanceled) 
                            {
                                break;
                            }
                            else
                            {
                                // A battery is added only after both its ID and name were read and
                                // no cancel was seen.
                                discoveredData.batteryDiscovery.Add(batdiscover);
                            }
                        }
                        else break;
                    } // end for loop

                    // Repeats the status test because status carries over from the battery loop. A
                    // failure there skips all strings, while a battery loop that ran to its limit
                    // leaves the last successful status.
                    for (int i = 0; !wasCanceled && (status == V_ErrorCodes.NoError || V_ErrorCodes.NeedToPollFirst == status) && i < Constants.MaxStringsInSystem; i++)
                    {
                        index = (ushort)i;
                        stringDiscover = new BatteryStringDiscovery();

                        // bat id 
                        reportid = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__val_dbs_batteryId.ReportID;
                        offset = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__val_dbs_batteryId.FieldOffset;
                        width = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__val_dbs_batteryId.FieldWidth;

                        tempdata = new ushort[width];
                        // Same index walk as the batteries: each string entry needs three
                        // successful reads (battery ID, string ID, name) before it is kept.
                        status = (V_ErrorCodes)client.readCache(tempdata, reportid, (byte)offset, index, width);

                        stringDiscover.batteryID = tempdata[0];

                        if (status == V_ErrorCodes.NoError || V_ErrorCodes.NeedToPollFirst == status)
                        {
                            wasCanceled = vCmd_States.GotCancelDiscoveryRequest();
                        
                            if (wasCanceled) 
                            {
                                break;
                            }
                        }
                        else break;

                        // string id 
                        reportid = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__val_dbs_stringId.ReportID;
                        offset = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__val_dbs_stringId.FieldOffset;
                        width = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__val_dbs_stringId.FieldWidth;

                        tempdata = new ushort[width];
                        status = (V_ErrorCodes)client.readCache(tempdata, reportid, (byte)offset, index, width);

                        stringDiscover.stringID = tempdata[0];

                        if (status == V_ErrorCodes.NoError || V_ErrorCodes.NeedToPollFirst == status)
                        {
                            wasCanceled = vCmd_States.GotCancelDiscoveryRequest();
                        
                            if (wasCanceled) 
                            {
                                break;
                            }
                        }
                        else break;

                        // get string name
                        reportid = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__str_dbs_stringName.ReportID;
                        offset = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__str_dbs_stringName.FieldOffset;
                        width = (ushort)Linker_ConfigAndSetup.m_BatteryStringDiscovery__str_dbs_stringName.FieldWidth;

                        stringDiscover.stringName = client.ReadString(reportid, (byte)offset, index, width, ref status);

                        if (status == V_ErrorCodes.NoError || V_ErrorCodes.NeedToPollFirst == status)
                        {
                            wasCanceled = vCmd_States.GotCancelDiscoveryRequest();
                        
                            if (wasCanceled) 
                            {
                                break;
                            }
                            else
                            {
                                // Reached only when all three reads for this index succeeded and
                                // no cancel was requested.
                                discoveredData.stringDiscovery.Add(stringDiscover);
                            }
                        }
                        else break;
                    } // end for loop
                }

                // A cancel replaces whatever status the last read returned, and a warning is
                // traced.
                if (wasCanceled)
                {
                    Trace.TraceWarning("Request canceled by app");
                    status = V_ErrorCodes.AbortedByPC;
                }

                return status;
            }
        }
    }
}
