// Stand-in for the Unity player's first scene: the objects the editor saved in it, made in code.
using UnityEngine;

public static class PlayerScene
{
	// Builds the scene and wakes it: the cameras first (the start-up finds "NGUICamera" by name), then the start-up object.
	// Returns the object carrying StartupEntryImpl_mono.
	public static GameObject Build()
	{
		GameObject ngui = Inactive("NGUICamera", null);
		ngui.AddComponent<Camera>();
		ngui.AddComponent<UICamera>();
		// The panel that CamEffectMgr and ScreenFadeing draw their screen effects on.
		Inactive("camEffPanel", ngui).AddComponent<UIPanel>();

		GameObject main = Inactive("mainCamera", null);
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		// Holds the camera-shake clip "pig_camera".
		main.AddComponent<Animation>();
		// The coin chart, shown by the debug button "Toggle Coin Chart".
		main.AddComponent<DEBUG_CoinConsumption>().enabled = false;
		main.AddComponent<CamEffectMgr>();

		// The scene's light, which the debug button "Toggle Lights" switches.
		GameObject light = Inactive("Directional light", null);
		light.AddComponent<Light>();

		GameObject gres = Inactive("Gres", null);
		gres.AddComponent<Gres>();

		GameObject entry = Inactive("StartupEntry", null);
		entry.AddComponent<StartupEntryImpl_mono>().dynamicFont = new Font { name = "dynamicFont" };

		ngui.SetActive(true);
		main.SetActive(true);
		light.SetActive(true);
		gres.SetActive(true);
		entry.SetActive(true);
		return entry;
	}

	// Scripts added to an inactive object wake when it is activated, after their fields are set, as in a loaded scene.
	static GameObject Inactive(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.SetActive(true);
		}
		return go;
	}
}
