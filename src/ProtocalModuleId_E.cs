// Protocol modules (main commands): user requests go to the game logic, 100.
public enum ProtocalModuleId_E
{
	PKM_USER = GlobalFrame.MDM_GF_GAME,
}
