/*
 * Row shape for an account type grid, holding its Id and Name.
 */
namespace LorlaNor.Shared.Models.AccountTypes
{
    public class AccountTypeGridViewModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
