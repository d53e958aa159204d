/*
 * Grid query for the contacts of one location, with search text, a toggle for inactive rows and
 * the Telerik data request.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.Contacts
{
    public class ContactGridFilterModel
    {
        public string? SearchText { get; set; }

        public bool ShowInactive { get; set; }

        public string LocationId { get; set; }

        public DataSourceRequest DataSourceRequest { get; set; }
    }
}
