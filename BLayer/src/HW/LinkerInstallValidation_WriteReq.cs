/*
 * Request carrying a single install validation state of type EnumCommissionState for the linker;
 * when not set, the state holds that enum's zero value.
 */
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class LinkerInstallValidation_WriteReq : CAbsHWRequest
        {
            private EnumCommissionState m_installValidationState;

            public EnumCommissionState installValidationState
            {
                get { return m_installValidationState; }
                set { m_installValidationState = value; }
            }

            public LinkerInstallValidation_WriteReq() : base()
            {
            }
        } // end class
    } // end namespace
} // end BLayer
