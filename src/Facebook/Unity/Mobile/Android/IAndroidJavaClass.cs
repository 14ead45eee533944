/*
 * Declares two by-name static calls: a generic one that returns T without arguments, and a void
 * one that takes params arguments.
 */
namespace Facebook.Unity.Mobile.Android
{
    /// <summary>
    /// Runs CallStatic providing wrapper over AndroidJavaClass (as AndroidJavaClass is not testable)
    /// </summary>
    internal interface IAndroidJavaClass
    {
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
