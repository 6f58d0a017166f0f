/*
 * Runs the super laser cannon as a four-state machine driven by OnUpdate. The cannon slides in
 * over 1 s and waits up to 10 s for Space. It then plays its particle effect and, for 2 s, deals
 * damage along a fixed ray, before waiting for its animation, sliding back and switching to the
 * normal weapon. Initialize must run once to create the hidden cannon and build the ray; OnEnter
 * restarts from APPEAR and clears the damage carry.
 */
using System;
using UnityEngine;

public class SuperLaserCannon : IWeapon
{
    private enum State_E
    {
        APPEAR,
        READY,
        FIRE,
        DISAPPEAR
    }

    #region member variables
    //imitate the old one, in the future, we will a new one in new script
    private GameObject m_laserCannon = null;
    private Vector3 m_originPos = Vector3.zero;
    private Vector3 m_endPos = Vector3.zero;
    private const float TRANS_TIME = 1.0f;
    private const float COUNT_DOWN = 10.0f;
    private const float STAY_TIME = 2.0f;
    private Ray m_ray;
    private float m_runTime = 0.0f;
    private State_E m_state = State_E.APPEAR;
    /// <summary>
    /// Fractional damage carried between frames, so small per-frame amounts add up to whole hits.
    /// </summary>
    private float m_damageAccum = 0.0f;
    #endregion member variables

    #region IWeapon methods
    public override Weapon_E GetWeaponType()
    {
        return Weapon_E.SUPER_LASER_CANNON;
    }

    public override void Initialize()
    {
        GameObject prefab = PrefabManager.instance.getPrefab(GAME_PREFAB.WEAPON_SUPER_LASER_CANNON);

        Com.Assert((prefab != null), "prefab == null");
        m_laserCannon = GameObject.Instantiate(prefab) as GameObject;
        m_laserCannon.SetActive(false);

        m_originPos = m_laserCannon.transform.position;
        // The rest position lies 2 units back along -z, and the cannon slides between it and the
        // prefab position.
        m_endPos = m_originPos + new Vector3(0.0f, 0.0f, -2.0f);

        Vector3 start = new Vector3(0.0f, 3.211769f, -12.21315f);
        // Fixed beam from the first point toward the second, normalised; it does not follow the
        // cannon's position.
        Vector3 end = new Vector3(0.0f, 3.682325f, -8.374921f) - start;
        end.Normalize();
        m_ray = new Ray(start, end);

        //gameState.init m_mainScene still null?
        if (GameKernalObjects.s_mainScene != null)
        {
            m_laserCannon.transform.parent = GameKernalObjects.s_mainScene.transform;
        }        
    }

    public override void OnEnter()
    {
        m_state = State_E.APPEAR;
        m_laserCannon.transform.position = m_endPos;
        m_laserCannon.SetActive(true);
        m_runTime = 0f;
        m_damageAccum = 0f;
    }

    public override void OnUpdate()
    {
        if (!m_isActive)
        {
            return;
        }

        switch (m_state)
        {
            case State_E.APPEAR: _updateAppear(); break;
            case State_E.READY: _updateReady(); break;
            case State_E.FIRE: _updateFire(); break;
            case State_E.DISAPPEAR: _updateDisAppear(); break;
        }
    }

    public override void OnExit()
    {
        m_laserCannon.SetActive(false);
    }
    #endregion IWeapon methods

    #region internal methods
    private void _updateAppear()
    {
        //transition time = 1s
        if (m_runTime < TRANS_TIME)
        {
            m_runTime += Time.deltaTime;
            // With TRANS_TIME at 1, m_runTime is already the lerp fraction, and Lerp clamps it
            // once it passes 1.
            m_laserCannon.transform.position = Vector3.Lerp(m_endPos, m_originPos, m_runTime);
        }
        else
        {
            m_state = State_E.READY;
            m_runTime = 0.0f;
        }
    }

    private void _updateReady()
    {
        m_runTime += Time.deltaTime;
        if (m_runTime < COUNT_DOWN)
        {
            // Only Space fires here; with no mouse path, a cycle without the key fires at the 10 s
            // timeout.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                __fire();
                m_state = State_E.FIRE;
                m_runTime = 0.0f;
                m_laserCannon.animation.Play();
            }
        }
        else
        {
            __fire();
            m_state = State_E.FIRE;
            m_runTime = 0.0f;
            m_laserCannon.animation.Play();
        }
    }

    private void _updateFire()
    {
        m_runTime += Time.deltaTime;
        RaycastHit hitInfo;
        // Casts up to 50 units on each frame of the 2 s stay; only hits on layer 8 accrue damage,
        // so frames that miss add nothing.
        if (Physics.Raycast(m_ray, out hitInfo, 50f))
        {
            if (hitInfo.collider.gameObject.layer == 8)
            {
                int damageTotal = 8  ;
                MonsterBaseBehaviour_mono mon = hitInfo.collider.gameObject.GetComponent<MonsterBaseBehaviour_mono>();
                // About 8 damage per second; the fractional part carries over between frames.
                m_damageAccum += damageTotal * Time.deltaTime;
                // Example: at 60 fps each hit frame adds 8/60 ≈ 0.13, so a point lands about every
                // 8 frames, and a full 2 s on target gives about 16.
                int damage = Mathf.FloorToInt(m_damageAccum);
                if (damage > 0)
                {
                    m_damageAccum -= damage;
                    mon.hitByCoin(damage);
                }
                Debug.Log("hit by laser");
            }
        }
        // Debug line for the Scene view, one unit long because the direction is normalised,
        // lasting 10 s.
        Debug.DrawRay(m_ray.origin, m_ray.direction, Color.red, COUNT_DOWN);
        //enum stay time
        if (m_runTime >= STAY_TIME)
        {
            m_runTime = 0f;            
            m_state = State_E.DISAPPEAR;
        }
    }

    //并非直接DIS 需要有播放animation的时间
    private void _updateDisAppear()
    {
        // m_runTime was reset to 0 on leaving FIRE, so the 1 s slide out starts only after the
        // animation stops.
        if (m_laserCannon.animation.isPlaying)
        {
            return;
        }

        if (m_runTime < TRANS_TIME)
        {
            m_runTime += Time.deltaTime;
            m_laserCannon.transform.position = Vector3.Lerp(m_originPos, m_endPos, m_runTime);
        }
        else
        {
            // Unlike the super cannon, this exit does not invoke m_fireEnd.
            WeaponManager.ChangeWeapon(Weapon_E.NORMAL_WEAPON);
        }
    }

    private void __fire()
    {
        //加载巨型炮的粒子特效
        ParticleManager.instance.PlayParticle(ParticleTypeEnum.SUPERLASERCANNON, -1f);
    }
    #endregion internal methods
}
