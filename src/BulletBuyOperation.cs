using UnityEngine;

// Asks the host to sell the local player bullets. Only the request is sent: the host answers with the new bullet
// count (SocketGameProcessor.SUB_S_BULLET_LEFT, raising PlayerBulletLeftChange); nothing is granted here.
public class BulletBuyOperation
{
	// Sub command (under MDM_GF_GAME) of the bullet purchase request; new, no number for it is named in the code
	// (beside PlayerInfo.SUB_C_USER_SHOOT = 1001). Body: int32 count, int32 price type (GlobalDef.PriceType).
	public const ushort SUB_C_BUY_BULLET = 1002;

	private readonly GameStatics m_gameStatics;
	private readonly IRemoteConnection m_connection;

	public BulletBuyOperation(GameStatics gameStatics, IRemoteConnection connection)
	{
		m_gameStatics = gameStatics;
		m_connection = connection;
	}

	// False when no request went out: no connection, no local player, or a count below 1.
	public bool buyBullet(GlobalDef.PriceType priceType, int count)
	{
		if (m_connection == null || m_gameStatics.getLocalPlayer() == null || count < 1)
		{
			Debug.LogWarning("buyBullet: request not sent (count " + count + ")");
			return false;
		}
		IPCPackageWritter writter = new IPCPackageWritter(GlobalFrame.MDM_GF_GAME, SUB_C_BUY_BULLET);
		writter.write(count);
		writter.write((int)priceType);
		m_connection.sendRemotePackage(writter);
		return true;
	}
}
