namespace LorlaNor.Client.Extensions;

public static class FileServiceImageSizeExtensions
{
	public enum ImageSizes { ExtraSmall = 64 }

	/// <summary>
	/// The file service's URL for the image scaled to the size's width in pixels.
	/// </summary>
	public static string ToFileServiceSize(this string url, ImageSizes size)
		=> url + (url.Contains('?') ? "&" : "?") + "width=" + (int)size;
}
