// Prop ids of weibo rewards, as Weibo.parseWeiboConfig names them.
public enum GAME_PROP
{
	GP_GREEN_STONE = 101,
	GP_YELLOW_STONE = 102,
	GP_FREE_SCRAPE_TICKET = 302,
}
