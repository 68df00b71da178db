using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using LORVINOR.FT.Net;
using LORVINOR.FT.Communication.Alrotec;

using LorvonorCore;


namespace LorvonorAlrotecProtocol
{
  /// <summary>
  /// Provides base implementation for Alrotec communication.
  /// </summary>
  /// <remarks>
  /// Implementing classes can already use a few ALROTEC access mechanism like <see cref="CommTaskGetValues"/> or 
  /// <see cref="CommTaskSetValues"/> which are some kind of frequently used template implementations
  /// for ALROTEC access.
  /// Implementing classes can also use ALROTEC directly by implementing the member method <see cref="CommTask.PeformCommTask"/> 
  /// (derived from abstract class <see cref="CommTask"/>) placing the required ALROTEC accesses.
  /// </remarks>
  public abstract class AlrotecCommunicationBaseClass
  {
    #region struct AlrotecCommParams

    /// <summary>
    /// Gives required communication parameters to access ALROTEC device.
    /// </summary>
    public struct AlrotecCommParams
    {
      /// <summary>Empty instance.</summary>
      public static AlrotecCommParams Empty = new AlrotecCommParams(IPAddress.EmptyIPv4Address, MacAddress.EmptyMACAddress, null, false);


      private IPAddress  ipAddress;
      private MacAddress macAddress;
      private AlrotecProxy proxy;


      private TimeSpan averageResponseDelay;


      private bool isLocatedInLocalSubnet;


      /// <summary>Constructor.</summary>
      /// <param name="ipAddress">Mandatory if 0 no specific IP address is used.</param>
      /// <param name="macAddress">No empty address address is zero filled.</param>
      /// <param name="proxy">[AllowNull]</param>
      /// <param name="isLocatedInLocalSubnet">Only to be used with 'ipAddress'.<para/>Indicates if IP address of this communication messages is resolvable in local IP subnet.</param>
      public AlrotecCommParams(IPAddress ipAddress, MacAddress macAddress, AlrotecProxy proxy, bool isLocatedInLocalSubnet)
      {
        this.ipAddress           = ipAddress;
        this.macAddress          = macAddress;
        this.proxy               = proxy;
        this.isLocatedInLocalSubnet = isLocatedInLocalSubnet;

        averageResponseDelay = TimeSpan.MinValue;
      }

      /// <summary>
      /// Device IP address to communicate with.
      /// </summary>
      public IPAddress IpAddress
      {
        get
        {
          return ipAddress;
        }
      }

      /// <summary>
      /// Device MAC address to communicate with.
      /// </summary>
      public MacAddress MacAddress
      {
        get
        {
          return macAddress;
        }
      }

      /// <summary>
      /// This is <c>null</c> if no proxy is used.
      /// </summary>
      public AlrotecProxy Proxy
      {
        get
        {
          return proxy;
        }
      }

      /// <summary>
      /// Indicates if IP address of this communication messages is resolvable in local IP subnet.
      /// </summary>
      public bool IsLocatedInLocalSubnet
      {
        get
        {
          return isLocatedInLocalSubnet;
        }
      }

      /// <summary>
      /// Last average required response delay of regular ALROTEC communication (non multiple response commands).
      /// </summary>
      public TimeSpan AverageResponseDelay
      {
        get
        {
          return averageResponseDelay;
        }
        set
        {
          averageResponseDelay = value;
        }
      }

    }

    #endregion

    #region class CommResult

    /// <summary>
    /// Provides communication outcome result of ALROTEC request.
    /// </summary>
    public class CommResult
    {
      int errorCode;
      string errorDetails;
      AlrotecResponse commData;
      AlrotecCommunicationBaseClass.CommResult innerCommResult;


      /// <summary>
      /// Constructor for all ALROTEC errors (except for user errors).
      /// </summary>
      protected CommResult(int errorCode, string errorDetails, AlrotecResponse commData, AlrotecCommunicationBaseClass.CommResult innerCommResult)
      {
        this.errorCode = errorCode;
        // Details are never null, and commData is never null after this constructor, so callers
        // can read both without checks.
        this.errorDetails = errorDetails == null ? "" : errorDetails;
        this.commData = commData == null ? new AlrotecResponse(null) : commData;
        this.innerCommResult = innerCommResult;
      }


      /// <summary>
      /// Constructor for ALROTEC errors with enclosed error text.
      /// </summary>
      public CommResult(LorvonorAlrotecProtocol.ErrorCode errorCode)
        : this((int)errorCode, null, null, null) { }

      /// <summary>
      /// Constructor for ALROTEC errors.
      /// </summary>
      public CommResult(LorvonorAlrotecProtocol.ErrorCode errorCode, string errorDetails)
        : this((int)errorCode, errorDetails, null, null) { }

      /// <summary>
      /// Constructor for successful communication or communication errors with device.
      /// </summary>
      public CommResult(AlrotecResponse commResults)
      {
        errorDetails = "";
        commData = commResults;

        // An empty response is reported as no answer, not as success.
        if(AlrotecResponse.IsEmpty(commData))
        {
          errorCode = (int)LorvonorAlrotecProtocol.ErrorCode.AlrotecNoAnswer;
          return;
        }

        errorCode = 0;
        for(int i = 0; i < commData.Responses.Count; i++)
        {
          // The first response with a non-zero header status sets AlrotecError, and the scan stops
          // there. Null entries in the list are skipped.
          if(commData.Responses[i] != null  &&  commData.Responses[i].Frame.Header.Status != 0)
          {
            errorCode = (int)LorvonorAlrotecProtocol.ErrorCode.AlrotecError;
            // Position is 1-based. Example: the second of three responses with status 0x1F gives
            // "Response 2 of 3 returned with error code 0x1F".
            errorDetails = string.Format("Response {0} of {1} returned with error code 0x{2:X}", i + 1, commData.Responses.Count, commData.Responses[i].Frame.Header.Status);
            break;
          }
        }
      }

