/*
 * Task states with explicit values from Created (0) to Completed (5).
 */
namespace Osprey.Common.DataContracts
{
    public enum TaskStatus
    {
        Created = 0,
        Scheduled = 1,
        Running = 2,
        Cancelling = 3,
        Cancelled = 4,
        Completed = 5
    }
}
