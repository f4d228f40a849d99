/*
 * Reacts to parent changes by adding the control to the new parent's component container, when the
 * parent has one, before the base handler raises ParentChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DormeRa.SyncClient.ResizableControls
{
    public class WeltebexUserControl : UserControl
    {
        protected override void OnParentChanged(EventArgs e)
        {
            // Off the control's creating thread, the handler is re-entered through
            // ControlExtensions.Invoke and this call returns, so the container step runs only in
            // that re-entered call.
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() =>
                {
                    this.OnParentChanged(e);
                }));
                return;
            }
            var parent = Parent;
            if (parent != null)
            {
                if (parent.Container != null)
                {
                    parent.Container.Add(this);
                }
            }
            base.OnParentChanged(e);
        }
    }
}
