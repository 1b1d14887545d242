/*
 * Holds the contact and site details of one equipment owner as ten separate string fields, each
 * exposed through a plain read/write property. Values are stored and returned unchanged, with no
 * validation, trimming or formatting, and every field stays null until its setter is called.
 */
namespace BLayer.HW
{
    public class EquipmentOwner
    {
        private string m_companyName;
        private string m_siteID;
        private string m_equipmentTag;
        private string m_address;
        private string m_city;
        private string m_state;
        private string m_zip;
        private string m_contactPerson;
        private string m_phoneNumber;
        private string m_emailAddress;
        /// <summary>
        /// Does no setup, so a caller fills the object field by field through the setters.
        /// </summary>
        public EquipmentOwner()
        {
        }
        #region Properties
        /// <summary>
        /// This property is the only one whose name differs from its field; it reads and writes
        /// m_companyName.
        /// </summary>
        public string EquipmentOwnerCompanyName
        {
            get { return m_companyName; }
            set { m_companyName = value; }
        }

        public string SiteID
        {
            get { return m_siteID; }
            set { m_siteID = value; }
        }

        public string EquipmentTag
        {
            get { return m_equipmentTag; }
            set { m_equipmentTag = value; }
        }

        public string Address
        {
            get { return m_address; }
            set { m_address = value; }
        }

        public string City
        {
            get { return m_city; }
            set { m_city = value; }
        }

        public string State
        {
            get { return m_state; }
            set { m_state = value; }
        }

        public string Zip
        {
            get { return m_zip; }
            set { m_zip = value; }
        }

        public string ContactPerson
        {
            get { return m_contactPerson; }
            set { m_contactPerson = value; }
        }

        public string PhoneNumber
        {
            get { return m_phoneNumber; }
            set { m_phoneNumber = value; }
        }

        public string EmailAddress
        {
            get { return m_emailAddress; }
            set { m_emailAddress = value; }
        }
        #endregion
    }
}
