using UnityEngine;

/// <summary>
/// Game-server packets of the frame group (MDM_GF_FRAME): the scene, chat and system messages.
/// </summary>
public class SocketFrameProcessor : GameMessageProcessor
{
	private const int NAME_LEN = 32;

	public SocketFrameProcessor(GameStatics gameStatics)
		: base(GlobalFrame.MDM_GF_FRAME, gameStatics)
	{
	}

	protected override void init()
	{
		m_processTable.Add(GlobalFrame.SUB_GF_SCENE, processScene);
		m_processTable.Add(GlobalFrame.SUB_GF_USER_CHAT, processUserChat);
		m_processTable.Add(GlobalFrame.SUB_GF_MESSAGE, processMessage);
		m_processTable.Add(GlobalFrame.SUB_GF_GIFT, processGift);
		m_processTable.Add(GlobalFrame.SUB_GF_GLOBAL_CHAT, processGlobalChat);
	}

	// The scene has come: the local player's chair is told, with its user data (subscribers read the param as tagUserData).
	// Its body starts with the room's cell score (int32; no layout for it is named anywhere, this one is chosen here),
	// which picks the pusher table that PrefabedScene builds, then the room's daily bullet allowance and what of it has
	// been bought today (int32 each; the buy window of the cell-score-10 room reads them).
	private void processScene(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		if (pkg.remaining >= 4)
		{
			m_gameStatics.cellScore = pkg.reader.ReadInt32();
		}
		if (pkg.remaining >= 8)
		{
			m_gameStatics.NotiveBulletMax = pkg.reader.ReadInt32();
			m_gameStatics.CurNotiveBullet = pkg.reader.ReadInt32();
		}
		m_gameStatics.sceneRecieved = true;
		PlayerInfo local = m_gameStatics.getLocalPlayer();
		m_gameStatics.invokePlayerInfoSubscribers(m_gameStatics.mechairID, GameInfoChangeTypeCode.InitSceneRecieved,
			local == null ? null : local.userData);
	}

	private void processUserChat(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		UserChatMessage message = new UserChatMessage();
		message.read(pkg.reader);
		m_gameStatics.invokePlayerInfoSubscribers(m_gameStatics.mechairID, GameInfoChangeTypeCode.ChatMessage, message);
	}

	// CMD_GF_Message: type, length, then that many bytes of text. The type's bits: SMT_GLOBAL goes to the notice marquee,
	// SMT_EJECT pops up a message box, SMT_CLOSE_GAME ends the game (once the box is confirmed, if there is one).
	private void processMessage(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalFrame.CMD_GF_Message message = new GlobalFrame.CMD_GF_Message();
		message.wMessageType = pkg.reader.ReadUInt16();
		message.wMessageLength = pkg.reader.ReadUInt16();
		message.szContent = MemoryUtil.readString(pkg.reader, System.Math.Min(message.wMessageLength, pkg.remaining));
		Debug.Log(string.Format("system message (type 0x{0:x}): {1}", message.wMessageType, message.szContent));

		bool closeGame = (message.wMessageType & GlobalFrame.SMT_CLOSE_GAME) != 0;
		if ((message.wMessageType & GlobalFrame.SMT_GLOBAL) != 0)
		{
			NoticeManager.instance.addNotice(message.szContent);
		}
		if ((message.wMessageType & GlobalFrame.SMT_EJECT) != 0)
		{
			GameKernalObjects.guiManager.showMessageBox("系统消息", message.szContent, NGUIMessageBox_mono.MessageBoxButtonMode.OK,
				delegate
				{
					if (closeGame)
					{
						GameLogicUtil.QuitGame(true);
					}
				}, "确定", null, null);
		}
		else if (closeGame)
		{
			GameLogicUtil.QuitGame(true);
		}
	}

	private void processGift(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalFrame.CMD_GF_Gift gift = new GlobalFrame.CMD_GF_Gift();
		gift.dwSendUserID = pkg.reader.ReadUInt32();
		gift.dwRcvUserID = pkg.reader.ReadUInt32();
		gift.wGiftID = pkg.reader.ReadUInt16();
		Debug.Log(string.Format("gift {0} from {1} to {2}", gift.wGiftID, gift.dwSendUserID, gift.dwRcvUserID));
	}

	// CMD_GF_GlobalChat: type, length, colour, the sender's nickname (NAME_LEN bytes), then length bytes of text.
	private void processGlobalChat(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
	{
		GlobalFrame.CMD_GF_GlobalChat chat = new GlobalFrame.CMD_GF_GlobalChat();
		chat.wMessageType = pkg.reader.ReadUInt16();
		chat.wChatLength = pkg.reader.ReadUInt16();
		chat.crFontColor = pkg.reader.ReadUInt32();
		chat.szSendUserNickName = MemoryUtil.readString(pkg.reader, NAME_LEN);
		chat.szChatMessage = MemoryUtil.readString(pkg.reader, System.Math.Min(chat.wChatLength, pkg.remaining));
		Debug.Log(string.Format("global chat from {0}: {1}", chat.szSendUserNickName, chat.szChatMessage));
	}
}
