/*
 * Request object that carries one battery business object to the hardware layer; the battery stays
 * null until a caller sets Battery_bo.
 */
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class AddBattery_WriteReq : CAbsHWRequest
        {
            private BatteryBO battery_bo = null;

            public AddBattery_WriteReq()
            {
            }

            public BatteryBO Battery_bo
            {
                get { return battery_bo; }
                set { battery_bo = value; }
            }
        }
    } // end namespace
} // end BLayer
