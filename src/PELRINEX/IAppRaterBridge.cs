/*
 * Contract for a rating dialog and its first show delay in hours.
 */
namespace PELRINEX
{
	interface IAppRaterBridge
	{
		void ShowRatingDialog();

		void SetFirstShowTime(int hours);
	}
}
