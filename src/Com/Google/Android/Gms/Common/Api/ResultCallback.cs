/*
 * Declares a callback that receives a finished result of type R.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    using Com.Google.Android.Gms.Common.Api;

    /// <summary>
    /// R is limited to Result, so every delivered value exposes getStatus.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}
