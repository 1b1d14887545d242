// Stand-in for the DataDynamics ActiveReports report engine: the data sources. Each is a record cursor that the
// engine opens when the report runs; fields are read from the current record.
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace DataDynamics.ActiveReports.DataSources
{
  /// <summary>What the engine needs from a data source.</summary>
  internal interface IRecordSource
  {
    /// <summary>Loads the records and returns their count; parentRecord is the current record of the report
    /// that runs this one as a sub-report (null at the top).</summary>
    int Open(object parentRecord);
    void Seek(int index);
    object Current { get; }
    object Value(string field);
  }

  /// <summary>
  /// Records are the nodes of NodeList, or the nodes that RecordsetPattern selects in the document from LoadXML or
  /// FileURL. With a pattern and no document, a sub-report takes the pattern's nodes under the parent's current
  /// record. A field is an XPath relative to the current record; before the run, the current record is the first.
  /// </summary>
  public class XMLDataSource : IRecordSource
  {
    private XmlDocument document;
    private XmlNodeList nodeList;
    private readonly List<XmlNode> records = new List<XmlNode>();
    private int index;

    public string RecordsetPattern { get; set; }
    public string FileURL { get; set; }

    public XmlNodeList NodeList
    {
      get { return nodeList ?? Select(null); }
      set { nodeList = value; }
    }

    public XmlDocument Document
    {
      get
      {
        if (document == null && !string.IsNullOrEmpty(FileURL))
        {
          document = new XmlDocument();
          document.Load(FileURL);
        }
        return document;
      }
    }

    public void LoadXML(string xml)
    {
      document = new XmlDocument();
      document.LoadXml(xml);
    }

    /// <summary>With asList, the nodes that xpath selects under the current record (an XmlNodeList); without, the
    /// text of the first of them, or null.</summary>
    public object Field(string xpath, bool asList)
    {
      XmlNode record = CurrentNode();
      if (asList)
        return record == null ? new XmlDocument().SelectNodes("*") : record.SelectNodes(xpath);
      XmlNode node = record?.SelectSingleNode(xpath);
      return node?.InnerText;
    }

    private XmlNodeList Select(XmlNode parent)
    {
      if (string.IsNullOrEmpty(RecordsetPattern))
        return new XmlDocument().SelectNodes("*");
      XmlNode root = (XmlNode)Document ?? parent;
      return root == null ? new XmlDocument().SelectNodes("*") : root.SelectNodes(RecordsetPattern);
    }

    private XmlNode CurrentNode()
    {
      if (records.Count == 0)
        ((IRecordSource)this).Open(null);
      return index < records.Count ? records[index] : null;
    }

    int IRecordSource.Open(object parentRecord)
    {
      records.Clear();
      index = 0;
      foreach (XmlNode node in nodeList ?? Select(parentRecord as XmlNode))
        records.Add(node);
      return records.Count;
    }

    void IRecordSource.Seek(int i) { index = i; }
    object IRecordSource.Current => CurrentNode();
    object IRecordSource.Value(string field) => Field(field, false);
  }

  /// <summary>Records are the rows that SQL returns from the database that ConnectionString names (JetQuery.cs).
  /// A field is a column name; its value keeps the column's type, and DBNull becomes null.</summary>
  public class OleDBDataSource : IRecordSource
  {
    private DataTable table;
    private int index;

    public string ConnectionString { get; set; }
    public string SQL { get; set; }

    int IRecordSource.Open(object parentRecord)
    {
      table = JetQuery.Fill(ConnectionString, SQL);
      index = 0;
      return table.Rows.Count;
    }

    void IRecordSource.Seek(int i) { index = i; }
    object IRecordSource.Current => table != null && index < table.Rows.Count ? table.Rows[index] : null;

    object IRecordSource.Value(string field)
    {
      DataRow row = (DataRow)((IRecordSource)this).Current;
      if (row == null || string.IsNullOrEmpty(field) || !row.Table.Columns.Contains(field))
        return null;
      object value = row[field];
      return value == System.DBNull.Value ? null : value;
    }
  }
}
