using UnityEngine;
using System;

namespace MadLevelManager {
public class MadUndo {

    public static void LegacyRegisterSceneUndo(string name) {
        #if UNITY_EDITOR
        UnityEditor.Undo.RegisterSceneUndo(name);
        #endif
    }
    public static void LegacyRegisterUndo(UnityEngine.Object obj, string name) {
        #if UNITY_EDITOR
        UnityEditor.Undo.RegisterUndo(obj, name);
        #endif
    }

    public static void DestroyObjectImmediate(GameObject gameObject) {
        #if UNITY_EDITOR
        UnityEditor.Undo.DestroyObjectImmediate(gameObject);
        #endif
    }

    public static void RecordObject(UnityEngine.Object obj, string name) {
        #if UNITY_EDITOR
        #pragma warning disable
        UnityEditor.Undo.RecordObject(obj, name);
        #endif
    }

    public static void RecordObject2(UnityEngine.Object obj, string name) {
        RecordObject(obj, name);
        LegacyRegisterUndo(obj, name);
    }

    public static void RegisterCreatedObjectUndo(UnityEngine.Object obj, string name) {
        #if UNITY_EDITOR
        #pragma warning disable
        UnityEditor.Undo.RegisterCreatedObjectUndo(obj, name);
        #endif
    }
}
}
