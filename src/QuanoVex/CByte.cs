using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Diagnostics;


namespace QuanoVex
{
    /// <summary>
    /// Wraps a byte array with conversions from hex, text, Base64 and BER-TLV text. == compares
    /// contents as hex, and the debugger shows the hex too.
    /// </summary>
    [DebuggerDisplay("{DebugView}")]
    public class CByte : ISerializable
    {
        private byte[] _inner = null;

        /// <summary>
        /// Инициализирует новый экзекмпляр.
        /// </summary>
        public CByte()
        {
            _inner = new byte[0];
        }

        /// <summary>
        /// Инициализирует новый экзекмпляр.
        /// </summary>
        /// <param name="length">Длина массива.</param>
        /// <param name="filler">Символ заполнения массива.</param>
        public CByte(int length, byte filler)
        {
            _inner = new byte[length];
            this.Fill(0, length, filler);
        }

        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        /// <param name="inner">Массив байт.</param>
        public CByte(params byte[] inner)
        {
            // Keeps the passed array itself, not a copy, so changes made through either side are
            // shared. Null becomes empty.
            _inner = inner;
            if (_inner == null)
                _inner = new byte[0];
        }

        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        /// <param name="value">Строчное представление.</param>
        public CByte(string value)
        {
            // Null or empty input gives an empty array.
            if (String.IsNullOrEmpty(value))
            {
                _inner = new byte[0];
                return;
            }
            // Prefixes are matched case-insensitively in this order: BER:, S:, BASE64:, then plain
            // hex. Anything else is taken as code page 1251 text. Text that is also valid hex,
            // such as "CAFE", is read as hex unless it is prefixed with S:.
            if (value.ToUpper().StartsWith("BER:"))
            {
                // Line breaks, tabs and spaces are stripped before parsing, so they can be used
                // for layout.
                var ber = value.Replace(Environment.NewLine, "").Replace("\t", "").Replace(" ", "").Substring(4);
                int open_tags = ber.ToCharArray().Where(c => c == '{').Count();
                int close_tags = ber.ToCharArray().Where(c => c == '}').Count();
                // Only the brace counts are compared, not their nesting.
                if (open_tags == close_tags)
                {
                    var objs = ber.FromTLVDefinition("{", "}", "=");
                    _inner = new byte[0];
                    // The encoded objects are concatenated in order.
                    for (int i = 0; i < objs.Count; i++)
                        _inner = _inner.AddRange(objs[i].RawValue);
                }
                else
                    throw new BERException("Invalid BER-TLV structure.");
            }
            else
                if (value.ToUpper().StartsWith("S:"))
                    _inner = value.Substring(2).GetBytes(1251);
                else
                    if (value.ToUpper().StartsWith("BASE64:"))
                        _inner = value.Substring(7).FromBase64String();
                    else
                        if (value.IsValidHexString())
                            _inner = value.FromHexString();
                        else
                            _inner = value.GetBytes(1251);
            if (_inner == null)
                _inner = new byte[0];
        }

        /// <summary>
        /// Сериализация
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        #region Методы

        /// <summary>
        /// Получить диапазон бит.
        /// </summary>
        /// <param name="length">Длина диапазона</param>
        /// <param name="offset">Смещение диапазона от начала массива</param>
        public int GetBitRange(int offset, int length = 4)
        {
            // The bit offset splits into a byte index and a shift. Offset 12 starts at byte 1 and
            // shifts left by 4, which puts the wanted bits at the top of the 32-bit word; the top
            // length bits are returned.
            int index = offset / 8;
            int t_val = (int)_inner.FromArray<uint>(index, 4) << offset % 8;
            return t_val.GetBitRange(32 - length, 31);
        }

        /// <summary>
        /// Дополняет массив.
        /// </summary>
        /// <param name="count">Количество добавляемых элементов</param>
        /// <param name="value">Значение</param>
        public void PadRight(int count, byte value = 0)
        {
            var size = Length;
            // count is the new total length. Only the added tail, from the old length on, is
            // filled with value.
            _inner = _inner.PadRight(count);
            _inner.SetValueEx(size, count - size, value);
        }

        /// <summary>
        /// Разворачивает массив
        /// </summary>
        /// <returns>Новый экземпляр.</returns>
        public CByte Reverse()
        {
            // Returns a new instance; this one is unchanged.
            return _inner.Reverse<byte>().ToArray();
        }

