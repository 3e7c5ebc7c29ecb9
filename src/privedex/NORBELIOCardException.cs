/*
 * Exception whose message can come from a format string with arguments, carrying an integer SW
 * that no constructor sets.
 */
using System;
using QuanoVex;

namespace privedex
{
	public class NORBELIOCardException : Exception
	{
		private int _sw;

		public NORBELIOCardException ()
		{
		}

		public NORBELIOCardException(string message) : base(message) 
		{
		}

		public NORBELIOCardException(string message, params Object[] args) : base (StringExtensions.FormatArgs (message, args))
		{
		}

		public NORBELIOCardException(string message, Exception exception) : base(message, exception)
		{
		}


		/// <summary>
		/// Stays zero unless assigned after construction.
		/// </summary>
		public int SW {
			get { return _sw;}
			set { _sw = value; }
		}

	}
}
