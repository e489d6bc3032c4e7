using UnityEngine;

namespace MadLevelManager {
public class MadGameObject : MonoBehaviour {

    public static void SetActive(GameObject go, bool active) {
        go.SetActive(active);
    }

    public static bool IsActive(GameObject go) {
        // This is true only when the object and all of its parents are active.
        return go.activeInHierarchy;
    }

    public static void SafeDestroy(GameObject go) {
        // Destroy is deferred and not allowed in edit mode, so DestroyImmediate is used outside
        // play mode.
        if (Application.isPlaying) {
            Destroy(go);
        } else {
            DestroyImmediate(go);
        }
    }

    /**
     * Checks to see if any of the given objects are null.
     * Returns true if any of them are.
     */
    public static bool AnyNull(params object[] objects) {
        foreach (var i in objects) {
            if (i == null) { return true; }
        }
        return false;
    }
}

}
