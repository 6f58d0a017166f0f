// Prefab ids of the weapons; new, distinct from the prefab ids named elsewhere.
public static class GAME_PREFAB
{
	public const int WEAPON_SUPER_CANNON = 301;
	public const int WEAPON_CANNON_BALL = 302;
	public const int WEAPON_SUPER_LASER_CANNON = 303;
}
