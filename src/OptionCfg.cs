// The client's display options.
public class OptionCfg
{
	private static readonly OptionCfg s_instance = new OptionCfg();

	public static OptionCfg instance
	{
		get { return s_instance; }
	}

	// Windowed 1024x702 unless full screen is chosen.
	public ScreenMode_E CurScreenMode { get; set; }
}
