using UnityEngine;

// On each bullet (coin), and on the launcher model cloned from bullet 1: its type's skin, its count on the table,
// its first hit on a monster, and its removal once it has fallen below the table.
public class BulletBaseBehaviour_mono : MonoBehaviour
{
	// Monsters and bosses are on this layer (as the cannon ball and the laser test it).
	private const int MONSTER_LAYER = 8;

	private int m_type = 1;
	private bool m_launched;
	private bool m_hasHit;

	public int bulletType
	{
		get { return m_type; }
	}

	// A bullet is on the table from the moment it was given a speed (shot); the launcher model, whose body was
	// removed, never is.
	public bool onTable
	{
		get { return m_launched; }
	}

	private void Awake()
	{
		SyncRestoredBullet.Instance.addBullet(this);
	}

	private void OnDestroy()
	{
		SyncRestoredBullet.Instance.removeBullet(this);
	}

	// Shows the skin of that bullet type: the coin texture moved to the type's offset.
	public void SetTextureOffset(int type)
	{
		m_type = type;
		Renderer r = renderer;
		if (r != null)
		{
			r.material.mainTextureOffset = BulletManager.instance.getTextureOffset(type);
		}
	}

	private void Update()
	{
		if (!m_launched)
		{
			Rigidbody body = rigidbody;
			m_launched = body != null && body.velocity != Vector3.zero;
		}
		// Like the cannon ball: a bullet below the table is gone.
		if (m_launched && transform.position.y <= -0.5f)
		{
			Destroy(gameObject);
		}
	}

	// A bullet's first contact with a monster or a boss hits it with the bullet's type as damage.
	private void OnCollisionEnter(Collision collision)
	{
		GameObject obj = collision.collider.gameObject;
		if (m_hasHit || obj.layer != MONSTER_LAYER)
		{
			return;
		}
		m_hasHit = true;
		MonsterBaseBehaviour_mono monster = obj.GetComponent<MonsterBaseBehaviour_mono>();
		if (monster != null)
		{
			monster.hitByCoin(m_type);
			return;
		}
		BossBaseBehaviour_mono boss = obj.GetComponent<BossBaseBehaviour_mono>();
		if (boss != null)
		{
			boss.hitByCoin(m_type);
		}
	}
}
