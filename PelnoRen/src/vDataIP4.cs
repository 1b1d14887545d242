/*
 * Holds one IPv4 address as four bytes in a native block that pData points to. Every constructor
 * fills that block through Module1.@new, and Dispose releases it. The class converts between four
 * bytes, two 16-bit words and dotted text. Bytes are kept in the order L1, L2, H1, H2, which is
 * also the order of the dotted text and of ByteData. Dispose must come last, because every
 * property reads through pData.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics.CodeAnalysis;

namespace PelnoRen
{
    /// <summary>
    /// This call is used to hold a single IP and have translation services
    /// from Int, Strings</summary>
    public class vDataIP4 :IDisposable 
    {
        unsafe private IP_Union* pData;
        private string _IpString;

        #region public 
        /// <summary>
        /// Setup up an IP based on a HIGH/LOW 16 bit input
        /// </summary>
        /// <param name="HighWord">High Word</param>
        /// <param name="HighLow">High Low</param>
        /// <remarks>IP = H1.H2.L1.L2 </remarks>
        unsafe public vDataIP4(UInt16 HighWord, UInt16 HighLow)
        {
            // HighWord's low byte goes to H1 and its high byte to H2, so HighWord 0x0201 gives H1
            // = 1 and H2 = 2.
            pData = (IP_Union*)Module1.@new(4);
            pData->H1 = (byte)HighWord;
            pData->H2 = (byte)(HighWord >> 8);
            pData->L1 = (byte)HighLow;
            pData->L2 = (byte)(HighLow >> 8);

            if (pData->L1 > 255)
                pData->L1 = 255;
            if (pData->L2 > 255)
                pData->L2 = 255 ;
            if (pData->H1 > 255)
                pData->H1 = 255;
            if (pData->H2 > 255)
                pData->H2 = 255;

        }
        unsafe public vDataIP4(byte IP1, byte IP2, byte IP3, byte IP4)
        {
            pData = (IP_Union*)Module1.@new(4);
            //
            // Clamp Data So Not too big
            //
            if (IP1 > 255)
                IP1 = 255;
            if (IP2 > 255)
                IP2 = 255;
            if (IP3 > 255)
                IP3 = 255;
            if (IP4 > 255)
                IP4 = 255;

            pData->L1 = IP1;
            pData->L2 = IP2;
            pData->H1 = IP3;
            pData->H2 = IP4;
        }
        /// <summary>
        /// No byte is written here; the block holds whatever the allocation returned.
        /// </summary>
        unsafe public vDataIP4()
        {
            pData = (IP_Union*)Module1.@new(4);
        }
        unsafe public vDataIP4(UInt32 IP)
        {
            pData = (IP_Union*)Module1.@new(4);
            pData->Int_IP = (int)IP;
            if (pData->L1 > 255)
                pData->L1 = 255;
            if (pData->L2 > 255)
                pData->L2 = 255;
            if (pData->H1 > 255)
                pData->H1 = 255;
            if (pData->H2 > 255)
                pData->H2 = 255;
        }
        /// <summary>
        /// Frees the block taken in the constructor; after this any property that reads pData
        /// dereferences a null pointer.
        /// </summary>
        unsafe private void tx()
        {
            if (pData != null)
            {
                Module1.delete((void*)pData);
                pData = null;
            }
        }
        /// <summary>
        /// Reads and writes the four bytes in display order L1, L2, H1, H2.
        /// </summary>
        [SuppressMessage("Microsoft.Portability", "CA1902:AvoidTypesThatRequireJitOptimizationInPartiallyTrustedCode")]
        unsafe public byte[] ByteData
        {
            get
            {
                byte[] x = null;
                x = new byte[4];
                x [0] = pData->L1;
                x [1] = pData->L2;
                x [2] = pData->H1;
                x [3] = pData->H2;
                return x;
            }
            // Only indexes 0 to 3 are read: a shorter array throws IndexOutOfRangeException, and
            // extra elements are ignored.
            set
            {
                byte[] x=null;
                x=value;
                pData->L1=x [0];
                pData->L2=x [1];
                pData->H1=x [2];
                pData->H2=x [3];
            }
        }

        unsafe public UInt16[] RawData
        {
            get
            {
                UInt16[] x = null;
                x = new UInt16[2];
                x[0] = (UInt16)((UInt16)(pData->L2) << 8);
                x[0] += pData->L1;
                x[1] = (UInt16)((UInt16)(pData->H2) << 8);
                x[1] += pData->H1;
                return x;
            }
            set
            {
                UInt16[] x = null;
                x = value;
                pData->L1 = (byte)x[0];
                pData->L2 = (byte)(x[0]>>8);
                pData->H1 = (byte)x[1];
                pData->H2 = (byte)(x[1]>>8);

            }
        }

        public string IpString
        {
            get
            {
                // The text is rebuilt from the bytes on every read, so it follows changes made
                // through ByteData or RawData.
                MakeString();
                return _IpString;
            }
            set
            {
                _IpString = value;
                StringParse();
                MakeString();
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Splits on '.' and uses the first four parts, ignoring any extra. Fewer than four parts
        /// throws IndexOutOfRangeException, and a non-numeric or empty part throws FormatException.
        /// A part above 32767 throws OverflowException. A part from 256 up to 32767 is clamped to
        /// 255, and "-1" becomes 65535 and then 255.
        /// </summary>
        unsafe private void StringParse()
        {
            string[] s;
            UInt16 h1;
            UInt16 h2;
            UInt16 l1;
            UInt16 l2;
            char[] c = null;
            string lpString = null;
            c = null;
            s = null;
            lpString = ".";
            c = lpString.ToCharArray();
            s = null;
            s = _IpString.Split(c);
            h2 = (UInt16)System.Convert.ToInt16(s[0]);
            h1 = (UInt16)System.Convert.ToInt16(s[1]);
            l2 = (UInt16)System.Convert.ToInt16(s[2]);
            l1 = (UInt16)System.Convert.ToInt16(s[3]);

            if (h2 > 255)
                h2 = 255;
            if (h1 > 255)
                h1 = 255;
            if (l2 > 255)
                l2 = 255;
            if (l1 > 255)
                l1 = 255;

            // Despite the variable names, the first part lands in L1 and the fourth in H2, so the
            // text keeps its order.
            pData->L1 = (byte)h2;
            pData->L2 = (byte)h1;
            pData->H1 = (byte)l2;
            pData->H2 = (byte)l1;
        }
        unsafe private void MakeString()
        {
            object[] obArray = new object[4];
            obArray[0] = (double)((ushort)((byte)pData->L1));
            obArray[1] = (double)((ushort)((byte)pData->L2));
            obArray[2] = (double)((ushort)((byte)pData->H1));
            obArray[3] = (double)((ushort)((byte)pData->H2));
            _IpString = string.Format("{0:0}.{1:0}.{2:0}.{3:0}", obArray);
        }
        /// <summary>
        /// With disposing false nothing is freed.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // tx sets pData to null after freeing, so calling Dispose again does nothing.
                this.tx();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
