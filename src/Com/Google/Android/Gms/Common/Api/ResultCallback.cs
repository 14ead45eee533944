namespace Com.Google.Android.Gms.Common.Api {
    /// <summary>
    /// <para>An interface for receiving the <see cref="Com_Google_Android_Gms_Common_Api_Result"/> from an API operation. </para><para>Callbacks to this method will execute on the api client's handler thread. </para>
    /// </summary>
    /// <java-name>
    /// com/google/android/gms/common/api/ResultCallback
    /// </java-name>
    public interface ResultCallback<R> where R : Result {
        /// <summary>
        /// <para>Called when the result is available.</para>
        /// </summary>
        /// <java-name>
        /// onResult
        /// </java-name>
        void onResult(R arg_Result_1);
    }
}
