/*
 * Declares a result contract that exposes a status, and a callback whose typed argument must
 * implement that contract.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }

    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}
