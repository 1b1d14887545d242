/*
 * Contract for a customer view: the customer name plus address and contact fields, all read-write
 * strings with no format set by the contract.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface ICustomerView : IView
    {
        string CustomerName{ get; set; }

        string Address { get; set; }

        string City { get; set; }

        string State { get; set; }

        string Zip { get; set; }

        string ContactPerson { get; set; }

        string Phone { get; set; }

        string PhoneExt { get; set; }

        string Cell { get; set; }

        string Fax { get; set; }

        string EMail { get; set; }
    }
}
