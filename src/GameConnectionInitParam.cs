using System;

/// <summary>
/// What GameConnectionBase creates: the IRemoteConnection class, its type and its parameters.
/// </summary>
public class GameConnectionInitParam
{
	public readonly Type connectionClass;
	public readonly RemoteConnectionType connectionType;
	public readonly RemoteConnectionParam param;

	public GameConnectionInitParam(Type connectionClass, RemoteConnectionType connectionType, RemoteConnectionParam param)
	{
		this.connectionClass = connectionClass;
		this.connectionType = connectionType;
		this.param = param;
	}
}
