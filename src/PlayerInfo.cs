using System;
using System.Collections.Generic;

// One player at the table, as the host reports it; the local player also keeps the shots it fired until they are sent to the host.
public class PlayerInfo
{
	// Sub command (under MDM_GF_GAME) of the local player's shots; new, no number for it is named in the code.
	public const ushort SUB_C_USER_SHOOT = 1001;

	public GlobalDef.tagUserData userData;
	public bool valid;
	public bool isVerifyAccount;
	public GlobalFrame.CMD_GR_AlipaySignInfo aliPayInfo = new GlobalFrame.CMD_GR_AlipaySignInfo();
	public SyntheElementsData CurSyntheElementsData = new SyntheElementsData();
	public int bulletLeft;
	public int gameHeat;
	public uint gameLevel;
	public int gameExp;

	public event Action<int> bulletTypeChanged;

	private int m_bulletType = 1;
	private readonly List<int> m_pendingShots = new List<int>();

	// A shot of type N costs N bullets.
	public int bulletType
	{
		get { return m_bulletType; }
		set
		{
			if (value == m_bulletType)
			{
				return;
			}
			m_bulletType = value;
			if (bulletTypeChanged != null)
			{
				bulletTypeChanged(value);
			}
		}
	}

	// The privileges of the level that gameExp gives.
	public LevelConstraint.Level levelConstraint
	{
		get { return LevelConstraint.instance.getConstraint(LevelConstraint.instance.getLevelByExp(gameExp)); }
	}

	// Steps the bullet type, kept within 1 and the level's highest type.
	public void incLocalBulletType(int inc)
	{
		bulletType = Math.Max(1, Math.Min(bulletType + inc, levelConstraint.maxBulletType));
	}

	public bool canShoot()
	{
		return valid && bulletLeft >= bulletType;
	}

	// Spends one shot of the current type and keeps it for the next sync; gives the type shot, 0 when no shot is possible.
	public int localShot()
	{
		if (!canShoot())
		{
			return 0;
		}
		bulletLeft -= bulletType;
		m_pendingShots.Add(bulletType);
		return bulletType;
	}

	public bool launcherEffectEnabled(int effect)
	{
		return Array.IndexOf(levelConstraint.effects, effect) >= 0;
	}

	public void buyBullet(int amount, GlobalDef.PriceType priceType)
	{
		new BulletBuyOperation(GameStatics.instance, GameKernalObjects.remoteConnection).buyBullet(priceType, amount);
	}

	// Sends the shots fired since the last sync (int count, then each shot's type) and tells the subscribers the bullets left.
	public void syncDataToServer(IRemoteConnection connection)
	{
		if (m_pendingShots.Count == 0 || connection == null)
		{
			return;
		}
		IPCPackageWritter writter = new IPCPackageWritter(GlobalFrame.MDM_GF_GAME, SUB_C_USER_SHOOT);
		writter.write(m_pendingShots.Count);
		foreach (int type in m_pendingShots)
		{
			writter.write(type);
		}
		m_pendingShots.Clear();
		connection.sendRemotePackage(writter);
		GameStatics.instance.invokePlayerInfoSubscribers(userData.wChairID, GameInfoChangeTypeCode.PlayerBulletLeftChange, bulletLeft);
	}
}