        /// <summary>
        /// Заполняет массив слева.
        /// </summary>
        /// <param name="count">Количество добавляемых элементов</param>
        /// <param name="value">Значение</param>
        public void PadLeft(int count, byte value = 0)
        {
            var size = Length;
            // The fill covers the first count - size bytes, which are the added ones.
            _inner = _inner.PadLeft(count);
            _inner.SetValueEx(0, count - size, value);
        }

        /// <summary>
        /// Добавляет байт.
        /// </summary>
        /// <param name="value">Значение.</param>
        public void Add(byte value)
        {
            _inner = _inner.Add(value);
        }

        /// <summary>
        /// Добавляет набор байт.
        /// </summary>
        /// <param name="data">Данные.</param>
        public void AddRange(byte[] data)
        {
            _inner = _inner.AddRange(data);
        }

        /// <summary>
        /// Получить диапазон массива.
        /// </summary>
        /// <param name="index">Индекс первого элемента в диапазоне</param>
        /// <param name="length">Длина диапазона</param>
        public CByte GetRange(int index, int length)
        {
            return new CByte(_inner.GetRange(index, length));
        }

        public string ToHexString()
        {
            return _inner.ToHexString();
        }

        public string ToBase64String()
        {
            return _inner.ToBase64String();
        }

        #endregion

        #region Операторы


        /// <summary>
        /// Порциклическое объединение
        /// </summary>
        public static CByte operator |(CByte a, byte[] b)
        {
            return new CByte(a._inner.Or(b));
        }

        /// <summary>
        /// Порциклическое объединение
        /// </summary>
        public static CByte operator |(CByte a, CByte b)
        {
            return new CByte(a._inner.Or(b));
        }

        /// <summary>
        /// Порциклическое объединение
        /// </summary>
        public static CByte operator |(byte[] a, CByte b)
        {
            return new CByte(a.Or(b));
        }

        public static bool operator !=(CByte a, object b)
        {
            // Casting to object keeps these null checks from calling this operator again. Null
            // equals only null.
            if ((object)a == null && b != null) return true;
            if ((object)a != null && b == null) return true;
            if ((object)a == null && b == null) return false;

            if ((object)a != null && b != null)
            {
                // Contents are compared as hex text. A string operand is first parsed by the
                // string constructor, so the S:, BASE64: and hex forms all work. An operand of any
                // other type is unequal.
                if (b is CByte)
                    return a.ToHexString() != ((CByte)b).ToHexString();
                else if (b is byte[])
                    return a.ToHexString() != ((byte[])b).ToHexString();
                else if (b is string)
                    return a.ToHexString() != new CByte(b.ToString()).ToHexString();
            }
            return true;
        }

        public static bool operator ==(CByte a, object b)
        {
            if ((object)a == null && b != null) return false;
            if ((object)a != null && b == null) return false;
            if ((object)a == null && b == null) return true;

            if ((object)a != null && b != null)
            {
                if (b is CByte)
                    return a.ToHexString() == ((CByte)b).ToHexString();
                else if (b is byte[])
                    return a.ToHexString() == ((byte[])b).ToHexString();
                else if (b is string)
                    return a.ToHexString() == new CByte(b.ToString()).ToHexString();
            }
            return false;
        }

        public static CByte operator +(CByte a, byte[] b)
        {
            // a[0, a.Count] copies, so a is left unchanged. (CByte)0 goes through the int
            // conversion and gives an empty array.
            CByte tmp = a.Count > 0 ? a[0, a.Count] : (CByte)0;
            tmp.AddRange(b);
            return tmp;
        }

        public static CByte operator +(byte[] a, CByte b)
        {
            return new CByte(a.AddRange(b));
        }

        public static CByte operator +(CByte a, CByte b)
        {
            CByte tmp = a.Count > 0 ? a[0, a.Count] : (CByte)0;
            tmp.AddRange(b);
            return tmp;
        }

        public static CByte operator ^(CByte a, byte[] b)
        {
            return new CByte(a._inner.Xor(b));
        }

        public static CByte operator ^(CByte a, CByte b)
        {
            return new CByte(a._inner.Xor(b));
        }

        public static CByte operator ^(byte[] a, CByte b)
        {
            return new CByte(a.Xor(b));
        }

        /// <summary>
        /// An int gives that many zero bytes, not one byte holding the value: CByte x = 3 is 00 00
        /// 00.
        /// </summary>
        public static implicit operator CByte(int value)
        {
            return new CByte(new byte[value]);
        }

