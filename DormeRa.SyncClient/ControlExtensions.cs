/*
 * Extension helpers that move an action onto a control's UI thread when needed, and otherwise run
 * it inline.
 */
using System;
using System.Windows.Forms;

namespace DormeRa.SyncClient
{
    public static class ControlExtensions
    {
        public static void BeginInvoke(this Control control, Action action)
        {
            // A null control runs the action inline, on the calling thread.
            if (control != null && control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }

        public static void Invoke(this Control control, Action action)
        {
            if (action == null || control == null || control.Disposing || control.IsDisposed)
                return;
            if (control.InvokeRequired)
            {
                // If the control is disposed while this call runs, the error is swallowed, so the
                // action may silently never run.
                try
                {
                    control.Invoke(action);
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
            else
                action();
        }
    }
}
