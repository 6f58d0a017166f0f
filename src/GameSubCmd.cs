// Sub commands under AssemblyType.Bussiness; the diamond fusion request is new (1600).
public enum GameSubCmd
{
	SubCmdDiamondFusionReq = 1600,
}
