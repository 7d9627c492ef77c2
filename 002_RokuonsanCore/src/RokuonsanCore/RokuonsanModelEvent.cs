/*
 * Declares the handler delegate for model events and the event kinds: recording start and stop,
 * the timer's waiting, start, stop and error, and graph error.
 */
namespace RokuonsanCore
{
    public delegate void RokuonsanEventHandler(object sender, RokuonsanEventArgs e);
    public enum RokuonsanEventType
    {
        RecordingStart,
        RecordingStop,
		RecordingTimerStartWaiting,
		RecordingTimerStart,
		RecordingTimerStop,
		RecordingTimerError,
		GraphError,
    }
}
