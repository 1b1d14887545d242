/*
 * Holds an image with its string key and a placement; the two-argument constructor defaults the
 * placement to enStateImage, while the three-argument one takes it from the caller.
 */
using System.Drawing;
using System.Windows.Forms;


namespace NewMiniBatteryExplorer.BusinessLayer
{
    public class CImageInfo
    {
        public enum Enum_Placement : int
        {
            /// <summary>
            /// Zero value, so an Enum_Placement field that is never assigned reads as undefined.
            /// </summary>
            enUndefined = 0,
            enStateImage = 1,
            enMainImage = 2
        };
        public string m_imageKey;
        public Image m_image;
        public Enum_Placement m_imagePlacement;

        public CImageInfo(string imageKey, Image image)
        {
            m_imageKey = imageKey;
            m_image = image;
            m_imagePlacement = Enum_Placement.enStateImage;
        }
        public CImageInfo(string imageKey, Image image, Enum_Placement placement)
        {
            m_imageKey = imageKey;
            m_image = image;
            m_imagePlacement = placement;
        }





    }
}
