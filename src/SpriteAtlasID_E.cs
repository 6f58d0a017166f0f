// Atlas ids of the forest party; the two animations are the preloaded 235 and 236 (ForestPartyResLoad).
public enum SpriteAtlasID_E
{
	ForestParty = 107,
	ForestPartyBonusAni = 235,
	ForestPartyCongAni = 236,
	Foundation = 200,
}
