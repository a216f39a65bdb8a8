/*
 * Delegate signature for handlers that receive a sender and ItemEventArgs.
 */
namespace App.Notifications
{
	internal delegate void ItemEventHandler(object sender, ItemEventArgs e);
}
