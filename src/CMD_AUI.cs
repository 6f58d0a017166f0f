/*
 * Integer event codes and delegates for a UI event system. A dispatcher keys listeners by the int
 * event type and hands each AUIEvent to the listeners registered for that type.
 */
using UnityEngine;

public static class AUIEventType
{
    /// <summary>
    /// Mouse events use codes 1 to 9, and stage, button and animation events start at 100, so the
    /// two groups cannot collide.
    /// </summary>
    public const int MouseMove = 1;
    public const int MouseIn = 2;
    public const int MouseOut = 3;
    public const int MouseLeftDown = 4;
    public const int MouseLeftUp = 5;
    public const int MouseRightDown = 6;
    public const int MouseRightUp = 7;
	public const int MouseLeftDBClick = 8;
	public const int MouseRightDBClick = 9;

	public const int ButtonClicked = 100;
	public const int ScreenSizeChanged = 101;
	public const int AddedToStage = 102;
    public const int RemovedFromStage = 103;
    public const int AnimationEnd = 104;
    public const int AnimationPing = 105;
    public const int AnimationPong = 106;
};

public interface IAUIEventDispatcher
{
    void dispatchEvent(AUIEvent auiEvent);
    void addEventListener(int eventType, AUIEvent.AUIEventListener eventListener);
	void removeEventListener(int eventType, AUIEvent.AUIEventListener eventListener);
};

public delegate void onGameInitFinshed();

public delegate void onPlayGuideFinshed();
public enum AUIPivot
{
   TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight
};

public enum AUISpriteSheetMode
{
    Once, Loop, PingPong
};
