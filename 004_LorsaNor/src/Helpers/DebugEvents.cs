/*
 * Declares the delegate signature for handlers of events that carry DebugEventArgs.
 */
namespace LorsaNor.Helpers
{
    public delegate void DebugEventArgsHandler(object sender, DebugEventArgs e);
}
