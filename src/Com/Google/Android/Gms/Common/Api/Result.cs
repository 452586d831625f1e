/*
 * Declares the result contract: any result can report its Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        /// <summary>
        /// Implementations return the Status describing how the call ended.
        /// </summary>
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
}
