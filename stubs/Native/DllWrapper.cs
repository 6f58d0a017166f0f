// Stand-in for the native DLLs behind DllWrapper (Windows' user32 window calls, the UCI image codec, the bag-view DLL's
// constants), for running the game's scripts outside the engine and off Windows.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

public static class DllWrapper
{
	// Content codes of the bag-view DLL's showContent.
	public const int SICV_INVETORY = 0;
	public const int SICV_PRESENT_CENTER = 1;

	public delegate bool WNDENUMPROC(IntPtr hwnd, uint lParam);

	// The player's one window; there is no real window here.
	private static readonly IntPtr s_window = new IntPtr(1);

	public static IntPtr currentWindowHandle;

	// Calls proc for each top-level window (only this process's own); false when proc stopped the enumeration, as user32 does.
	public static bool EnumWindows(WNDENUMPROC proc, uint lParam)
	{
		return proc(s_window, lParam);
	}

	public static uint GetWindowThreadProcessId(IntPtr hwnd, out uint processId)
	{
		processId = hwnd == s_window ? (uint)Process.GetCurrentProcess().Id : 0u;
		return processId == 0 ? 0u : 1u;
	}

	// The codec is not here: nothing is decoded. Sizes come back 0 and the output pointer null, so the caller gets no bytes.
	public static int UCIDecode(byte[] src, int len, IntPtr outPtrPtr, ref int stride, ref int w, ref int h, ref int bpp)
	{
		stride = w = h = bpp = 0;
		if (outPtrPtr != IntPtr.Zero)
		{
			// The caller allocates 4 bytes for the pointer.
			Marshal.WriteInt32(outPtrPtr, 0);
		}
		return -1;
	}

	public static void UCIFree(IntPtr buffer)
	{
	}
}
