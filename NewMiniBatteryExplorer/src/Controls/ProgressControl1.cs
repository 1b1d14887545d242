using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls
{
    /// <summary>
    /// Shows the state of one hardware transfer in Form_HardwareUpdate: an icon and a line of text
    /// for sending, receiving, passed, failed, cancelled and timed out.
    /// </summary>
    public class ProgressControl1 : UserControl
    {
        private PictureBox picState;
        private Label lblState;
        private ProgressConnectionState m_state;

        public ProgressControl1()
        {
            this.picState = new PictureBox();
            this.lblState = new Label();
            this.SuspendLayout();

            this.picState.Location = new Point(8, 24);
            this.picState.Name = "picState";
            this.picState.Size = new Size(16, 16);
            this.picState.SizeMode = PictureBoxSizeMode.CenterImage;

            this.lblState.Location = new Point(32, 8);
            this.lblState.Name = "lblState";
            this.lblState.Size = new Size(210, 48);
            this.lblState.TextAlign = ContentAlignment.MiddleLeft;
            this.lblState.Font = CustomTheme.Font_Arial_10F_Regular();
            this.lblState.ForeColor = CustomTheme.GetCurrentFontColor();

            this.Controls.Add(this.picState);
            this.Controls.Add(this.lblState);
            this.Name = "ProgressControl1";
            this.Size = new Size(250, 64);
            this.ResumeLayout(false);

            this.State = ProgressConnectionState.EMPTY;
        }

        /// <summary>
        /// The state last set; setting it changes the icon and the text at once.
        /// </summary>
        public ProgressConnectionState State
        {
            get { return m_state; }
            set
            {
                m_state = value;
                switch (value)
                {
                    case ProgressConnectionState.TRANSMITTING:
                        picState.Image = global::NewMiniBatteryExplorer.Properties.Resources.TX_Data;
                        lblState.Text = "Sending to the monitor...";
                        break;
                    case ProgressConnectionState.RECEIVING:
                        picState.Image = global::NewMiniBatteryExplorer.Properties.Resources.RX_Data;
                        lblState.Text = "Receiving from the monitor...";
                        break;
                    case ProgressConnectionState.PASSED:
                        picState.Image = global::NewMiniBatteryExplorer.Properties.Resources.Connection_passed;
                        lblState.Text = "Update succeeded.";
                        break;
                    case ProgressConnectionState.FAILED:
                        picState.Image = global::NewMiniBatteryExplorer.Properties.Resources.Connection_Failed;
                        lblState.Text = "Update failed.";
                        break;
                    case ProgressConnectionState.CANCELED:
                        picState.Image = global::NewMiniBatteryExplorer.Properties.Resources.Connection_Failed;
                        lblState.Text = "Update cancelled.";
                        break;
                    case ProgressConnectionState.TIMEDOUT:
                        picState.Image = global::NewMiniBatteryExplorer.Properties.Resources.Connection_Failed;
                        lblState.Text = "The monitor did not answer in time.";
                        break;
                    default:
                        picState.Image = global::NewMiniBatteryExplorer.Properties.Resources.Static_Data;
                        lblState.Text = string.Empty;
                        break;
                }
            }
        }
    }
}
