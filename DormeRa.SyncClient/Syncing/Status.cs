/*
 * Defines the four sync result levels, each tied to the tray tooltip icon used to show it.
 */
using System.Windows.Forms;
using MelreNex.CyleBex.Shared.Enumeration;

namespace DormeRa.SyncClient.Syncing
{
	public class Status : Enumeration
	{
		public static readonly Status Success;

		public static readonly Status Info;

		public static readonly Status Warn;

		public static readonly Status Error;

		static Status()
		{
			Status.Success = new Status(ToolTipIcon.Info, "Success");
			Status.Info = new Status(ToolTipIcon.Info, "Info");
			Status.Warn = new Status(ToolTipIcon.Warning, "Warning");
			Status.Error = new Status(ToolTipIcon.Error, "Error");
		}

		/// <summary>
		/// The icon's number becomes the enumeration id, so Success and Info share one id.
		/// </summary>
		private Status(ToolTipIcon toolTipIcon, string display) : base((int)toolTipIcon, display)
		{
			ToolTipIcon = toolTipIcon;
		}

		public ToolTipIcon ToolTipIcon { get; private set; }
	}
}