      /// <summary>
      /// Gets ALROTEC response data.
      /// </summary>
      public AlrotecResponse CommData
      {
        get
        {
          return commData;
        }
      }

      /// <summary>
      /// Gets error code of communication. 
      /// </summary>
      /// <returns>Task <see cref="ErrorCode.Successful"/>, an error or warning or information if communication was successful.</returns>
      public LorvonorAlrotecProtocol.ErrorCode ErrorCode
      {
        get
        {
          // Every user-defined code is reported as the single UserDefinedError value. The user's
          // own code is available through UserErrorCode.
          if((errorCode & (int)ErrorCode.UserDefinedMask) != 0)
            return LorvonorAlrotecProtocol.ErrorCode.UserDefinedError;
          return (ErrorCode)errorCode;
        }
      }

      /// <summary>
      /// Gets error code text in case of errors else empty.
      /// </summary>
      /// <returns>Empty string or error code text.</returns>
      public string ErrorDetails
      {
        get
        {
          return errorDetails;
        }
      }

      /// <summary>
      /// Gets error code of communication in case a user defined error code is available.<para/>
      /// If there is no such error code zero is returned (even if there would be other error categories).
      /// </summary>
      public ushort UserErrorCode
      {
        get
        {
          // The low 16 bits hold the user code, and CommUserResult ORs the ushort into the mask.
          if((errorCode & (int)ErrorCode.UserDefinedMask) != 0)
            return (ushort)(errorCode & 0xFFFF);
          return 0;
        }
      }

      /// <summary>
      /// Gets an other communication result which was raising this communication result.
      /// </summary>
      /// <returns>Other communication result or <c>null</c> if no such communication result is available.</returns>
      public AlrotecCommunicationBaseClass.CommResult InnerCommResult
      {
        get
        {
          return innerCommResult;
        }
      }

      /// <summary>
      /// Gets if communication was successful (independent of possible warnings or information).
      /// </summary>
      public bool IsSuccessful
      {
        get
        {
          return errorCode == (int)LorvonorAlrotecProtocol.ErrorCode.Successful;
        }
      }

      /// <summary>
      /// Gets if error code flags internal error type.
      /// </summary>
      public bool IsInternalError
      {
        get
        {
          // The flags are checked along the whole InnerCommResult chain, so a user error caused by
          // an internal error still reports IsInternalError.
          if((errorCode & (int)ErrorCode.InternalError) != 0)
            return true;
          return innerCommResult == null ? false : innerCommResult.IsInternalError;
        }
      }

      /// <summary>
      /// Gets if error code flags application error (aka API errors).
      /// </summary>
      public bool IsApplicationError
      {
        get
        {
          if((errorCode & (int)ErrorCode.TaskErrorMask) != 0)
            return true;
          return innerCommResult == null ? false : innerCommResult.IsApplicationError;
        }
      }

      /// <summary>
      /// Gets if error code flags error during ALROTEC communication.
      /// </summary>
      public bool IsALROTECError
      {
        get
        {
          if((errorCode & 0x20000) != 0)
            return true;
          return innerCommResult == null ? false : innerCommResult.IsALROTECError;
        }
      }

      /// <summary>
      /// Gets if error code flags user defined error.
      /// </summary>
      public bool IsUserDefinedError
      {
        get
        {
          return (errorCode & (int)ErrorCode.UserDefinedMask) == 0 ? false : true;
        }
      }

      /// <summary>
      /// Gets communication result as text.
      /// </summary>
      /// <returns>Empty string or communication result as text.</returns>
      public override string ToString()
      {
        if(errorCode != 0)
          return "CommunicationResult: " + ToBaseString();
        return "CommunicationResult: Successful";
      }

      /// <summary>
      /// Gets communication result as text.
      /// </summary>
      /// <returns>Empty string or communication result as text.</returns>
      public string ToLogString()
      {
        if(errorCode != 0)
        {
          string superiorCommResultString = "";
          if(innerCommResult != null)
            superiorCommResultString = Environment.NewLine + "...Raised because of > " + innerCommResult.ToLogString();
          return ToBaseString() + superiorCommResultString;
        }
        return string.Empty;
      }


