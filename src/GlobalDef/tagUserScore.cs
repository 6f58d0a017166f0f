namespace GlobalDef
{
	// A user's score block (16 bytes, 8-aligned because of the double), read inside IPC_UserScore.
	public class tagUserScore
	{
		public int lGoldCoin;							//金币
		public int lCrystal;							//水晶
		public double dKCoin;							//K币

		public void readFrom(IPCPackageReader pkg)
		{
			System.IO.BinaryReader r = pkg.reader;
			lGoldCoin = r.ReadInt32();
			lCrystal = r.ReadInt32();
			dKCoin = r.ReadDouble();
		}

		public override string ToString()
		{
			return string.Format("[gold={0}, crystal={1}, kcoin={2}]", lGoldCoin, lCrystal, dKCoin);
		}
	}
}
