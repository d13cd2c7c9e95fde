/// <summary>
/// Handle of an OnGUI item that CoroutineHelper runs.
/// </summary>
public class Run
{
	public bool isDone;
	public bool abort;
	public System.Action onGUIaction;
}
