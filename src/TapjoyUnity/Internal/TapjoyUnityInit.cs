/*
 * Connects Unity's scene manager to Tapjoy's UnityDependency layer once per process. The first
 * Awake installs the Android binding, forwards scene-changed, loaded and unloaded events, and
 * supplies delegates for scene count, active scene, scene by index and JSON serialization. Every
 * Scene passes through Wrap before it reaches the dependency layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TapjoyUnity.Internal;
using TapjoyUnity.Internal.UnityCompat;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Static, so instances that wake in later scenes skip setup and the event handlers are
        /// never subscribed twice.
        /// </summary>
        private static bool initialized = false;

        void Awake ()
        {
            if (!initialized)
            {
                initialized = true;

                ApiBindingAndroid.Install ();

                SceneManager.activeSceneChanged += (Scene oldScene, Scene newScene) =>
                {
                    UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                };
                SceneManager.sceneLoaded += (Scene scene, LoadSceneMode mode) =>
                {
                    // The load mode is passed on as its integer value.
                    UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                };
                SceneManager.sceneUnloaded += (Scene scene) =>
                {
                    UnityDependency.OnSceneUnloaded(Wrap(scene));
                };

                UnityDependency.sceneCount = () => {
                    return SceneManager.sceneCount;
                };
                UnityDependency.GetActiveScene = () => {
                    return Wrap(SceneManager.GetActiveScene());
                };
                UnityDependency.GetSceneAt = (int index) => {
                    return Wrap(SceneManager.GetSceneAt(index));
                };

                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }

        /// <summary>
        /// Copies validity, build index, name and path into a SceneCompat.
        /// </summary>
        private static SceneCompat Wrap(Scene scene)
        {
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
