using UnityEngine;

// The roulette that carries the monsters, each at its slot; a scene object, registered as
// GameKernalObjects.s_zombieRoulette. The monsters are its children.
public class ZombieRoulette : MonoBehaviour
{
	public delegate void MonsterDied(int typeId);

	// Told the MonsterType value of each monster that dies.
	public static MonsterDied onMonsterDied;

	private void Awake()
	{
		GameKernalObjects.s_zombieRoulette = this;
	}

	private void OnDestroy()
	{
		if (GameKernalObjects.s_zombieRoulette == this)
		{
			GameKernalObjects.s_zombieRoulette = null;
		}
	}

	// Shows or hides the roulette with its monsters (hidden during the forest party).
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	// The living monster at that slot; null when the slot is empty or the roulette hidden.
	public MonsterBaseBehaviour_mono GetMonsterBySlot(int slot)
	{
		foreach (MonsterBaseBehaviour_mono monster in GetComponentsInChildren<MonsterBaseBehaviour_mono>())
		{
			if (monster.Slot == slot && monster.isAlive)
			{
				return monster;
			}
		}
		return null;
	}
}
