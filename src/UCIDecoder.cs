/*
 * Decodes image bytes through the native DllWrapper.UCIDecode and copies the result into a managed
 * array. The caller passes a UCIDecoderParam, which the native call fills with width, height, bits
 * per pixel and stride. The copied length is stride times height. The pointer slot and the native
 * buffer are both freed after the copy.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

public class UCIDecoder : IResourceDecoder {

    static readonly UCIDecoder c_instance;
    static readonly byte[] c_staticLocker;

    public class UCIDecoderParam 
    {
        public int w;
        public int h;
        public int bpp;
        public int stride;
    }

    UCIDecoder()
    {

    }

    static UCIDecoder() 
    {
        c_staticLocker = new byte[0];
        if (c_instance == null)
        {
            lock (c_staticLocker)
            {
                if (c_instance == null)
                {
                    c_instance = new UCIDecoder();
                }
            }
        }
    }

    public static UCIDecoder instance
    {
        get
        {
            return c_instance;
        }
    }

    public byte[] decode(byte[] rawBytes, object param)
    {
        byte[] decodeBytes = null;
        // param must be a UCIDecoderParam; any other type throws InvalidCastException.
        UCIDecoderParam decodeParam = (UCIDecoderParam)param;

        // One pointer-sized block receives the pointer to the native output buffer.
        IntPtr buf1 = Marshal.AllocHGlobal(IntPtr.Size);
		DllWrapper.UCIDecode(rawBytes, rawBytes.Length, buf1, ref decodeParam.stride, ref decodeParam.w, ref decodeParam.h, ref decodeParam.bpp);
        // Reads the address that the native call wrote into the slot, which is the start of the
        // decoded pixels.
        IntPtr buf2 = Marshal.ReadIntPtr(buf1);

        // Stride 1024 and height 256 give 262144 bytes; a product of zero or less returns null.
        int len = decodeParam.stride * decodeParam.h;
        if (len > 0) {
            decodeBytes = new byte[len];
            Marshal.Copy(buf2, decodeBytes, 0, len);
        }
        
        // Both frees come after the copy, so the returned array does not refer to native memory.
        Marshal.FreeHGlobal(buf1);
        DllWrapper.UCIFree(buf2);

        return decodeBytes;
	}
}
