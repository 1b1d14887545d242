namespace NordeTra.FdmHelpers
{
   using System;
   using System.Runtime.InteropServices;

   /// <summary>
   /// Builds a file-upload request packet. Fields are copied into a native E2_DataFileUpd, and the
   /// first 26 bytes of it are then copied into a ushort array.
   /// </summary>
   public class vDataFileUpload
    {
        uint _seqNo;
        uint _recSeqNo;
        ushort _recCnt;
        string _fileName;

        ushort[] _RawDataArray; //This will be the array that gets returned to the caller.
        public vDataFileUpload() { }
        public vDataFileUpload(uint sequenceNo, uint recordSequenceNo, ushort recordCount, string fileName)
        {
            _seqNo = sequenceNo;
            _recSeqNo = recordSequenceNo;
            _recCnt = recordCount;
            _fileName = fileName;
        }

        /// <summary>
        /// Only the low 16 bits of the stored sequence number are returned: 70000 comes back as
        /// 4464.
        /// </summary>
        public ushort SequenceNumber
        {
           get { return (ushort)this._seqNo; }
           
        }
        public ushort SequenceNumberRecord
        {
            get { return (ushort)this._recSeqNo; }
        }
        public string FileName
        {
            get { return this._fileName; }
        }

        /// <summary>
        /// The packet is rebuilt on every read and a new array is returned, so a RecordCount change
        /// shows up in the next read.
        /// </summary>
        public UInt16 [] RawData
        {
            get
            {
               CreatePacket();
               return this._RawDataArray;
            }
            
        }

        public ushort RecordCount
        {
            get
            {
                return this._recCnt;
            }
            set
            {
                this._recCnt = value;
            }
        }
        unsafe void CreatePacket()
        {
          int sizeOfStruct = 28;   
          // 28 / 2 + 1 gives 15 elements (30 bytes). Only the first 26 bytes are filled, so the
          // last two words stay 0.
          this._RawDataArray = new UInt16[sizeOfStruct/2+1];  //We add 1, so we are always ROUNDING UP
                //if not divisible by 2.

          E2_DataFileUpd* ptrStruct = (E2_DataFileUpd*)Module1.@new(27+1+3);  

          // Zeroing first leaves every filename byte past the copied name as 0.
          Module1.memset(ptrStruct, 0, 26); //Initalise to zero
          ptrStruct->nRecordCount = this._recCnt; //Record Count
          ptrStruct->seqRecNum = this._recSeqNo;
          ptrStruct->seqNum = this._seqNo;
          ptrStruct->PadBytes = 0; // Not used, pad bytes.
          
          int len = 0;
          sbyte* fname;
          System.IntPtr strptr = new System.IntPtr();  
          strptr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(this._fileName ?? String.Empty);
          fname = (sbyte*)strptr.ToPointer();
          // Names under 13 characters copy exactly their length. Any longer name copies 14 bytes.
          len = (this._fileName == null ? 0 : (this._fileName.Length < 13 ? this._fileName.Length : 14));
          Module1.memcpy(&ptrStruct->filename, fname, (uint)len);
          // Freed only after the memcpy above, which still reads from this buffer.
          System.Runtime.InteropServices.Marshal.FreeHGlobal(strptr);
          
          //Now we marshall the whole struct to ushort []
          ushort *ptrData = null;
          
          System.IntPtr structPtr = new System.IntPtr();
          // Pinning keeps the address returned by UnsafeAddrOfPinnedArrayElement valid during the
          // memcpy. h.Free must come after the copy.
          System.Runtime.InteropServices.GCHandle h = 
              System.Runtime.InteropServices.GCHandle.Alloc(_RawDataArray, 
              System.Runtime.InteropServices.GCHandleType.Pinned);

          structPtr = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(
                         _RawDataArray, 0);
          
          ptrData = (ushort *)structPtr.ToPointer();
          Module1.memcpy(ptrData, ptrStruct, 26);
          
          h.Free();               // Pinned ptr
          
          Module1.delete(ptrStruct); // BE NICE - clean memory.
       }
    }
}
