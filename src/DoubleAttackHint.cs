// Shown for the double-attack bonus (DoubleAttack_5/_10) for as long as it lasts.
public class DoubleAttackHint : TimedSmallGameHint
{
	protected override string panelName
	{
		get { return "doubleAttackPanel"; }
	}

	protected override string spriteName
	{
		get { return "get_double attack"; }
	}
}
