// The 2D side's view-state holder that IGameViewStateChangeListener names; nothing in the game keeps or changes a view state.
public class GameViewStateManager
{
}
