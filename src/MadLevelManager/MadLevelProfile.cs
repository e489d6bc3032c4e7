/*
 * Records and reads whether each level is completed as one PlayerPrefs entry keyed by level name.
 * A level that was never set reads as not completed.
 */
using UnityEngine;

namespace MadLevelManager {
public class MadLevelProfile {

    public static void SetCompleted(string levelName, bool completed) {
        // One PlayerPrefs key a level, 1 when it is completed.
        PlayerPrefs.SetInt(CompletedKey(levelName), completed ? 1 : 0);
    }

    public static bool IsCompleted(string levelName) {
        return PlayerPrefs.GetInt(CompletedKey(levelName), 0) == 1;
    }

    static string CompletedKey(string levelName) {
        return "level_" + levelName + "_completed";
    }
}

}
