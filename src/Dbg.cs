/*
 * Logging wrappers whose calls compile only when UNITY_EDITOR is defined. In other builds each
 * call, including its argument expressions, is dropped.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

 public static class Dbg
 {
     [Conditional("UNITY_EDITOR")]
     public static void Log(string str)
     {
     }

     [Conditional("UNITY_EDITOR")]
     public static void LogWarning(string str)
     {
         Debug.LogWarning(str);
     }

     [Conditional("UNITY_EDITOR")]
     public static void LogError(string str)
     {
         Debug.LogError(str);
     }
 }
