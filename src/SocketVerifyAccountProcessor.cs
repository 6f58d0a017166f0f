/*
 * Marks the local player's account as verified on message 514 and disables the recharge button,
 * found by its scene name. The button's image is changed and its collider turned off, so it takes
 * no clicks.
 */
using UnityEngine;

public class SocketVerifyAccountProcessor : GameMessageProcessor
{
	public SocketVerifyAccountProcessor(GameStatics gameStatics)
		:base(2, gameStatics)
	{
		
	}
	
	protected override void init()
	{
		m_processTable.Add((ushort)514, new processIPCPackage(processVerifyAccount));

    }
	
	private void processVerifyAccount(ushort mainCmd, ushort subCmd, IPCPackageReader reader)
	{
		PlayerInfo localPlayer = m_gameStatics.getLocalPlayer();
		if(localPlayer != null)
		{
			localPlayer.isVerifyAccount = true;
            GameObject rechargeBtn = GameObject.Find("Image Button (recharge)");
            UnityUtils.SetImageButtonInvalid(rechargeBtn.GetComponent<UIImageButton>(), "recharge2");
			rechargeBtn.collider.enabled = false;
		}
	}
}
