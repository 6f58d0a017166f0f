using UnityEngine;

// The processing of the items the pusher and the monsters drop; GUIManagerImpl_mono adds it, and no caller in the game's code asks
// it for anything yet (the drops reach their hints through SmallGameHintMgr and DropItemHintMgr).
public class DropProcessManager : MonoBehaviour
{
}
