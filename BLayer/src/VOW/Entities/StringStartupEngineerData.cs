/*
 * A serializable, cloneable record of the engineer who started up a battery string: name, company
 * contact details, PO number, startup time and commissioned status. The startup time is kept
 * internally in UTC. Setting it converts or relabels the value according to its Kind, and reading
 * it converts back to local time. Clone copies every field directly.
 */
using System;

namespace BLayer.VOW.Entities
{
    [Serializable()]
    public class StringStartupEngineerData : IVOWNodeData, ICloneable
    {
        private string m_engineerName;
        private string m_companyName;
        private string m_companyAddress;
        private string m_companyCity;
        private string m_companyState;
        private string m_companyZip;
        private string m_phone;
        private string m_email;
        private string m_PONumber;
        /// <summary>
        /// When written through the property this field always holds Utc kind. An object that was
        /// never assigned keeps default(DateTime), which has Unspecified kind.
        /// </summary>
        private System.DateTime m_startupDateTime;
        /// <summary>
        /// Until it is set, this field holds the enum's zero value.
        /// </summary>
        private EnumStringCommissionedStatus m_st_bstg_commissionedStatus;



 public string EngineerName
        {
            get { return m_engineerName; }
            set { m_engineerName = value; }
        }

        public string CompanyName
        {
            get { return m_companyName; }
            set { m_companyName = value; }
        }

        public string CompanyAddress
        {
            get { return m_companyAddress; }
            set { m_companyAddress = value; }
        }

        public string CompanyCity
        {
            get { return m_companyCity; }
            set { m_companyCity = value; }
        }
        
        public string CompanyState
        {
            get { return m_companyState; }
            set { m_companyState = value; }
        }

        public string CompanyZip
        {
            get { return m_companyZip; }
            set { m_companyZip = value; }
        }

        public string Phone
        {
            get { return m_phone; }
            set { m_phone = value; }
        }

        public string Email
        {
            get { return m_email; }
            set { m_email = value; }
        }

        public string PONumber
        {
            get { return m_PONumber; }
            set { m_PONumber = value; }
        }

        public System.DateTime StartupDateTime
        {
            // Converts on every read. For example, a stored 12:00 Utc reads as 14:00 Local in a
            // UTC+2 zone, and an unset Unspecified value is treated as UTC by ToLocalTime.
            get { return m_startupDateTime.ToLocalTime(); }
            set 
            { 
                // Utc values are stored as they are, and Local values are converted. Unspecified
                // values are relabelled as UTC without being shifted, so 09:00 Unspecified is
                // stored as 09:00 Utc and then reads as 11:00 in UTC+2. Writing back a value read
                // from the getter is stable, because the getter returns Local kind.
                if (value.Kind == System.DateTimeKind.Utc)
                {

                    m_startupDateTime = value;
                }
                else if (value.Kind == System.DateTimeKind.Local)
                {
                    m_startupDateTime = value.ToUniversalTime();
                }
                else
                {
                    m_startupDateTime = System.DateTime.SpecifyKind(value,DateTimeKind.Utc);
                }
            }
        }

        public EnumStringCommissionedStatus CommissionedStatus
        {
            get { return m_st_bstg_commissionedStatus; }
            set { m_st_bstg_commissionedStatus = value; }
        }


        #region ICloneable Members

        public object Clone()
        {
            // All eleven fields are assigned directly rather than through the properties, so the
            // stored UTC time is copied without any conversion.
            StringStartupEngineerData newClone = new StringStartupEngineerData();
            //Text.
            newClone.m_engineerName = m_engineerName;
            newClone.m_companyName = m_companyName;
            newClone.m_companyAddress = m_companyAddress;
            newClone.m_companyCity = m_companyCity;
            newClone.m_companyState = m_companyState;
            newClone.m_companyZip = m_companyZip;
            newClone.m_phone = m_phone;
            newClone.m_email = m_email;
            newClone.m_PONumber = m_PONumber;
            //Misc.
            newClone.m_startupDateTime = m_startupDateTime;
            newClone.m_st_bstg_commissionedStatus = m_st_bstg_commissionedStatus;
            return newClone;
        }

        #endregion
    }
}
