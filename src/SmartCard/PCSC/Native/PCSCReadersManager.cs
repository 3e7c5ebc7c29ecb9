/*
 * Opens a PC/SC context, lists the readers and keeps one card object per reader name, which
 * callers fetch through the indexer or enumerate. EstablishContext first drops any previous
 * context and cards, then opens a new context and takes a snapshot of the readers. Nonzero native
 * results become PCSCReadersManagerException, carrying the hex code and the system message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace SmartCard.PCSC.Native
{
	public class PCSCReadersManager : IReadersManager, IEnumerable
	{
		PCSCReaderManagerSafeContext _context = null;

		public PCSCReadersManager()
		{

		}

		public void EstablishContext(READERSCONTEXTSCOPE scope)
		{
			// Calling this again discards every card object made from the previous context.
			ReleaseContext();
			IntPtr phContext = IntPtr.Zero;
			TESTRESULT(Native.SCardEstablishContext((uint)scope, IntPtr.Zero, IntPtr.Zero, out phContext));
			_context = new PCSCReaderManagerSafeContext(phContext, true);
			EnumerateReaders();
		}

		public void ReleaseContext()
		{
			_cards.Clear();
			if (_context != null && !_context.IsClosed)
			{
				// Pending blocking calls on the context are cancelled before it is disposed.
				Native.SCardCancel(_context);
				_context.Dispose();
			}
		}

		Dictionary<string, ISCard> _cards = new Dictionary<string, ISCard>();
		public int ReadersCount
		{
			get { return _cards.Count; }
		}

		public ISCard this[string readerName]
		{
			get {
				ISCard result;
				// An unknown name throws instead of returning null.
				if (!_cards.TryGetValue(readerName, out result)) 
						throw new PCSCReadersManagerException(String.Format("Устройство чтения смарт-карт {0} не найдено", readerName));
				return result;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _cards.Values.GetEnumerator();
		}

		private void TESTRESULT(int result)
		{
			if (result != 0)
			{
				Win32Exception ex = new Win32Exception(result);
				throw new PCSCReadersManagerException(String.Format("0x{0:X8}: {1}", result, ex.Message), ex);
			}
		}

		private void EnumerateReaders()
		{
			uint pcchReaders = 0;
			// The first call, with no buffer, only asks for the needed length in characters; the
			// second call fills a buffer of that size.
			TESTRESULT(Native.SCardListReaders(_context, null, null, ref pcchReaders));
			char[] readers = new char[pcchReaders];
			TESTRESULT(Native.SCardListReaders(_context, null, readers, ref pcchReaders));
			// The list holds NUL-separated names ending in two NULs, and cutting the last two
			// chars avoids empty names, e.g. "A\0B\0\0" becomes "A\0B", then ["A","B"].
			string[] readersStr = new string(readers, 0, readers.Length - 2).Split('\0');
			foreach (string readerName in readersStr)
				_cards.Add(readerName, new PCSCCard(_context, readerName));
		}
	}
}
