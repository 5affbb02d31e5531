/*
 * Five priorities, numbered 0 (Lowest) to 4 (Highest) by declaration order, plus a callback
 * delegate taking a work-item result.
 */
namespace teste
{
    public enum WorkItemPriority
    {
        Lowest,
        BelowNormal,
        Normal,
        AboveNormal,
        Highest
    }

    public delegate void WorkItemStateCallback(IWorkItemResult workItemResult);

    public interface IWorkItemResult : IWorkItemResult<object>
    {
    }
}
