using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BLayer.Misc
{
    /// <summary>
    /// The recent configuration files, keyed by menu name. XmlSerializer cannot write a
    /// Dictionary, so the list reads and writes itself as a sequence of ConfigFileList_Data
    /// elements.
    /// </summary>
    public class ConfigFileList : IXmlSerializable
    {
        private Dictionary<string, ConfigFileList_Data> m_list = new Dictionary<string, ConfigFileList_Data>();

        public Dictionary<string, ConfigFileList_Data> List
        {
            get { return m_list; }
            set { m_list = value; }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer itemSerializer = new XmlSerializer(typeof(ConfigFileList_Data));
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
                return;
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                ConfigFileList_Data entry = (ConfigFileList_Data)itemSerializer.Deserialize(reader);
                m_list[entry._MenuName] = entry;
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer itemSerializer = new XmlSerializer(typeof(ConfigFileList_Data));
            XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
            noNamespaces.Add(string.Empty, string.Empty);
            foreach (ConfigFileList_Data entry in m_list.Values)
            {
                itemSerializer.Serialize(writer, entry, noNamespaces);
            }
        }
    }

    /// <summary>
    /// One entry of the recent-file list.
    /// </summary>
    public class ConfigFileList_Data
    {
        public string _filename;
        public string _path;
        public string _MenuName;
        public DateTime _timestamp;
    }

    /// <summary>
    /// State of the current configuration file.
    /// </summary>
    public class ConfigFile_Data
    {
        public bool _Dirty;
        public bool _PreviouslySaved;
    }

    /// <summary>
    /// Progress of file transfers; the numbers themselves are kept in HardwareData.
    /// </summary>
    public class FileDownloadProgress
    {
    }

    public class FileUploadProgress
    {
    }
}
