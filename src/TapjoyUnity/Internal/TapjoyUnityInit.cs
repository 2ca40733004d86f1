using TapjoyUnity.Internal.UnityCompat;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    /// <summary>
    /// 本体クラス。
    /// 副作用的に実行すべき初期化コードを実行します。
    /// </summary>
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        private static bool initialized = false;

        void Awake()
        {
            if (!initialized)
            {
                initialized = true;

                // Platform check. Add more platform inside #if or set default here
#if UNITY_ANDROID
                ApiBindingAndroid.Install();
#endif
                SceneManager.activeSceneChanged += (oldScene, newScene) =>
                        UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));

                SceneManager.sceneLoaded += (scene, mode) => UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                SceneManager.sceneUnloaded += scene => UnityDependency.OnSceneUnloaded(Wrap(scene));

                UnityDependency.sceneCount = () => SceneManager.sceneCount;
                UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = (index) => Wrap(SceneManager.GetSceneAt(index));

                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }

        private static TapjoyUnity.Internal.UnityCompat.SceneCompat Wrap(Scene scene)
        {
            return new TapjoyUnity.Internal.UnityCompat.SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
