using System;
using UnityEngine;

// Owns the three weapons: builds them once the game has started and the local player is known, switches between them
// and runs them each frame. It is a component so that Unity's Update drives it; the weapon API is static.
public class WeaponManager : MonoBehaviour
{
	private static WeaponManager s_instance;

	private IWeapon[] m_weapons;
	private IWeapon m_current;

	// Set while manual firing is blocked (stop-fire notice, forest party, auto attack).
	public static bool StopFire { get; set; }

	private void Awake()
	{
		s_instance = this;
		StopFire = false;
	}

	private void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	// The normal weapon needs the scene, the bullet config and the local player, so the weapons are built on the
	// first frame after the game's start-up finished with a local player seated.
	private void Update()
	{
		if (m_weapons == null)
		{
			if (!GameStatics.instance.gameInitFinsh || GameStatics.instance.getLocalPlayer() == null)
			{
				return;
			}
			build();
		}
		// Every weapon is run; only the active (current) one does anything.
		foreach (IWeapon weapon in m_weapons)
		{
			weapon.OnUpdate();
		}
	}

	private void build()
	{
		m_weapons = new IWeapon[(int)Weapon_E.TYPE_CNT];
		m_weapons[(int)Weapon_E.NORMAL_WEAPON] = new NormalWeapon();
		m_weapons[(int)Weapon_E.SUPER_CANNON] = new SuperCannon();
		m_weapons[(int)Weapon_E.SUPER_LASER_CANNON] = new SuperLaserCannon();
		m_current = m_weapons[(int)Weapon_E.NORMAL_WEAPON];
		foreach (IWeapon weapon in m_weapons)
		{
			// One weapon whose prefab is missing must not take the others down.
			try
			{
				weapon.Initialize();
				weapon.SetActive(weapon == m_current);
			}
			catch (Exception e)
			{
				Debug.LogError("WeaponManager: " + weapon.GetWeaponType() + " failed to initialize: " + e);
			}
		}
		m_current.OnEnter();
	}

	public static Weapon_E GetCurWeapon()
	{
		if (s_instance == null || s_instance.m_current == null)
		{
			return Weapon_E.NORMAL_WEAPON;
		}
		return s_instance.m_current.GetWeaponType();
	}

	// The normal weapon, which carries the double and auto attacks; null until the weapons are built.
	public static NormalWeapon GetNormalWeapon()
	{
		if (s_instance == null || s_instance.m_weapons == null)
		{
			return null;
		}
		return (NormalWeapon)s_instance.m_weapons[(int)Weapon_E.NORMAL_WEAPON];
	}

	// The current weapon leaves and the new one enters; a change to the weapon already in use is ignored.
	public static void ChangeWeapon(Weapon_E type)
	{
		if (s_instance == null || s_instance.m_weapons == null)
		{
			Debug.LogWarning("WeaponManager: weapons not built, cannot change to " + type);
			return;
		}
		IWeapon next = s_instance.m_weapons[(int)type];
		IWeapon current = s_instance.m_current;
		if (next == current)
		{
			return;
		}
		current.OnExit();
		current.SetActive(false);
		s_instance.m_current = next;
		next.SetActive(true);
		next.OnEnter();
	}
}
