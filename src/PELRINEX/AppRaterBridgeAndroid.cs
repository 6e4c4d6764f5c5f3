using UnityEngine;

namespace PELRINEX
{
	/// <summary>
	/// The rating dialog lives on the Android side.
	/// </summary>
	class AppRaterBridgeAndroid : AppRaterBridge
	{
		public override void ShowRatingDialog()
		{
			new AndroidJavaClass("com.evlavia.jelly.MainActivity").CallStatic("showRatingDialog");
		}

		public override void SetFirstShowTime(int hours)
		{
			new AndroidJavaClass("com.evlavia.jelly.MainActivity").CallStatic("setFirstShowTime", hours);
		}
	}
}
