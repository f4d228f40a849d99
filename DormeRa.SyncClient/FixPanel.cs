/*
 * A panel that adds itself to its parent's container and posts its size-change handling to run
 * later.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DormeRa.SyncClient
{
    internal class FixPanel : Panel
    {
        protected override void OnParentChanged(EventArgs e)
        {
            var parentControl = Parent;
            if (parentControl != null && parentControl.Container != null)
                parentControl.Container.Add(this);
            base.OnParentChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Reading Handle forces handle creation, which BeginInvoke needs in order to post the
            // deferred call.
            if (Handle == IntPtr.Zero)
                return;
            BeginInvoke((MethodInvoker)(() => base.OnSizeChanged(e)));
        }
    }
}
