// A queued load request of the resource manager: the item and who is told about it.
public class ResourceLoadWrapper
{
	public readonly ResourceItem resourceItem;
	public readonly IResourceLoadSubscriber loadSubscriber;

	public ResourceLoadWrapper(ResourceItem item, IResourceLoadSubscriber subscriber)
	{
		resourceItem = item;
		loadSubscriber = subscriber;
	}
}
