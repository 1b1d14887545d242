using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CustomUIControls1
{
    /// <summary>
    /// A ListView (Details view) that hosts controls in its cells. Each embedded control is kept
    /// over the cell of its column and row (row = item index), sized by its DockStyle, and follows
    /// the cell when the list scrolls, resizes or a column changes width. Controls of rows scrolled
    /// above the first visible item are hidden.
    /// </summary>
    public class ListViewEx : ListView
    {
        private class EmbeddedControl
        {
            public Control Control;
            public int Column;
            public int Row;
            public DockStyle Dock;
        }

        private List<EmbeddedControl> m_embeddedControls = new List<EmbeddedControl>();
        // Where the cells stood when the controls were last placed; they are placed again when it
        // changes.
        private Rectangle m_lastLayout = Rectangle.Empty;

        public void AddEmbeddedControl(Control c, int col, int row)
        {
            AddEmbeddedControl(c, col, row, DockStyle.Fill);
        }

        public void AddEmbeddedControl(Control c, int col, int row, DockStyle dock)
        {
            EmbeddedControl ec = new EmbeddedControl();
            ec.Control = c;
            ec.Column = col;
            ec.Row = row;
            ec.Dock = dock;
            m_embeddedControls.Add(ec);

            this.Controls.Add(c);
            c.BringToFront();
            PlaceEmbeddedControl(ec);
        }

        /// <summary>
        /// Returns null when no control sits in that cell.
        /// </summary>
        public Control GetEmbeddedControl(int col, int row)
        {
            foreach (EmbeddedControl ec in m_embeddedControls)
            {
                if (ec.Column == col && ec.Row == row)
                    return ec.Control;
            }
            return null;
        }

        public void RemoveAllEmbeddedControls()
        {
            foreach (EmbeddedControl ec in m_embeddedControls)
            {
                this.Controls.Remove(ec.Control);
                ec.Control.Dispose();
            }
            m_embeddedControls.Clear();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Application.Idle += new EventHandler(Application_Idle);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Application.Idle -= new EventHandler(Application_Idle);
            base.OnHandleDestroyed(e);
        }

        // Scrolling raises no event on the ListView, so the cells are checked whenever the message
        // queue runs empty.
        private void Application_Idle(object sender, EventArgs e)
        {
            if (m_embeddedControls.Count == 0 || Items.Count == 0)
                return;

            int columnsWidth = 0;
            foreach (ColumnHeader column in Columns)
                columnsWidth += column.Width;
            Rectangle first = Items[0].GetBounds(ItemBoundsPortion.Entire);
            Rectangle layout = new Rectangle(first.X, first.Y, columnsWidth, ClientSize.Height);
            if (layout != m_lastLayout)
            {
                m_lastLayout = layout;
                foreach (EmbeddedControl ec in m_embeddedControls)
                    PlaceEmbeddedControl(ec);
            }
        }

        private void PlaceEmbeddedControl(EmbeddedControl ec)
        {
            if (ec.Row >= Items.Count || ec.Column >= Columns.Count)
            {
                ec.Control.Visible = false;
                return;
            }

            // The cell's left edge is the row's left edge plus the widths of the columns shown
            // before it.
            Rectangle rowBounds = Items[ec.Row].GetBounds(ItemBoundsPortion.Entire);
            int x = rowBounds.X;
            foreach (ColumnHeader column in Columns)
            {
                if (column.DisplayIndex < Columns[ec.Column].DisplayIndex)
                    x += column.Width;
            }
            Rectangle cell = new Rectangle(x, rowBounds.Y, Columns[ec.Column].Width, rowBounds.Height);

            Rectangle bounds = cell;
            switch (ec.Dock)
            {
                case DockStyle.Top:
                    bounds.Height = ec.Control.Height;
                    break;
                case DockStyle.Bottom:
                    bounds.Y = cell.Bottom - ec.Control.Height;
                    bounds.Height = ec.Control.Height;
                    break;
                case DockStyle.Left:
                    bounds.Width = ec.Control.Width;
                    break;
                case DockStyle.Right:
                    bounds.X = cell.Right - ec.Control.Width;
                    bounds.Width = ec.Control.Width;
                    break;
                case DockStyle.None:
                    bounds.Size = ec.Control.Size;
                    break;
            }
            ec.Control.Bounds = bounds;
            ec.Control.Visible = (TopItem == null || ec.Row >= TopItem.Index);
        }
    }
}
