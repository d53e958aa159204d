/*
 * Holds the Azure Storage connection string for the FileService section.
 */
namespace LorlaNor.Shared.Config.Settings
{
	public class FileServiceSettings
	{
        public string AzureStorageConnection { get; set; }
	}
}
