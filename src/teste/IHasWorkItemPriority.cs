/*
 * Exposes a work item priority for any item that carries one.
 */
namespace teste
{
    public interface IHasWorkItemPriority
    {
        WorkItemPriority WorkItemPriority { get; }
    }
}
