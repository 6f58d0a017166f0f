// Label colours as 0xAARRGGBB, cast to uint for NGUIComponentFactory.createLabel.
public enum UiColor : uint
{
	white = 0xFFFFFFFF,
	yellow = 0xFFFFFF00,
	black = 0xFF000000,
}
