/*
 * Delegate signature for handlers that receive a sender and ChangedEventArgs.
 */
namespace Events
{
	internal delegate void ChangedEventHandler(object sender, ChangedEventArgs e);
}
