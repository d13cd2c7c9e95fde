using UnityEngine;
using System.Collections;

/// <summary>
/// Handle of a delayed action or of an OnGUI item that CoroutineHelper runs.
/// </summary>
public class Run
{
	public bool isDone;
	public bool abort;
	public System.Action onGUIaction;

	/// <summary>
	/// Runs aAction once, after aDelay seconds of game time.
	/// </summary>
	/// <returns>The handle; setting abort before the delay is over cancels the action.</returns>
	public static Run After( float aDelay, System.Action aAction )
	{
		Run tmp = new Run();
		CoroutineHelper.Instance.StartCoroutine( tmp.RunAfter( aDelay, aAction ) );
		return tmp;
	}

	private IEnumerator RunAfter( float aDelay, System.Action aAction )
	{
		yield return new WaitForSeconds( aDelay );
		if ( ! abort )
		{
			aAction();
		}
		isDone = true;
	}
}
