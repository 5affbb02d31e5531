/*
 * Completion arguments for two asynchronous operations; each passes its error, cancel flag and
 * user state to AsyncCompletedEventArgs and adds no result of its own.
 */
using System;
using System.ComponentModel;

namespace teste
{
    public class DownloadComponentUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal DownloadComponentUpdateCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    public class GetCustomerNameCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetCustomerNameCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }
}
