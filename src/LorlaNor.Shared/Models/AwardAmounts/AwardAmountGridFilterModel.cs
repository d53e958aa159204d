/*
 * Grid query for award amounts: search text, a toggle for inactive rows and the Telerik data
 * request.
 */
using Telerik.DataSource;

namespace LorlaNor.Shared.Models.AwardAmounts;
public class AwardAmountGridFilterModel
{
    public string? SearchText { get; set; }

    public bool ShowInactive { get; set; }

    public DataSourceRequest DataSourceRequest { get; set; }
}
