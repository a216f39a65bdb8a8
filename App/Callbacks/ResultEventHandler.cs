/*
 * Delegate signature for handlers that receive a sender and ResultEventArgs.
 */
namespace App.Callbacks
{
	internal delegate void ResultEventHandler(object sender, ResultEventArgs e);
}
