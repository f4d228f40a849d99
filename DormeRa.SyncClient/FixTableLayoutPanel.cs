/*
 * Table layout panel that defers its size-change handling through the message queue.
 */
using System;
using System.Windows.Forms;

namespace DormeRa.SyncClient
{
    internal class FixTableLayoutPanel : TableLayoutPanel
    {
        protected override void OnSizeChanged(EventArgs e)
        {
            // Reading Handle forces handle creation, which BeginInvoke requires.
            var handle = Handle;
            BeginInvoke((MethodInvoker)(() => base.OnSizeChanged(e)));
        }
    }
}
