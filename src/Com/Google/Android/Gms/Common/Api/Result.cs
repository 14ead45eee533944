namespace Com.Google.Android.Gms.Common.Api {
    /// <summary>
    /// <para>Provides access to <see cref="Com_Google_Android_Gms_Common_Api_Result"/>. for a given result. User implementations of this interface should not be used. </para>
    /// </summary>
    /// <java-name>
    /// com/google/android/gms/common/api/Result
    /// </java-name>
    public interface Result  {
        /// <summary>
        /// <para>Returns the Status from performing the action.</para>
        /// </summary>
        /// <returns>
        /// <para>The Status object. </para>
        /// </returns>
        /// <java-name>
        /// getStatus
        /// </java-name>
        Status getStatus();
    }
}
