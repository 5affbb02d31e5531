#region Using Directives

using System;
using System.Threading;
using System.Xml.Serialization;

#endregion

namespace teste
{
    public enum BrotherSupplyInfoType
    {
        BlackTonerLife,
        CyanTonerLife,
        MagentaTonerLife,
        YellowTonerLife,
        BlackDrumLife,
        CyanDrumLife,
        MagentaDrumLife,
        YellowDrumLife,
        BlackTonerOrInkLife
    }
    public enum AsyncRequestResult
    {
        NoError = 0,
        /// <summary>
        /// Numbered on from 1 in declared order, so inserting or reordering members shifts every
        /// later value.
        /// </summary>
        RequestInProgress,
        Timeout,
        SocketSendError,
        SocketReceiveError,
        Terminated,
        NoDataReceived,
        AuthenticationError,
        PrivacyError,
        EncodeError,
        DecodeError
    }
    public enum AuthenticationType
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2
    }

    public enum AuthenticationDigests
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2
    }

    [Flags]
    public enum CallToPostExecute
    {
        Never = 0,
        WhenWorkItemCanceled = 1,
        WhenWorkItemNotCanceled = 2,
        /// <summary>
        /// Equals WhenWorkItemCanceled | WhenWorkItemNotCanceled (1 | 2), so a test for either flag
        /// also matches Always.
        /// </summary>
        Always = 3
    }

    public enum ConfigType
    {
        General = 0
    }
}
