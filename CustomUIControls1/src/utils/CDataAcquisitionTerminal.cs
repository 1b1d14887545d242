/*
 * Draws one hardware device on the scene as a picture picked from its hardware type and device
 * type, with a small state icon to its left and a caption across its bottom edge. Load builds both
 * images and Unload disposes them. Paint draws the base image, then the caption, then the state
 * icon after placing it from the current bounding box. Setting HardwareState to a new value
 * rebuilds the icon, hands it the current scene manager and asks the drawing control to repaint an
 * enlarged area around the device. The main picture is chosen only in Load, so the type values
 * must be settled before Load runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BLayer.VOW.Entities;

namespace CustomUIControls1.utils
{
    /*
     * Represents the visual component of a SAM/BAM Device
     */

    public class CDataAcquisitionTerminal : CImage
    {
        /// <summary>
        /// Picks which picture OnSetMainImage loads; enGeneric uses the hardware-config startup
        /// image.
        /// </summary>
        public enum Enum_HardwareType
        {
            enGeneric = 0,//for test
            enSAM     = 1,
            enBAM     = 2,
            enLinker  = 3
        }

        /// <summary>
        /// OnSetStateImage maps each value to at most one icon; enStartup_StringUnassigned has no
        /// case of its own and, like enUnknown, shows no icon.
        /// </summary>
        public enum Enum_HardwareState
        {
            enUnknown = 0,

            enStartup_Unchecked                 = 1,
            enStartup_Pass                      = 2,
            enStartup_Fail                      = 3,
            enStartup_StringAssigned            = 4,
            enStartup_StringUnassigned          = 5,
            enStartup_ResistanceTestRunning     = 6,
            enStartup_CalibrationRunning        = 7,

            enSystem_Error              = 8,
            enSystem_Warning            = 9,
            enSystem_Informational      = 10,
            enSystem_Diagnostics        = 11,
            enSystem_GenericProcessingMode = 12   //needed for special SAM device states like SAM-PROX     
        }

        //For future use--supports multiple models of SAM/BAM     
        public enum Enum_ModelNumber
        {
            enGeneric = 0,//for test
        }

        protected String                m_text;
        protected String                m_modelNumber;
        protected UInt16                m_NodeID;
        protected Enum_HardwareType     m_hardwareType;
        protected Enum_HardwareState    m_hardwareState;
        protected CImage                m_stateImage;
        protected bool                  m_HasUXCT = false;
        private Font                    m_textFont;
        private Brush                   m_textBrush;
        /// <summary>
        /// Set by the HardwareState setter when the value changes and cleared again at the end of
        /// OnContentChanged, so it is false once the setter returns in either case.
        /// </summary>
        private bool                    m_bIsDirty;
        private EnumSamDeviceType        e_SamDeviceType;


        public CDataAcquisitionTerminal(Enum_HardwareType hwType, EnumSamDeviceType e_SamDeviceType,bool HasUXCT )
            : base((Bitmap)null)
        {
            // The icon is a separate CImage drawn by this object's Paint; the setter copies
            // SceneMgr to it again so that a scene manager assigned after construction also
            // reaches the icon.
            m_stateImage = new CImage();
            m_stateImage.SceneMgr = SceneMgr;
            m_stateImage.IsAnimating = true;
            this.m_hardwareType = hwType;
            // The field already holds enUnknown (0), so the setter sees no change here and neither
            // builds an icon nor invalidates anything.
            this.HardwareState = Enum_HardwareState.enUnknown;
            m_bIsDirty = false;
            m_textFont = CustomTheme.Font_SansSerif_6_5F_Regular();
            m_textBrush = CustomTheme.BrushNegativeColor();
            this.e_SamDeviceType = e_SamDeviceType;
            m_HasUXCT = HasUXCT;

        }

        /// <summary>
        /// Disposing the previous bitmap first lets Load run more than once without leaving the old
        /// picture undisposed.
        /// </summary>
        private void OnSetMainImage()
        {
            if (m_bmp != null)
            {
                m_bmp.Dispose();
                m_bmp = null;
            }
            // enSAM with a device type other than UXSM, UXTM, UXIM or UXBM50 throws. enBAM with an
            // unlisted type leaves m_bmp null, and that device then draws no picture.
            switch (m_hardwareType)
            {
                case Enum_HardwareType.enSAM:
                    if ( e_SamDeviceType== EnumSamDeviceType.UXSM)
                        m_bmp = CustomTheme.GetSamImageUXSM();
                    else if (e_SamDeviceType == EnumSamDeviceType.UXTM ||
                        e_SamDeviceType == EnumSamDeviceType.UXIM ||
                        e_SamDeviceType == EnumSamDeviceType.UXBM50 )
                    {
                        // Only the SAM branch checks HasUXCT; a BAM of the same device types
                        // always gets the image without the UXCT variant.
                        if(m_HasUXCT)
                         m_bmp = CustomTheme.GetSamImageUXBM50_UXIM_UXCT();
                        else
                         m_bmp = CustomTheme.GetSamImageUXBM50_UXIM();
                    }    
                    else
                        throw new Exception("Cannot determine SAMTYPE for image");
                    break;
                case Enum_HardwareType.enBAM:
                    if (e_SamDeviceType == EnumSamDeviceType.FDM_NOTDEFINED)//SA-EPBM
                        m_bmp = CustomTheme.GetBamImage();
                    else if (e_SamDeviceType == EnumSamDeviceType.UXTM ||
                        e_SamDeviceType == EnumSamDeviceType.UXIM ||
                        e_SamDeviceType == EnumSamDeviceType.UXBM50)//UXBM-50
                        m_bmp = CustomTheme.GetSamImageUXBM50_UXIM();
                    break;
                case Enum_HardwareType.enLinker:
                    m_bmp = CustomTheme.GetLinkerImage();
                    break;
                case Enum_HardwareType.enGeneric:
                    m_bmp = CustomTheme.GetHWStartup_HardwareConfig_Image(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Disposes the previous icon before choosing the next, so each state change leaves one
        /// live icon image; a state with no icon leaves Image null and Paint skips it.
        /// </summary>
        private void OnSetStateImage()
        {
            if (m_stateImage.Image != null)
            {
                m_stateImage.Image.Dispose();
                m_stateImage.Image = null;
            }
           
            //State Groups are start-up (can assume SAM), processing, and error
            //Shouldn't be here for start-up since the panel has control of the IsDirty flag and OnContextChanged
            //Note: HW can be in multiple states at once
            switch (m_hardwareState)
            {
                case Enum_HardwareState.enStartup_Unchecked:
                    m_stateImage.Image = CustomTheme.GetPinnedImage(true);
                    break;
                case Enum_HardwareState.enStartup_Pass:
                    m_stateImage.Image = CustomTheme.GetValidationPassedImage();
                    break;
                case Enum_HardwareState.enStartup_Fail:
                    m_stateImage.Image = CustomTheme.GetValidationFailedImage();
                    break;
                case Enum_HardwareState.enStartup_StringAssigned:
                    {
                        // For any other hardware type this state leaves the icon null.
                        if (m_hardwareType == Enum_HardwareType.enSAM)  //true when in start-up screen
                        {
                            m_stateImage.Image = CustomTheme.GetStringNode_DefaultSpriteImage();
                        }
                     } break;
                case Enum_HardwareState.enStartup_ResistanceTestRunning:
                    {
                        m_stateImage.Image = CustomTheme.GetBAMResistanceTestRunningImage();
                        break;
                    }
                case Enum_HardwareState.enStartup_CalibrationRunning:
                  {
                      m_stateImage.Image = CustomTheme.GetCalibrationRunningImage();
                      break;
                  }
                case Enum_HardwareState.enUnknown:
                    //SAMs wouldn't have an image here unless they were resetting
                    m_stateImage.Image = null;
                    break;
                case Enum_HardwareState.enSystem_Error:
                    m_stateImage.Image = CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Error);
                    break;
                case Enum_HardwareState.enSystem_Warning:
                    m_stateImage.Image = CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Warning);
                    break;
                case Enum_HardwareState.enSystem_Informational:
                    m_stateImage.Image = CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Informational);
                    break;
                case Enum_HardwareState.enSystem_Diagnostics:
                    m_stateImage.Image = CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.Diagnostics);
                    break;
                case Enum_HardwareState.enSystem_GenericProcessingMode:     //displays running SAM
                    m_stateImage.Image = CustomTheme.GetSystemImage(CustomTheme.Enum_SystemImage.GenericProcessing);
                    break;
                default:
                    m_stateImage.Image = null;
                    break;
            }
        }

        /// <summary>
        /// Changing the type does not rebuild the picture; the new type is used only at the next
        /// Load.
        /// </summary>
        public Enum_HardwareType HardwareType
        {
            get { return m_hardwareType; }
            set { m_hardwareType = value; }
        }

        public Enum_HardwareState HardwareState
        {
            get { return this.m_hardwareState; }
            set
            {
                //Doing this here removes the need for updating from the panel (for speed sake)
                m_bIsDirty = (value != m_hardwareState);

                // Setting the same state again does nothing, so callers can assign it repeatedly
                // without causing repaints.
                if (m_bIsDirty)
                {
                    m_hardwareState = value;
                    OnSetStateImage();
                    this.m_stateImage.SceneMgr = this.SceneMgr;
                    // Called after the new icon is in place so the repaint that follows shows it.
                    OnContentChanged();     //the panel will check the dirty flag
                }
            }
        }

        /// <summary>
        /// Base loading runs first, then the main picture and the icon for the current state.
        /// </summary>
        public override void Load()
        {
            base.Load();
            this.OnSetMainImage();
            this.OnSetStateImage();
        }

        /// <summary>
        /// Both images are disposed and nulled, so a later Load rebuilds them from the current type
        /// and state.
        /// </summary>
        public override void Unload()
        {
            base.Unload();
            if (m_bmp != null)
            {
                m_bmp.Dispose();
                m_bmp = null;
            }

            if (m_stateImage.Image != null)
            {
                m_stateImage.Image.Dispose();
                m_stateImage.Image = null;
            }
        }

        /// <summary>
        /// Does nothing but clear the dirty flag when the scene has no drawing control.
        /// </summary>
        private void OnContentChanged()
        {
            if (m_sceneMgr.DrawingControl != null)
            {
                RectangleF impactZone = this.m_boundingBox;
                // Inflate grows each side by 30% of the size: a 40x60 box gets 12 added left and
                // right and 18 above and below, giving a 64x96 area.
                impactZone.Inflate(this.m_boundingBox.Width * 0.3f,this.m_boundingBox.Height * 0.3f);   //because of the extra images upper left (-X direction)

                // The area is in world units, so it goes through GetWorldToScreen before being
                // passed to Invalidate.
                Region invalidRegion = new Region(
                    m_sceneMgr.GetWorldToScreen(impactZone));
                m_sceneMgr.DrawingControl.Invalidate(invalidRegion);

                invalidRegion.Dispose();
                invalidRegion = null;
            }
            m_bIsDirty = false;
        }
        private void ResetStateImageLocation()
        {
           
             if (m_stateImage != null)
             {
                // The icon is a 14x14 square just left of the device; for a box at (100,50) sized
                // 40x60 it goes to X 86 and Y 50+30-17.5 = 62.5, so its bottom lies 3.5 above the
                // device's vertical centre.
                float xOffSet = 14.0f;
                float yOffSet = 14.0f;
                m_stateImage.BoundingBox =
                    new RectangleF(this.m_boundingBox.X-xOffSet, this.m_boundingBox.Y + m_boundingBox.Height / 2f - yOffSet * 1.25f, xOffSet, yOffSet);
            }
        }

        public UInt16 NodeID
        {
            get { return m_NodeID; }
            set { m_NodeID = value; }
        }

        
        /// <summary>
        /// Paint measures this on every call; an empty string draws neither caption nor white box.
        /// </summary>
        public String Text
        {
            get { return m_text; }
            set { m_text = value; }           
        }

        public override void Paint(Graphics gr)
        {
            // The base draws the main picture before the caption and icon are drawn over it.
            base.Paint(gr);//this does the hardware SELECTED image

            if (m_text.Length > 0)
            {
                SizeF sz = gr.MeasureString(m_text, m_textFont);
                // The caption is centred horizontally and straddles the bottom edge: for a box at
                // (100,50) sized 40x60 and text 30x10, the rectangle starts at (105,105).
                RectangleF textBB = new RectangleF(
                    m_boundingBox.X + m_boundingBox.Width / 2f - sz.Width / 2f,
                    m_boundingBox.Y + m_boundingBox.Height - sz.Height/2f,
                    sz.Width,
                    sz.Height);

                // The white fill gives the caption a solid background over whatever base.Paint
                // drew in that spot.
                gr.FillRectangle(Brushes.White, textBB);

                gr.DrawString(m_text, m_textFont, m_textBrush, textBB, new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap));
            }

            //display the state
            if (m_stateImage.Image != null)
            {
                // The icon is placed again on every paint, so it follows the device when its
                // bounding box moves without any other update.
                this.ResetStateImageLocation();
                m_stateImage.Paint(gr);
            }
        }
    }
}
