using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Alarm settings of one string, passed on its own as the payload of an alarm update.
    /// </summary>
    [Serializable]
    public class StringAlarmBO : BaseBO<StringAlarmData>
    {
        public StringAlarmBO()
        {
        }

        public StringAlarmBO(IVOWMgr vowMgr, StringAlarmData data) : base(vowMgr, data)
        {
        }

        public override object Clone()
        {
            return new StringAlarmBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (StringAlarmData)this.Data.Clone()
            };
        }
    }
}
