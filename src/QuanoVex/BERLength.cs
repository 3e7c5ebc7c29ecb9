/*
 * Reads and writes the length field of a BER-TLV object. Parse and the implicit conversion from
 * CByte read a field at a given index, in short form (bit 7 clear, the byte is the length) or long
 * form (bit 7 set, the low bits count the big-endian bytes that follow), and move the index past
 * it. The Value setter encodes an int the other way, rebuilding RawValue and keeping
 * LengthByteCount in step.
 */
using System;

namespace QuanoVex
{
	public class BERLength
	{
		private int _LengthByteCount = 0;
		private int _ObjectDataLength = 0;
		private CByte _RawData = null;

		#region ConstructorsAndOperators
		public BERLength()
		{
			this._RawData = new CByte();
		}

		protected BERLength(CByte raw_data, ref int index)
		{
			if (index > raw_data.Length - 1)
				throw new BERException("Неверные данные BER-TLV. Ошибка получение длины объекта. Неверная длина исходных данных.");
			this._LengthByteCount = 1;
			this._ObjectDataLength = 0;
			Boolean length_byte_count_present = BinaryOperations.GetBitState(raw_data[index], 7);
			if (length_byte_count_present)
			{
				try
				{
					// Long form: bits 0-6 give the number of following length bytes, and each case
					// below adds one for this leading byte, e.g. 0x82 0x01 0x00 gives a count of 3
					// and a length of 256.
					this._LengthByteCount = BinaryOperations.GetBitRange(raw_data[index], 0, 6);
					switch (this.LengthByteCount)
					{
						// A count of 0 is the indefinite form; the length is taken by scanning for
						// two zero bytes in a row and adding 3.
						case 0:
							this._ObjectDataLength = 0;
							while ((raw_data[index + this._ObjectDataLength + 1] != 0) || (raw_data[index + this._ObjectDataLength + 2] != 0)) this._ObjectDataLength++;
							this._ObjectDataLength += 3;
							break;
						case 1:
							this._LengthByteCount++;
							this._ObjectDataLength = raw_data[index + 1];
							break;
						case 2:
							this._LengthByteCount++;
							this._ObjectDataLength = (raw_data[index + 1] << 8 | raw_data[index + 2]);
							break;
						case 3:
							this._LengthByteCount++;
							this._ObjectDataLength = (raw_data[index + 1] << 16 | raw_data[index + 2] << 8 | raw_data[index + 3]);
							break;
						case 4:
							this._LengthByteCount++;
							this._ObjectDataLength = (raw_data[index + 1] << 24 | raw_data[index + 2] << 16 | raw_data[index + 3] << 8 | raw_data[index + 4]);
							break;
					}
				}
				catch (Exception ex)
				{
					throw new BERException("Неверные данные BER-TLV. Ошибка получение длины объекта. Неверная длина исходных данных.", ex);
				}
			}
			else
			{
				// Short form: the byte itself is the length, 0 to 127.
				this._ObjectDataLength = raw_data[index];
			}
			// RawValue holds the length field alone; on return index points at the first byte
			// after it.
			this._RawData = raw_data.GetRange(index, this.LengthByteCount);
			index = index + this.LengthByteCount;
		}

		public static implicit operator BERLength(CByte data)
		{
			// Parsing always starts at offset 0, and the advanced index is thrown away.
			int index = 0;
			return Parse(data, ref index);
		}
		#endregion

		public static BERLength Parse(CByte raw_data, ref int index)
		{
			return new BERLength(raw_data, ref index);
		}

		public int LengthByteCount
		{
			get
			{
				return this._LengthByteCount;
			}
		}

		public int Value
		{
			get
			{
				return this._ObjectDataLength;
			}
			set
			{
				// Values that need a full eighth bit or more get an extra header byte, e.g. 200
				// has bit length 8, becomes 16 bits, so two bytes: 0x81 0xC8.
				int bit_count = BinaryOperations.GetBitLength(value);
				if ((bit_count == 8) && (value > 127))
					bit_count += 8;
				else if (bit_count > 8)
				{
					bit_count += 8;
				}
				else if (value <= 127)
				{
					this._RawData = new byte[] { (byte)value };
					this._LengthByteCount = 1;
					this._ObjectDataLength = value;
					return;
				}
				this._RawData = new byte[bit_count / 8];
				int shift = 0;
				// Fills from the last byte backwards, low-order byte last, and leaves byte 0 for
				// the header.
				for (int i = this._RawData.Length - 1; i > 0; --i)
				{
					this._RawData[i] = (byte)BinaryOperations.GetBitRange(value, shift, shift + 8);
					shift += 8;
				}
				// Header: bit 7 marks long form, and bits 0-6 hold the number of bytes after the
				// header.
				this._RawData[0] = BinaryOperations.SetBitState(this._RawData[0], 7, true);
				this._RawData[0] = BinaryOperations.SetBitRange(this._RawData[0], 0, 6, this._RawData.Length - 1);
				this._LengthByteCount = this._RawData.Length;
				this._ObjectDataLength = value;
			}
		}

		public CByte RawValue
		{
			get { return this._RawData; }
		}
	}
}
