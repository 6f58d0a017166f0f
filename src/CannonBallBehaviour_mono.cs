/*
 * Handles a fired cannon ball. On its first hit, by collision or trigger, it spreads damage from a
 * struck layer-8 monster to that monster's neighbouring slots, or hits a boss. It then destroys
 * itself, plays an explosion effect and sound, and shakes the camera. It also destroys itself once
 * it falls to y = -0.5 or below, and every collision pushes the local player's data to the server.
 */
using UnityEngine;

public class CannonBallBehaviour_mono : GameBehaviour
{
    /// <summary>
    /// Latch that lets the damage, destruction and effects run only once. Both OnCollisionEnter and
    /// OnTriggerEnter route into hitSomeThing, and either may fire more than once before the object
    /// is gone.
    /// </summary>
    private bool m_isFirstTrigger;

    protected override void Awake()
    {
        base.Awake();
        _Awake();
    }

    private void _Awake()
    {
        m_isFirstTrigger = true;
    }

    private void Update()
    {
        checkBound();
    }

    private void OnCollisionEnter(Collision collision)
    {
        hitSomeThing(collision.collider.gameObject);
        // Runs on every collision, not only the first, so a ball that touches several colliders
        // syncs once per contact.
        PlayerInfo info = GameStatics.instance.getLocalPlayer();
        if (info != null)
        {
            info.syncDataToServer(GameKernalObjects.remoteConnection);
        }

    }

    private void OnTriggerEnter(Collider targetCollider)
    {
        hitSomeThing(targetCollider.gameObject);
    }

    private void hitSomeThing(GameObject obj)
    {
        //实现Hit后删除物体，但是特效依然存在
        if (m_isFirstTrigger)
        {
            // Holds SuperCannon only while shareHited deals its damage and is set back to None
            // below, so code that reads Com.smallGameType during those hitByCoin calls sees
            // SuperCannon.
            Com.smallGameType = DropItemSubType.DropItemSubType_SuperCannon;
            m_isFirstTrigger = false;

            //先到所打的球然后将该球向左右扩散  层数8
            if (obj.layer == 8)
            {
                shareHited(obj);
            }
            // Destroy takes effect at the end of the frame, so the transform read just below is
            // still valid.
            Destroy(gameObject);

            Vector3 pos = gameObject.transform.position;
            // Places the explosion 1 unit toward -z from the ball's position.
            pos.z -= 1.0f;



            ParticleManager.instance.PlayParticle(ParticleTypeEnum.BOMBFX, pos, -1.0f);
            AudioManager.instance.PlayAudio("hitbomb.wav", 0f, false, 0f, false);

            Com.smallGameType = DropItemSubType.DropItemSubType_None;
        }
        // The camera shake sits outside the latch, so it replays on every hit callback.
        Animation ani = Camera.mainCamera.animation;
        Com.Assert(ani != null, "ani == null");
        ani.Play("dp_camera");
    }

    /// <summary>
    /// Splits the hit across the struck monster and its two neighbouring slots: 5/3/2 with both
    /// neighbours, 6/4 with one, and the full 10 when alone. Example: slot 12 spreads to slots 0
    /// and 11, and slot 0 spreads to 1 and 12.
    /// </summary>
    private void shareHited(GameObject obj)
    {
        // Undivided amount, used when neither neighbour slot holds a monster and for bosses.
        int damage = 10;
        MonsterBaseBehaviour_mono mook = obj.GetComponent<MonsterBaseBehaviour_mono>();
        if (mook != null)
        {
            // A monster with a negative slot returns here and takes no damage at all.
            if (mook.Slot < 0)
            {
                return;
            }
            int mook_2 = mook.Slot + 1;
            mook_2 = mook_2 > 12 ? 0 : mook_2;

            int mook_3 = mook.Slot - 1;
            mook_3 = mook_3 < 0 ? 12 : mook_3;

            MonsterBaseBehaviour_mono mon1 = GameKernalObjects.s_zombieRoulette.GetMonsterBySlot(mook_2);
            MonsterBaseBehaviour_mono mon2 = GameKernalObjects.s_zombieRoulette.GetMonsterBySlot(mook_3);

            if (null != mon1 && null != mon2)
            {
                mook.hitByCoin(5);
                mon1.hitByCoin(3);
                mon2.hitByCoin(2);
            }
            else if (null != mon1)
            {
                mook.hitByCoin(6);
                mon1.hitByCoin(4);
            }
            else if (null != mon2)
            {
                mook.hitByCoin(6);
                mon2.hitByCoin(4);
            }
            else
            {
                mook.hitByCoin(damage);
            }
           
        }
        else
        {
            // An object without a monster component is checked for a boss, which always takes the
            // full 10; anything else on layer 8 takes nothing.
            BossBaseBehaviour_mono boss = obj.GetComponent<BossBaseBehaviour_mono>();
            if (null != boss)
            {
                boss.hitByCoin(damage);
            }
        }

    }

    private void checkBound()
    {
        // Removes a ball that fell below y = -0.5 without hitting anything, so it does not stay in
        // the scene.
        if (m_transform.position.y <= -0.5f)
        {
            DestroyObject(gameObject);
        }
    }
}
