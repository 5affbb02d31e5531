/*
 * Two internal interfaces: one hands out the underlying work item result, and the other raises
 * events when a work item starts and completes.
 */
namespace teste
{
    internal interface IInternalWaitableResult
    {
        IWorkItemResult GetWorkItemResult();
    }

    internal interface IInternalWorkItemResult
    {
        event WorkItemStateCallback OnWorkItemStarted;
        event WorkItemStateCallback OnWorkItemCompleted;
    }
}
