/*
 * Builds the forest party scene from prefabs and gives other code access to its parts. Build
 * checks that the scene prefab (118) is loaded. If it is, Build instantiates the scene, creates
 * the 24 animal slots, marks the scene as built and fires onFinishedSceneBuild. If it is not,
 * Build starts a batch load whose completion calls Use, which runs Build again. The getters return
 * null until a build has succeeded. ForestPartyManager data and FpMonsterManager config must be
 * ready before the build.
 */
using UnityEngine;

public class ForestPartySceneBuild : IResUser
{
    public delegate void OnFinishedSceneBuild();
    /// <summary>
    /// Invoked once at the end of each successful Build; it is not called while loading is still
    /// pending.
    /// </summary>
    public OnFinishedSceneBuild onFinishedSceneBuild;

    private GameObject m_prefabScene;
    private GameObject m_goScene;
    private GameObject m_pointer;
    private GameObject m_openBall;
    private GameObject m_animalContainter;
    private GameObject m_lightGroup;
    /// <summary>
    /// Both arrays hold 24 entries, one per slot. instanceDynamicModels fills them, and they stay
    /// null until then.
    /// </summary>
    private GameObject[] m_animalsArray;
    private GameObject[] m_colorIndicatorsArray;
    private Camera m_auxCamera;
    private GameObject m_crystal;
    private GameObject m_lightXZ;
    private GameObject m_flashlLight;
    /// <summary>
    /// Becomes true only after instanceScene and instanceDynamicModels have both finished; nothing
    /// in this class resets it.
    /// </summary>
    private bool m_isBuild;

    public ForestPartySceneBuild()
    {
        m_animalsArray = new GameObject[24];
        m_colorIndicatorsArray = new GameObject[24];
        onFinishedSceneBuild = null;
        m_isBuild = false;
    }

    public GameObject GetScene()
    {
        return m_goScene;
    }

    public GameObject GetPointer()
    {
        return m_pointer;
    }

    public GameObject GetAnimalContainter()
    {
        return m_animalContainter;
    }

    public GameObject[] GetAnimals()
    {
        return m_animalsArray;
    }

    /// <summary>
    /// Slots run from 0 to 23. The assert reports an id outside that range before the array is
    /// indexed.
    /// </summary>
    public GameObject GetAnimalBySlot(int id)
    {
        Com.Assert(id >= 0 && id < m_animalsArray.Length, "id error. id: " + id);
        return m_animalsArray[id];
    }

    public GameObject[] GetColorIndicators()
    {
        return m_colorIndicatorsArray;
    }

    public GameObject GetLightXZ()
    {
        return m_lightXZ;
    }

    public bool IsBuild()
    {
        return m_isBuild;
    }

    public Camera GetAuxCamera()
    {
        return m_auxCamera;
    }

    public void SetLightGroupEnable(bool enable)
    {
        if (m_lightGroup != null)
            m_lightGroup.SetActive(enable);
    }

    public GameObject GetCrystal()
    {
        return m_crystal;
    }

    /// <summary>
    /// Reading renderer.material gives the FP_light renderer its own material instance, so color
    /// changes affect only that object. This call needs a finished build because m_flashlLight is
    /// null before it.
    /// </summary>
    public Material GetFlashLightMat()
    {
        return m_flashlLight.renderer.material;
    }

    public GameObject GetOpenBall()
    {
        return m_openBall;
    }

    /// <summary>
    /// The prefab check decides the path: instantiation happens synchronously in this call, while
    /// loading returns at once and ends in a later call to Build.
    /// </summary>
    public void Build()
    {
        m_prefabScene = PrefabManager.instance.getPrefab(118);

        if (m_prefabScene != null)
        {
            instanceScene();
            instanceDynamicModels();
            m_isBuild = true;

            if (onFinishedSceneBuild != null)
                onFinishedSceneBuild();

        } else {

            loadRes();
        }
    }

