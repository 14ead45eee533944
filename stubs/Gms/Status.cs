// Stand-in for Google Play services (Android binding): the Status type the Result fragment returns.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
