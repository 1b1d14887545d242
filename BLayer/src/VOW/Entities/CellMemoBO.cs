using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// A memo on one cell, held in the hardware node's CellMemos list.
    /// </summary>
    public class CellMemoBO : BaseBO<CellMemoData>
    {
        public CellMemoBO()
        {
        }

        public CellMemoBO(IVOWMgr vowMgr, CellMemoData data) : base(vowMgr, data)
        {
        }

        public override object Clone()
        {
            return new CellMemoBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (CellMemoData)this.Data.Clone()
            };
        }
    }
}
