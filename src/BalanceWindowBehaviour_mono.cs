using UnityEngine;

/// <summary>
/// Cash-out (settle) window. The balance button sends the request (100, SUB_C_BALANCE) with the bullets frozen and
/// striking and the pusher paused, and moves BalanceState from BalNone to BalRequest. The host answers with
/// (100, SUB_S_BALANCE_RESULT): i32 tokens settled, i32 gold coin paid for them. The window then shows them (BalReply);
/// once it is on screen (BalFinished) the balance button or its confirm button closes it, which lets the game run
/// again and goes back to BalNone. The tokens and gold themselves change only through the host's score messages.
/// </summary>
public class BalanceWindowBehaviour_mono : WindowBaseBehaviour_mono
{
	public const ushort SUB_C_BALANCE = 1067;
	// New: no number is named in the code for the reply.
	public const ushort SUB_S_BALANCE_RESULT = 1068;

	public static Balance_E BalanceState = Balance_E.BalNone;

	private UILabel m_lbBullet;
	private UILabel m_lbGoldCoin;
	private int m_bullet;
	private int m_goldCoin;

	protected override int windowID
	{
		get
		{
			return 1001;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		base.gameObject.GetComponent<UIAnchor>().depthOffset = -0.4f;
		BalanceState = Balance_E.BalNone;
		GameServerPackets.setHandler(SUB_S_BALANCE_RESULT, onBalanceResult);
	}

	protected override void windowResLoadComplete()
	{
		base.windowResLoadComplete();
		UIAtlas atlas = SpriteAtlasManager.instance.getAtlas(200);
		NGUIComponentFactory.createSprite<UISprite>(base.gameObject, "background", atlas, "updateWin", new Vector3(0f, 0f, -2f), UIWidget.Pivot.Center, true);
		NGUIComponentFactory.createSprite<UISprite>(base.gameObject, "tips", atlas, "tips", new Vector3(0f, 70.59612f, -2f), UIWidget.Pivot.Center, true);
		m_lbBullet = NGUIComponentFactory.createLabel(base.gameObject, "lbBullet", GlobalFont.font, new Vector3(0f, 25f, -3f), 0, UIWidget.Pivot.Center, 20, 4294967040u, UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();
		m_lbGoldCoin = NGUIComponentFactory.createLabel(base.gameObject, "lbGoldCoin", GlobalFont.font, new Vector3(0f, -8f, -3f), 0, UIWidget.Pivot.Center, 20, 4294967040u, UILabel.Effect.None, 4282927176u, true).GetComponent<UILabel>();
		NGUIComponentFactory.createButton(base.gameObject, "confirmBtn", atlas, "confirmBtn", new Vector3(93f, 41f, 1f), new Vector3(0f, -60.58821f, -3f), true).AddComponent<ButtonBaseBehaviour_mono>().clickHander = delegate(GameObject target)
		{
			// Only a shown result can be closed; the fade-in is not cut short.
			if (BalanceState == Balance_E.BalFinished)
			{
				hide();
			}
		};
	}

	private void onBalanceResult(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		if (BalanceState != Balance_E.BalRequest)
		{
			Debug.LogWarning("balance result without a request; ignored");
			return;
		}
		m_bullet = pkg.reader.ReadInt32();
		m_goldCoin = pkg.reader.ReadInt32();
		BalanceState = Balance_E.BalReply;
		show();
	}

	protected override void onShow()
	{
		base.onShow();
		m_lbBullet.text = string.Format("结算代币: {0} 枚", m_bullet);
		m_lbGoldCoin.text = string.Format("获得金币: {0}", m_goldCoin);
	}

	protected override void onWindowShowAfter(ObjectFading fading)
	{
		base.onWindowShowAfter(fading);
		if (BalanceState == Balance_E.BalReply)
		{
			BalanceState = Balance_E.BalFinished;
		}
	}

	// Undoes what the request froze.
	protected override void onHide()
	{
		base.onHide();
		GameObject bulletContainer = GameObject.Find("bulletContainer");
		if (bulletContainer != null)
		{
			UnityUtils.SetRigidBodyIsKinematic(bulletContainer, false);
		}
		Com.PAUSE_STRIKE = false;
		if (GameKernalObjects.s_pullpar != null)
		{
			GameKernalObjects.s_pullpar.RestartPullar();
		}
		BalanceState = Balance_E.BalNone;
	}
}
