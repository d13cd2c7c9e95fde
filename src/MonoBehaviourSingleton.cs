/*
 * Lazily finds the scene's TSelfType, or creates one on a new GameObject, and keeps it across
 * scene loads.
 */
using UnityEngine;

/// <summary>
/// Template for MonoBehaviour Singletons.
/// </summary>
public class MonoBehaviourSingleton<TSelfType> : MonoBehaviour where TSelfType : MonoBehaviour
{
	private static TSelfType m_Instance;
	
	public static TSelfType Instance
	{
		get {
			if ( m_Instance == null )
			{
				// Any instance already in the scene is reused before a new one is created.
				m_Instance = (TSelfType) FindObjectOfType( typeof( TSelfType ) );
	      if ( m_Instance == null )
	      {
	        m_Instance = new GameObject( typeof( TSelfType ).Name ).AddComponent< TSelfType >();
				}
				DontDestroyOnLoad( m_Instance.gameObject );
			}
			return m_Instance;
		}
	}
}
