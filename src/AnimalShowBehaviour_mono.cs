/*
 * Runs a one-shot presentation sequence for an animal object. Awake adds a scale tween from 1.5 to
 * 2.5 over 0.5 s. When it finishes, waitToShow waits 4 s, raises onFinishedTs, saves the
 * transform, adds a rise tween from y -13 to 3, starts camera-facing and sets the result effects
 * and light colour. When the rise finishes, staySomeTime stops facing, waits 4 s and raises
 * onFinishedAnimalShow. reset then restores the transform, re-shows the ball and destroys both
 * tweens and this component.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 展示动物动作
/// </summary>
public class AnimalShowBehaviour_mono:MonoBehaviour
{
    /// <summary>
    /// Raised once, after the 4 s wait that follows the scale tween and before the rise starts.
    /// </summary>
    public delegate void OnFinishedTs(GameObject target);
    public OnFinishedTs onFinishedTs;

    /// <summary>
    /// Raised at the very end, just before reset removes this component.
    /// </summary>
    public delegate void OnFinishedAnimalShow(GameObject target);
    public OnFinishedAnimalShow onFinishedAnimalShow;

    private TweenScale m_ts;
    private TweenPosition m_tp;

    private Vector3 m_localPos;
    private Vector3 m_localRot;

    /// <summary>
    /// True only from the start of the rise tween until it finishes, so Update turns the object
    /// toward the forest party camera only during the rise.
    /// </summary>
    private bool m_isLookAt;

    private GameObject m_openBallAni;

    void Awake()
    {
        m_ts = gameObject.AddComponent<TweenScale>() as TweenScale;
        m_ts.from = new Vector3(1.5f, 1.5f, 1.5f);
        m_ts.to = new Vector3(2.5f, 2.5f, 2.5f);
        m_ts.duration = 0.5f;
        m_ts.onFinishedAndDisabled = onFinishedTweenScale;

        m_isLookAt = false;
    }


	// Use this for initialization
	void Start () 
    {
        

	}
	
	// Update is called once per frame
    void Update()
    {
        if (m_isLookAt )
        {
            transform.LookAt(GameKernalObjects.s_forestPartyCamera.transform);
        }
        
    }

    private void onFinishedTweenScale(UITweener tween)
    {
        StartCoroutine("waitToShow");
    }

    private IEnumerator waitToShow()
    {
        //等待4s，让动物走到门口
        yield return new WaitForSeconds(4.0f);
        if (onFinishedTs!=null)
        {
            onFinishedTs(gameObject);
        }

        // Saved before the object is moved to the rise start point, so that reset can put it back.
        // The rotation is read and later restored as world Euler angles.
        m_localPos = gameObject.transform.localPosition;
        m_localRot = gameObject.transform.eulerAngles;

        m_tp = gameObject.AddComponent<TweenPosition>() as TweenPosition;
        m_tp.from = new Vector3(0, -13, 0);
        m_tp.to = new Vector3(0, 3, 0);
        m_tp.onFinishedAndDisabled = onFinishedTweenPosition;

        // Snaps to the tween's start point so the object is already at y -13 before the tween
        // moves it.
        gameObject.transform.localPosition = m_tp.from;

        m_isLookAt = true;

        GameObject openball = ForestPartyManager.instance.m_buildFpScene.GetOpenBall();
        FpGameRetData.FpResult_E retType = (FpGameRetData.FpResult_E)ForestPartyManager.instance.m_data.gameRetData.ResultType;
        // A ColorfulLotus result plays the lotus object's animation if it exists. Every other
        // result spawns the ball-opening effect instead, which is destroyed after 1 s.
        if (retType == FpGameRetData.FpResult_E.ColorfulLotus)
        {
            GameObject lotus = GameObject.Find("Ene_lht(Clone)");
            if (lotus != null)
            {
                lotus.animation.Play();
            }
        }
        else
        {
            GameObject prefab = PrefabManager.instance.getPrefab(PrefabManager.FP_BALL_OPEN);
            m_openBallAni = GameObject.Instantiate(prefab, new Vector3(0, -1.656999f, -100), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
            m_openBallAni.transform.localScale = new Vector3(1.20089f, 1.20089f, 1.20089f);
            GameObject.Destroy(m_openBallAni, 1f);
        }

        //灯光颜色
        Color temcolor = new Color(1, 0, 0, 1);
        if (ForestPartyManager.instance.m_data.gameRetData.ResultType == 2)
        {

            if (ForestPartyManager.instance.m_data.gameRetData.GetColorType(ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID()) == 2)
            {
                temcolor = new Color(0, 1, 0, 1);
            }
            else if (ForestPartyManager.instance.m_data.gameRetData.GetColorType(ForestPartyManager.instance.m_gameLogic.GetThreeAutoFireID()) == 3)
            {
                temcolor = new Color(1, 1, 0, 1);
            }
        }
        else if (ForestPartyManager.instance.m_data.gameRetData.ColorType == 2)
        {
            temcolor = new Color(0, 1, 0, 1);
        }
        else if (ForestPartyManager.instance.m_data.gameRetData.ColorType == 3)
        {
            temcolor = new Color(1, 1, 0, 1);
        }
        ForestPartyManager.instance.m_buildFpScene.GetLightXZ().renderer.material.SetColor("_TintColor", temcolor);

        //球消失
        
        openball.SetActive(false);
    }

    private void onFinishedTweenPosition(UITweener tween)
    {
        StartCoroutine("staySomeTime");
    }

    IEnumerator staySomeTime()
    {
        m_isLookAt = false;
        yield return new WaitForSeconds(4.0f);
        if (onFinishedAnimalShow!=null)
        {
            onFinishedAnimalShow(gameObject);
        }
        reset();
    }

    private void reset()
    {
        gameObject.transform.eulerAngles = m_localRot;
        gameObject.transform.localPosition = m_localPos;
        // Scale returns to the tween's from value (1.5), not to the scale the object had before
        // Awake.
        gameObject.transform.localScale = m_ts.from;

        //球

        ForestPartyManager.instance.m_buildFpScene.GetOpenBall().SetActive(true);
        

        Destroy(m_ts);
        Destroy(m_tp);

        // Destroying this component ends the show, while the GameObject itself stays in the scene.
        Destroy(this);
    }
}
