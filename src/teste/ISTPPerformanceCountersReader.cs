namespace teste
{
    /// <summary>
    /// Implement by the STPPerformanceCountersReader class, the STPPerformanceCountersReader class
    /// reads the SmartThreadPool performance counter instance data and provides
    /// it as properties
    /// </summary>
    public interface ISTPPerformanceCountersReader
    {
        /// <summary>
        /// Gets the number of the busy threads in the SmartThreadPool.
        /// This number represents the current worker threads that are running a job.
        /// </summary>
        long InUseThreads { get; }

        /// <summary>
        /// Gets the number of the current active threads in the SmartThreadPool.
        /// The threads might be busy (doing a job) or idle (waiting for a job).
        /// </summary>
        long ActiveThreads { get; }

        /// <summary>
        /// Gets the number of the work items that are waiting in the queue.
        /// </summary>
        long WorkItemsQueued { get; }

        /// <summary>
        /// Gets the number of the work items processed
        /// </summary>
        long WorkItemsProcessed { get; }
    }
}