        public static implicit operator CByte(byte[] value)
        {
            return new CByte(value);
        }

        public static implicit operator CByte(string value)
        {
            return new CByte(value);
        }

        public static implicit operator string(CByte value)
        {
            // Throws on null.
            return value.ToHexString();
        }

        public static implicit operator byte[](CByte value)
        {
            // Hands out the inner array, not a copy; null stays null.
            return value != null ? value._inner : null;
        }

        public static implicit operator List<byte>(CByte value)
        {
            return value._inner.ToList();
        }

        #endregion

        /// <summary>
        /// Обнуляет массив.
        /// </summary>
        public void Clear()
        {
            _inner = new byte[0];
        }


        /// <summary>
        /// Возвращает значение, показывающее, является ли этот экземпляр таким же, как указанный объект.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // Array hash codes follow identity, not contents. Two instances over equal bytes in
            // separate arrays are normally unequal here, while == compares contents.
            if (obj is byte[])
            {
                return GetHashCode() == ((byte[])obj).GetHashCode();
            }
            else
                if (obj is CByte)
                {
                    return GetHashCode() == ((CByte)obj).GetHashCode();
                }
                else
                    return false;
        }

        /// <summary>
        /// Заполняет массив символов определенным значением.
        /// </summary>
        /// <param name="index">Индекс первого элемента в диапазоне</param>
        /// <param name="length">Длина диапазона</param>
        /// <param name="value">Значение заполнителя.</param>
        public void Fill(int index, int length, byte value)
        {
            // Stops at the end of the array, so an overlong length is cut short instead of
            // throwing.
            for (int i = index; i < index + length && i < _inner.Length; i++)
            {
                _inner[i] = value;
            }
        }

        /// <summary>
        /// Заполняет массив символов определенным значением.
        /// </summary>
        /// <param name="value">Значение заполнителя.</param>
        public void Fill(byte value)
        {
            for (int i = 0; i < _inner.Length; i++)
            {
                _inner[i] = value;
            }
        }

        /// <summary>
        /// Возвращает хэш-код этого объекта.
        /// </summary>
        public override int GetHashCode()
        {
            return _inner.GetHashCode();
        }

        /// <summary>
        /// Возвращает строку по заданной кодировке
        /// </summary>
        public string ToString(Encoding encoding)
        {
            return encoding.GetString(this);
        }

        /// <summary>
        /// Возвращает строку по заданной кодировке из подмассива
        /// </summary>
        /// <param name="encoding">Кодировка</param>
        /// <param name="offset">Смещение</param>
        /// <param name="length">Длина</param>
        public string ToString(Encoding encoding, int offset, int length)
        {
            return encoding.GetString(this[offset, length]);
        }

        /// <summary>
        /// Переопределяет представление массива.
        /// </summary>
        public override string ToString()
        {
            return (string)this;
        }

        /// <summary>
        /// Получает или устанавливает отдельный элемент массива.
        /// </summary>
        /// <param name="index">Индекс</param>
        public byte this[int index]
        {
            get { return _inner[index]; }
            set { _inner[index] = value; }
        }

        /// <summary>
        /// Получает или устанавливает отдельный подмассив.
        /// </summary>
        /// <param name="index">Индекс первого элемента в диапазоне</param>
        /// <param name="length">Длина диапазона</param>
        public CByte this[int index = 0, int length = 0]
        {
            // Both parameters default to 0, so using the indexer without them asks for a range of
            // length 0.
            get { return _inner.GetRange(index, length); }
            set { _inner.SetRange(index, value); }
        }

        /// <summary>
        /// Возвращает список на основе массива.
        /// </summary>
        public List<byte> ToList()
        {
            return _inner != null ? _inner.ToList() : new List<byte>();
        }

        /// <summary>
        /// Возвращает массив на основе текущего экземпляра.
        /// </summary>
        public byte[] ToArray()
        {
            // Returns the inner array itself; writes to it change this instance.
            return _inner;
        }

        /// <summary>
        /// Возвращает длину массива.
        /// </summary>
        public int Length
        {
            get { return _inner != null ? _inner.Length : 0; }
        }

        /// <summary>
        /// Возвращает количество элементов в массиве.
        /// </summary>
        public int Count
        {
            get { return _inner != null ? _inner.Length : 0; }
        }

        #region Internal

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string DebugView { get { return ToHexString(); } }

        #endregion
    }
}
