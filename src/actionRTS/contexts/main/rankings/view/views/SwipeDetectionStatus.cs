namespace com.elroria.actionRTS.contexts.main.rankings.view.views
{
	/// <summary>
	/// Values are Waiting = 0, Failed = 1 and Done = 2, in declaration order.
	/// </summary>
	public enum SwipeDetectionStatus
	{
		Waiting,
		Failed,
		Done,
		// The detector's name for Waiting: a drag that is still being judged.
		NotDone = Waiting
	}
}
