using System;

namespace teste
{
    /// <summary>
    /// Implemented by the STPInstancePerformanceCounters this interface
    /// defines the performance counters of SmartThreadPool instance.
    /// Using this interface one can sample the performance counters.
    /// </summary>
    internal interface ISTPInstancePerformanceCounters : IDisposable
    {
        /// <summary>
        /// Close the resources of the performance counters
        /// </summary>
        void Close();

        /// <summary>
        /// Sample the number of the active and inuse thread in the SmartThreadPool. 
        /// </summary>
        /// <param name="activeThreads">The number of the active threads in the pool</param>
        /// <param name="inUseThreads">The number of the inuse threads in the pool</param>
        void SampleThreads(long activeThreads, long inUseThreads);

        /// <summary>
        /// Sample the work items counters 
        /// </summary>
        /// <param name="workItemsQueued">The number of the work items waiting    
        /// in the queue</param>
        /// <param name="workItemsProcessed">The total number of the work items processed    
        /// </param>
        void SampleWorkItems(long workItemsQueued, long workItemsProcessed);

        /// <summary>
        /// Sampleg the time a work item waits in the queue        
        /// </summary>
        /// <param name="workItemWaitTime">The work item waiting time in the queue</param>
        void SampleWorkItemsWaitTime(TimeSpan workItemWaitTime);

        /// <summary>
        /// Sample the time it takes to process a work item        
        /// </summary>
        /// <param name="workItemProcessTime">The time it takes to process the work time</param>
        void SampleWorkItemsProcessTime(TimeSpan workItemProcessTime);
    }
}
