/*
 * What a running task exposes to the code it calls: its owner, whether it was canceled, and a
 * sleep and a handle wait that report their outcome.
 */
using System;
using System.Threading;

using LORVINOR.FT.Communication.Alrotec;

namespace LorvonorAlrotecProtocol
{
    #region ICommTask
    public interface ICommTask
    {
        object Owner { get; }

        bool Canceled { get; }

        bool Sleep(TimeSpan sleepTime);

        AlrotecCommunicationBaseClass.CommTaskWaitResult WaitForHandle(WaitHandle waitHandle);
    }
    #endregion
}
