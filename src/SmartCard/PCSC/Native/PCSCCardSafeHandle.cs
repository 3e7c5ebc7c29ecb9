/*
 * Wraps a PC/SC card connection handle so that releasing it disconnects the card, using the
 * disposition held in Disposition, which is unpower by default.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartCard.PCSC.Native
{
	public class PCSCCardSafeHandle : SafeHandle
	{
		private SCARDDISPOSITION _disposition = SCARDDISPOSITION.UNPOWER_CARD;

		public PCSCCardSafeHandle(IntPtr handle, bool ownsHandle) : base(handle, ownsHandle)
		{
			base.handle = handle;
		}
		/// <summary>
		/// A zero handle counts as invalid, so the runtime never calls ReleaseHandle for it.
		/// </summary>
		public override bool IsInvalid
		{
			get { return handle == IntPtr.Zero; }
		}

		/// <summary>
		/// Must be set before the handle is released to change what happens to the card.
		/// </summary>
		public SCARDDISPOSITION Disposition
		{
			get { return _disposition; }
			set { _disposition = value; }
		}

		protected override bool ReleaseHandle()
		{
			// Disconnects the card with the stored disposition.
			return Native.SCardDisconnect(handle, (UInt32)_disposition) == 0;
		}

		public IntPtr Handle
		{
			get { return handle; }
		}
	}
}
