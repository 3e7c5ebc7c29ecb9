/*
 * Wraps a PC/SC resource manager context so that releasing it calls SCardReleaseContext.
 */
using System;
using System.Runtime.InteropServices;


namespace SmartCard.PCSC.Native
{
	public class PCSCReaderManagerSafeContext : SafeHandle
	{
		public PCSCReaderManagerSafeContext(IntPtr handle, bool ownsHandle) : base(handle, ownsHandle)
		{
			base.handle = handle;
		}

		public override bool IsInvalid
		{
			get { return handle == IntPtr.Zero; }
		}

		protected override bool ReleaseHandle()
		{
			if (IsInvalid)
				return false;
			int result = Native.SCardReleaseContext(handle);
			// The handle is zeroed afterwards so that IsInvalid reports true.
			handle = IntPtr.Zero;
			// Release succeeds only when the native call returns 0.
			return result == 0;
		}

		public IntPtr Handle
		{
			get { return handle; }
		}
	}
}
