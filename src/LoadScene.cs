using UnityEngine;

// The loading scene's script: it loads the loading background atlas, which the splash then reuses instead of loading it again.
public class LoadScene : MonoBehaviour
{
	public static UIAtlas s_bgAtlas;

	void Awake()
	{
		if (Com.USE_PACK && s_bgAtlas == null)
		{
			AssetBundle bundle = AssetBundle.CreateFromFile(SplashViewImpl_mono.GetLoadingBgResPath());
			if (bundle != null)
			{
				s_bgAtlas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
			}
		}
	}
}
