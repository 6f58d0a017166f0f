using System.Collections.Generic;

// The client's own count of the bullets lying on the table (shot and not yet fallen off), beside the count the
// host reports (GameStatics.DEBUG_bulletOnTable). Each bullet enters itself when made and leaves when destroyed.
public class SyncRestoredBullet
{
	private static readonly SyncRestoredBullet s_instance = new SyncRestoredBullet();

	private readonly List<BulletBaseBehaviour_mono> m_bullets = new List<BulletBaseBehaviour_mono>();

	public static SyncRestoredBullet Instance
	{
		get { return s_instance; }
	}

	public void addBullet(BulletBaseBehaviour_mono bullet)
	{
		if (!m_bullets.Contains(bullet))
		{
			m_bullets.Add(bullet);
		}
	}

	public void removeBullet(BulletBaseBehaviour_mono bullet)
	{
		m_bullets.Remove(bullet);
	}

	public int getBulletsOnTable()
	{
		// A bullet destroyed without its OnDestroy having run (a torn-down scene) is dropped here.
		m_bullets.RemoveAll(b => b == null);
		int count = 0;
		foreach (BulletBaseBehaviour_mono bullet in m_bullets)
		{
			if (bullet.onTable)
			{
				count++;
			}
		}
		return count;
	}
}
