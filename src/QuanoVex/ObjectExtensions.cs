/*
 * Helpers for pausing the current thread, and for running a getter or setter on a control's UI
 * thread through Invoke when the caller is on another thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace QuanoVex
{
    /// <summary>
    /// Waiting, and reading or writing a control's properties from any thread.
    /// </summary>
    public static class ObjectExtensions
    {
        public static void Sleep(this object owner, int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        public static void SetPropertyValueSafe(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        public static T GetPropertyValueSafe<T>(this Control control, Func<T> func)
        {
            // Invoke returns object, so the result is cast back to T.
            return control.InvokeRequired ? (T)control.Invoke(func) : func();
        }
    }
}
