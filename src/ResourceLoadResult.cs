// A cached load result of the resource manager: an AssetBundle, raw bytes or an Object.
public class ResourceLoadResult
{
	public readonly ResourceItem resourceItem;
	public readonly object resourceData;

	public ResourceLoadResult(ResourceItem item, object data)
	{
		resourceItem = item;
		resourceData = data;
	}
}
