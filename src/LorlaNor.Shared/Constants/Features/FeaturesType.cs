/*
 * String keys naming optional features: documents, photos and multi-tenancy.
 */
namespace LorlaNor.Shared.Constants.Features;

public static class FeaturesType
{
    public const string Documents = "Documents";
    public const string Photos = "Photos";
    public const string MultiTenancy = "MultiTenancy";
}
