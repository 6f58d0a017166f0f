// Platform type passed to the bag-view DLL's initDll.
public enum ResConfig
{
	PT_ANDROID_PHONE = 0,
}
