/*
 * A uint enum of completion actions: none, close, shutdown, suspend or hibernate.
 */
namespace RokuonsanCore
{
    public enum ScheduleCompleteAction:uint
    {
        Non = 0,
        Close = 1,
        Shutdown = 2,
        Suspend = 3,
        Hibernate = 4
    }
}
