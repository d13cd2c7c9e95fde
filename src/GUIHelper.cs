using UnityEngine;

public class GUIHelper
{
	
	/// <summary>
	/// Simple counter to return a new window ID.
	/// </summary>
  private static int m_WinIDCounter = 1340;

	/// <summary>
	/// Gets a free window ID. This is for unique window IDs when each window gets their own ID.
	/// </summary>
	/// <returns>A free window ID</returns>
  public static int GetFreeWindowID()
  {
    // Post-increment: the first call returns 1340, the next returns 1341.
    return m_WinIDCounter++;
  }
}
