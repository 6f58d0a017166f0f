// Shown for the auto-attack bonus (AutoAttack_10/_30) for the time the weapon asks.
public class AutoAttackHint : TimedSmallGameHint
{
	protected override string panelName
	{
		get { return "autoAttackPanel"; }
	}

	protected override string spriteName
	{
		get { return "get_auto attack"; }
	}
}
