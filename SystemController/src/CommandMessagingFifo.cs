/*
 * Holds two in-memory packet lists for a command exchange. SendCommand appends a command under a
 * new ID and returns that ID. The receiving side takes commands oldest-first with GetCommand and
 * answers through SendStatus with the same ID. The sender then collects the matching answer with
 * GetStatus(CmdID). Every method except the TsFifoLock property is marked Synchronized, so calls
 * on one instance run one at a time, and every list change is also bracketed by m_lock's ReadLock
 * and ReadRelease.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SystemController
{
    public class CommandMessagingFifo
    {
        protected System.Threading.ReaderWriterLock m_ReadWriteLock;
        /// <summary>
        /// Built in the constructor around m_ReadWriteLock, which is passed by reference, so both
        /// fields refer to the same underlying lock.
        /// </summary>
        protected TsLocksClass m_lock;
        /// <summary>
        /// A value type, so reading an entry from a list yields a copy; changing a returned packet
        /// does not change the entry still stored in the list.
        /// </summary>
        public struct PacketData
        {
            private string _Command;
            private string _Status;
            private object _payload;
            private Int32 _CmdID;

            public string Command
            {
                get { return _Command;}
                set { _Command = value;}
            }

            public string Status
            {
                get { return _Status;}
                set { _Status = value;}
            }

            public object Payload
            {
                get { return _payload;}
                set { _payload = value;}
            }
    
            public Int32 CmdID
            {
                get { return _CmdID;}
                set { _CmdID = value;}
            }
         }
    
        /// <summary>
        /// Commands appended by SendCommand and taken from index 0 by GetCommand.
        /// </summary>
        List<PacketData> _CommandFifo = new List<PacketData>();
        /// <summary>
        /// Replies appended by SendStatus and removed by GetStatus when their CmdID matches.
        /// </summary>
        List<PacketData> _StatusFifo = new List<PacketData>();
    
        /// <summary>
        /// Last ID issued by SendCommand; stays 0 until the first send.
        /// </summary>
        int _CommandID = 0 ;
    
        public CommandMessagingFifo()
        {
            m_ReadWriteLock = new System.Threading.ReaderWriterLock();
            m_lock = new TsLocksClass(ref m_ReadWriteLock);
        }
    
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int SendCommand(string Command, object payload)
        {
            m_lock.ReadLock();
            PacketData _CmdPacket = new PacketData();
            // The ID is a reading of Environment.TickCount, milliseconds since system start, not a
            // counter; it wraps to negative values after about 24.9 days of uptime.
            _CommandID = Environment.TickCount;
            _CmdPacket.CmdID = _CommandID;
            _CmdPacket.Command = Command;
            _CmdPacket.Payload = payload;
            // Command packets carry Status "NONE", and status packets carry Command "NONE", so the
            // unused text field is never null in packets built here.
            _CmdPacket.Status = "NONE";
            _CommandFifo.Add(_CmdPacket);        
            // The sleep happens inside the Synchronized method, so every other call on this
            // instance waits at least 1 ms behind each SendCommand.
            System.Threading.Thread.Sleep(1); 
            m_lock.ReadRelease();
            return _CommandID;
        }
    
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SendStatus(string Status, int CmdID, object payload)
        {
            m_lock.ReadLock();
            PacketData _StatusPacket = new PacketData();
            _StatusPacket.CmdID = CmdID;
            _StatusPacket.Command = "NONE";
            _StatusPacket.Payload = payload;
            _StatusPacket.Status = Status;
            _StatusFifo.Add(_StatusPacket);        
            m_lock.ReadRelease();
        }
    
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int GetLastCommandIdSent()
        {
            // Reads the field only and touches neither list.
            return _CommandID;
        }
    
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int QueueSizeStatus()
        {
    
            int retval = 0;

            try
            {
                m_lock.ReadLock();
    
                if (_StatusFifo.Count < 0)
                    return retval;
            
                retval = _StatusFifo.Count;
         
                m_lock.ReadRelease();
            }
	        catch (Exception)
	        {
                return retval;
            }
	        return retval;
        }
    
        [MethodImpl(MethodImplOptions.Synchronized)]
        public int QueueSizeCommands()
        {
    
            int retval = 0;

            try
            {
                m_lock.ReadLock();
    
                if (_CommandFifo.Count < 0)
                    return retval;
            
                retval = _CommandFifo.Count;
         
                m_lock.ReadRelease();
            }
	        catch (Exception)
	        {
                return retval;
            }
	        return retval;
        }
    
        /// <summary>
        /// On an empty list the indexer throws and an empty packet is returned. The read lock is
        /// then released.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public PacketData GetCommand()
        {
            // Default packet with null Command and Status and CmdID 0; this is what the caller
            // gets when the command list is empty.
            PacketData reval = new PacketData();

            try
            {
                m_lock.ReadLock();
    
                // Index 0 is the oldest command, because SendCommand only appends.
                reval = _CommandFifo[0] ;
                _CommandFifo.RemoveAt(0);
                
                m_lock.ReadRelease();
            }
	        catch (Exception)
	        {
                m_lock.ReadRelease();
                return reval;                
            }
        
            return reval;
        }
    
        [MethodImpl(MethodImplOptions.Synchronized)]
        public PacketData GetStatus(Int32 CmdID)
        {
            m_lock.ReadLock();
            PacketData _Packet = new PacketData();
            // "NULL" in Command marks "no matching status"; CmdID stays 0 in that case, so callers
            // test Command rather than CmdID.
            _Packet.Command = "NULL";
            int fifoCnt = _StatusFifo.Count;

            if (fifoCnt > 0)
            {
                // Linear scan that removes only the first entry with the wanted ID; later entries
                // with the same ID stay queued for later calls. Returning right after RemoveAt
                // keeps the loop index from running past the shortened list.
                for (int iCnt=0; iCnt < _StatusFifo.Count ; iCnt++)
                {
                    PacketData _Entry = _StatusFifo[iCnt];
                    if (CmdID == _Entry.CmdID)
                    {
                        _StatusFifo.RemoveAt(iCnt);
                        // Releases the read lock before returning the match.
                        m_lock.ReadRelease();
                        return _Entry;
                    }
                }
            }
            m_lock.ReadRelease();
            return _Packet;
        }

        /// <summary>
        /// Gives outside code the same lock object this class brackets its list changes with.
        /// </summary>
        public TsLocksClass TsFifoLock
        {
            get { return m_lock; }
        }
    }
}
