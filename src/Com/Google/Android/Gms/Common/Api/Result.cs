/*
 * Declares the result contract, where every result exposes its Status through getStatus.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;


namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		
		
		Com.Google.Android.Gms.Common.Api.Status getStatus();
		
	}
}
