namespace NordeTra.FdmHelpers
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Holds four IPv4 octets in native memory. Byte 0 is B1 and is printed first by IpString.
	/// </summary>
	public class vDataIP4 : IDisposable
	{
		unsafe IP_Union* pData;

		string _IpString;

		public unsafe vDataIP4(ushort HighWord, ushort HighLow)
		{
            IP_Union* buffer = (IP_Union*)Module1.@new(4);
            this.pData = buffer;

            *(ushort*)this.pData = HighLow;
            *(ushort*)((byte*)this.pData + 2) = HighWord;

            if (*(byte*)this.pData > 255)
            {
                *(sbyte*)this.pData = -1;
            }
            if (*((byte*)this.pData + 1) > 255)
            {
                *((sbyte*)this.pData + 1) = -1;
            }
            if (*((byte*)this.pData + 2) > 255)
            {
                *((sbyte*)this.pData + 2) = -1;
            }
            if (*((byte*)this.pData + 3) > 255)
            {
                *((sbyte*)this.pData + 3) = -1;
            }

		}
		/// <summary>
		/// Octets are stored in argument order, so IpString prints "IP1.IP2.IP3.IP4".
		/// </summary>
		public unsafe vDataIP4(byte IP1, byte IP2, byte IP3, byte IP4)
		{
            IP_Union* buffer = (IP_Union*)Module1.@new(4);
            this.pData = buffer;
			
			if (IP1 > 255)
			{
				IP1 = 255;
			}
			if (IP2 > 255)
			{
				IP2 = 255;
			}
			if (IP3 > 255)
			{
				IP3 = 255;
			}
			if (IP4 > 255)
			{
				IP4 = 255;
			}
			*(byte*)this.pData = IP1;
            *((byte*)this.pData + 1) = IP2;
            *((byte*)this.pData + 2) = IP3;
            *((byte*)this.pData + 3) = IP4;
		}
		
		/// <summary>
		/// The four bytes are not set here and hold whatever the allocation returned until a setter
		/// writes them.
		/// </summary>
		public unsafe vDataIP4()
		{
            IP_Union* buffer = (IP_Union*)Module1.@new(4);
            this.pData = buffer;
		}
		public unsafe vDataIP4(uint IP)
		{
            IP_Union* buffer = (IP_Union*)Module1.@new(4);
            this.pData = buffer;

			*(int*)this.pData = (int)IP;

			if (*(byte*)this.pData > 255)
            {
                *(sbyte*)this.pData = -1;
            }

            if (*((byte*)this.pData + 1) > 255)
            {
                *((sbyte*)this.pData + 1) = -1;
            }
            if (*((byte*)this.pData + 2) > 255)
            {
                *((sbyte*)this.pData + 2) = -1;
            }
            if (*((byte*)this.pData + 3) > 255)
            {
                *((sbyte*)this.pData + 3) = -1;
            }
		}

		unsafe void ReleaseData()
		{
		  if (this.pData != null)
		  {
		    Module1.delete((void*)this.pData);
		    this.pData = null;
		  }
		}

		public unsafe byte B1
		{
			get
			{
                byte data;
                byte b = *(byte*)this.pData;
				data = b;
                byte result = data;
                return result;
			}
			set
			{
                *(byte*)this.pData = value;
			}
		}
		public unsafe byte B2
		{
			get
			{
                byte data;
                byte b = *((byte*)this.pData + 1);
				data = b;
                byte result = data;
                return result;
			}
			set
			{
                *((byte*)this.pData + 1) = value;
			}
		}
		public unsafe byte B3
		{
			get
			{
                byte data;
                byte b = *((byte*)this.pData + 2);
				data = b;
                byte result = data;
                return result;
			}
			set
			{
                *((byte*)this.pData + 2) = value;
			}
		}
		public unsafe byte B4
		{
			get
			{
                byte data;
                byte b = *((byte*)this.pData + 3);
				data = b;
                byte result = data;
                return result;
			}
			set
			{
                *((byte*)this.pData + 3) = value;
			}
		}
		/// <summary>
		/// Returns a copy, so editing the array does not change the stored octets. The setter needs
		/// at least 4 elements: extras are ignored, and fewer throw IndexOutOfRangeException.
		/// </summary>
		public unsafe byte[] ByteData
		{
			get
			{
				byte[] array = null;
				array = new byte[4];

                array[0] = *(byte*)this.pData;

                array[1] = *((byte*)this.pData + 1);
                array[2] = *((byte*)this.pData + 2);
                array[3] = *((byte*)this.pData + 3);
				byte[] bytes = array;
                byte[] result = bytes;
                return result;
			}
			set
			{
				byte[] array = null;
				array = value;

                *(byte*)this.pData = array[0];

                *((byte*)this.pData + 1) = array[1];
                *((byte*)this.pData + 2) = array[2];
                *((byte*)this.pData + 3) = array[3];
			}
		}
		/// <summary>
		/// Word 0 is bytes 0–1 and word 1 is bytes 2–3, the layout the (HighWord, HighLow)
		/// constructor writes. Element 0 is therefore HighLow. The setter needs at least 2
		/// elements.
		/// </summary>
		public unsafe ushort[] RawData
		{
			get
			{
				ushort[] array = null;
				array = new ushort[2];

                array[0] = *(ushort*)this.pData;

                array[1] = *((ushort*)this.pData + 1);

				ushort[] rawdata = array;
                ushort[] result = rawdata;
                return result;
			}
			set
			{
				ushort[] rawdata = null;
				rawdata = value;

                *(ushort*)this.pData = rawdata[0];

                *((short*)this.pData + 1) = (short)rawdata[1];
			}
		}
		public string IpString
		{
			get
			{
                this.MakeString();
                string result = this._IpString;
                return result;
			}
			set
			{
				this._IpString = value;
                this.StringParse();
                this.MakeString();
			}
		}
		
		unsafe void StringParse()
		{
			string[] strArr;
			
			// IP is stored as 4 sequential bytes, litle endian, ipAddr.toString()
			// 3 chars, long form of address can have 15 chars in a string, ie 123.123.123.123
			char[] charArray = null;
			strArr = null;
			ushort first, fourth, second, third;
            string text;
			text = ".";
			charArray = text.ToCharArray();
			
			// With a count of 4, any extra dots stay in the fourth part, and Convert then throws
			// FormatException. Fewer than four parts throws IndexOutOfRangeException. An empty
			// part throws FormatException, and a value above 65535 throws OverflowException.
			strArr = this._IpString.Split(charArray, 4);
			
			first = Convert.ToUInt16(strArr[0]);
			second = Convert.ToUInt16(strArr[1]);
			third = Convert.ToUInt16(strArr[2]);
			fourth = Convert.ToUInt16(strArr[3]);
			
			// Values 256–65535 clamp to 255. The sbyte casts below keep the bit pattern, so 200 is
			// stored and read back as 200.
			if (first > 255)
			{
				first = 255;
			}
			if (second > 255)
			{
				second = 255;
			}
			if (third > 255)
			{
				third = 255;
			}
			if (fourth > 255)
			{
				fourth = 255;
			}
			
            *(sbyte*)this.pData = (sbyte)first;
            *((sbyte*)this.pData + 1) = (sbyte)second;
            *((sbyte*)this.pData + 2) = (sbyte)third;
            *((sbyte*)this.pData + 3) = (sbyte)fourth;
		}

		unsafe void MakeString()
		{
			object[] array = new object[4];

			array[0] = *(byte*)this.pData;

            array[1] = *((byte*)this.pData + 1);
            array[2] = *((byte*)this.pData + 2);
            array[3] = *((byte*)this.pData + 3);
			// {0:0} prints each octet without leading zeros.
			this._IpString = string.Format("{0:0}.{1:0}.{2:0}.{3:0}", array);
		}
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool f)
		{
			if (f)
			{
				this.ReleaseData();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
