/*
 * Serializable node data that describes one active session's connection: its connection type, host
 * database name, network address, network number and a one-byte MAC address value. Clone produces
 * an independent copy of these values.
 */
using System;

namespace BLayer.VOW.Entities
{
	[Serializable]
	public class ActiveSessionData : IVOWNodeData, ICloneable
	{
		private ConnectionTypeEnum						m_connectionType;
		private string									m_hostDatabseName;
		private string									m_networkAddress;
		private ushort									m_networkNumber;
		private byte									m_macAddress;
	
		public ActiveSessionData() 
		{
			// A new instance reports FDM_NOTDEFINED until ConnectionType is assigned. The other
			// fields keep their language defaults: null strings and zero numbers.
			m_connectionType = ConnectionTypeEnum.FDM_NOTDEFINED;
		}

		public ConnectionTypeEnum	ConnectionType
		{
			get
			{
				return m_connectionType;
			}
			set
			{
				m_connectionType = value;
			}
		}
	
		public string HostDatabaseName
		{
			get
			{
				return m_hostDatabseName;
			}
			set
			{
				m_hostDatabseName = value;
			}
		}
	
		public string NetworkAddress
		{
			get
			{
				return m_networkAddress;
			}
			set
			{
				m_networkAddress = value;
			}
		}
	
		public ushort NetworkNumber
		{
			get
			{
				return m_networkNumber;
			}
			set
			{
				m_networkNumber = value;
			}
		}
	
		public byte MacAddress
		{
			get
			{
				return m_macAddress;
			}
			set
			{
				m_macAddress = value;
			}
		}
	
		/// <summary>
		/// Every field is an enum, a number or an immutable string, so copying each one field by
		/// field leaves the clone sharing no mutable state with this instance.
		/// </summary>
		public object Clone()
		{
			return new ActiveSessionData()
					   {
							m_connectionType			= this.m_connectionType,
							m_hostDatabseName			= this.m_hostDatabseName,
							m_macAddress				= this.m_macAddress,
							m_networkAddress			= this.m_networkAddress,
							m_networkNumber				= this.m_networkNumber,
						};		
		}
	}
}
