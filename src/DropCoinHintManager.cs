using UnityEngine;

// The hints of coins dropping into the player's tray; GUIManagerImpl_mono adds it beside the other hint managers, and no caller in
// the game's code asks it for anything yet.
public class DropCoinHintManager : MonoBehaviour
{
}
