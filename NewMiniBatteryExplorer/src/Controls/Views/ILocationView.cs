/*
 * Contract for a location view with name, address and contact fields, plus events raised when
 * copying customer information is selected or unselected.
 */
using System;


namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface ILocationView : IView
    {
        event EventHandler CopyCustomerInfoSelectedEvent;
        event EventHandler CopyCustomerInfoUnselectedEvent;

        string LocationName{ get; set; }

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
