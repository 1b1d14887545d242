using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CustomUIControls1.utils
{
    /*
     *  This is the wire that connects the SAMs and the BAMs.
     * 
     *  It is called a "serial" wire because some day we'll also have a SPI and maybe other types of wires.
     */

    public class CWireSerial : CBaseGraphicalObject
    {
        private const float m_notchLen = 15.0f;

        /// <summary>
        /// Each list holds the master at index 0, followed by the devices attached to it. An entry
        /// exists only while at least one device is attached.
        /// </summary>
        private Dictionary<String, List<CBaseGraphicalObject>>  m_nodes;//key = master SAM GUID (could be the linker)
        private Pen                                             m_pen1;
        private Pen                                             m_pen2;
      
        public CWireSerial()
        {
            m_nodes = new Dictionary<string, List<CBaseGraphicalObject>>();
            m_pen1  = null;
            m_pen2  = null;
        }

        public void ClearAll()
        {
            m_nodes.Clear();
        }

        public void AttachTo(CBaseGraphicalObject obj1, CBaseGraphicalObject obj2)
        {
            List<CBaseGraphicalObject> list = null;

            // The first attach to a master creates its list with the master first. Nothing checks
            // for duplicates, so attaching the same pair twice stores and draws the link twice.
            m_nodes.TryGetValue(obj1.NodeGUID.ToString(), out list);
            if (null == list)
            {
                list = new List<CBaseGraphicalObject>();
                list.Add(obj1);
                m_nodes.Add(obj1.NodeGUID.ToString(), list);
            }
	        list.Add(obj2);
        }

        public void DetachFrom(CBaseGraphicalObject obj1, CBaseGraphicalObject obj2)
        {
            String strKey1 = obj1.NodeGUID.ToString();
            String strKey2 = obj2.NodeGUID.ToString();

            List<CBaseGraphicalObject> list = null;

            m_nodes.TryGetValue(strKey1, out list);
            if (list != null)
            {
                // Removes only the first match. An unknown master or device changes nothing.
                for (int i = 1/* skip the master*/; i < list.Count; i++)
                {
                    if ( list[i].NodeGUID.ToString().Equals (strKey2))
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
                // Once only the master is left, its entry is dropped.
                if (list.Count < 2)
                {
                    list.Clear();
                    m_nodes.Remove(strKey1);
                }
            }

        }

        public override void Load()
        {
            // Paint draws with these pens, so Load must run before the first Paint.
            m_pen1 = new Pen(Color.Black, 3.0f);
            m_pen2 = new Pen(Color.Gold, 1.0f);
        }

        public override void Unload()
        {
            if (m_pen1 != null)
            {
                m_pen1.Dispose();
                m_pen1 = null;
            }
            if(m_pen2 != null)
            {
                m_pen2.Dispose();
                m_pen2 = null;
            }
        }

        public override void Paint(Graphics gr)
        {
            CBaseGraphicalObject obj1 = null;
            CBaseGraphicalObject obj2 = null;

            GraphicsPath grPath = new GraphicsPath();

            //build a complete path
            foreach (List<CBaseGraphicalObject> listOfItems in m_nodes.Values)
            {
                if (listOfItems.Count < 2)
                    continue;

                obj1 = listOfItems[0];
                for (int i = 1; i < listOfItems.Count; i++)
                {
                    obj2 = listOfItems[i];
                    DrawLink(grPath, obj1, obj2);
                }
            }

            //draw in two passes to make a border--this is prettier than showing all the pen at the connect when resetting the color
            gr.DrawPath(m_pen1, grPath);
            // The gold line over the wider black one leaves a 1-pixel black border on each side.
            // Swapping the order would hide the gold.
            gr.DrawPath(m_pen2, grPath);

            grPath.Dispose();
        }

        private void DrawLink(GraphicsPath m_grPath,CBaseGraphicalObject obj1,CBaseGraphicalObject obj2)
        {                
           // Each link gets a new figure, so separate links are never joined end to end.
           m_grPath.StartFigure();
           
            PointF pt1,pt2;
            
            //If element 2 is to the right of element 1, we want something that looks like "r"
            if (obj2.BoundingBox.X > obj1.BoundingBox.X)
            {
               if (obj2.BoundingBox.Y < obj1.BoundingBox.Y)
               {
               }
               else if (obj2.BoundingBox.Y > obj1.BoundingBox.Y)
               {
                   //When the length of the BAM and Linker is extended for CT connections
                   //middle to middle, long vertial line
                   pt1 = new PointF();
                   pt2 = new PointF();
                   // Right and lower: the line runs down from the master's bottom centre to the
                   // device's mid-height, then across to the device's left edge.
                   pt1.X = obj1.BoundingBox.X + obj1.BoundingBox.Width / 2.0f;
                   pt1.Y = obj1.BoundingBox.Y + obj1.BoundingBox.Height ;
                   pt2.X = pt1.X;
                   pt2.Y = obj2.BoundingBox.Y + obj2.BoundingBox.Height / 2.0f;
                   m_grPath.AddLine(pt1, pt2);



                   //middle to end, horizontal line
                   pt1.X = obj1.BoundingBox.X + obj1.BoundingBox.Width/2.0f;
                   pt1.Y = pt2.Y;
                   pt2.X = obj2.BoundingBox.X ;
                   pt2.Y = pt1.Y ;
                   m_grPath.AddLine(pt1, pt2);
                     
               }
               else
               {
                    pt1 = new PointF();
                    pt2 = new PointF();
                    // Level and to the right: a straight line runs from the master's right edge to
                    // the device's left edge at the master's mid-height.
                    pt1.X = obj1.BoundingBox.X +obj1.BoundingBox.Width;
                    pt1.Y = obj1.BoundingBox.Y +obj1.BoundingBox.Height / 2.0f;
                    pt2.X = obj2.BoundingBox.X;
                    pt2.Y = pt1.Y;
                    m_grPath.AddLine(pt1, pt2);         
               }    
	        }
            //Goes from right to left, which is like a mirrored "r"
            else if (obj2.BoundingBox.X < obj1.BoundingBox.X)
            {
                // Left and higher: the line steps 15 out to the right of the master and down to 15
                // below it. It then runs left to the device's centre and vertically to the
                // device's mid-height.
                if (obj2.BoundingBox.Y < obj1.BoundingBox.Y)
                {
                    //mid to end, right
                    pt1 = new PointF();
                    pt2 = new PointF();
                    pt1.X = obj1.BoundingBox.X + obj1.BoundingBox.Width;
                    pt1.Y = obj1.BoundingBox.Y + obj1.BoundingBox.Height / 2.0f;
                    pt2.X = pt1.X + CWireSerial.m_notchLen;
                    pt2.Y = pt1.Y;
                    m_grPath.AddLine(pt1, pt2);

                    //end to mid, down
                    pt1 = pt2;
                    pt2.X = pt1.X;
                    pt2.Y = obj1.BoundingBox.Y + obj1.BoundingBox.Height + CWireSerial.m_notchLen;
                    m_grPath.AddLine(pt1, pt2);
                     
                    //end to mid, left
                    pt1.X = obj2.BoundingBox.X + obj2.BoundingBox.Width / 2.0f;
                    pt1.Y = pt2.Y;
                    pt2.X = pt2.X;
                    pt2.Y = pt1.Y;
                    m_grPath.AddLine(pt1, pt2);                    
                    
                    //mid to mid long vertical
                    pt1.X = obj2.BoundingBox.X + obj2.BoundingBox.Width / 2.0f;
                    pt1.Y = obj1.BoundingBox.Y + obj1.BoundingBox.Height + CWireSerial.m_notchLen;
                    pt2.X = pt1.X;
                    pt2.Y = obj2.BoundingBox.Y + obj2.BoundingBox.Height / 2.0f;
                    m_grPath.AddLine(pt1, pt2);
                }
                else if (obj2.BoundingBox.Y > obj1.BoundingBox.Y)
                {
                    //mid to end, right
                    pt1 = new PointF();
                    pt2 = new PointF();
                    pt1.X = obj1.BoundingBox.X + obj1.BoundingBox.Width;
                    pt1.Y = obj1.BoundingBox.Y + obj1.BoundingBox.Height / 2.0f;
                    pt2.X = pt1.X + CWireSerial.m_notchLen;
                    pt2.Y = pt1.Y;
                    m_grPath.AddLine(pt1, pt2);

                    //end, notch down
                    pt1 = pt2;
                    pt2.X = pt1.X;
                    pt2.Y = obj1.BoundingBox.Y + obj1.BoundingBox.Height + CWireSerial.m_notchLen;
                    m_grPath.AddLine(pt1, pt2);


                    //end to mid, left
                    pt1.X = obj2.BoundingBox.X + obj2.BoundingBox.Width / 2.0f;
                    pt1.Y = pt2.Y;
                    pt2.X = obj1.BoundingBox.X + obj1.BoundingBox.Width + CWireSerial.m_notchLen;
                    pt2.Y = pt1.Y;
                    m_grPath.AddLine(pt1, pt2);

                    //end to mid, up
                    pt1.X = obj2.BoundingBox.X + obj2.BoundingBox.Width / 2.0f;
                    pt1.Y = pt2.Y;
                    pt2.X = pt1.X;
                    pt2.Y = obj2.BoundingBox.Y + CWireSerial.m_notchLen;
                    m_grPath.AddLine(pt1, pt2);
                }
                else
                {
                }
            }
            //if it's right underneath another object, draw a vertical line
            else 
            {
                if (obj2.BoundingBox.Y < obj1.BoundingBox.Y)
                {
                }
                else if (obj2.BoundingBox.Y > obj1.BoundingBox.Y)
                {
                    //When the length of the BAM and Linker is extended for CT connections
                    //middle to middle, vertical
                    pt1 = new PointF();
                    pt2 = new PointF();
                    // Directly below: a vertical line runs from the master's bottom centre to the
                    // device's mid-height.
                    pt1.X = obj1.BoundingBox.X + obj1.BoundingBox.Width / 2.0f;
                    pt1.Y = obj1.BoundingBox.Y + obj1.BoundingBox.Height;
                    pt2.X = pt1.X;
                    pt2.Y = obj2.BoundingBox.Y + obj2.BoundingBox.Height / 2.0f;
                    m_grPath.AddLine(pt1, pt2);
                }
                else
                {
                    //I don't need to do anything when they are side by side.
                }    
            }
        }
    }
}
