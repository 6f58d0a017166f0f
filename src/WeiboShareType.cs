// Weibo share types (Weibo.type, the reward factor): 3 room jackpot win, 4 jackpot percentage win.
public static class WeiboShareType
{
	public const int Hundsel_Free = 3;
	public const int Hundsel_More = 4;
}
