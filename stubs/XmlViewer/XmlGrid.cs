// Stand-in for the maker's settings grid control (XmlViewer.XmlGrid), which no registry serves: a
// grid of the XML file's elements and attributes whose values can be edited, and saved back to the file.
using System;
using System.Windows.Forms;
using System.Xml;

namespace XmlViewer
{
    public class XmlGrid : UserControl
    {
        private readonly string m_path;
        private readonly DataGridView m_grid = new DataGridView();
        private bool m_updating;

        public XmlGridDocument XmlGridDocument { get; private set; }

        public XmlGrid(string path)
        {
            m_path = path;
            XmlDocument document = new XmlDocument();
            document.Load(path);
            XmlGridDocument = new XmlGridDocument(document);

            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_grid.Columns.Add("Element", "Element");
            m_grid.Columns.Add("Attribute", "Attribute");
            m_grid.Columns.Add("Value", "Value");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.Columns[1].ReadOnly = true;
            AddRows(document.DocumentElement);
            m_grid.CellValueChanged += Grid_CellValueChanged;
            document.NodeChanged += Document_NodeChanged;
            Controls.Add(m_grid);
        }

        /// <summary>Writes the document, with every edit made in the grid or through XmlGridDocument, to the file.</summary>
        public void BtnSave_Click()
        {
            m_grid.EndEdit();
            XmlGridDocument.RootNode.XmlNode.OwnerDocument.Save(m_path);
        }

        private void AddRows(XmlNode node)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                int row = m_grid.Rows.Add(node.Name, attribute.Name, attribute.Value);
                m_grid.Rows[row].Tag = attribute;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement)
                    AddRows(child);
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_updating || e.RowIndex < 0)
                return;
            m_updating = true;
            ((XmlAttribute)m_grid.Rows[e.RowIndex].Tag).Value = Convert.ToString(m_grid.Rows[e.RowIndex].Cells[2].Value);
            m_updating = false;
        }

        private void Document_NodeChanged(object sender, XmlNodeChangedEventArgs e)
        {
            if (m_updating)
                return;
            m_updating = true;
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                if (row.Tag == e.Node || row.Tag == e.NewParent)
                    row.Cells[2].Value = ((XmlAttribute)row.Tag).Value;
            }
            m_updating = false;
        }
    }

    public class XmlGridDocument
    {
        public XmlGridNode RootNode { get; private set; }

        public XmlGridDocument(XmlDocument document)
        {
            RootNode = new XmlGridNode(document.DocumentElement);
        }
    }

    public class XmlGridNode
    {
        public XmlNode XmlNode { get; private set; }

        public XmlGridNode(XmlNode node)
        {
            XmlNode = node;
        }
    }
}
