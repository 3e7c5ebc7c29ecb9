/*
 * Holds the fields of an APDU command: CLA, INS, P1, P2, Lc as a byte (Lc) or a short (LcEx), Le
 * and the data. Both constructors turn an Le of 0 into -1, the value ToString reads as "no Le" and
 * leaves out. Which constructor runs is picked by the type of the Lc argument.
 */
using System;
using System.Text;

namespace SmartCard.PCSC
{
	public class ApduCommand : IAPDUCommandExtended
	{
		private byte _cla, _ins, _p1, _p2, _lc;
		private short _lc_ex;
		private short  _le;
		private byte[] _data;

		public ApduCommand()
		{

		}

		public ApduCommand(byte CLA, byte INS, byte P1, byte P2, byte Lc, short Le, byte[] Data)
		{
			_cla = CLA;
			_ins = INS;
			_p1 = P1;
			_p2 = P2;
			_lc = Lc;
			_le = Le;
			_data = Data;
			// -1 marks an absent Le, and only values above -1 are printed.
			if (_le == 0) _le = -1;
		}

		/// <summary>
		/// This overload fills LcEx only, so Lc stays 0.
		/// </summary>
		public ApduCommand(byte CLA, byte INS, byte P1, byte P2, short Lc, short Le, byte[] Data)
		{
			_cla = CLA;
			_ins = INS;
			_p1 = P1;
			_p2 = P2;
			_lc_ex = Lc;
			_le = Le;
			if (_le == 0) _le = -1;
			_data = Data;
		}

		public byte CLA
		{
			get { return _cla; }
			set { _cla = value; }
		}

		public byte INS
		{
			get { return _ins; }
			set { _ins = value; }
		}

		public byte P1
		{
			get { return _p1; }
			set { _p1 = value; }
		}

		public byte P2
		{
			get { return _p2; }
			set { _p2 = value; }
		}

		public byte Lc
		{
			get { return _lc; }
			set { _lc = value; }
		}

		public short LcEx
		{
			get { return _lc_ex; }
			set { _lc_ex = value;  }
		}

		public short Le
		{
			get { return _le; }
			set { _le = value; }
		}

		public byte[] Data
		{
			get { return _data; }
			set { _data = value; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// Only the byte Lc is printed; LcEx does not appear here.
			sb.AppendFormat("CLA:{0:X2} INS:{1:X2} P1:{2:X2} P2:{3:X2} Lc:{4:X2}", _cla, _ins, _p1, _p2, _lc);
			if (_le > -1)
				sb.AppendFormat(" Le:{0:X2}",_le);
			if (_data != null && _data.Length > 0)
				sb.AppendFormat(" Data:{0}", BitConverter.ToString(_data));
			return sb.ToString();
		}
	}
}
