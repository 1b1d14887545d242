using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BLayer.Misc;
using CustomUIControls1;
using CustomUIControls1.utils;
using Xunit;

namespace BatteryExplorer.Tests
{
    public class CustomUIControlsTests
    {
        // Clicks a control as the user does, through its protected OnClick.
        private static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        private static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Application.RaiseIdle(EventArgs.Empty);
                System.Threading.Thread.Sleep(10);
            }
        }

        private static int InkIn(Bitmap bmp, Rectangle r)
        {
            int ink = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                        ink++;
            return ink;
        }

        [Fact]
        public void ThemedMessageBoxAnswersWithTheButtonPressed()
        {
            using (Form_ThemeMessageBox box = new Form_ThemeMessageBox())
            {
                box.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
                box.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                box.StatusText = "Delete the file?";
                // btn2 carries "Yes" in a YES_NO box.
                box.Shown += (s, e) => Click(box.Controls["btn2"]);
                Assert.Equal(DialogResult.Yes, box.ShowDialog());
                Assert.NotNull(box.Icon);
            }
        }

        [Fact]
        public void ListViewExHoldsAControlInACell()
        {
            using (Form form = new Form())
            {
                ListViewEx list = new ListViewEx();
                list.View = View.Details;
                list.Dock = DockStyle.Fill;
                list.Columns.Add("Cell", 60);
                list.Columns.Add("Intertier", 80);
                list.Columns.Add("Assign", 70);
                list.Items.Add(new ListViewItem(new string[] { "1", " " }));
                list.Items.Add(new ListViewItem(new string[] { "2", "1" }));
                form.Controls.Add(list);
                form.Show();

                CheckBox box = new CheckBox();
                list.AddEmbeddedControl(box, 2, 1);
                Application.DoEvents();

                Rectangle row = list.Items[1].GetBounds(ItemBoundsPortion.Entire);
                Assert.Same(box, list.GetEmbeddedControl(2, 1));
                Assert.Null(list.GetEmbeddedControl(1, 1));
                Assert.Same(list, box.Parent);
                Assert.Equal(new Rectangle(row.X + 140, row.Y, 70, row.Height), box.Bounds);

                // A wider first column moves the control with its cell.
                list.Columns[0].Width = 100;
                PumpUntil(() => box.Left == row.X + 180);
                Assert.Equal(row.X + 180, box.Left);

                list.RemoveAllEmbeddedControls();
                Assert.Null(list.GetEmbeddedControl(2, 1));
                Assert.False(list.Controls.Contains(box));
                form.Close();
            }
        }

        [Fact]
        public void SceneOfGraphicalObjectsPaintsAndAnimates()
        {
            using (Form form = new Form())
            {
                Panel panel = new Panel();
                panel.Size = new Size(200, 100);
                form.Controls.Add(panel);
                form.Show();

                CSceneMgr scene = new CSceneMgr(panel, true);
                int frames = 0;
                scene.SetPostAnimationFrameCallback(() => frames++);
                scene.ClippingRegion = new RegionBounds(0, 200, 0, 100);
                scene.ViewPort = new RegionBounds(0, 200, 0, 100);

                Bitmap red = new Bitmap(10, 10);
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                CImage image = new CImage(red);
                image.Name = "IMAGE";
                image.BoundingBox = new RectangleF(20, 20, 40, 30);
                CLabel label = new CLabel("UXCM");
                label.BoundingBox = new RectangleF(100, 20, 60, 20);
                CLabel hidden = new CLabel("HIDDEN");
                hidden.Active = false;
                hidden.BoundingBox = new RectangleF(100, 60, 60, 20);
                CWireSerial wire = new CWireSerial();
                scene.AddObject(wire);
                scene.AddObject(image);
                scene.AddObject(label);
                scene.AddObject(hidden);
                wire.AttachTo(image, label);

                Assert.Same(image, scene.Find("IMAGE"));
                Assert.True(scene.HitTest(40, 35));
                Assert.Same(image, scene.HitList[0]);

                using (Bitmap screen = new Bitmap(200, 100))
                {
                    using (Graphics g = Graphics.FromImage(screen))
                    {
                        g.Clear(Color.White);
                        scene.Paint(g);
                    }
                    Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(40, 35).ToArgb());
                    // The label draws its text and frame; the inactive label leaves its box white.
                    Assert.True(InkIn(screen, new Rectangle(100, 18, 62, 24)) > 0);
                    Assert.Equal(0, InkIn(screen, new Rectangle(100, 58, 62, 24)));
                }

                // The animation loop runs frames on the control's thread until the form closes.
                PumpUntil(() => frames >= 2);
                Assert.True(frames >= 2);
                form.Close();
                Application.DoEvents();
                Assert.Null(scene.Find("IMAGE"));
            }
        }

        [Fact]
        public void DateBoxOfAResistanceViewListsTheLiveEntryOnce()
        {
            using (DateTimeToolbarPicker picker = new DateTimeToolbarPicker())
            {
                picker.LoadDateTimeSelector(1, 1, new List<DateTime> { new DateTime(2026, 12, 1) }, true, true, EnumDataViewType.CellResistance);
                Assert.Equal(new[] { "Current Resistance", "Latest Resistance" }, picker.comboBoxDateTime.Items.OfType<string>().ToArray());
            }
        }

        [Fact]
        public void DateBoxLeftArrowStepsBackThroughAReloadedShorterList()
        {
            using (DateTimeToolbarPicker picker = new DateTimeToolbarPicker())
            {
                List<DateTime> dates = Enumerable.Range(1, 5).Select(day => new DateTime(2026, 12, day)).ToList();
                picker.LoadDateTimeSelector(1, 1, dates, false, false, EnumDataViewType.Voltage);
                picker.OnArrowButtonClick += (sender, args) => { };
                Control left = picker.Controls.Find("btnLeft", true)[0];
                MethodInfo click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                click.Invoke(left, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });   // wraps to the fifth date
                picker.LoadDateTimeSelector(1, 1, dates.Take(2).ToList(), false, false, EnumDataViewType.Voltage);
                click.Invoke(left, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Assert.Equal(1, picker.comboBoxDateTime.SelectedIndex);
            }
        }
    }
}
