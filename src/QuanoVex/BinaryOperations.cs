/*
 * Extension helpers that read a value type out of a byte array by copying into a pinned buffer and
 * marshalling it, test and set single bits, and extract or replace inclusive bit ranges through
 * one shared mask. The byte overloads widen to int and reuse the int versions.
 */
using System;
using System.Runtime.InteropServices;

namespace QuanoVex
{
    /// <summary>
    /// Bit and byte helpers. Bit ranges are inclusive: (0, 6) is seven bits, bit 0 the lowest.
    /// </summary>
    public static class BinaryOperations
    {
        /// <summary>
        /// Reads a value type from length bytes at index, in the machine's byte order (little-endian).
        /// </summary>
        public static T FromArray<T>(this byte[] data, int index, int length) where T : struct
        {
            // The buffer is at least the size of T, so a short read is zero-padded: length 2 for
            // an int gives a four-byte buffer.
            byte[] buffer = new byte[Math.Max(Marshal.SizeOf(typeof(T)), length)];
            Array.Copy(data, index, buffer, 0, Math.Min(length, data.Length - index));
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                // Freed in finally so the pin is released even when marshalling throws.
                handle.Free();
            }
        }

        public static bool GetBitState(this byte value, int bit)
        {
            return (value >> bit & 1) != 0;
        }

        public static byte SetBitState(this byte value, int bit, bool state)
        {
            return (byte)(state ? value | 1 << bit : value & ~(1 << bit));
        }

        public static int GetBitRange(this byte value, int from, int to)
        {
            return GetBitRange((int)value, from, to);
        }

        public static int GetBitRange(this int value, int from, int to)
        {
            // The unsigned shift keeps sign bits out: GetBitRange(-1, 28, 31) gives 15.
            return (int)(((uint)value >> from) & Mask(to - from + 1));
        }

        public static byte SetBitRange(this byte value, int from, int to, int bits)
        {
            return (byte)SetBitRange((int)value, from, to, bits);
        }

        public static int SetBitRange(this int value, int from, int to, int bits)
        {
            uint mask = Mask(to - from + 1) << from;
            // Bits beyond the range are dropped: SetBitRange(0, 4, 5, 7) gives 0x30.
            return (int)(((uint)value & ~mask) | (((uint)bits << from) & mask));
        }

        /// <summary>
        /// Length in bits of the significant bytes: 0x7F gives 8, 0x100 gives 16.
        /// </summary>
        public static int GetBitLength(this int value)
        {
            // Going through uint makes a negative value count 32 bits rather than 64.
            return GetBitLength((uint)value);
        }

        public static int GetBitLength(this ulong value)
        {
            int bits = 0;
            for (; value != 0; value >>= 8)
                bits += 8;
            return bits;
        }

        private static uint Mask(int count)
        {
            // A count of 32 is handled apart because C# masks a uint shift count to five bits, so
            // 1u << 32 would be 1.
            return count >= 32 ? uint.MaxValue : (1u << count) - 1;
        }
    }
}
