using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// Base node of the object tree. VOWMgr, Tag and Payload are runtime-only and left out of XML,
    /// so they are null after deserialisation.
    /// </summary>
    [Serializable]
    public abstract class BaseBO<T> : IVOWNode<T>, ICloneable
        where T : IVOWNodeData, new()
    {
        private IVOWMgr m_VOWMgr = null;
        private Guid m_ID = Guid.Empty;
        private string m_strName;
        private string m_strCaption;
        private Object m_tag = null;
        private Object m_payload = null;
        private T m_data;

        //////////////////////////////////////////////////////////////////////
        // Constructor
        public BaseBO()
        {
            m_tag = null;
            m_payload = null;
            m_VOWMgr = null;
            // The default constructor needs a Data instance, which is why T requires new().
            m_data = new T();
            m_strName = "";
            m_strCaption = "";
        } // end default c-tor

        //////////////////////////////////////////////////////////////////////
        // Constructor
	    public BaseBO(IVOWMgr vowMgr, T data)
	    {
            m_VOWMgr = vowMgr;
            // Data is stored as passed and may be null; nothing here replaces a null with a new
            // instance.
            m_data = data;
            m_tag = null;
            m_payload = null;
            m_strName = "";
            m_strCaption = "";
        } // end c-tor

        //////////////////////////////////////////////////////////////////////
        // Returns a reference to the virtual object world manager.
        [XmlIgnore()]
        public IVOWMgr VOWMgr 
        {
            get { return m_VOWMgr; }
            set { m_VOWMgr = value; }
        }

        //////////////////////////////////////////////////////////////////////
        // Gets/Sets the Guid for this node.
        public Guid NodeID 
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
  
        //////////////////////////////////////////////////////////////////////
        // Get/Sets the Internal node name
        public string NodeName
        {
            get {return m_strName;}
            set {m_strName = value;} 
        }

        //////////////////////////////////////////////////////////////////////
        // Get/Sets the Captioned/external version  of the node name
        public string NodeCaption
        {
            get {return m_strCaption;}
            set {m_strCaption = value;} 
        }

        //////////////////////////////////////////////////////////////////////
        // General purpose field, not serialized 
        [XmlIgnore()]
        public Object Tag
        {
            set { m_tag = value; }
            get { return m_tag; }
        }

        //////////////////////////////////////////////////////////////////////
        // General "cargo" pointer that should only point to the node's last
        // related object. It is used to keep track of which objects
        // connected to a MONITORED_EVENT or an ACTION by storing the object in
        // that node's Payload. Ex:The MONITORED_EVENT point to a SAM, but the
        // SAM can also be part of an assembly, the set of objects that the 
        // MONITORED_EVENT is also a part of can be found by traversing the tree
        // of from MONITORED_EVENT to SAM to assembly, etc. by using Pointers.
        // Furthermore, by caching the path of the last traversal that path is 
        // readily available by looking at the payload of the last node.
        // Since Payload is just a catch all pointer when in doubt check the code
        // to see how it is being used because sometimes it becomes a stack.
        //
        [XmlIgnore()]
        public Object Payload
        {
            get { return m_payload; }
            set { m_payload = value; }
        }

        //////////////////////////////////////////////////////////////////////
        // Gets a reference to the nodes XML data
        public T Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        //////////////////////////////////////////////////////////////////////
        // Sends a request to the VOW to remove all references to this node
        public void DeleteFromVOW()
        {
            // A node with no manager is skipped, so the delete does nothing.
            if (m_VOWMgr != null)
            {
                m_VOWMgr.DeleteFromVOW(this);
            }
        }

        //////////////////////////////////////////////////////////////////////
        // Creates a clone copy (not a deep copy) of the node.
        //
        public abstract Object Clone();
    } // end BaseBO

    /// <summary>
    /// Intertier node with pending add-BAM and remove-BAM requests; only one request is pending at
    /// a time.
    /// </summary>
    public class IntertierBO : BaseBO<IntertierData>
    {
        private UInt16 m_val_it_addBAM;
        private UInt16 m_val_it_removeBAM;
        private EnumIntertierServerRequest m_ServerRequest;
        private HardwareBO m_parent = null;

        public IntertierBO()
        {
            Initialize();
        }

        public IntertierBO(IVOWMgr vowMgr, IntertierData data)
            : base(vowMgr, data)
        {
            Initialize();
        }

        private void Initialize()
        {
            // No request is pending at first, and both values are zero.
            m_ServerRequest = EnumIntertierServerRequest.None;
            m_val_it_addBAM = 0;
            m_val_it_removeBAM = 0;
        } // end Initialize

        [XmlIgnore()]
        public HardwareBO HardwareBOParent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        [XmlIgnore()]
        public UInt16 Add_BamRequest
        {
            get { return m_val_it_addBAM; }
            set
            {
                // Setting one request clears the other, so GetServerRequest and the values always
                // agree. For example, Add_BamRequest=5 after Remove_BamRequest=3 leaves the remove
                // value at 0 and the request at AddBam.
                m_val_it_removeBAM = 0; // clear out the other request
                m_val_it_addBAM = value;
                m_ServerRequest = EnumIntertierServerRequest.AddBam;
            }
        }

        [XmlIgnore()]
        public UInt16 Remove_BamRequest
        {
            get { return m_val_it_removeBAM; }

            set 
            {
                m_val_it_addBAM = 0; // clear out the other request
                m_val_it_removeBAM = value;
                m_ServerRequest = EnumIntertierServerRequest.RemoveBam;
            }
        }
        [XmlIgnore()]
        public EnumIntertierServerRequest GetServerRequest
        {
            get { return m_ServerRequest; }
        }
        public override Object Clone()
        {
            // The clone gets a new Guid and copied data, but the parent, pending requests, Tag and
            // Payload are reset.
            return new IntertierBO()
            {
                NodeID = Guid.NewGuid(),
                NodeName = this.NodeName,
                NodeCaption = this.NodeCaption,
                VOWMgr = this.VOWMgr,
                Data = (IntertierData)this.Data.Clone(),
            };
        }
    } // end class IntertierBO

}