    /// <summary>
    /// Each call creates a new host GameObject for the loader. resourceManager is assigned before
    /// startLoad, and the subscriber receives the loader so that it can destroy the host object
    /// when the batch completes.
    /// </summary>
    private void loadRes()
    {
        GameObject go = new GameObject("assetBatchLoader");
        Com.Assert(go != null, "assetBatchLoader == null");
        BatchResourceLoader batchLoader = go.AddComponent<BatchResourceLoader>();
        batchLoader.resourceManager = GameKernalObjects.resourceManager;
        batchLoader.startLoad(ForestPartyResLoad.instance.GetAssets(), new ForestPartyBatchResLoadSubscriber(this, batchLoader));
    }

    public void Use()
    {
        Build();
    }

    /// <summary>
    /// Places the scene root at (0, 0, -100), the same z offset that FpSpecialEventLogic uses for
    /// its models. Every FindChild path must exist in the prefab, or the .gameObject access throws.
    /// </summary>
    private void instanceScene()
    {
        m_goScene = Object.Instantiate(m_prefabScene, new Vector3(0f, 0f, -100f), Quaternion.Euler(0, 0, 0)) as GameObject;
        // These components are removed only from the instantiated copy; the prefab keeps them.
        Object.Destroy(m_goScene.GetComponent<handselBehaviour_mono>());
        Object.Destroy(m_goScene.GetComponent<HandselGUIImpl_mono>());
        m_lightGroup = m_goScene.transform.FindChild("scene/lightgroud").gameObject;
        m_pointer = m_goScene.transform.FindChild("scene/Animation/SG_pointer").gameObject;
        m_openBall = m_goScene.transform.FindChild("scene/Animation/SG_openball").gameObject;
        m_lightXZ = m_goScene.transform.FindChild("scene/Animation/light_xz").gameObject;
        m_goScene.name = "ForestPartyScene";

        // The camera found here is stored in a shared static field, so other code reads it from
        // GameKernalObjects rather than from this class.
        GameKernalObjects.s_forestPartyCamera = m_goScene.transform.FindChild("ForestPartyCamera").gameObject.camera;

        Com.Assert(GameKernalObjects.s_forestPartyCamera != null, "forestPartyCamera == null");

        m_crystal = m_goScene.transform.FindChild("scene/Mesh/ForseParty/FP_sjs").gameObject;
        m_flashlLight = m_goScene.transform.FindChild("scene/Mesh/ForseParty/FP_light").gameObject;
    }

