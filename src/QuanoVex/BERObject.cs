/*
 * Parses BER-TLV bytes into a tree. Parse reads the tag, then the length, then that many value
 * bytes. For a constructed tag it parses the value bytes again as a run of child objects, each
 * with its own index. EncodeLength lets other code build length bytes.
 */
using System.Collections.Generic;

namespace QuanoVex
{
    /// <summary>
    /// One BER-TLV object: tag, length and value; a constructed object also holds its children.
    /// </summary>
    public class BERObject
    {
        public BERTag Tag { get; private set; }
        public BERLength Length { get; private set; }
        public CByte Data { get; private set; }
        public CByte RawValue { get; private set; }
        public List<BERObject> Children { get; private set; }

        /// <summary>
        /// Parses the object at the start of the data; bytes after it are ignored.
        /// </summary>
        public static BERObject Parse(CByte data)
        {
            int index = 0;
            return Parse(data, ref index);
        }

        private static BERObject Parse(CByte data, ref int index)
        {
            // start marks the tag's first byte so that RawValue can span tag, length and value.
            // With a one-byte tag, a one-byte length and a value length of 2, index goes from 0 to
            // 2 to 4, and RawValue covers bytes 0 to 3.
            int start = index;
            if (index >= data.Length)
                throw new BERException("Неверные данные BER-TLV. Ошибка получение заголовка объекта.");
            var obj = new BERObject { Tag = BERTag.Parse(data, ref index) };
            obj.Tag.Owner = obj;
            obj.Length = BERLength.Parse(data, ref index);
            if (index + obj.Length.Value > data.Length)
                throw new BERException("Неверные данные BER-TLV. Длина объекта больше длины исходных данных.");
            obj.Data = data.GetRange(index, obj.Length.Value);
            index += obj.Length.Value;
            obj.RawValue = data.GetRange(start, index - start);
            obj.Children = new List<BERObject>();
            if (obj.Tag.IsConstructed)
                for (int i = 0; i < obj.Data.Length; )
                    obj.Children.Add(Parse(obj.Data, ref i));
            return obj;
        }

        internal static CByte EncodeLength(int length)
        {
            return new BERLength { Value = length }.RawValue;
        }
    }
}
