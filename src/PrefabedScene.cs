using UnityEngine;

// The coin-pusher scene: a copy of the pusher table prefab of the room's cell score (ResourceManagerImpl.GetPullarByCelScoreFromFile)
// and the handles the game reaches its parts by (GameKernalObjects). rebuild() replaces the previous copy, since the cell score
// may have changed. The parts are children of the prefab, by name: pullpar (Pullpar), pusherStrike (PusherStrikeBehaviour_mono),
// pusherSideBarrierDynamic (SideBarrierBehaviour_mono), zombieRoulette (ZombieRoulette), bulletContainer, bloodContainer,
// scene/lightgroud (as in the forest party's scene). The camera is the first scene's "mainCamera".
public class PrefabedScene
{
	private GameObject m_scene;

	public void rebuild()
	{
		if (m_scene != null)
		{
			GameObject.Destroy(m_scene);
			m_scene = null;
		}
		ResourceManagerImpl resources = GameKernalObjects.resourceManager as ResourceManagerImpl;
		GameObject prefab = resources != null ? resources.GetPullarByCelScoreFromFile() : null;
		if (prefab == null)
		{
			Debug.LogError("PrefabedScene: no pusher prefab for cell score " + GameStatics.instance.cellScore);
			return;
		}
		m_scene = (GameObject)Object.Instantiate(prefab);
		Transform root = m_scene.transform;

		GameObject camera = GameObject.Find("mainCamera");
		GameKernalObjects.s_mainCamera = camera != null ? camera.camera : Camera.mainCamera;
		GameKernalObjects.s_mainScene = m_scene;
		GameKernalObjects.s_MainSceneLightGroup = child(root, "scene/lightgroud");
		GameKernalObjects.s_bulletContainer = child(root, "bulletContainer");
		GameKernalObjects.s_bloodContainer = child(root, "bloodContainer");
		GameKernalObjects.s_pullpar = part<Pullpar>(root, "pullpar");
		GameKernalObjects.s_pusherStrike = part<PusherStrikeBehaviour_mono>(root, "pusherStrike");
		part<SideBarrierBehaviour_mono>(root, "pusherSideBarrierDynamic");
		GameKernalObjects.s_zombieRoulette = part<ZombieRoulette>(root, "zombieRoulette");
	}

	private static GameObject child(Transform root, string path)
	{
		Transform t = root.FindChild(path);
		if (t == null)
		{
			Debug.LogError("PrefabedScene: the pusher prefab has no " + path);
			return null;
		}
		return t.gameObject;
	}

	private static T part<T>(Transform root, string path) where T : Component
	{
		GameObject go = child(root, path);
		return go != null ? go.GetComponent<T>() : null;
	}
}
