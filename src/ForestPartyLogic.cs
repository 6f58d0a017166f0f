/*
 * Drives one round of the game shown by ForestPartyManager. A color change starts a countdown and
 * lights the color indicators one by one. A result then picks matching pointer and animal slots,
 * computes spin angles and, once the scene reports built, spins the pointer and the animal
 * container with two tweeners. When both spins end, the winning animal model gets an
 * AnimalShowBehaviour_mono whose two callbacks switch music, camera and sounds, then either end
 * the round or, for ThreeAutoFire, spin again up to three times. m_state gates these steps, and
 * OnInit must run before any other call because the rest uses the GUI manager and scene objects it
 * fetches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForestPartyLogic
{
    /// <summary>
    /// Used twice: as the seconds of frame time between lighting successive color indicators, and
    /// as the margin before m_crystalStopTime at which the crystal animation is frozen.
    /// </summary>
    private const float SPAN_TIME = 0.1f;

    /// <summary>
    /// Member order matters: OnUpdate tests m_state &gt;= WaitToFinishedScale, so
    /// WaitToFinishedScale, WaitToFinisheAnimalShow and Finished must stay last for the crystal to
    /// stop instead of looping.
    /// </summary>
    public enum State_E
    {
        Start = 0,
        Playing,
        WaitToFinishedRot,
        WaitToFinishedScale,
        WaitToFinisheAnimalShow,
        Finished,
    }

    /// <summary>
    /// Track currently owned by this class; OnEnter resumes it, and each stage stops the stored
    /// name before assigning the next one.
    /// </summary>
    private string m_bgAudioName = null;
    private State_E m_state = State_E.Start;
    /// <summary>
    /// Index of the current ThreeAutoFire round, 0 to 2 while spinning; tafDoNext advances it and
    /// resets it to 0 after the third, and onColorsChanged resets it for a new game.
    /// </summary>
    private int m_threeAutoFireID = 0;

    private AUITweener m_pointerRotTweener = null;
    private AUITweener m_aniConRotTweener = null;

    private Vector3 m_pointerCachedRot = Vector3.zero;
    private Transform m_pointerTrans = null;
    /// <summary>
    /// Signed total spin in degrees, set by countRotAngle together with the start Y, so the tween
    /// progress maps the start to start plus angle.
    /// </summary>
    private float m_pointerAngle = 0.0f;
    private float m_pointerStartRotY = 0.0f;

    private Vector3 m_aniConCachedRot = Vector3.zero;
    private Transform m_animalContainter = null;
    private float m_aniConAngle = 0.0f;
    private float m_aniConStartRotY = 0.0f;
   
    /// <summary>
    /// Slot the pointer rests on after the last spin; countRotAngle receives the difference from
    /// the new slot, so this is updated right after each angle computation.
    /// </summary>
    private int m_curPointerSlotID = 0;
    private int m_curAniSlotID = 0;
    /// <summary>
    /// Next color indicator to light; updateColors walks it from 0 up to the indicator count.
    /// </summary>
    private int m_curColorAniID = 0;
    private bool m_updateColors = false;
    /// <summary>
    /// Each tweener's end callback sets its flag; setFinishedState proceeds only when both are
    /// true, so the longer spin decides when the result is shown.
    /// </summary>
    private bool m_pointerRotFinished = false;
    private bool m_animalsRotFinished = false;
    private float m_runTime = 0.0f;

    /// <summary>
    /// Clip time at which the crystal animation freezes after the spins, set by
    /// SetCrystalAniStopTime from the result color.
    /// </summary>
    private float m_crystalStopTime;

	//current game ui manager
	private ForestPartyGUIMgr m_fpGuiMgr = null;
	private Animation m_crystalAni = null;
	
	private GameObject m_forestPartyPanel = null;

    private GameObject m_curAnimalModel = null;

    public FpSpecialEventLogic m_seLogic = null;
    private GameObject[] m_colorIndicators = null;

    private Dictionary<int, List<int>> m_animalSortMap = null;

    /// <summary>
    /// Fetches scene objects, so it needs a built scene. The data delegates are assigned rather
    /// than added, replacing any handler already set.
    /// </summary>
    public void OnInit()
    {
		m_pointerTrans = ForestPartyManager.instance.m_buildFpScene.GetPointer().transform;
        m_animalContainter = ForestPartyManager.instance.m_buildFpScene.GetAnimalContainter().transform;

        m_pointerRotTweener = new AUITweener(1.0f);
        m_pointerRotTweener.onProgress = new AUITweener.OnProgress(onPointerRotateProgress);
        m_pointerRotTweener.onFinished = new AUITweener.OnFinished(onPointerRotateEnd);
        m_pointerRotTweener.method = AUITweener.TweenMethod.EaseInOut;

        m_aniConRotTweener = new AUITweener(1.0f);
        m_aniConRotTweener.onProgress = new AUITweener.OnProgress(onAniContainterRotateProgress);
        m_aniConRotTweener.onFinished = new AUITweener.OnFinished(onAniContainterRotateEnd);
        m_aniConRotTweener.method = AUITweener.TweenMethod.EaseInOut;

        m_pointerCachedRot.Set(0.0f, 0.0f, 0.0f);
        m_aniConCachedRot.Set(0.0f, 0.0f, 0.0f);

        m_colorIndicators = ForestPartyManager.instance.m_buildFpScene.GetColorIndicators();

        ForestPartyManager.instance.m_data.gameRetData.onGameRetDataChanged = new FpGameRetData.OnGameRetDataChanged(onGameRetChanged);
        ForestPartyManager.instance.m_data.onColorsChanged = new ForestPartyData.OnColorsChanged(onColorsChanged);

        createForestPartyGuiMgr();

        m_updateColors = false;
        m_curPointerSlotID = 0;
        // Starting in Finished keeps IsFinished true and OnUpdate idle until the first color
        // change calls start.
        m_state = State_E.Finished;

        m_crystalAni = ForestPartyManager.instance.m_buildFpScene.GetCrystal().animation;
        // ClampForever holds the last frame instead of wrapping; OnUpdate does its own looping and
        // stopping, and the animation stays disabled until startRot enables it.
        m_crystalAni["FP_sjs_ani"].wrapMode = WrapMode.ClampForever;
        m_crystalAni.enabled = false;

        m_seLogic = new FpSpecialEventLogic();
    }

    public ForestPartyGUIMgr GetForestPartyGuiMgr()
    {
        return m_fpGuiMgr;
    }

    /// <summary>
    /// Swaps the main game music for the stored track, shows the panel, starts the intro camera
    /// animation unless one is playing, and shows close tips while the data is disabled.
    /// fpwinner.ogg gets false as the third PlayAudio argument, as when onFinishedAnimalTs first
    /// plays it.
    /// </summary>
    public void OnEnter()
    {
        AudioManager.instance.StopAudio("gamebgm.ogg", 0.0f);
        if (m_bgAudioName != null && m_bgAudioName != string.Empty)
        {
            if (m_bgAudioName == "fpwinner.ogg")
            {
                AudioManager.instance.PlayAudio(m_bgAudioName, 0.0f, false, 0.0f, true);
            }
            else
            {
                AudioManager.instance.PlayAudio(m_bgAudioName, 0.0f, true, 0.0f, true);
            }
        }
		
		if(m_fpGuiMgr != null)
			m_fpGuiMgr.setForestPartyVisibility(true);

        if(!GameKernalObjects.s_forestPartyCamera.animation.isPlaying)
            GameKernalObjects.s_forestPartyCamera.animation.Play("ForestParty_camera_a", PlayMode.StopAll);

        if (ForestPartyManager.instance.m_data.isEnable == false)
        {
            m_fpGuiMgr.ShowCloseTips();
        }
        else
        {
            m_fpGuiMgr.hideCloseTips();
        }
    }

    /// <summary>
    /// Ignored while the data is disabled. The countdown is 30 except on the first change since the
    /// manager was created, which uses GameDelay; a GameDelay of 0 then skips start but still
    /// clears IsFirstEnter.
    /// </summary>
    private void onColorsChanged()
    {
        if (ForestPartyManager.instance.m_data.isEnable == false)
        {
            return;
        }

        m_threeAutoFireID = 0;

        int cd = 30;
        if (ForestPartyManager.instance.IsFirstEnter)
        {
            ForestPartyManager.instance.IsFirstEnter = false;
            cd = ForestPartyManager.instance.m_data.GameDelay;
        }

        if (cd > 0)
        {
            start(cd);
        }
    }

    /// <summary>
    /// Plays the ready music, restarts the indicator walk and enters Start, the only state in which
    /// onGameRetChanged accepts a result; the GUI receives the countdown.
    /// </summary>
    private void start(int cd)
    {
        m_fpGuiMgr.hideCloseTips();

        AudioManager.instance.StopAudio(m_bgAudioName, 0.0f);
        m_bgAudioName = "fpready.ogg";
        if (ForestPartyManager.instance.IsShow)
        {
            AudioManager.instance.PlayAudio(m_bgAudioName, 0.0f, true, 0.0f, true);
            AudioManager.instance.PlayAudio("meijukaijudeshengyin.mp3", 0.0f, false, 0.0f, false);
        }

        m_curColorAniID = 0;
        m_state = State_E.Start;
        m_updateColors = true;
        m_fpGuiMgr.ChangeState(ForestPartyGUIMgr.State_E.Start, cd);
    }

    /// <summary>
    /// Acts only from Start: sets up the effect for the special result type, clears both spin
    /// flags, enables the crystal and picks one of two dance tracks with equal odds, since the int
    /// Random.Range excludes its upper bound. Entering Playing lets OnUpdate start the tweens.
    /// </summary>
    private void startRot()
    {
        if (m_state == State_E.Start)
        {
            FpGameRetData.FpResult_E resultType = (FpGameRetData.FpResult_E)ForestPartyManager.instance.m_data.gameRetData.ResultType;
            if(resultType == FpGameRetData.FpResult_E.ThreeAutoFire)
            {
                m_seLogic.InstanceTafLight();
                m_fpGuiMgr.ShowTafNumAni(m_threeAutoFireID);
            }
            else if (resultType == FpGameRetData.FpResult_E.ColorfulLotus)
            {
                m_seLogic.InstanceLotus();
            }
            else if (resultType == FpGameRetData.FpResult_E.CaptureAllInOneNet)
            {

            }

            m_state = State_E.Playing;
            m_pointerRotFinished = false;
            m_animalsRotFinished = false;
            m_fpGuiMgr.ChangeState(ForestPartyGUIMgr.State_E.Playing, 0);
            m_crystalAni.enabled = true;
            AudioManager.instance.StopAudio(m_bgAudioName, 0.0f);
            m_bgAudioName = UnityEngine.Random.Range(0, 2) == 0 ? "fpdance.ogg" : "handselBg.ogg";
            if (ForestPartyManager.instance.IsShow)
            {
                AudioManager.instance.PlayAudio(m_bgAudioName, 0.0f, true, 0.0f, true);
            }
        }
    }

    /// <summary>
    /// Picks a random slot matching the result color for the pointer and one matching the animal
    /// type for the container, then computes angles and starts the spin.
    /// </summary>
    private void onGameRetChanged()
    {
        if (m_state == State_E.Start)
        {
            int mod = randomColorSlotByType(ForestPartyManager.instance.m_data.gameRetData.ColorType);
            m_curAniSlotID = randomAnimalSlotByType(ForestPartyManager.instance.m_data.gameRetData.AnimalType);

            int temDelta = 0;

            // temDelta is the forward distance from the animal slot to the pointer slot on a
            // 24-slot ring: pointer 3 and animal 10 give 3+24-10 = 17, pointer 10 and animal 3
            // give 7.
            if (mod < m_curAniSlotID)
            {
                temDelta = mod + 24 - m_curAniSlotID;
                Debug.LogWarning("less");
            }
            else
            {
                temDelta = mod - m_curAniSlotID;
                Debug.LogWarning("more");
            }

            Debug.Log("pointerSlotID: " + mod + " aniSlotID: " + m_curAniSlotID);

            // The pointer delta may be negative; countRotAngle still lands the pointer on the new
            // slot.
            countRotAngle(mod - m_curPointerSlotID, temDelta);

            // Updated only after countRotAngle, which needs the previous slot.
            m_curPointerSlotID = mod;

            startRot();
        }
    }

    /// <summary>
    /// In Playing, waits until the scene reports built, then gives both spins durations
    /// proportional to their angles: |angle|/120 for the pointer and /90 for the container, so a
    /// -1365 degree pointer spin gets 11.375.
    /// </summary>
    public void OnUpdate()
    {
        if(m_state == State_E.Playing)
        {
            if (ForestPartyManager.instance.m_buildFpScene.IsBuild())
            {
                m_runTime = 0.0f;
                m_state = State_E.WaitToFinishedRot;
                m_pointerRotTweener.SetDuration(Mathf.Abs(m_pointerAngle / 120.0f));
                m_pointerRotTweener.StartTween();
                m_aniConRotTweener.SetDuration(Mathf.Abs(m_aniConAngle / 90.0f));
                m_aniConRotTweener.StartTween();
            }
        }
        else if(m_state == State_E.WaitToFinishedRot)
        {

        }
        else if(m_state == State_E.WaitToFinishedScale)
        {
            
        }

        if (m_updateColors)
        {
            updateColors();
        }

        // Before WaitToFinishedScale the clip restarts whenever it reaches its end; from then on
        // updateCrystalAni runs it to the stop time and disables it.
        if (m_crystalAni != null && m_crystalAni.enabled)
        {
            if (m_state >= State_E.WaitToFinishedScale)
            {
                updateCrystalAni();
            }
            else
            {
                if (m_crystalAni["FP_sjs_ani"].normalizedTime >= 1.0f)
                {
                    m_crystalAni["FP_sjs_ani"].normalizedTime = 0.0f;
                    m_crystalAni.Play("FP_sjs_ani", PlayMode.StopAll);
                }
            }
        }
    }

    public bool IsFinished()
    {
        return m_state == State_E.Finished;
    }

    /// <summary>
    /// Restores the main game music; the stored track name is kept so OnEnter can resume it.
    /// </summary>
    public void OnExit()
    {
        AudioManager.instance.StopAudio(m_bgAudioName, 0.0f);
        AudioManager.instance.PlayAudio("gamebgm.ogg", 0.0f, true, 0.0f, true);

        if (m_fpGuiMgr != null)
            m_fpGuiMgr.setForestPartyVisibility(false);
    }

    public int GetThreeAutoFireID()
    {
        return m_threeAutoFireID;
    }

    /// <summary>
    /// Slots are 15 degrees apart (360/24), in integer arithmetic. The pointer turns by -1440 +
    /// delta*15: delta 5 gives -1080-(360-75) = -1365, ending 75 degrees past its start modulo 360.
    /// The container's angle subtracts its start, so it ends at temDelta*15 in absolute terms:
    /// temDelta 17 gives 1440+255-start, ending at 255 degrees whatever the start.
    /// </summary>
    private void countRotAngle(int pointerDelta, int temDelta)
    {
        m_pointerStartRotY = m_pointerTrans.localEulerAngles.y;
        m_aniConStartRotY = m_animalContainter.localEulerAngles.y;

        m_pointerAngle = -360.0f * 3 - (360.0f - pointerDelta * 360 / 24);
        m_aniConAngle = 360.0f * 4 + temDelta * 360 / 24 - m_aniConStartRotY;
    }

    /// <summary>
    /// Rotation is set from the captured start plus factor times the total angle, so each frame is
    /// absolute rather than incremental.
    /// </summary>
    private void onPointerRotateProgress(float factor)
    {
        m_pointerCachedRot.Set(0.0f, m_pointerStartRotY + factor * m_pointerAngle, 0.0f);
        m_pointerTrans.localEulerAngles = m_pointerCachedRot;
    }

    private void onPointerRotateEnd(AUITweener tweener)
    {
        m_pointerRotFinished = true;
        setFinishedState();
    }

    private void onAniContainterRotateProgress(float factor)
    {
        m_aniConCachedRot.Set(0.0f, m_aniConStartRotY + factor * m_aniConAngle, 0.0f);
        m_animalContainter.localEulerAngles = m_aniConCachedRot;
    }

    private void onAniContainterRotateEnd(AUITweener tweener)
    {
        m_animalsRotFinished = true;
        setFinishedState();
    }

    /// <summary>
    /// Called from both tween end callbacks; the state check keeps a repeat call while in
    /// WaitToFinishedScale from adding a second AnimalShowBehaviour_mono. That component's two
    /// callbacks drive the rest of the round.
    /// </summary>
    private void setFinishedState()
    {
        if (m_pointerRotFinished && m_animalsRotFinished && m_state != State_E.WaitToFinishedScale)
        {
            m_fpGuiMgr.ChangeState(ForestPartyGUIMgr.State_E.Stop, 0);

            m_curAnimalModel = ForestPartyManager.instance.m_buildFpScene.GetAnimalBySlot(m_curAniSlotID);

            AnimalShowBehaviour_mono showBehaviour = m_curAnimalModel.AddComponent<AnimalShowBehaviour_mono>();

            showBehaviour.onFinishedTs = new AnimalShowBehaviour_mono.OnFinishedTs(onFinishedAnimalTs);
            showBehaviour.onFinishedAnimalShow = new AnimalShowBehaviour_mono.OnFinishedAnimalShow(onFinishedAnimalShow);

            m_state = State_E.WaitToFinishedScale;

            SetCrystalAniStopTime();

            ForestPartyMisc.PlayRetSound();
        }
    }

    /// <summary>
    /// First show callback: switches to the winner track and plays the idle sound of the winning
    /// animal. ThreeAutoFire keeps the current camera and uses the current round's animal, with no
    /// sound once the index reaches 3.
    /// </summary>
    private void onFinishedAnimalTs(GameObject target)
    {
        m_state = State_E.WaitToFinisheAnimalShow;

        if (ForestPartyManager.instance.m_data.gameRetData.ResultType != (int)FpGameRetData.FpResult_E.ThreeAutoFire)
        {
            GameKernalObjects.s_forestPartyCamera.animation.Play("ForestParty_camera_b", PlayMode.StopAll);
        }

        AudioManager.instance.StopAudio(m_bgAudioName, 0.0f);
        m_bgAudioName = "fpwinner.ogg";
        if (ForestPartyManager.instance.IsShow)
        {
            AudioManager.instance.PlayAudio(m_bgAudioName, 0.0f, false, 0.0f, true);
        }

        if (ForestPartyManager.instance.m_data.gameRetData.ResultType == (int)FpGameRetData.FpResult_E.ThreeAutoFire)
        {
            if(m_threeAutoFireID < 3)
            {
                int animalType = ForestPartyManager.instance.m_data.gameRetData.GetAniType(m_threeAutoFireID);
                playAnimalIdleAudio(animalType);
            }
        }
        else
        {
            playAnimalIdleAudio(ForestPartyManager.instance.m_data.gameRetData.AnimalType);
        }
    }

    /// <summary>
    /// Second show callback: ThreeAutoFire continues in tafDoNext; every other type removes its
    /// effect, if any, and ends the round on the result screen.
    /// </summary>
    private void onFinishedAnimalShow(GameObject target)
    {
        if (ForestPartyManager.instance.m_data.gameRetData.ResultType == (int)FpGameRetData.FpResult_E.ThreeAutoFire)
        {
            tafDoNext();
        }
        else if(ForestPartyManager.instance.m_data.gameRetData.ResultType == (int)FpGameRetData.FpResult_E.ColorfulLotus)
        {
            //colorful lotus destroy
            m_seLogic.DestroyLotus();
            m_state = State_E.Finished;
            m_fpGuiMgr.ChangeState(ForestPartyGUIMgr.State_E.ShowResult, 0);
        }
        else if(ForestPartyManager.instance.m_data.gameRetData.ResultType == (int)FpGameRetData.FpResult_E.CaptureAllInOneNet)
        {
            m_seLogic.DestroyStones();
            m_state = State_E.Finished;
            m_fpGuiMgr.ChangeState(ForestPartyGUIMgr.State_E.ShowResult, 0);
        }
        else
        {
            m_state = State_E.Finished;
            m_fpGuiMgr.ChangeState(ForestPartyGUIMgr.State_E.ShowResult, 0);
        }
    }

    /// <summary>
    /// After the third round, removes the light, resets the index and shows the result, with an
    /// extra sound when a bonus was won. Otherwise it repeats onGameRetChanged's slot and angle
    /// steps for this round's color and animal.
    /// </summary>
    private void tafDoNext()
    {
        m_threeAutoFireID++;
        if(m_threeAutoFireID >= 3)
        {
            //三自动开火，删除光锥
            m_seLogic.DestroyTafLight();
            m_fpGuiMgr.ShowTafNumAni(m_threeAutoFireID);
            m_threeAutoFireID = 0;
            m_state = State_E.Finished;
            m_fpGuiMgr.ChangeState(ForestPartyGUIMgr.State_E.ShowResult, 0);

            if (ForestPartyManager.instance.IsShow && ForestPartyManager.instance.m_data.gameRetData.fpBonus > 0)
            {
                AudioManager.instance.PlayAudio("gongxizhongsongdeng.mp3", 0.0f, false, 0.0f, false);
            }
        }
        else
        {
            int colorT = ForestPartyManager.instance.m_data.gameRetData.GetColorType(m_threeAutoFireID);
            int mod = randomColorSlotByType(colorT);
            int anT = ForestPartyManager.instance.m_data.gameRetData.GetAniType(m_threeAutoFireID);
            m_curAniSlotID = randomAnimalSlotByType(anT);
            int temDelta = 0;

            if (mod < m_curAniSlotID)
            {
                temDelta = mod + 24 - m_curAniSlotID;
                Debug.LogWarning("less");
            }
            else
            {
                temDelta = mod - m_curAniSlotID;
                Debug.LogWarning("more");
            }

            Debug.Log("pointerSlotID: " + mod + " aniSlotID: " + m_curAniSlotID);

            countRotAngle(mod - m_curPointerSlotID, temDelta);

            m_curPointerSlotID = mod;

            // startRot acts only in Start, and m_state is WaitToFinisheAnimalShow at this point.
            m_state = State_E.Start;

            startRot();
        }
    }

    /// <summary>
    /// Lights one indicator per SPAN_TIME of accumulated frame time, in index order: value 1 red, 2
    /// green, 3 yellow, anything else black. The colors array is read with the indicator index, so
    /// it must be at least as long as m_colorIndicators; 24 indicators take at least 2.4 seconds.
    /// </summary>
    private void updateColors()
    {
        m_runTime += Time.deltaTime;
        if(m_runTime > SPAN_TIME)
        {
            m_runTime = 0.0f;
            Color curColor = Color.black;
            int[] arrays = ForestPartyManager.instance.m_data.GetColorsArray();
            if (arrays[m_curColorAniID] == 1)
            {
                curColor = new Color(200.0f / 255, 0, 0, 1);
            }
            else if (arrays[m_curColorAniID] == 2)
            {
                curColor = new Color(0, 200.0f / 255, 0, 1);
            }
            else if (arrays[m_curColorAniID] == 3)
            {
                curColor = new Color(210.0f / 255, 210.0f / 255, 0, 1);
            }

            // Only the FP_diskb child is tinted; an indicator without it is skipped but still
            // counted.
            Transform disk = m_colorIndicators[m_curColorAniID].transform.FindChild("FP_diskb");
            if (disk != null)
            {
                disk.renderer.material.color = curColor;
            }
	        m_curColorAniID += 1;
        }
		
		// Checked every frame outside the timer, so the walk stops right after the last indicator.
		if(m_curColorAniID == m_colorIndicators.Length)
		{
			m_updateColors = false;
		}
    }

    /// <summary>
    /// Picks uniformly among all indices holding this color, so repeated colors vary where the
    /// pointer stops. With no match Com.Assert is called, and if execution continues, itemList[0]
    /// on the empty list throws.
    /// </summary>
    private int randomColorSlotByType(int type)
    {
        List<int> itemList = new List<int>();
        int[] colorArray = ForestPartyManager.instance.m_data.GetColorsArray();
        for (int i = 0; i < colorArray.Length; ++i)
        {
            if (colorArray[i] == type)
            {
                itemList.Add(i);
            }
        }
        Com.Assert(itemList.Count > 0, "randomColorSlotByType Error.");
        int tem = itemList[UnityEngine.Random.Range(0, itemList.Count)];
        Debug.LogWarning("randomColorSlot: " + tem);
        return tem;
    }

    /// <summary>
    /// Same selection over animal types; the index found is the slot later passed to
    /// GetAnimalBySlot.
    /// </summary>
    private int randomAnimalSlotByType(int type)
    {
        List<int> itemList = new List<int>();
        int[] animalArray = ForestPartyManager.instance.m_data.GetAnimalsTypeArray();
        for (int i = 0; i < animalArray.Length; ++i)
        {
            if(animalArray[i] == type)
            {
                itemList.Add(i);
            }
        }
        Com.Assert(itemList.Count > 0, "randomAnimalSlotByType Error.");
        return itemList[UnityEngine.Random.Range(0, itemList.Count)];
    }

	/// <summary>
	/// Creates the panel under the NGUI camera and attaches the GUI manager that every state change
	/// is sent to.
	/// </summary>
	private void createForestPartyGuiMgr()
	{
        m_forestPartyPanel = NGUIComponentFactory.createPanel(GameKernalObjects.s_nguiCamera.gameObject, "forestPartyPanel", Vector3.zero, true);

        m_fpGuiMgr = m_forestPartyPanel.AddComponent<ForestPartyGUIMgr>();
	}

    /// <summary>
    /// Stops up to SPAN_TIME early, snaps to the exact stop time and samples so that pose stays
    /// visible after disabling: a stop time of 1.0 freezes once time reaches 0.9.
    /// </summary>
    private void updateCrystalAni()
    {
        if(m_crystalAni["FP_sjs_ani"].time >= m_crystalStopTime - SPAN_TIME)
        {
            m_crystalAni["FP_sjs_ani"].time = m_crystalStopTime;
            m_crystalAni.Sample();
            m_crystalAni.enabled = false;
        }
    }

    /// <summary>
    /// Color 1 gives 1.67, color 2 gives 1.0, any other value 0.5. ColorType is read even in
    /// ThreeAutoFire rounds.
    /// </summary>
    private void SetCrystalAniStopTime()
    {
        if(ForestPartyManager.instance.m_data.gameRetData.ColorType == 1)
        {
            m_crystalStopTime = 1.67f;
        }
        else if (ForestPartyManager.instance.m_data.gameRetData.ColorType == 2)
        {
            m_crystalStopTime = 1.0f;
        }
        else
        {
            m_crystalStopTime = 0.5f;
        }
    }

    /// <summary>
    /// Ids n and n+4 share a clip, except 3 and 7, which differ. An id outside 1 to 8 leaves name
    /// empty, and it is still passed to PlayAudio while shown.
    /// </summary>
    private void playAnimalIdleAudio(int id)
    {
        string name = string.Empty;
        switch (id)
        {
            case 1:
            case 5:
                name = "smalllion01.wav";
                break;
            case 2:
            case 6:
                name = "panda1.ogg";
                break;
            case 3:
                name = "fpmonkey.ogg";
                break;
            case 7:
                name = "monkey01.ogg";
                break;
            case 4:
            case 8:
                name = "hare01.wav";
                break;
        }

        if (ForestPartyManager.instance.IsShow)
        {
            AudioManager.instance.PlayAudio(name, 0.0f, false, 0.0f, false);
        }
    }
}
