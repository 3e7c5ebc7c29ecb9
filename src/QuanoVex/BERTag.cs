/*
 * Holds one BER-TLV tag header as raw bytes in RawValue. The header can be parsed from a buffer at
 * a caller-owned index, built from explicit bytes, or left as a default. The class, constructed
 * and tag-number properties read and write bit fields of RawValue directly. PackedValue folds the
 * header bytes into one big-endian number, which BitLength and the constructed getter use.
 */
namespace QuanoVex
{
    //Working with BER-TLV
    public class BERTag
    {
        /// <summary>
        /// Start of the header in the buffer it was parsed from; stays -1 for tags that were not
        /// parsed.
        /// </summary>
        private int _offset = -1;

        /// <summary>
        /// Under BER bit layout the single byte 0x01 is universal class, primitive, tag number 1.
        /// </summary>
        public BERTag() { RawValue = new byte[] { 1 }; }

        public BERTag(CByte explicit_value) { RawValue = explicit_value; }

        protected BERTag(CByte raw_data, ref int index)
        {
            _offset = index;
            int i = 1;
            // Low five bits all set (31) is the BER long-form marker, meaning tag-number bytes
            // follow.
            bool more = raw_data[index].GetBitRange(0, 4) == 31;
            while (more && i <= 8)
            {
                // Throws rather than read past the buffer when the long form is cut off.
                if (index + i >= raw_data.Length)
                    throw new BERException("Неверные данные BER-TLV. Ошибка получение заголовка объекта.");
                // In long form, bit 7 of each following byte says whether another byte comes after
                // it.
                more = raw_data[index + i].GetBitState(7);
                i++;
            }
            RawValue = raw_data.GetRange(index, i);
            // Moves the caller's index past the header so the next read, the length, starts in the
            // right place.
            index += i;
        }

        public static implicit operator BERTag(CByte data)
        {
            int index = 0;
            // Parses from the start of data; any bytes after the header are ignored.
            return BERTag.Parse(data, ref index);
        }

        public static BERTag Parse(CByte raw_data, ref int index)
        {
            return new BERTag(raw_data, ref index);
        }

        public override string ToString()
        {
            return RawValue.ToHexString();
        }
        //Тип тэга (бит)
        public BERTagType Type
        {
            set { RawValue[0] = RawValue[0].SetBitRange(6, 7, (int)value); }
            get { return (BERTagType)RawValue[0].GetBitRange(6, 7); }
        }

        //Конструкция (бит)
        public bool IsConstructed
        {
            set { RawValue[0] = RawValue[0].SetBitState(5, value); }
            get { return (PackedValue >> BitLength - 8 & 0x20) != 0; }
        }

        //Битовая длина идентификатора
        public int BitLength
        {
            get { return PackedValue.GetBitLength(); }
        }

        //Значение идентификатора
        public int Identifier
        {
            get
            {
                // Long form joins the low 7 bits of each byte after the first, most significant
                // first. For example, 1F 81 01 gives 1, then (1 << 7) | 1 = 129.
                if (RawValue.Length > 1)
                {
                    int pack = 0;
                    for (int i = 1; i < RawValue.Length; i++)
                        pack = i > 1 ?
                                pack << 7 | RawValue[i].GetBitRange(0, 6) :
                                RawValue[i].GetBitRange(0, 6);
                    return pack;
                }
                else
                    if (RawValue.Length == 1)
                        return RawValue[0].GetBitRange(0, 4);
                // An empty RawValue yields -1.
                return -1;
            }
            set
            {
                // The class and constructed bits are saved first because both branches replace
                // RawValue and lose them.
                var type = Type;
                var constructed = IsConstructed;
                if (value > 30)
                {
                    var bit_len = value.GetBitLength();
                    if ((value >> bit_len - 1) > 0)
                        bit_len += 8;
                    var data = (CByte)new byte[1 + bit_len / 8];
                    int k = 0;
                    // Fills the array from the last byte backward, 7 bits of the value per byte.
                    // Every byte except the last gets bit 7 set as a continuation flag.
                    for (int i = data.Length - 1; i > 0; i--)
                    {
                        data[i] = (byte)value.GetBitRange(k, k + 6);
                        k += 7;
                        if (i < data.Length - 1)
                            data[i] = data[i].SetBitState(7, true);
                    }
                    data[0] = data[0].SetBitRange(0, 5, 31);
                    RawValue = data;
                    IsConstructed = constructed;
                    Type = type;
                }
                else
                {
                    // Replaces the header with one byte, so a long form's trailing bytes go too; the
                    // next two lines put the class bits back.
                    RawValue = new CByte((byte)value.SetBitRange(0, 4, value));
                    IsConstructed = constructed;
                    Type = type;
                }
            }
        }
        public ulong PackedValue
        {
            get
            {
                // Packs the bytes big-endian, so 9F 01 gives 0x9F01. Lengths outside 1 to 8 throw.
                switch (RawValue.Length)
                {
                    case 8: return ((ulong)RawValue[0] << 56 | (ulong)RawValue[1] << 48 | (ulong)RawValue[2] << 40 | (ulong)RawValue[3] << 32 |
                                    (ulong)RawValue[4] << 24 | (ulong)RawValue[5] << 16 | (ulong)RawValue[6] << 8 | RawValue[7]);
                    case 7: return ((ulong)RawValue[0] << 48 | (ulong)RawValue[1] << 40 | (ulong)RawValue[2] << 32 |
                                    (ulong)RawValue[3] << 24 | (ulong)RawValue[4] << 16 | (ulong)RawValue[5] << 8 | RawValue[6]);
                    case 6: return ((ulong)RawValue[0] << 40 | (ulong)RawValue[1] << 32 |
                                    (ulong)RawValue[2] << 24 | (ulong)RawValue[3] << 16 | (ulong)RawValue[4] << 8 | RawValue[5]);
                    case 5: return ((ulong)RawValue[0] << 32 | (ulong)RawValue[1] << 24 | (ulong)RawValue[2] << 16 | (ulong)RawValue[3] << 8 | RawValue[4]);
                    case 4: return ((ulong)RawValue[0] << 24 | (ulong)RawValue[1] << 16 | (ulong)RawValue[2] << 8 | RawValue[3]);
                    case 3: return (ulong)(RawValue[0] << 16 | RawValue[1] << 8 | RawValue[2]);
                    case 2: return (ulong)(RawValue[0] << 8 | RawValue[1]);
                    case 1: return RawValue[0];
                    default:
                        throw new BERException("Не установлены сырые данные BER заголовка");
                }
            }
        }

        public BERObject Owner { get; set; }
        public CByte RawValue { get; set; }
        public int Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }
    }
}
