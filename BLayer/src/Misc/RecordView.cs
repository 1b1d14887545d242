/*
 * Names which date-time record set a string view draws on: history, resistance or discharge.
 */
namespace BLayer.Misc
{
    public enum RecordView
    {
        StringHistoryDateTimeRecords,
        StringResistanceDateTimeRecords,
        StringDischargeDateTimeRecords
    }
}
