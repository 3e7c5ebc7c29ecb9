/*
 * Helpers for slicing, padding, filling, appending, combining and printing byte arrays.
 */
using System;
using System.Linq;

namespace QuanoVex
{
    /// <summary>
    /// Byte array helpers used by CByte; each returns a new array, except SetRange and SetValueEx,
    /// which write into the given one.
    /// </summary>
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Array.Copy throws an ArgumentException when index plus length runs past the end of the
        /// array.
        /// </summary>
        public static byte[] GetRange(this byte[] array, int index, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(array, index, result, 0, length);
            return result;
        }

        public static void SetRange(this byte[] array, int index, byte[] value)
        {
            Array.Copy(value, 0, array, index, value.Length);
        }

        /// <summary>
        /// Never shortens: a length below the array's own gives a copy of the same size. New bytes
        /// are zeros at the end.
        /// </summary>
        public static byte[] PadRight(this byte[] array, int length)
        {
            byte[] result = new byte[Math.Max(length, array.Length)];
            Array.Copy(array, result, array.Length);
            return result;
        }

        /// <summary>
        /// Keeps the bytes at the end: {01, 02} padded to 4 gives {00, 00, 01, 02}.
        /// </summary>
        public static byte[] PadLeft(this byte[] array, int length)
        {
            byte[] result = new byte[Math.Max(length, array.Length)];
            Array.Copy(array, 0, result, result.Length - array.Length, array.Length);
            return result;
        }

        /// <summary>
        /// Writes at most length bytes and stops at the array's end, so an overlong length does not
        /// throw.
        /// </summary>
        public static void SetValueEx(this byte[] array, int index, int length, byte value)
        {
            for (int i = index; i < index + length && i < array.Length; i++)
                array[i] = value;
        }

        public static byte[] Add(this byte[] array, byte value)
        {
            return array.AddRange(new byte[] { value });
        }

        /// <summary>
        /// A null data appends nothing and still returns a new copy.
        /// </summary>
        public static byte[] AddRange(this byte[] array, byte[] data)
        {
            return array.Concat(data ?? new byte[0]).ToArray();
        }

        /// <summary>
        /// XORs byte by byte over the shorter length.
        /// </summary>
        public static byte[] Xor(this byte[] a, byte[] b)
        {
            // {01, 02, 03} with {03} gives {02}; the extra bytes of the longer array are dropped.
            byte[] result = new byte[Math.Min(a.Length, b.Length)];
            for (int i = 0; i < result.Length; i++)
                result[i] = (byte)(a[i] ^ b[i]);
            return result;
        }

        /// <summary>
        /// ORs byte by byte over the shorter length.
        /// </summary>
        public static byte[] Or(this byte[] a, byte[] b)
        {
            byte[] result = new byte[Math.Min(a.Length, b.Length)];
            for (int i = 0; i < result.Length; i++)
                result[i] = (byte)(a[i] | b[i]);
            return result;
        }

        /// <summary>
        /// BitConverter gives "0A-FF"; removing the dashes leaves "0AFF" in upper case.
        /// </summary>
        public static string ToHexString(this byte[] array)
        {
            return BitConverter.ToString(array).Replace("-", "");
        }

        public static string ToBase64String(this byte[] array)
        {
            return Convert.ToBase64String(array);
        }
    }
}
