// AUI constants: DEFAULT_INDEX is the frame index a sprite sheet plays from by default (its first).
public enum AUI_CONST
{
	DEFAULT_INDEX = 0,
}
