using System.IO;

namespace GlobalDef
{
	// A user's data as the host sends it (IPC_SUB_USER_COME): 88 bytes, little-endian, C layout.
	public class tagUserData : IIPCPackage
	{
		public uint dwUserID;							//用户标识
		public ushort wChairID;							//椅子号码
		public string szName;							//用户帐号
		public string szNickName;						//用户昵称
		public int lGoldCoin;							//金币
		public int lCrystal;							//水晶
		public double dbKCoin;							//K币

		public IPCPackageWritter toPackageWritter(ushort ipcMainCmd, ushort ipcSubCmd)
		{
			return null;
		}

		public void readFrom(IPCPackageReader pkg)
		{
			BinaryReader r = pkg.reader;
			// Fields are read in C layout order. A size change here shifts every later field.
			dwUserID = r.ReadUInt32();
			wChairID = r.ReadUInt16();
			r.ReadUInt16();//AlignBit: names start at offset 8
			// Each name is fixed at 32 bytes. szName sits at 8 and szNickName at 40. Gold is at
			// 72, crystal at 76 and K coins at 80, which gives 88 bytes.
			szName = MemoryUtil.readString(r, 32);
			szNickName = MemoryUtil.readString(r, 32);
			lGoldCoin = r.ReadInt32();
			lCrystal = r.ReadInt32();
			dbKCoin = r.ReadDouble();
		}

		public override string ToString()
		{
			return string.Format("[tagUserData id={0}, chair={1}, name={2}, nick={3}, gold={4}, crystal={5}, kcoin={6}]",
				dwUserID, wChairID, szName, szNickName, lGoldCoin, lCrystal, dbKCoin);
		}
	}
}
