using System;
using System.Windows.Forms;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncClient
{
  internal class RootWindow : NativeWindow, IDisposable
  {
    private readonly SyncClientContext _syncClientContext;

    public RootWindow(SyncClientContext syncClientContext)
    {
      _syncClientContext = syncClientContext;

      // Creates an invisible message-only style window so another launch can post the show message
      // to this process even while no form is open. The caption is empty rather than null, which
      // Mono's X11 backend cannot set as a window title.
      CreateHandle(new CreateParams { Caption = string.Empty });
    }

    protected override void WndProc(ref Message message)
    {
      // Shows the existing form when a second launch signals it; every message still reaches the
      // base handler.
      if(message.Msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
      {
        _syncClientContext.ShowForm();
      }

      base.WndProc(ref message);
    }

    #region IDisposable Members

    public void Dispose()
    {
      // Mono's X11 backend throws InvalidCastException destroying a window that belongs to no
      // control; the handle is then only released and its window goes with the process.
      try
      {
        DestroyHandle();
      }
      catch(InvalidCastException)
      {
        ReleaseHandle();
      }
    }

    #endregion
  }
}
