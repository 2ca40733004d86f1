// Stand-in for the Tapjoy SDK types (TapjoyUnity) that the game names.
using System;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public abstract string GetFyberUserId();
	}
}

namespace TapjoyUnity.Internal
{
	// Hooks that TapjoyUnityInit fills; the scene events only keep the scene they are told of.
	public static class UnityDependency
	{
		public static Func<int> sceneCount;
		public static Func<SceneCompat> GetActiveScene;
		public static Func<int, SceneCompat> GetSceneAt;
		public static Func<object, string> ToJson;

		public static SceneCompat activeScene;
		public static SceneCompat loadedScene;
		public static int loadedMode;
		public static SceneCompat unloadedScene;

		public static void OnActiveSceneChanged(SceneCompat _previous, SceneCompat _next)
		{
			activeScene = _next;
		}

		public static void OnSceneLoaded(SceneCompat _scene, int _mode)
		{
			loadedScene = _scene;
			loadedMode = _mode;
		}

		public static void OnSceneUnloaded(SceneCompat _scene)
		{
			unloadedScene = _scene;
		}
	}
}

namespace TapjoyUnity.Internal.UnityCompat
{
	public class SceneCompat
	{
		public SceneCompat(object _scene, bool _isValid, int _buildIndex, string _name, string _path)
		{
		}
	}
}
