namespace DormeRa.SyncScheduleShared
{
	/// <summary>
	/// Messages the client sends to the sync schedule controller; the numbers travel on the wire.
	/// </summary>
	public enum MessageType
	{
		Authenticate = 1,
		BeginSync = 2,
		UpdateSync = 3,
		RemoveOrg = 4
	}
}
