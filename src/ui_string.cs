// i18n string ids of the player detail tip; new, in the free range 4-18 of the i18n config.
public enum ui_string : uint
{
	STR_LEVEL_PERMISSION = 4,
	STR_EXP_DIFF_TO_NEXT_LEVEL = 5,
	STR_HORNOR = 6,
}
