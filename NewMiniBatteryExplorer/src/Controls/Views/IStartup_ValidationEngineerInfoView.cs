/*
 * A view holding the validation engineer's contact details and purchase order number as plain
 * read-write strings; this contract imposes no format on any of them.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public interface IStartup_ValidationEngineerInfoView : IView
    {
        #region PROPERTIES
        string EngineerName
        {
            get;
            set;
        }

        string CompanyName
        {
            get;
            set;
        }

        string CompanyAddress
        {
            get;
            set;
        }

        string CompanyCity
        {
            get;
            set;
        }

        string CompanyState
        {
            get;
            set;
        }

        /// <summary>
        /// CompanyZip is a string, so it can hold postal codes with leading zeros or letters.
        /// </summary>
        string CompanyZip
        {
            get;
            set;
        }

        string Phone
        {
            get;
            set;
        }

        string Email
        {
            get;
            set;
        }

        string PONumber
        {
            get;
            set;
        }
        #endregion PROPERTIES

    }
}
