/*
 * One example Excel row holding Name and Description text.
 */
namespace LorlaNor.Shared.Models.Examples
{
    public class EX_ExcelData
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
