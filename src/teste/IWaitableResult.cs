using System;
using System.Runtime.Remoting.Messaging;
using System.Threading;

namespace teste
{
    /// <summary>
    /// This exposes a work item result in untyped or typed form. IWorkItemResult&lt;TResult&gt;
    /// inherits this interface, so a typed result can also be turned back into the untyped one or
    /// viewed with another TResult.
    /// </summary>
    public interface IWaitableResult
    {
        /// <summary>
        /// This is the untyped form, for code that does not know the result type at compile time.
        /// </summary>
        IWorkItemResult GetWorkItemResult();

        /// <summary>
        /// Nothing in the signature ties TResult to the type the work item actually produces. The
        /// caller must ask for the right type, and what happens on a mismatch is left to the
        /// implementation.
        /// </summary>
        IWorkItemResult<TResult> GetWorkItemResultT<TResult>();

    }

    /// <summary>
    /// This is a typed handle on one work item. The GetResult overloads vary along three axes: how
    /// long to wait (without limit, in milliseconds or as a TimeSpan), whether a WaitHandle can end
    /// the wait early, and whether a failure is thrown or handed back through the out parameter.
    /// Result is documented as a synonym for GetResult(), so reading it can block. Exception is
    /// typed as object, so callers must cast it before use.
    /// </summary>
    public interface IWorkItemResult<TResult> : IWaitableResult
    {
        /// <summary>
        /// Returns the result. if not completed waits until it is completed.
        /// </summary>
        /// <value>The result.</value>
        TResult GetResult();

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until a timeout occurs
        /// </summary>
        /// <param name="millisecondsTimeout"></param>
        /// <param name="exitContext"></param>
        /// <returns></returns>
        TResult GetResult(int millisecondsTimeout, bool exitContext);

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until a timeout occurs
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="exitContext"></param>
        /// <returns></returns>
        TResult GetResult(TimeSpan timeout, bool exitContext);

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until the cancelWaitHandle is signaled
        /// </summary>
        /// <param name="millisecondsTimeout"></param>
        /// <param name="exitContext"></param>
        /// <param name="cancelWaitHandle"></param>
        /// <returns></returns>
        TResult GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle);

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until the cancelWaitHandle is signaled
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="exitContext"></param>
        /// <param name="cancelWaitHandle"></param>
        /// <returns></returns>
        TResult GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle);

        /// <summary>
        /// Returns the result. if not completed waits until it is completed.
        /// Does not throw an exception if the execution of the work item caused an exception, but returns the exception in the out e param.
        /// </summary>
        /// <param name="e"></param>
        /// <returns>The result</returns>
        TResult GetResult(out Exception e);

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until the timeout occures
        /// Does not throw an exception if the execution of the work item caused an exception, but returns the exception in the out e param.
        /// </summary>
        /// <param name="millisecondsTimeout"></param>
        /// <param name="exitContext"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        TResult GetResult(int millisecondsTimeout, bool exitContext, out Exception e);

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until the timeout occures
        /// Does not throw an exception if the execution of the work item caused an exception, but returns the exception in the out e param.
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="exitContext"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        TResult GetResult(TimeSpan timeout, bool exitContext, out Exception e);

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until the cancelWaitHandle is signaled
        /// Does not throw an exception if the execution of the work item caused an exception, but returns the exception in the out e param.
        /// </summary>
        /// <param name="millisecondsTimeout"></param>
        /// <param name="exitContext"></param>
        /// <param name="cancelWaitHandle"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        TResult GetResult(int millisecondsTimeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e);

        /// <summary>
        /// Returns the result, if not completed waits until it is completed or until the cancelWaitHandle is signaled
        /// Does not throw an exception if the execution of the work item caused an exception, but returns the exception in the out e param.
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="exitContext"></param>
        /// <param name="cancelWaitHandle"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        TResult GetResult(TimeSpan timeout, bool exitContext, WaitHandle cancelWaitHandle, out Exception e);

        /// <summary>
        /// Returns true when the work item finished execution including the post execute
        /// </summary>
        bool IsCompleted { get; }

        /// <summary>
        /// Returns true if the work item execution was canceled.
        /// <seealso cref="Cancel()"/>
        /// </summary>
        bool IsCanceled { get; }

        /// <summary>
        /// The user provided state, as received inside the WorkItemCallback delegate
        /// </summary>
        object State { get; }

        /// <summary>
        /// Cancels execution of a work item that is not completed. <seealso cref="Cancel(bool)"/>
        /// </summary>
        /// <returns>true if the work item didn't complete or was not cancele otherwise false</returns>
        bool Cancel();

        /// <summary>
        /// Cancels execution of a work item that is not in progress.
        /// </summary>
        /// <param name="abortExecution">True to cancel execution of a work item (even in progress), false to cancel the execution of a work item that didn't start yet</param>
        /// <returns></returns>
        bool Cancel(bool abortExecution);

        /// <summary>
        /// Gets the work item priority
        /// </summary>
        WorkItemPriority WorkItemPriority { get; }

        /// <summary>
        /// Result of the method (after the completion, synonymous with GetResult())
        /// </summary>
        TResult Result { get; }

        /// <summary>
        /// Exception (if occured during execettion of the work item)
        /// </summary>
        object Exception { get; }

    }
}
