/*
 * Copies a struct into a new byte array of its marshaled size, or builds a struct from such bytes.
 * Each direction pins the array and lets Marshal convert through its address.
 */
using System;
using System.Runtime.InteropServices;

namespace PokerUtil
{
    /// <summary>
    /// Marshals structs to and from raw bytes in their fixed layout.
    /// </summary>
    public static class XConvert
    {
        public static byte[] ToByte(object o)
        {
            byte[] ret = new byte[Marshal.SizeOf(o.GetType())];
            GCHandle handle = GCHandle.Alloc(ret, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(o, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                // The handle is freed in finally, so the array is unpinned even if marshaling
                // throws.
                handle.Free();
            }
            return ret;
        }

        public static T ToObject<T>(byte[] data)
        {
            byte[] buf = new byte[Marshal.SizeOf(typeof(T))];
            // Shorter input is zero-padded and longer input is cut to the struct size; for
            // example, 3 bytes read into an 8-byte struct leave the last 5 bytes zero.
            Array.Copy(data, buf, Math.Min(data.Length, buf.Length));
            GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
