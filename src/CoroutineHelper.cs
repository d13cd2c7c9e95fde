using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Generic coroutine executor. Also implements the "OnGUI coroutines".
/// </summary>
public class CoroutineHelper : MonoBehaviourSingleton<CoroutineHelper>
{

	private List< Run > m_OnGUIObjects = new List< Run >();
	
	/// <summary>
	/// Amount of currently active/scheduled OnGUI items for debugging.
	/// </summary>
	/// <value>The scheduled on GU item count.</value>
	public int ScheduledOnGUIItems
	{
		get {
			return m_OnGUIObjects.Count;
		}
	}
	
	/// <summary>
	/// Adds an OnGUI action.
	/// </summary>
	/// <returns>A handle Run object which can be used to abort the call. The same object handle is returned.</returns>
	/// <param name="aRun">A new Run object containing the onGUI action. The 'action' member should be set.</param>
	public Run Add( Run aRun )
	{
		// A null argument is ignored and returned unchanged, so the list never holds null.
		if ( aRun != null )
		{
			m_OnGUIObjects.Add ( aRun );
		}
		return aRun;
	}
	
	
  private void OnGUI()
  {
		// run scheduled OnGUI functions
		for ( int i = 0; i < m_OnGUIObjects.Count; i++ )
		{
			Run r = m_OnGUIObjects[i];
			// An aborted item or one with no action is only marked done here. Removal waits for
			// Update so this forward loop never skips entries. Unity calls OnGUI once per GUI
			// event, so actions can run several times a frame.
			if ( ! r.abort && ! r.isDone && ( r.onGUIaction != null ) )
			{
				r.onGUIaction();
			}
			else
			{
				r.isDone = true;
			}
		}
  }	
	
	
	// Update is called once per frame
	private void Update ()
	{
		// clear the OnGUI handle list, removing finished actions
		for ( int i = m_OnGUIObjects.Count - 1; i >= 0; i-- )
		{
			// The list is walked backwards so RemoveAt does not shift entries not yet visited.
			if ( m_OnGUIObjects[i].isDone )
			{
				m_OnGUIObjects.RemoveAt( i );
			}
		}
	}
}
