/*
 * Business object for a string memo built on BaseBO<StringMemoData>, with a back-reference to its
 * HardwareBO that XmlIgnore keeps out of serialization.
 */
using System;

namespace BLayer.VOW.Entities
{
	public class StringMemoBO: BaseBO<StringMemoData>
	{
		public StringMemoBO() : base()
		{
			Initialize();
		}

		public StringMemoBO(IVOWMgr vowMgr, StringMemoData data) : base(vowMgr, data)
		{
			Initialize();
		}

		private void Initialize()
		{
		}

		private HardwareBO m_parent = null;
		[System.Xml.Serialization.XmlIgnore]
		public HardwareBO HardwareBOParent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}


		/// <summary>
		/// The clone gets a new NodeID and cloned Data, shares VOWMgr, and leaves HardwareBOParent
		/// null.
		/// </summary>
		public override object Clone()
		{
			StringMemoBO bo = new StringMemoBO
			{
				NodeID = Guid.NewGuid(),
				NodeName = NodeName,
				NodeCaption = NodeCaption,
				VOWMgr = this.VOWMgr,
				Data = (StringMemoData)this.Data.Clone()
			};
			return bo;
		}

	}
}
