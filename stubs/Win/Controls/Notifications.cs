// Stand-in for the base library's notification badge interfaces.
namespace Infragistics.Win.Notifications
{
	// Marks an object that owns notification badge settings.
	public interface INotificationBadgeSettingsOwner
	{
	}

	// Marks an object that can show a notification badge.
	public interface INotificationBadgeProvider
	{
	}
}
