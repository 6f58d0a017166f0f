// Window ids by name (the others are literals 1000-1016, 2031); the weibo share window is new.
public enum WINDOW_ID
{
	WID_WEIBO_SHARE = 1017,
}
