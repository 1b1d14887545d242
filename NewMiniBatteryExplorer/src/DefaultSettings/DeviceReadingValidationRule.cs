/*
 * Pairs a reading type with two delta values. A default instance is enNone with both deltas zero,
 * and copies are independent.
 */
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.DefaultSettings
{
    public struct DeviceReadingValidationRule
    {
        public ReadingValidationTypeEnum m_validationType;
        public float m_mainDeltaPercent;
        public float m_secondaryDeltaAmount;
    }
}
