/*
 * Contract for the equipment owner page, which collects company, site, equipment and contact
 * details.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// All ten properties are plain read-write strings, so this contract itself enforces no format
    /// for the phone number, zip code or email address.
    /// </summary>
    public interface IStartup_EquipmentOwnerInfoView : IView
    {
        string EquipmentOwnerCompanyName
        {
            get;
            set;
        }

        string SiteID
        {
            get;
            set;
        }

        string EquipmentTag
        {
            get;
            set;
        }

        string Address
        {
            get;
            set;
        }

        string City
        {
            get;
            set;
        }

        string State
        {
            get;
            set;
        }

        string Zip
        {
            get;
            set;
        }

        string ContactPerson
        {
            get;
            set;
        }

        string PhoneNumber
        {
            get;
            set;
        }

        string EmailAddress
        {
            get;
            set;
        }
    }
}
