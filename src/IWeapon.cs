/*
 * Base weapon with no-op lifecycle hooks for subclasses to override; m_fireEnd holds an optional
 * callback a weapon may invoke when its firing ends.
 */
using UnityEngine;

public class IWeapon
{
    public delegate void FireEnd();

    protected bool m_isActive = false;

    public FireEnd m_fireEnd = null;

    public virtual Weapon_E GetWeaponType() { return Weapon_E.NORMAL_WEAPON; }

    public virtual void Initialize() {}

    public virtual void OnEnter() { }

    public virtual void OnUpdate() { }

    public virtual void SetActive ( bool isActive ) { m_isActive = isActive; }

    public virtual void OnExit() { }
}
