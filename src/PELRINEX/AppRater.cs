/*
 * Static entry points forward rating-dialog calls to a bridge singleton, which a static
 * initializer creates once as an AppRaterBridgeAndroid. The base bridge methods do nothing, and
 * AppRater's dispose pattern holds no resources.
 */
using UnityEngine;
using System;

namespace PELRINEX
{
	public sealed class AppRater: IDisposable
	{
		public AppRater()
		{
		}

		public static void ShowRatingDialog()
		{
			AppRaterBridge.Instance.ShowRatingDialog();
		}

		public static void SetFirstShowTime(int hours)
		{
			AppRaterBridge.Instance.SetFirstShowTime(hours);
		}

		~AppRater()
		{
			// Finalizer calls Dispose(false)
			Dispose(false);
		}

		#region IDisposable Members

		public void Dispose ()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
		{

		}
	}

    class  AppRaterBridge  :  IAppRaterBridge
	{
		/// <summary>
		/// Created once by the static initializer, before the first use of AppRaterBridge.
		/// </summary>
		public static readonly IAppRaterBridge Instance = createInstance ();

		internal AppRaterBridge ()
		{

		}

		static IAppRaterBridge createInstance ()
		{
			return new AppRaterBridgeAndroid ();
		}

		public virtual void ShowRatingDialog ()
		{
		}

		public virtual void SetFirstShowTime (int hours)
		{
		}
	}
}
