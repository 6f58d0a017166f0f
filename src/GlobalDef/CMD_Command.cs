namespace GlobalDef
{
	// The command head of a relayed server packet: main and sub command, 4 bytes.
	public class CMD_Command
	{
		public ushort wMainCmdID;						//主命令码
		public ushort wSubCmdID;						//子命令码

		public void readFrom(IPCPackageReader pkg)
		{
			wMainCmdID = pkg.reader.ReadUInt16();
			wSubCmdID = pkg.reader.ReadUInt16();
		}
	}
}
