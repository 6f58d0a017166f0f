/*
 * Tests logic that needs neither the host nor the engine loop. They cover level lookup from two
 * inline XML documents (constraints and experience thresholds), a fixed-width GB2312 chat record
 * read from a stream, and GameStatics notifying all of its subscribers even when one of them
 * unsubscribes while being notified.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

public class CoreRulesTests
{
	static XmlDocument Xml(string text)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(text);
		return doc;
	}

	[Fact]
	public void LevelComesFromExpAtItsBoundary()
	{
		// The first document gives the per-level constraints and the second the experience
		// thresholds of 0, 100 and 300.
		LevelConstraint.instance.initliaze(Xml("<levels><level id='2' maxBulletType='3' effects='1' description='two'/></levels>"),
			Xml("<levels><level id='1' exp='0'/><level id='2' exp='100'/><level id='3' exp='300'/></levels>"));
		bool max;
		// 99 is below the threshold of 100, so it is level 1; exactly 100 is already level 2, so a
		// threshold counts as reached.
		Assert.Equal(1, LevelConstraint.instance.getLevelByExp(99));
		Assert.Equal(2, LevelConstraint.instance.getLevelByExp(100));
		// Level 2 spans 100 to 300; 200 is 100 into that 200-wide span, which gives 0.5.
		Assert.Equal(0.5f, LevelConstraint.instance.getPercentOfThisLevel(200, out max));
		Assert.False(max);
		Assert.Equal(100, LevelConstraint.instance.getExpDiffToNextLevel(200, out max));
		// 300 reaches the last level: there is no next level, so the difference is 0 and max is
		// set.
		Assert.Equal(0, LevelConstraint.instance.getExpDiffToNextLevel(300, out max));
		Assert.True(max);
		Assert.Equal(3, LevelConstraint.instance.getConstraint(2).maxBulletType);
	}

	[Fact]
	public void ChatMessageReadsFixedWidthGb2312Fields()
	{
		MemoryStream body = new MemoryStream();
		BinaryWriter w = new BinaryWriter(body);
		// Record layout: an int channel, then 32 bytes of name and 256 bytes of content, each
		// zero-padded, then a trailing int 7 as a marker.
		w.Write(3);
		byte[] name = MemoryUtil.gb2312encoding.GetBytes("玩家一");
		w.Write(name); w.Write(new byte[32 - name.Length]);
		byte[] text = MemoryUtil.gb2312encoding.GetBytes("你好");
		w.Write(text); w.Write(new byte[256 - text.Length]);
		w.Write(7);
		body.Position = 0;
		BinaryReader r = new BinaryReader(body);

		UserChatMessage msg = new UserChatMessage();
		msg.read(r);
		Assert.Equal(3, msg.channelType);
		Assert.Equal("玩家一", msg.senderName);
		Assert.Equal("你好", msg.content);
		// Reading the marker next proves that read consumed exactly 4 + 32 + 256 bytes.
		Assert.Equal(7, r.ReadInt32());
	}

	class Recorder : IGameInfoSubscriber
	{
		public List<GameInfoChangeTypeCode> codes = new List<GameInfoChangeTypeCode>();
		public bool leaveOnFirst;
		public void gameInfoChanged(int chairID, GameInfoChangeTypeCode typCode, object param = null)
		{
			codes.Add(typCode);
			if (leaveOnFirst)
			{
				// Unsubscribes during its own notification; the test checks that the other
				// subscriber is still told and that this one gets nothing further.
				GameStatics.instance.removeGameInfoSubscriber(this);
			}
		}
	}

	[Fact]
	public void GameStaticsTellsEverySubscriberEvenWhenOneLeavesInside()
	{
		Recorder leaving = new Recorder { leaveOnFirst = true };
		Recorder staying = new Recorder();
		GameStatics.instance.addGameInfoSubscriber(leaving);
		GameStatics.instance.addGameInfoSubscriber(staying);
		try
		{
			GlobalDef.tagUserData user = new GlobalDef.tagUserData { dwUserID = 42, wChairID = 1 };
			GameStatics.instance.mechairID = 1;
			GameStatics.instance.playerCome(user);
			// The synthesis data of the local player notifies through GameStatics on each change.
			new SyntheElementsData().GreenStoneNum = 5;

			Assert.Equal(new[] { GameInfoChangeTypeCode.PlayerCome }, leaving.codes);
			Assert.Equal(new[] { GameInfoChangeTypeCode.PlayerCome, GameInfoChangeTypeCode.SyntheSmelter }, staying.codes);
			// Same reference: playerCome stores the passed user object, and with mechairID 1 it is
			// the local player.
			Assert.Same(user, GameStatics.instance.getLocalPlayer().userData);
		}
		finally
		{
			GameStatics.instance.removeGameInfoSubscriber(staying);
			GameStatics.instance.playerLeave(42);
		}
	}
}
