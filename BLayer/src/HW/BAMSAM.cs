/*
 * Request and response objects for querying file sizes and transferring files, plus upgrade
 * requests for SAM and BAM hardware. Each file is described by a FileData pair of client and
 * server names. FileSizeRequest and FileXferRequest carry lists of these pairs. FileSizeResponse
 * maps each file name to its size, and FileXferResponse reports a transfer count. Derived requests
 * reuse their base's members: BAMSAMFileXfer_WriteReq inherits the transfer list, and the two
 * requests built on BAMSAMUpgrade_WriteReq add no members, so only their type tells them apart.
 */
using System.Collections.Generic;
using BLayer.VOW.Entities;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        /// <summary>
        /// FileData is a value type, so an element read from a List&lt;FileData&gt; is a copy, and
        /// setting ClientFile or ServerFile on that copy leaves the stored element unchanged.
        /// </summary>
        public struct FileData
        {
            private string clientFile;
            private string serverFile;

            public FileData(string clientFileName, string serverFileName)
            {
                clientFile = clientFileName;
                serverFile = serverFileName;
            }

            public string ClientFile
            {
                get { return clientFile; }
                set { clientFile = value; }
            }

            public string ServerFile
            {
                get { return serverFile; }
                set { serverFile = value; }
            }
        }

        public class FileSizeRequest : CAbsHWRequest
        {
            private List<FileData> fileList;
            public List<FileData> FileList
            {
                get { return fileList; }
                set { fileList = value; }
            }

            public FileSizeRequest()
            {
                fileList = new List<FileData>();
            }
        }

        public class FileSizeResponse : CAbsHWResponse
        {
            // Dictionary key - file file name including path, e.g. pc\filearea\newtest\BAMS_107_088009
            // Dictionary Item - the size of the file
            public Dictionary<string, uint> FileSizes
            {
                get { return fileSizes; }
                set { fileSizes = value; }
            }

            /// <summary>
            /// The map is created at declaration, so a new response starts with an empty map rather
            /// than null; keys are unique, so each file name can hold only one size.
            /// </summary>
            private Dictionary<string, uint> fileSizes = new Dictionary<string, uint>();

            public FileSizeResponse()
                : base()
            {
            }
        }

        public class FileXferRequest : CAbsHWRequest
        {
            private List<FileData> fileXferRequestList;
            public List<FileData> FileXferReqList
            {
                get { return fileXferRequestList; }
                set { fileXferRequestList = value; }
            }

            public FileXferRequest()
            {
                fileXferRequestList = new List<FileData>();
            }
        }

        public class FileXferResponse : CAbsHWResponse
        {
            int m_numFilesTransfered;

            public FileXferResponse()
                : base()
            {
                m_numFilesTransfered = 0;
            }

            public int NumFilesTransfered
            {
                get { return m_numFilesTransfered; }
                set { m_numFilesTransfered = value; }
            }
        }

        public class BAMSAMFileXfer_WriteReq : FileXferRequest
        {
            public BAMSAMFileXfer_WriteReq()
                : base()
            {
            }
        } // end class

        public class BAMSAMUpgrade_WriteReq : CAbsHWRequest
        {
            /// <summary>
            /// These are public fields with no initialiser: the strings start null and the bool
            /// starts false until a caller sets them.
            /// </summary>
            public bool AllSAMBAMS;
            public string AddressID;
            public string TagID;
            public HardwareType HardwareType;

            public BAMSAMUpgrade_WriteReq():base()
            {
            }
        } // end class

        public class ReadReportBAMSAMUpgrade_WriteReq : BAMSAMUpgrade_WriteReq
        {
            public ReadReportBAMSAMUpgrade_WriteReq() : base()
            {
            }
        }

        public class ReconfigureAllBamsReq : BAMSAMUpgrade_WriteReq
        {
            public ReconfigureAllBamsReq() : base()
            {
            }
        }
    } // end namespace
} // end BLayer
