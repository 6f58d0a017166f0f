using UnityEngine;

// Base of the game's behaviours: hands each the game state, the atlases, the connection and its transform.
public class GameBehaviour : MonoBehaviour
{
	protected GameStatics m_gameStatistic;
	protected SpriteAtlasManager m_atlasManager;
	protected IRemoteConnection m_remoteConnection;
	protected Transform m_transform;

	protected virtual void Awake()
	{
		m_gameStatistic = GameStatics.instance;
		m_atlasManager = SpriteAtlasManager.instance;
		m_remoteConnection = GameKernalObjects.remoteConnection;
		m_transform = transform;
	}

	// The text of that id, formatted with args when there are any.
	protected string getResString(uint id, params object[] args)
	{
		string text = I18NReposite.instance.getResString(id);
		return args.Length == 0 ? text : string.Format(text, args);
	}
}
