// Protocol commands under ProtocalModuleId_E.PKM_USER; the synthesis request is new (1100).
public enum ProtocalCommand_E
{
	PTC_PKG_LIV_USERSYNTHE = 1100,
}
