// One entry of the resource table: a file that the resource manager reads, as an asset bundle or as raw bytes.
public class ResourceItem
{
	public int id;
	// The file's full path, as ResourceManagerBase opens it.
	public string path;
	public bool assetBundle;

	public ResourceItem()
	{
	}

	public ResourceItem(int id, string path, bool assetBundle)
	{
		this.id = id;
		this.path = path;
		this.assetBundle = assetBundle;
	}
}