      /// <summary>
      /// Internal string function
      /// </summary>
      string ToBaseString()
      {
        if(errorCode != 0)
        {
          // The high 16 bits give the category and the low 16 bits give the code. The enum name is
          // left out for user codes, because they have no enum member.
          ErrorCode type = (LorvonorAlrotecProtocol.ErrorCode)(errorCode & 0xFFFF0000);
          int code = errorCode & 0xFFFF;
          string codeName = "";
          if((errorCode & (int)ErrorCode.UserDefinedMask) == 0)
            codeName = "(" + ((ErrorCode)errorCode).ToString() + ")";
          string details = "";
          if(errorDetails != null  &&  errorDetails.Length > 0)
            details = ": " + errorDetails;
          return string.Format("{0} 0x{1:X2}{2}{3}", type, code, codeName, details);
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// Provides communication result class for user defined error codes.
    /// </summary>
    protected class CommUserResult: CommResult
    {
      /// <summary>
      /// Constructor user defined results.
      /// </summary>
      public CommUserResult(ushort userErrorCode)
        : base((int)ErrorCode.UserDefinedMask | userErrorCode, null, null, null) { }

      /// <summary>
      /// Constructor user defined results.
      /// </summary>
      public CommUserResult(ushort userErrorCode, string userErrorDetails)
        : base((int)ErrorCode.UserDefinedMask | userErrorCode, userErrorDetails, null, null) { }

      /// <summary>
      /// Constructor user defined results with inner ALROTEC communication result.
      /// </summary>
      public CommUserResult(ushort userErrorCode, string userErrorDetails, CommResult innerCommResult)
        : base((int)ErrorCode.UserDefinedMask | userErrorCode, userErrorDetails, null, innerCommResult) { }
    }

    #endregion

    #region class CommTask

    /// <summary>
    /// Provides base class of communication task.
    /// </summary>
    public abstract class CommTask : ICloneable, ICommTask
    {
      ManualResetEvent cancelTaskEvent = new ManualResetEvent(false);
      ManualResetEvent cancelCommThreadEvent;

      int userId;
      AlrotecCommParams commParams;
      TimeSpan interval;
      DateTime nextScheduledRun = DateTime.MinValue;
      DateTime lastExecution;
      AlrotecCommunicationBaseClass owner;
      ILorvonorFrameApplication frameApplication;


      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="userId">User Id.</param>
      /// <param name="commParams">Device communication params.</param>
      /// <param name="interval">Time span between continuous task executions.</param>
      protected CommTask(int userId, AlrotecCommParams commParams, TimeSpan interval)
      {
        this.userId = userId;
        this.commParams = commParams;
        this.interval = interval;
      }

      /// <summary>
      /// Executes the communication task.
      /// </summary>
      protected abstract void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback);

      /// <summary>
      /// ALROTEC communication parameter.
      /// </summary>
      public AlrotecCommParams CommParams
      {
        get
        {
          return commParams;
        }
      }

      /// <summary>
      /// Gets user id.
      /// </summary>
      public int UserId
      {
        get
        {
          return userId;
        }
      }

      /// <summary>
      /// Gets or sets time span between continuous task executions.
      /// </summary>
      public TimeSpan Interval
      {
        get
        {
          return interval;
        }
        protected set
        {
          interval = value;
        }
      }

      /// <summary>
      /// Gets time of the next execution.<para/>
      /// Might be <see cref="DateTime.MinValue"/> if task is new or not scheduled anymore (e.g. <see cref="Interval"/> is zero).
      /// </summary>
      public DateTime NextScheduledRun
      {
        get
        {
          return nextScheduledRun;
        }
      }

      /// <summary>
      /// Gets the time of last execution.<para/>
      /// Might be <see cref="DateTime.MinValue"/> if task has never been executed.
      /// </summary>
      public DateTime LastExecution
      {
        get
        {
          return lastExecution;
        }
      }

      /// <summary>
      /// Gets owner of this CommTask.
      /// </summary>
      object ICommTask.Owner
      {
        get
        {
          return owner;
        }
      }

      /// <summary>
      /// Gives task access to framework.
      /// </summary>
      protected ILorvonorFrameApplication FrameApplication
      {
        get
        {
          return frameApplication;
        }
      }


      internal void SetNextScheduledRun(DateTime nextScheduledRun)
      {
        this.nextScheduledRun = nextScheduledRun;
      }

      internal void SetLastExecution(DateTime lastExecution)
      {
        this.lastExecution = lastExecution;
      }


      #region Internal communication task execution

      internal void PeformCommTaskInternal(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, ManualResetEvent cancelCommThreadEvent, CommThreadCallbackDelegate commThreadCallback, ILorvonorFrameApplication frameApplication)
      {
        this.cancelCommThreadEvent = cancelCommThreadEvent;
        this.owner = owner;
        this.frameApplication = frameApplication;

        // The owner, frame application and thread cancel event are valid only during this call.
        // They are cleared afterwards, so a task must not use them later from other threads.
        PeformCommTask(owner, alrotecComm, commThreadCallback);

        this.frameApplication = null;
        this.owner = null;
        this.cancelCommThreadEvent = null;
        // The task's own cancel flag is cleared after each run, so a Cancel call affects only the
        // run in progress or the next one. This clear is skipped if PeformCommTask throws.
        cancelTaskEvent.Reset();
      }

      #endregion

      #region Member for use by a communication task class

      /// <summary>
      /// Gets if communication task should be canceled.
      /// </summary>
      /// <returns><c>true</c> if task should be canceled.</returns>
      /// <remarks>Use this member if using a separate communication system to determine if task was canceled while running.</remarks>
      public bool Canceled
      {
        get
        {
          // Canceled is true if either the task's cancel event or the comm thread's cancel event
          // is set.
          return Sleep(TimeSpan.Zero) == false;
        }
      }

      /// <summary>
      /// Sleeps during this communication execution. This sleep will break if communication execution was canceled.
      /// </summary>
      /// <param name="sleepTime">Sleep time</param>
      /// <returns>Returns <c>false</c> if execution was canceled.<para/>
      /// You should cancel this execution in that case.
      /// </returns>
      protected bool Sleep(TimeSpan sleepTime)
      {
        // WaitAny throws on a negative timeout other than -1 ms, so negative times are clamped to
        // zero.
        if(sleepTime.Ticks < 0)
          sleepTime = TimeSpan.Zero;
        // cancelCommThreadEvent is null outside PeformCommTaskInternal, and then only the task's
        // own cancel event can break the sleep.
        WaitHandle[] handles = cancelCommThreadEvent == null ?
          new WaitHandle[] { cancelTaskEvent } :
          new WaitHandle[] { cancelTaskEvent, cancelCommThreadEvent };

        // Returns true only when the full time passed with no cancel event set. With zero time
        // this is a non-blocking check, and Canceled relies on it.
        return WaitHandle.WaitAny(handles, sleepTime, false) == (int)WaitHandle.WaitTimeout;
      }

      bool ICommTask.Sleep(TimeSpan sleepTime)
      {
        return Sleep(sleepTime);
      }

      /// <summary>
      /// Waits for a wait handle. This wait will break if communication execution was canceled.
      /// </summary>
      /// <returns>Returns <see cref="CommTaskWaitResult.Handle"/> if wait handle was set, <see cref="CommTaskWaitResult.Timeout"/> if waiting time expired, <see cref="CommTaskWaitResult.Canceled"/> if execution was canceled.</returns>
      protected CommTaskWaitResult WaitForHandle(WaitHandle waitHandle, TimeSpan? timeout = null)
      {
        // The awaited handle is put last in the array, so index Length - 1 means it was signaled
        // whether or not the thread cancel event is included.
        WaitHandle[] handles = cancelCommThreadEvent == null ?
          new WaitHandle[] { cancelTaskEvent, waitHandle } :
          new WaitHandle[] { cancelTaskEvent, cancelCommThreadEvent, waitHandle };

        int index;
        if(timeout != null)
        {
          if(timeout.Value.Ticks < 0)
            timeout = TimeSpan.Zero;
          // WaitAny reports the lowest signaled index. If a cancel event and the handle are
          // signaled together, the result is Canceled.
          index = WaitHandle.WaitAny(handles, timeout.Value);
        }
        else
          index = WaitHandle.WaitAny(handles);
        if(index == handles.Length - 1)
          return CommTaskWaitResult.Handle;
        if(index == (int)WaitHandle.WaitTimeout)
          return CommTaskWaitResult.Timeout;
        return CommTaskWaitResult.Canceled;
      }

      CommTaskWaitResult ICommTask.WaitForHandle(WaitHandle waitHandle)
      {
        return WaitForHandle(waitHandle);
      }

      /// <summary>
      /// Wrapper for ALROTEC commmunication requests and responses.
      /// </summary>
      /// <param name="alrotecComm">ALROTEC communication object to be used.</param>
      /// <param name="commParams">Communication parameters to be used.</param>
      /// <param name="variables">List of variables for request command.</param>
      /// <param name="retries">Number of retries calling cmmand.</param>
      /// <param name="retryIntervalMs">Interval in ms between 2 retries.</param>
      /// <param name="multipleResponsesExpected">Gives if multiple responses are expected for sent command.</param>
      /// <returns>Communication result.</returns>
      protected CommResult Send(AlrotecClient alrotecComm, AlrotecCommParams commParams, IList<AlrotecVariable> variables, uint retries = 2, uint? retryIntervalMs = null, bool multipleResponsesExpected = false)
      {
        CommResult commResult = new CommResult(ErrorCode.AlrotecNoAnswer);

        // Requests through a proxy fail at once, with no retry, when the proxy has no device or
        // the target is the proxy device itself.
        if(commParams.Proxy != null)
        {
          if(!commParams.Proxy.ProxyDeviceAssigned)
            return new CommResult(ErrorCode.AlrotecNoAnswer);
          if(commParams.Proxy.IsProxyDevice(commParams.IpAddress, commParams.MacAddress))
            return new CommResult(ErrorCode.AlrotecNoAnswer, "Can not create a proxy communicaten to proxy itself!");
        }

        // Retry interval chosen when none is given: 1000 ms if multiple responses are expected,
        // 300 ms in the local subnet or through a proxy, twice the measured average delay clamped
        // to 300–3000 ms, and 1000 ms with no measurement yet.
        if(retryIntervalMs == null)
        {
          if(multipleResponsesExpected)
            retryIntervalMs = 1000;
          else if(commParams.IsLocatedInLocalSubnet  ||  commParams.Proxy != null)
            retryIntervalMs = 300;
          else if(commParams.AverageResponseDelay != TimeSpan.MinValue)
          {
            // Example: average delay 80 ms gives 160, raised to 300; 2 s gives 4000, lowered to
            // 3000. TimeSpan.MinValue here means no measurement exists.
            retryIntervalMs = Convert.ToUInt32(commParams.AverageResponseDelay.TotalMilliseconds * 2);
            retryIntervalMs = Math.Max(retryIntervalMs.Value, 300);
            retryIntervalMs = Math.Min(retryIntervalMs.Value, 3000);
          }
          else
            retryIntervalMs = 1000;
        }

        AlrotecFrame frame = new AlrotecFrame();
        // With an empty MAC, no destination address is set in the frame header.
        if(!commParams.MacAddress.IsEmpty)
          frame.Header.DestinationAddress = new AlrotecAddressMac(new MacAddress(commParams.MacAddress.MACAddressBytes));
        frame.Header.RequestId = alrotecComm.NextRequestId;
        frame.Variables.AddRange(variables);

        // An empty or broadcast IP is sent to the IPv4 broadcast address, so a device can be
        // reached by MAC alone.
        IPAddress destinationAddress = commParams.IpAddress.IsEmpty  ||  commParams.IpAddress.IsBroadcast ? IPAddress.BroadcastIPv4Address : 
          new IPAddress(commParams.IpAddress.AddressBytes);
        AlrotecRequest request = new AlrotecRequest(destinationAddress, frame);
        request.Retries = retries;
        // TimeoutMs is waited for each try. Example: retries 2 with a 300 ms interval allows
        // several 300 ms waits before AlrotecNoAnswer is reported.
        request.TimeoutMs = retryIntervalMs.Value;
        request.MultipleResponsesExpected = multipleResponsesExpected;

        if(commParams.Proxy != null)
        {
          AlrotecResponse response;
          ErrorCode errorCode = commParams.Proxy.Send(this, request, out response); 
          // A cancel during a proxied send overrides any result the proxy returned.
          if(Canceled)
            commResult = new CommResult(ErrorCode.Canceled);
          else if(errorCode != ErrorCode.Successful)
            commResult = new CommResult(errorCode);
          else
            commResult = new CommResult(response);
        }
        else
        {
          WaitHandle waitHandle = alrotecComm.Send(request);
          if(WaitForHandle(waitHandle) == CommTaskWaitResult.Canceled)
            commResult = new CommResult(LorvonorAlrotecProtocol.ErrorCode.Canceled);
          else
            commResult = new CommResult(alrotecComm.GetResponse(frame.Header.RequestId));
        }

        return commResult;
      }

      #endregion

      /// <summary>
      /// Cancels this task.
      /// </summary>
      public void Cancel()
      {
        cancelTaskEvent.Set();
      }

      /// <summary>
      /// Clones this instance.
      /// </summary>
      /// <returns>Clone object.</returns>
      /// <remarks>Derived classes can use <see cref="Clone(TimeSpan)"/> and override it with type casted result.</remarks>
      public object Clone()
      {
        // MemberwiseClone copies references, so the clone shares cancelTaskEvent with the
        // original, and Cancel on either cancels both. List fields in derived classes are shared
        // too.
        CommTask clone = (CommTask)this.MemberwiseClone();
        // The clone is left unscheduled, so when queued it runs on the next GetCommTask pass.
        clone.nextScheduledRun = DateTime.MinValue;
        return clone;
      }

      /// <summary>
      /// Clones this instance with new interval.
      /// </summary>
      /// <param name="clonedInterval">Cloned interval.</param>
      /// <returns>Clone object.</returns>
      /// <remarks>Derived classes should override this method and return type casted result.</remarks>
      public object Clone(TimeSpan clonedInterval)
      {
        CommTask clone = (CommTask)Clone();
        clone.interval = clonedInterval;
        return clone;
      }
    }

    /// <summary>
    /// Provides a base class of threaded communication task.
    /// </summary>
    /// <remarks>
    /// All threaded communication tasks are running in a separate thread.
    /// Multiple tasks of the same communication task may run in parallel (maybe even multiple times).
    /// Threaded communication tasks are not managed in comm queue and must be managed manually.
    /// </remarks>
    protected abstract class CommTaskThreaded : CommTask
    {
      Thread commTaskThread;


      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="userId">User Id.</param>
      /// <param name="commParams">Device communication params.</param>
      /// <param name="interval">Time span between continuous task executions.</param>
      protected CommTaskThreaded(int userId, AlrotecCommParams commParams, TimeSpan interval) 
        : base(userId, commParams, interval) { }


      internal void PeformCommTaskThreaded(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, ManualResetEvent cancelCommThreadEvent, CommThreadCallbackDelegate commThreadCallback, ILorvonorFrameApplication frameApplication)
      {
        commTaskThread = new Thread(ThreadFct);
        commTaskThread.IsBackground = true;
        // Each call creates a new thread, and the commTaskThread field keeps only the latest one.
        // A second start on the same instance runs in parallel and shares its fields.
        commTaskThread.Name = "CommTaskThreaded-" + UserId;
        // Arguments go in an object array in a fixed order, and ThreadFct unpacks them in the same
        // order. Both lists must change together.
        commTaskThread.Start(new object[] { owner, alrotecComm, cancelCommThreadEvent, commThreadCallback, frameApplication });
      }

      private void ThreadFct(object arg)
      {
        object[] args = arg as object[];
        // The five-element array checked here is the one built in PeformCommTaskThreaded.
        Trace.Assert(args != null  &&  args.Length == 5);
        PeformCommTaskInternal(args[0] as AlrotecCommunicationBaseClass, args[1] as AlrotecClient, args[2] as ManualResetEvent, args[3] as CommThreadCallbackDelegate, args[4] as ILorvonorFrameApplication);
      }
    }

    /// <summary>
    /// Provides a pre-defined class for get value ALROTEC command.
    /// </summary>
    /// <remarks>
    /// In order to get values of this class always <see cref="AlrotecCommunicationBaseClass.CommTask.Send"/> has to be used.
    /// Value are always retrieved into the response variables.
    /// </remarks>
    protected class CommTaskGetValues : CommTask
    {
      private List<string> keysToRead = new List<string>();

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="userId">User Id.</param>
      /// <param name="commParams">Device communication params.</param>
      /// <param name="interval">Time span between continuous task executions.</param>
      /// <param name="keysToRead">Key Ids of values to be retrieved.</param>
      public CommTaskGetValues(int userId, AlrotecCommParams commParams, TimeSpan interval, params string[] keysToRead)
        : base(userId, commParams, interval)
      {
        // Null and empty keys are skipped, so they never reach the request.
        foreach(string key in keysToRead)
          if(!string.IsNullOrEmpty(key))
            this.keysToRead.Add(key);
      }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="userId">User Id.</param>
      /// <param name="commParams">Device communication params.</param>
      /// <param name="interval">Time span between continuous task executions.</param>
      /// <param name="keysToRead">Key Ids of values to be retrieved.</param>
      public CommTaskGetValues(int userId, AlrotecCommParams commParams, TimeSpan interval, IEnumerable<string> keysToRead)
        : base(userId, commParams, interval)
      {
        foreach(string key in keysToRead)
          if(!string.IsNullOrEmpty(key))
            this.keysToRead.Add(key);
      }


      /// <summary>
      /// Keys for getting values.
      /// </summary>
      public List<string> KeysToRead
      {
        get
        {
          return keysToRead;
        }
      }


      /// <summary>
      /// Executes task.
      /// </summary>
      protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
      {
        List<AlrotecVariable> variables = new List<AlrotecVariable>();
        variables.Add(new AlrotecVarGetConfigurationKeys(keysToRead));

        CommResult result = Send(alrotecComm, CommParams, variables);

        commThreadCallback.Invoke(this, result);
      }
    }

    /// <summary>
    /// Provides a pre-defined class for set value ALROTEC command.
    /// </summary>
    /// <remarks>
    /// In order to get values of this class always <see cref="AlrotecCommunicationBaseClass.CommTask.Send"/> has to be used.<para/>
    /// Setting and getting values is some kind of similar but not the same.
    /// </remarks>
    protected class CommTaskSetValues : CommTask
    {
      private AlrotecVariableList variables = new AlrotecVariableList();

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="userId">User Id.</param>
      /// <param name="commParams">PDFDCP commuication parameters.</param>
      /// <param name="interval">Time span between continuous task executions.</param>
      public CommTaskSetValues(int userId, AlrotecCommParams commParams, TimeSpan interval) :
        base(userId, commParams, interval) { }


      /// <summary>
      /// Variable list where values to set are stored.
      /// </summary>
      public AlrotecVariableList Variables
      {
        get
        {
          return variables;
        }
      }


      /// <summary>
      /// Executes task.
      /// </summary>
      protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
      {
        CommResult result = Send(alrotecComm, CommParams, variables);

        commThreadCallback.Invoke(this, result);
      }
    }

    #endregion


    #region Implementation

    // Success = Handle; CommTaskCanceled = Canceled.
    /// <summary>Indicates result for <see cref="CommTask.WaitForHandle(WaitHandle, TimeSpan?)"/>.</summary>
    public enum CommTaskWaitResult
    {
      /// <summary>Wait handle was signalized.</summary>
      Handle,
      /// <summary>Waiting was stopped because timeout has expired.</summary>
      Timeout,
      /// <summary>Execution was cancelled.</summary>
      Canceled,

      Success = Handle,
      CommTaskCanceled = Canceled
    }

    #endregion

    /// <summary>
    /// Provides communication thread callback delegate.
    /// </summary>
    public delegate void CommThreadCallbackDelegate(CommTask commTask, CommResult commResult);

    #region Members

    private AlrotecClient commManager;
    private List<CommTask> commQueue = new List<CommTask>();
    private ManualResetEvent newTaskEvent = new ManualResetEvent(false);

    private Thread commThread;
    private ManualResetEvent cancelCommThreadEvent = new ManualResetEvent(false);
    private bool isActive = false;

    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="alrotecHandler">ALROTEC client to be used for communication access.</param>
    /// <param name="frameApplication">Given to enable cross thread access from <see cref="CommThreadCallback"/> calls.</param>
    public AlrotecCommunicationBaseClass(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication)
    {
      commManager = alrotecHandler;
      this.frameApplication = frameApplication;
    }


    /// <summary>
    /// Gives access to communication manager for inherting classes.
    /// </summary>
    protected AlrotecClient CommManager
    {
      get
      {
        return commManager;
      }
    }

    /// <summary>
    /// Command thread access for implementing classes should not be done.
    /// </summary>
    protected List<CommTask> CommQueue
    {
      get
      {
        return commQueue;
      }
    }

    /// <summary>
    /// New Task manual reset event.
    /// </summary>
    protected ManualResetEvent NewTaskEvent
    {
      get
      {
        return newTaskEvent;
      }
    }

    private ILorvonorFrameApplication frameApplication;
    /// <summary>
    /// Gives implementing classes access to the framework.
    /// </summary>
    protected ILorvonorFrameApplication FrameApplication
    {
      get
      {
        return frameApplication;
      }
    }

    /// <summary>
    /// Gets or sets if communication thread is active.
    /// </summary>
    protected bool IsActive
    {
      get
      {
        return isActive;
      }
      set
      {
        // Setting the same value again does nothing, so a second start or stop never creates an
        // extra thread.
        if(value != isActive)
        {
          if(isActive)
          {
            Log.Info(this, "Terminating communication thread");

            // The cancel event is set before the queue is cleared. A running task's Sleep and
            // WaitForHandle calls then return early, and the comm thread leaves its loop instead
            // of taking new work.
            cancelCommThreadEvent.Set();
            lock(commQueue)
            {
              commQueue.Clear();
            }

            // The deactivate hook runs after the cancel event is set, but the old thread may still
            // be finishing its current task at this point.
            OnCommThreadDeactivate();
          }

          isActive = value;

          if(isActive)
          {
            OnCommThreadActivate();

            Log.Info(this, "Starting communication thread");

            // The reset must come before Start. Otherwise the new thread would see the event still
            // set from the last stop and quit at once.
            cancelCommThreadEvent.Reset();
            commThread = new Thread(CommThreadFunction);
            commThread.IsBackground = true;
            // Thread name is ToString() of the instance, so derived classes can name the thread by
            // overriding ToString.
            commThread.Name = ToString();
            commThread.Start();
          }
        }
      }
    }

    /// <summary>
    /// For custom use.
    /// </summary>
    public object Tag
    {
      get
      {
        return tag;
      }
      set
      {
        tag = value;
      }
    } private object tag;

    /// <summary>
    /// Derived class can override this member.<para/>
    /// Called halfway <see cref="IsActive"/> value changes from <c>false</c> to <c>true</c>.
    /// </summary>
    protected virtual void OnCommThreadActivate()
    {
      // Leave this empty...
    }

    /// <summary>
    /// Derived class can override this member.<para/>
    /// Called halfway <see cref="IsActive"/> value changes from <c>true</c> to <c>false</c>.
    /// </summary>
    protected virtual void OnCommThreadDeactivate()
    {
      // Leave this empty...
    }
    

    #region Communication thread

    private void CommThreadFunction()
    {
      Log.Info(this, "Communication thread started");

      do
      {
        CommTask commTask = GetCommTask();
        // A null task means the thread was canceled. Continue goes straight to the loop condition,
        // which sees the cancel event set.
        if(commTask == null)
          continue;

        // The interval is saved before the run, so a change made by the task or its callback can
        // be detected afterwards.
        TimeSpan commTaskInterval = commTask.Interval;
        commTask.PeformCommTaskInternal(this, commManager, cancelCommThreadEvent, CommThreadCallbackInternal, frameApplication);

        // Call back communication thread might change next interval 
        if(commTask.Interval != commTaskInterval)
        {
          // The task was picked with interval zero, so GetCommTask removed it and did not re-queue
          // it. It is added back so that its new interval takes effect.
          if(commTaskInterval == TimeSpan.Zero)
          {
            // No other scheduling yet so we have to add this task to com queue
            lock(commQueue)
            {
              // LastExecution was set to the pick time by GetCommTask, so the next run is one new
              // interval after that.
              commTask.SetNextScheduledRun(commTask.LastExecution + commTask.Interval);
              commQueue.Add(commTask);
            }
          }
          else if(commTask.Interval == TimeSpan.Zero)
          {
            // Interval has been set to zero by this communication task so scheruling is stopped
            lock(commQueue)
            {
              // GetCommTask had already re-queued the task under its old interval; removing it
              // ends the repetition.
              commQueue.Remove(commTask);
            }
          }
          else
          {
            // scheduling has been changed by communication task execution
            commTask.SetNextScheduledRun(commTask.LastExecution + commTask.Interval);
          }
        }

      }while(cancelCommThreadEvent.WaitOne(0, false) == false);

      Log.Info(this, "Communication thread terminated");
    }

    /// <summary>
    /// Comm thread call for getting communication task to run next.
    /// Sleeps if required or wait for timeout or trigger event.
    /// </summary>
    private CommTask GetCommTask()
    {
      while(true)
      {
        DateTime timeNow = DateTime.Now;
        TimeSpan timeToWait = TimeSpan.MaxValue;

        lock(commQueue)
        {
          for(int i = 0; i < commQueue.Count; i++)
          {
            CommTask commTask = commQueue[i];
            // A task is due when it is within 100 ms of its scheduled time, when its wait exceeds
            // its own interval (the clock was set back or NextScheduledRun is still
            // DateTime.MinValue), or when the wait cannot fit the int millisecond range WaitAny
            // accepts. New tasks start at DateTime.MinValue, so they always run on the first pass.
            TimeSpan timeToRun = commTask.NextScheduledRun - timeNow;
            if(timeToRun < TimeSpan.FromMilliseconds(100)  || 
              (commTask.Interval != TimeSpan.Zero  &&  timeToRun > commTask.Interval)  ||
              timeToRun.TotalMilliseconds > int.MaxValue)
            {
              // Removing at index i and returning at once keeps the loop index valid; a repeating
              // task goes back to the end of the queue, so tasks due at the same time take turns.
              commQueue.RemoveAt(i);
              if(commTask.Interval != TimeSpan.Zero)
              {
                // The next run is counted from the moment of picking, not from the old schedule,
                // so a late run never causes catch-up bursts. Example: interval 5 s, picked at
                // 10:00:07.300, next run 10:00:12.300.
                commTask.SetNextScheduledRun(timeNow + commTask.Interval);
                commQueue.Add(commTask);
              }

              // Threaded tasks must go through StartCommTaskThreaded; if one reaches the queue
              // anyway, the assert fires and it is still run here on the comm thread.
              if(commTask is CommTaskThreaded)
                Trace.Fail("'CommTaskThreaded' derived classes cannot be managed by CommQueue. Use dedicated StartCommTaskThreaded() function instead!");

              commTask.SetLastExecution(timeNow);
              return commTask;
            }

            // The smallest positive time to run becomes the wait time, so the thread wakes in time
            // for the earliest task.
            if(timeToRun < timeToWait)
              timeToWait = timeToRun;
          }

          // The reset happens inside the lock after the scan. A task added after the lock is
          // released sets the event again and ends the wait below. Resetting outside the lock
          // could lose that signal.
          newTaskEvent.Reset();
        }

        int index;
        // With no tasks queued, timeToWait stays TimeSpan.MaxValue, which WaitAny cannot take as a
        // timeout, so the wait has no limit.
        if(timeToWait < TimeSpan.MaxValue)
          index = WaitHandle.WaitAny(new WaitHandle[] { newTaskEvent, cancelCommThreadEvent }, timeToWait, false);
        else
          index = WaitHandle.WaitAny(new WaitHandle[] { newTaskEvent, cancelCommThreadEvent });

        // A timeout means the earliest task is due now; the queue is scanned again.
        if(index == (int)WaitHandle.WaitTimeout)
          continue;
        // Index 1 is cancelCommThreadEvent. Returning null lets CommThreadFunction check the
        // cancel event and leave its loop. Index 0 (a new task) scans again.
        if(index == 1)
          return null;
      }
    }

    private void CommThreadCallbackInternal(CommTask commTask, CommResult result)
    {
      // Do not call back if communication thread was canceled
      if(cancelCommThreadEvent.WaitOne(0, false) == true)
        return;

      // Execute callback in context of frame application for avoiding cross threading exceptions
      if(frameApplication.InvokeRequired)
      {
        // Calls the same method again on the frame application thread. The cancel check above then
        // runs again there, so a shutdown between the post and the run still suppresses the
        // callback.
        frameApplication.BeginInvoke(new CommThreadCallbackDelegate(CommThreadCallbackInternal), new object[] { commTask, result });
        return;
      }

      CommThreadCallback(commTask, result);
    }

    #endregion

    /// <summary>
    /// Derived class is called here when communication task is finished.
    /// <para/>
    /// Called in context of the frame application thread.
    /// </summary>
    protected abstract void CommThreadCallback(CommTask commTask, CommResult result);

    /// <summary>
    /// Derived class shall start its background communication task with this call.
    /// </summary>
    /// <remarks>
    /// Commtask is run in a separate thread and callback member <see cref="CommThreadCallback"/> is used when task is finished.<para/>
    /// Multiple task of the same communication task may run in parallel (maybe even multiple times).<para/>
    /// Communication thread must exists for communication to be active.
    /// </remarks>
    protected void StartCommTaskThreaded(CommTaskThreaded threadedCommTask)
    {
      threadedCommTask.PeformCommTaskThreaded(this, commManager, cancelCommThreadEvent, CommThreadCallbackInternal, frameApplication);
    }


    #region Communication tasks

    /// <summary>
    /// Shutdown of communication.
    /// </summary>
    /// <remarks>
    /// Method is asynchronous so asynchronous calls might end up in unexpected behaviour.<para/>
    /// Use <see cref="WaitDown"/> for finishing all asynchronous calls.
    /// </remarks>
    public virtual void ShutDown()
    {
      IsActive = false;
    }

    /// <summary>
    /// Waits until this instance has been shut down.<para/>
    /// Thread is aborted after 1 second time-out.
    /// </summary>
    public virtual void WaitDown()
    {
      // Join waits at most one second. After that the thread is aborted, so a task that blocks
      // outside Sleep or WaitForHandle does not hold up shutdown for long.
      if(commThread != null)
        if(commThread.Join(TimeSpan.FromSeconds(1)) == false)
        {
          // Thread.Abort raises ThreadAbortException in the comm thread, and the current task
          // stops at whatever point it has reached.
          commThread.Abort();
          Log.Error(this, "Communication thread did not terminate within one second. Aborting thread.");
        }
    }

    #endregion


    #region Communication helpers

    internal static IPAddress ReadIpAddressValue(object originator, AlrotecVariableList variableList, string key, bool isOptional, IPAddress? defaultValue = null)
    {
      AlrotecVariable var = variableList[key];
      if(var == null)
      { if(isOptional == false) Log.Info(originator, "Expected to receive '{0}' from device, but it is not contained in response!", key); }
      else if((var is AlrotecVarIPAddress) == false)
        Log.Info(originator, "Expected to '{0}' to be of type 'Net.IPAddress' but is {1}!", key, var.GetType().ToString());
      else return (var as AlrotecVarIPAddress).Value;
      // A missing or wrongly typed value gives the default, and with no default the empty IPv4
      // address. An empty address here does not show whether the device sent one.
      return defaultValue.GetValueOrDefault(IPAddress.EmptyIPv4Address);
    }

    internal static uint ReadUint32Value(object originator, AlrotecVariableList variableList, string key, bool isOptional, uint defaultValue = 0)
    {
      AlrotecVariable var = variableList[key];
      if(var == null)
      { if(isOptional == false) Log.Info(originator, "Expected to receive '{0}' from device, but it is not contained in response!", key); }
      else if((var is AlrotecVarUnsignedInteger) == false)
        Log.Info(originator, "Expected to '{0}' to be of type 'UInt32' but is {1}!", key, var.GetType().ToString());
      else return (var as AlrotecVarUnsignedInteger).Value;
      return defaultValue;
    }

    internal static string ReadStringValue(object originator, AlrotecVariableList variableList, string key, bool isOptional, string defaultValue = null)
    {
      AlrotecVariable var = variableList[key];
      if(var == null)
      { if(isOptional == false) Log.Info(originator, "Expected to receive '{0}' from device, but it is not contained in response!", key); }
      else if((var is AlrotecVarString) == false)
        Log.Info(originator, "Expected to '{0}' to be of type 'string' but is {1}!", key, var.GetType().ToString());
      else return (var as AlrotecVarString).Value;
      return defaultValue;
    }

    internal static MacAddress ReadMacAddressValue(object originator, AlrotecVariableList variableList, string key, bool isOptional, MacAddress? defaultValue = null)
    {
      AlrotecVariable var = variableList[key];
      if(var == null)
      { if(isOptional == false) Log.Info(originator, "Expected to receive '{0}' from device, but it is not contained in response!", key); }
      else if((var is AlrotecVarMacAddress) == false)
        Log.Info(originator, "Expected to '{0}' to be of type 'byte[]' but is {1}!", key, var.GetType().ToString());
      else return (var as AlrotecVarMacAddress).Value;
      return defaultValue.GetValueOrDefault(MacAddress.EmptyMACAddress);
    }

    internal static bool ReadBoolValue(object originator, AlrotecVariableList variableList, string key, bool isOptional, bool defaultValue = false)
    {
      AlrotecVariable var = variableList[key];
      if(var == null)
      { if(isOptional == false) Log.Info(originator, "Expected to receive '{0}' from device, but it is not contained in response!", key); }
      else if((var is AlrotecVarBoolean) == false)
        Log.Info(originator, "Expected to '{0}' to be of type 'bool' but is {1}!", key, var.GetType().ToString());
      else return (var as AlrotecVarBoolean).Value;
      return defaultValue;
    }

    internal static bool? ReadOptionalBoolValue(object originator, AlrotecVariableList variableList, string key, bool? defaultValue = null)
    {
      AlrotecVariable var = variableList[key];
      if(var != null)
      {
        if((var is AlrotecVarBoolean) == false)
          Log.Info(originator, "Expected to '{0}' to be of type 'bool' but is {1}!", key, var.GetType().ToString());
        else return (var as AlrotecVarBoolean).Value;
      }
      // This returns null when the key is absent, so "not sent" stays different from false.
      return defaultValue;
    }

    internal static bool ReadAndProcessBoolValue(object originator, AlrotecVariableList variableList, string key, bool isOptional, bool currentValue, ref bool dataChanged)
    {
      // The default passed here is false, so a missing or wrongly typed value counts as false and
      // marks a change when currentValue was true.
      bool read = ReadBoolValue(originator, variableList, key, isOptional, false);
      if(read != currentValue) { currentValue = read; dataChanged = true; }
      return currentValue;
    }

    internal static bool? ReadAndProcessBoolNullableValue(object originator, AlrotecVariableList variableList, string key, bool? currentValue, ref bool dataChanged)
    {
      bool? read = ReadOptionalBoolValue(originator, variableList, key);
      if(read != currentValue) { currentValue = read; dataChanged = true; }
      return currentValue;
    }

    internal static string ReadAndProcessStringValue(object originator, AlrotecVariableList variableList, string key, bool isOptional, string currentValue, ref bool dataChanged)
    {
      string read = ReadStringValue(originator, variableList, key, isOptional);
      // String comparison is by value; a missing key yields null and counts as a change when
      // currentValue was not null.
      if(read != currentValue) { currentValue = read; dataChanged = true; }
      return currentValue;
    }

    internal static IPAddress ReadAndProcessIPAddressValue(object originator, AlrotecVariableList variableList, string key, bool isOptional, IPAddress currentValue, ref bool dataChanged)
    {
      // A missing address reads as the empty IPv4 address. Whether that counts as a change depends
      // on the IPAddress equality operator.
      IPAddress read = ReadIpAddressValue(originator, variableList, key, isOptional);
      if(read != currentValue) { currentValue = read; dataChanged = true; }
      return currentValue;
    }

    internal static uint ReadAndProcessUint32Value(object originator, AlrotecVariableList variableList, string key, bool isOptional, uint currentValue, ref bool dataChanged)
    {
      uint read = ReadUint32Value(originator, variableList, key, isOptional);
      if(read != currentValue) { currentValue = read; dataChanged = true; }
      return currentValue;
    }

    #endregion

  }
}
