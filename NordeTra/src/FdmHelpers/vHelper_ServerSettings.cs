/*
 * Keeps the server phone number and contact both as strings and as fixed byte buffers of 10 and 8
 * bytes. The string setters copy the first bytes of the ANSI form into the zero-cleared buffer.
 * The packed properties turn a buffer into 16-bit words, two bytes each with the lower index in
 * the low byte, or back. The packed setters and the byte-array setters change only the buffers,
 * never the strings.
 */
#pragma warning disable
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;

namespace NordeTra.FdmHelpers
{
     public class vHelper_ServerSettings
    {
		private Byte[] _ServerPhoneNumber ;
		private Byte[] _Contact;
		private string _sServerPhoneNumber;
		private string _sServerContact ;


		public vHelper_ServerSettings()
	   {
		   _ServerPhoneNumber = new Byte[10];
		   _Contact = new Byte[8];
		   _sServerPhoneNumber = "";
		   _sServerContact = "";
	   }

		public unsafe string sServerPhoneNumber
		{
			get{return _sServerPhoneNumber;}

			set
			{
				// A null or empty value is ignored, so the previous string and buffer stay.
				if(!string.IsNullOrEmpty(value))
				{
					IntPtr pAsAnsi = Marshal.StringToHGlobalAnsi(value);
					sbyte* pAsAnsiTmp = (sbyte*)pAsAnsi.ToPointer();

					int valueSize;//MAX_SERVER_PHONE_NUMBER_SIZE
					// At most 10 ANSI bytes go into the buffer. With a shorter string, the
					// remaining buffer bytes are left as zero.
					if(value.Length > 10) valueSize = 10; else valueSize = value.Length;
					Array.Clear(_ServerPhoneNumber, 0, _ServerPhoneNumber.Length);

					for(int i = 0; i<valueSize;i++)
					{
						_ServerPhoneNumber[i]= (byte)(*(pAsAnsiTmp+i));
					}

					// The string keeps the whole text even when the buffer holds only its first 10
					// bytes.
					_sServerPhoneNumber= new string(pAsAnsiTmp);

					Marshal.FreeHGlobal(pAsAnsi);
				}

			}
		}

		public unsafe string sServerContact
		{
			get{return _sServerContact;}

			set
			{
				if(!string.IsNullOrEmpty(value))
				{
					IntPtr pAsAnsi = Marshal.StringToHGlobalAnsi(value);
					sbyte* pAsAnsiTmp = (sbyte*)pAsAnsi.ToPointer();

					int valueSize;//MAX_SERVER_CONTACT_SIZE
					if(value.Length > 8) valueSize = 8; else valueSize = value.Length;
					Array.Clear(_Contact, 0, _Contact.Length);
					for(int i = 0; i<valueSize;i++)
					{
						_Contact[i]= (byte)(*(pAsAnsiTmp+i));
					}
					_sServerContact= new string(pAsAnsiTmp);

					Marshal.FreeHGlobal(pAsAnsi);
				}
			}
		}

		public Byte[] ServerContact
		{
			get{return _Contact;}
			set{ _Contact = value;}
	   }

		public Byte[] ServerPhoneNumber	
		{
			get{return _ServerPhoneNumber;}
			set{_ServerPhoneNumber = value;}
		}

		public ushort[] ServerPhoneNumber_PackedData
	   {
		   get
		   {
			   ushort[] array = new ushort[5];
			   for(int i=0;i < 5 ;i++)
			   {
				   // For the text 12, bytes 0x31 and 0x32 give word 0x3231; the buffer must hold
				   // at least 10 bytes.
				   array[i] = (ushort) ( Convert.ToUInt16(  _ServerPhoneNumber[2*i]) + Convert.ToUInt16((_ServerPhoneNumber[2*i+1]) << 8) );
			   }
				return array;
		   }
		   set
		   {
			   for(int i=0;i < 5 ;i++)
			   {
			   		// Needs at least five words; word 0x3231 gives bytes 0x31 then 0x32.
			   		_ServerPhoneNumber[2*i] = (byte) value[i];
					_ServerPhoneNumber[2*i+1] = (byte) ( Convert.ToUInt16(value[i]) >> 8);
				}
		   }
		}
		public ushort[] ServerContact_PackedData
		{
			get
			{
				ushort[] array = new ushort[4];
				for(int i=0;i < 4 ;i++)
				{
					// Same packing over 8 bytes into four words; a buffer replaced through
					// ServerContact must hold at least 8 bytes.
					array[i] = (ushort) (Convert.ToUInt16(   _Contact[2*i]) + Convert.ToUInt16( (_Contact[2*i+1]) << 8) );
				}
				return array;
			}
			set
			{
				for(int i=0;i < 4 ;i++)
				{
					_Contact[2*i] = (byte) value[i];
					_Contact[2*i+1] = (byte) ( Convert.ToUInt16(value[i]) >> 8);
				}
			}
		}
	}
}
