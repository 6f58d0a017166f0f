/// <summary>
/// Game-server packets of the game group (MDM_GF_GAME); the features add their handlers here (init or setHandler).
/// </summary>
public class SocketGameProcessor : GameMessageProcessor
{
	public SocketGameProcessor(GameStatics gameStatics)
		: base(GlobalFrame.MDM_GF_GAME, gameStatics)
	{
	}
}
