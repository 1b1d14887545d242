/*
 * Represents a battery cell node holding CellData, with a link to its owning HardwareBO kept
 * outside XML serialization.
 */
using System;
using BLayer.VOW;
using System.Xml.Serialization;

namespace BLayer.VOW.Entities
{
    public class CellBO : BaseBO<CellData>
    {
        #region Cell Private
        //Parent
        HardwareBO m_parent = null;
        #endregion

        #region Ctr
        public CellBO()
        {
            Initialize();
        }

        public CellBO(IVOWMgr vowMgr, CellData data) : base(vowMgr, data)
        {
            Initialize();
        }
        #endregion

        #region Initialize
        private void Initialize()
        {
        }
        #endregion

        #region Parents
        /// <summary>
        /// Left out of XML, so after deserialization the parent is null until set again.
        /// </summary>
        [XmlIgnore]
        public HardwareBO HardwareBOParent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Gives the copy a new NodeID and a cloned CellData, but shares the VOWMgr reference and
        /// leaves HardwareBOParent null; Data must not be null here.
        /// </summary>
        public override object Clone()
        {
            return (new CellBO
                {
                    NodeID = Guid.NewGuid(),
                    NodeName = this.NodeName,
                    NodeCaption = this.NodeCaption,
                    VOWMgr = VOWMgr, 
                    Data = (CellData)this.Data.Clone() 
                } );
        }

        #endregion
    }
}