    /// <summary>
    /// For each of the 24 slots, creates a base (prefab 114) at radius 12, a gray color indicator
    /// (prefab 119) at radius 9 and the slot's animal at radius 12 lifted to y 0.4.
    /// </summary>
    private void instanceDynamicModels()
    {
        m_animalContainter = m_goScene.transform.FindChild("monsterContainer").gameObject;

        GameObject colorIndicatorContainter = new GameObject("colorIndicatorContainter");
        Com.Assert(colorIndicatorContainter != null, "colorIndicatorContainter == null");
        // Setting the world position has no lasting effect, because localPosition is reset to zero
        // after parenting; the container ends up at the scene root's origin.
        colorIndicatorContainter.transform.position = m_animalContainter.transform.position;
        colorIndicatorContainter.transform.parent = m_goScene.transform;
        colorIndicatorContainter.transform.localPosition = Vector3.zero;
        colorIndicatorContainter.transform.localScale = Vector3.one;
        colorIndicatorContainter.transform.localEulerAngles = Vector3.zero;

        // The array needs at least 24 entries, and each one must be a configured monster ID; a
        // missing config makes monsterCfg null, and reading prefabID then throws.
        int[] m_slotList = ForestPartyManager.instance.m_data.GetAnimalsTypeArray();

        for (int i = 0; i < 24; ++i)
        {
            GameObject animalUnderModel = PrefabManager.instance.getPrefab(114);
            Com.Assert(animalUnderModel != null, "animalUnderModel == null");
            GameObject go = Object.Instantiate(animalUnderModel) as GameObject;
            go.transform.parent = m_animalContainter.transform;
            go.name = "AnimalUnderModel" + i;
            setTransByRadius(go, 12f, i);

            GameObject handselColorModel = PrefabManager.instance.getPrefab(119);
            Com.Assert(handselColorModel != null, "handselColorModel == null");
            m_colorIndicatorsArray[i] = Object.Instantiate(handselColorModel) as GameObject;
            m_colorIndicatorsArray[i].transform.parent = colorIndicatorContainter.transform;
            m_colorIndicatorsArray[i].name = "ColorIndicator" + i;
            setGrayColor(m_colorIndicatorsArray[i]);
            setTransByRadius(m_colorIndicatorsArray[i], 9f, i);

            FpMonsterCfg monsterCfg = FpMonsterManager.instance.getMonsterConfig(m_slotList[i]);
            animalUnderModel = PrefabManager.instance.getPrefab(monsterCfg.prefabID);
            m_animalsArray[i] = Object.Instantiate(animalUnderModel) as GameObject;
            m_animalsArray[i].name = animalUnderModel.name + i;
            m_animalsArray[i].transform.parent = m_animalContainter.transform;
            m_animalsArray[i].transform.localScale = monsterCfg.scaleFactor;
            // The animation behaviour goes on whichever child object carries the Animation
            // component, so every animal prefab needs one.
            AnimalAniBehaviour_mono aniBehaviour = m_animalsArray[i].GetComponentInChildren<Animation>().gameObject.AddComponent<AnimalAniBehaviour_mono>();
            aniBehaviour.Init(monsterCfg);
            setTransByRadius(m_animalsArray[i], 12f, i, 0.4f);
        }
    }

    /// <summary>
    /// Sets the FP_diskb child's color to RGB 46, 48, 51 out of 255, about (0.18, 0.19, 0.20). An
    /// indicator without that child is left as it is.
    /// </summary>
    private void setGrayColor(GameObject obj)
    {
        Transform diskbTf = obj.transform.FindChild("FP_diskb");

        if (diskbTf != null)
            diskbTf.renderer.material.color = new Color(46f / 255, 48f / 255, 51f / 255);
    }

    /// <summary>
    /// Each slot is 2π/24 radians, or 15°, apart. The position (-r·sin, y, -r·cos) puts slot 0 at
    /// (0, y, -r). With r = 12, slot 6 has angle π/2 and sits at (-12, y, 0), with a yaw of 90°
    /// after the radian-to-degree factor.
    /// </summary>
    private void setTransByRadius(GameObject obj, float radius, int slot, float y = 0)
    {
        float angle = ((float)(2 * slot) * Mathf.PI) / 24;
        float animalSin = radius * Mathf.Sin(angle);
        float animalCos = radius * Mathf.Cos(angle);
        obj.transform.localPosition = new Vector3(-animalSin, y, -animalCos);
        Vector3 colorEuler = new Vector3(0f, (57.29578f * angle), 0f);
        obj.transform.localEulerAngles = colorEuler;
    }

    private void createAuxCamera()
    {
        GameObject go = new GameObject("auxCamera");
        go.transform.parent = m_goScene.transform;
        go.transform.localPosition = new Vector3(0f, 20f, 0f);
        go.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
        m_auxCamera = go.AddComponent<Camera>();
        m_auxCamera.backgroundColor = Color.black;
        m_auxCamera.far = 20f;
        m_auxCamera.depth = 2f;
        m_auxCamera.fov = 72f;
        // The viewport begins at 80% of the width and 45% of the height and covers 20% of each
        // dimension.
        m_auxCamera.pixelRect = new Rect(0.8f * m_auxCamera.pixelWidth, 0.45f * m_auxCamera.pixelHeight, 0.2f * m_auxCamera.pixelWidth, 0.2f * m_auxCamera.pixelHeight);
    }
}
