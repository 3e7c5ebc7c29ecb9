/*
 * Holds a card's reply to an APDU: the status bytes SW1 and SW2, optional response data and the
 * command it answers. Each constructor keeps the command in its own field, plain or extended, and
 * Command returns whichever was given. ToString renders everything as hex.
 */
using System;
using System.Text;

namespace SmartCard.PCSC
{
	public class ApduAnswer : IAPDUAnswer
	{
		private byte _sw1;
		private byte _sw2;
		private byte[] _data;
		private IAPDUCommand _command;
		private IAPDUCommandExtended _command_ex;

		public ApduAnswer()
		{
		}

		public ApduAnswer(byte SW1, byte SW2, byte[] Data, IAPDUCommand command)
		{
			_sw1 = SW1;
			_sw2 = SW2;
			_data = Data;
			_command = command;
		}

		public ApduAnswer(byte SW1, byte SW2, byte[] Data, IAPDUCommandExtended command)
		{
			_sw1 = SW1;
			_sw2 = SW2;
			_data = Data;
			_command_ex = command;
		}

		public IAPDUCommand Command
		{
			// Prefers the plain command, falls back to the extended one, and is null if the
			// parameterless constructor was used.
			get { return (_command == null) ? _command_ex : _command; }

		}

		public byte SW1 
		{
			get { return _sw1;}
			set { _sw1 = value;}
		}

		public byte SW2
		{
			get { return _sw2; }
			set { _sw2 = value; }
		}

		public byte[] Data
		{
			get { return _data; }
			set { _data = value; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("SW1:{0:X2} SW2:{1:X2}", _sw1, _sw2);
			// The data part is left out when null or empty, so a bare status prints as "SW1:90
			// SW2:00".
			if (_data != null && _data.Length > 0)
				sb.AppendFormat(" DATA:{0}", BitConverter.ToString(_data));
			return sb.ToString();
		}
	}
}
