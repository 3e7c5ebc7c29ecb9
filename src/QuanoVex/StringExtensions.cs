/*
 * Converts strings to bytes by code page, hex or Base64, and reads a bracketed text form of
 * BER-TLV. ReadObjects walks the text with a shared index and recurses for nested values. Each
 * finished object is encoded to bytes and parsed back with BERObject.Parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace QuanoVex
{
    /// <summary>
    /// String helpers: formatting, hex, code page and Base64 forms, and the "BER:" text of CByte.
    /// </summary>
    public static class StringExtensions
    {
        public static string FormatArgs(this string format, params object[] args)
        {
            return String.Format(format, args);
        }

        public static byte[] GetBytes(this string value, int codePage)
        {
            return Encoding.GetEncoding(codePage).GetBytes(value);
        }

        /// <summary>
        /// Hex digits in pairs; whitespace between them is allowed ("00 A4 04 0C").
        /// </summary>
        public static bool IsValidHexString(this string value)
        {
            // Whitespace is dropped first, so "00 A4" passes, while an empty or all-blank string
            // fails.
            string hex = StripSpaces(value);
            return hex.Length > 0 && hex.Length % 2 == 0 && hex.All(Uri.IsHexDigit);
        }

        public static byte[] FromHexString(this string value)
        {
            string hex = StripSpaces(value);
            // Integer halving means an odd last digit is not read, and a pair that isn't hex makes
            // Byte.Parse throw.
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = Byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
            return result;
        }

        public static byte[] FromBase64String(this string value)
        {
            return Convert.FromBase64String(value);
        }

        /// <summary>
        /// Reads objects written as {tag=value}, where the value is hex or, for a constructed
        /// tag, further objects: "{6F={84=A000}{A5={50=41}}}".
        /// </summary>
        public static List<BERObject> FromTLVDefinition(this string text, string open, string close, string assign)
        {
            int index = 0;
            var result = ReadObjects(text, ref index, open, close, assign);
            // ReadObjects stops at the first text that is not an opening marker, so anything left
            // over means the text was not made only of objects.
            if (index != text.Length)
                throw new BERException("Invalid BER-TLV structure.");
            return result;
        }

        private static List<BERObject> ReadObjects(string text, ref int index, string open, string close, string assign)
        {
            var result = new List<BERObject>();
            // Stops without consuming a closing marker; the caller of a nested read then checks
            // that marker.
            while (index < text.Length && String.CompareOrdinal(text, index, open, 0, open.Length) == 0)
            {
                index += open.Length;
                int eq = text.IndexOf(assign, index, StringComparison.Ordinal);
                if (eq < 0)
                    throw new BERException("Invalid BER-TLV structure.");
                CByte tag = text.Substring(index, eq - index).FromHexString();
                index = eq + assign.Length;
                CByte data;
                // A value that opens another object is constructed: the children's RawValue bytes,
                // tag and length included, are joined to form its data.
                if (String.CompareOrdinal(text, index, open, 0, open.Length) == 0)
                {
                    data = new CByte();
                    foreach (var child in ReadObjects(text, ref index, open, close, assign))
                        data.AddRange(child.RawValue);
                }
                else
                {
                    int end = text.IndexOf(close, index, StringComparison.Ordinal);
                    if (end < 0)
                        throw new BERException("Invalid BER-TLV structure.");
                    data = text.Substring(index, end - index).FromHexString();
                    // index is left on the closing marker for the check below.
                    index = end;
                }
                if (String.CompareOrdinal(text, index, close, 0, close.Length) != 0)
                    throw new BERException("Invalid BER-TLV structure.");
                index += close.Length;
                // For "{84=A000}" this parses the bytes 84, then EncodeLength(2), then A0 00.
                // Parsing the result back fills Children for a constructed tag.
                result.Add(BERObject.Parse(tag + BERObject.EncodeLength(data.Length) + data));
            }
            return result;
        }

        private static string StripSpaces(string value)
        {
            return new string(value.Where(c => !Char.IsWhiteSpace(c)).ToArray());
        }
    }
}
