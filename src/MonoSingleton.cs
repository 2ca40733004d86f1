using UnityEngine;

/// <summary>
/// Scene singleton: the instance is set in Awake, or found in the scene when asked for first. A
/// destroyed instance reads as null through Unity's ==, so a new scene's object takes its place.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	static T m_Instance = null;

	public static T instance
	{
		get
		{
			if( null == m_Instance )
			{
				T pInstance = FindObjectOfType<T>();
				if( null != pInstance )
				{
					SetInstance( pInstance );
				}
			}

			return m_Instance;
		}
	}

	static void SetInstance( T _instance )
	{
		m_Instance = _instance;
		// 처음 잡혔을 때 한번만 초기화.
		m_Instance.Init();
	}

	protected virtual void Awake()
	{
		if( null == m_Instance )
		{
			SetInstance( (T)this );
		}
	}

	public virtual void Init()
	{
	}
}
