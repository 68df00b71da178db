using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

using PFCoDIA.Components.GUI.NativeControls;

using LorvonorCore;

namespace LORVONOR
{
	/// <summary>
	/// This class wraps some of the main form's functionality so that it can be
	/// passed to a device without that device being able to access the main 
	/// form's implementation. It implements LorvonorCore.ILorvonorFrameApplication
	/// and is used for inter-object communication between LorvonorDevice objects
	/// and the main program, much like a proxy object (except no remoting is
	/// involved).
	/// </summary>
	public class LorvonorFrameApplicationWrapper : ILorvonorFrameApplication, ISynchronizeInvoke
	{
		/// <summary>
		/// The MainForm instance which created this class.
		/// </summary>
		MainForm owner;

		/// <summary>
		/// The frame/program name string which is displayed on the main window.
		/// </summary>
		string frameName;

		/// <summary>
		/// The current program version as displayed in the ActiveId field of
		/// the main window.
		/// </summary>
		string frameVersion;
	
		/// <summary>
		/// Implementation-specific interface.
		/// </summary>
		LorvonorFrameCapabilities lorvonorFrameCapabilities;
		

		/// <summary>
		/// Implementation-specific interface
		/// </summary>
		LorvonorUserInteraction lorvonorUserInteraction;


		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="owner">The instance of MainForm that creates this class.</param>
		public LorvonorFrameApplicationWrapper(MainForm owner)
		{
			// Every ISynchronizeInvoke member forwards to this form, so all marshalled calls run
			// on the thread that owns its window handle.
			this.owner = owner;

			// Read once here, so later resource changes are not reflected in FrameName.
			frameName = MainForm.ResourceStrings.GetString("Application.Name");

			frameVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(4);

			lorvonorFrameCapabilities = new LorvonorFrameCapabilities();
			// Shares the same owner, so dialog calls from device threads marshal to the same UI
			// thread as the Invoke methods below.
			lorvonorUserInteraction = new LorvonorUserInteraction(this.owner);
		}


		/// <summary>
		/// ILorvonorFrameApplication Implementation.  Gets the frame/program name string.
		/// </summary>
		public string FrameName
		{
			get
			{
				return frameName;
			}
		}


		/// <summary>
		/// ILorvonorFrameApplication Implementation.  Gets the major/minor version string.
		/// </summary>
		public string FrameVersion
		{
			get
			{
				return frameVersion;
			}
		}


		/// <summary>
		/// ILorvonorFrameApplication Implementation.  Gets the instance of the implementation-specific ILorvonorFrameCapabilities interface (a property).
		/// </summary>
		public ILorvonorFrameCapabilities Capabilties
		{
			get
			{
				return lorvonorFrameCapabilities;
			}
		}


		/// <summary>
		/// ILorvonorFrameApplication Implementation.  Gets the instance of the implementation-specific ILorvonorUserInteraction interface (a property).
		/// </summary>
		public ILorvonorUserInteraction UserInteraction
		{
			get
			{
				return lorvonorUserInteraction;
			}
		}


		/// <summary>
		/// See ILorvonorFrameApplication.GetDerivedActionId()
		/// </summary>
		/// <param name="actionId"></param>
		/// <returns></returns>
		public string GetDerivedActionId(string actionId)
		{
			// No validation. "Connect" gives "Connect+1", null gives "+1", and passing an already
			// derived id appends again: "Connect+1+1".
			return actionId + "+1";
		}


		// Implementation of ISynchronizeInvoke.  This interface provides a way for
		// a class to be invoked in a separate thread - only methods that require access
		// to the GUI need to be invoked this way.

		/// <summary>
		/// Implementation of ISynchronizeInvoke - invokes a delegate object with the
		/// desired calling parameters (object array) in a separate thread.
		/// </summary>
		/// <param name="method">The delegate in which to invoke.</param>
		/// <param name="args">The arguments to pass to the invoked method.</param>
		/// <returns>An IAsyncResult interface.</returns>
		public IAsyncResult BeginInvoke(Delegate method, object[] args)
		{
			// Queues the delegate on the owner's UI thread and returns at once without waiting for
			// it to run.
			return owner.BeginInvoke (method, args);
		}

		/// <summary>
		/// Used in conjunction with BeginInvoke to allow for syncronized messages.
		/// </summary>
		/// <param name="result">The IAsyncResult interface.</param>
		/// <returns>The result of the delegate invokation.</returns>
		public object EndInvoke(IAsyncResult result)
		{
			// Blocks until the delegate queued by BeginInvoke has finished on the UI thread.
			return owner.EndInvoke (result);
		}

		/// <summary>
		/// Implementation of ISynchronizeInvoke - invokes a delegate object with the
		/// desired calling parameters (object array) in the same thread.
		/// </summary>
		/// <param name="method">The delegate in which to invoke.</param>
		/// <param name="args">The arguments to pass to the invoked method.</param>
		/// <returns>The result of the invokation.</returns>
		public object Invoke(Delegate method, object[] args)
		{
			// Blocks the calling thread until the delegate has run on the owner's UI thread.
			return owner.Invoke (method, args);
		}

		/// <summary>
		/// Tells whether or not an invoke is required.  If the appclication is tied
		/// to a thread that is created by the COM interface, then an Invoke IS required
		/// to call any delegate.
		/// </summary>
		public bool InvokeRequired
		{
			get
			{
				// True when called from any thread other than the one that created the owner's
				// handle.
				return owner.InvokeRequired;
			}
		}

		/// <summary>
		/// Implements the ILorvonorFrameCapabilities interface (the implementation-specific
		/// version).
		/// </summary>
		class LorvonorFrameCapabilities : ILorvonorFrameCapabilities
		{
			/// <summary>
			/// Indicates whether or not the program has ability to handle
			/// connection credentials for a device (i.e. username/password).
			/// </summary>
			public bool SupportsCredentials
			{
				// Yes - LORVONOR can handle connection credentials.
				get { return true; }
			}

			/// <summary>
			/// Indicates whether or not the program has ability to handle
			/// TCP ports (i.e. determines whether or not Modbus devices can use LORVONOR).
			/// </summary>
			public bool SupportsPorts
			{
				// Yes - LORVONOR can handle TCP ports.
				get { return true; }
			}
		}


		/// <summary>
		/// Implements the ILorvonorUserInteraction interface (the implementation-specific
		/// version).
		/// </summary>
		class LorvonorUserInteraction : ILorvonorUserInteraction
		{
			/// <summary>
			/// Calls into LORVONOR's main form to handle a pending credentials request.
			/// </summary>
			/// <param name="pendingCredentialRequests">The total number of pending credential requests (including 
			/// the one being handled).</param>
			delegate void IndicatePendingCredentialsRequestsDelegate(long pendingCredentialRequests);

			/// <summary>
			/// Calls into LORVONOR's main form to handle a pending port request.
			/// </summary>
			/// <param name="pendingPortRequests">The total number of pending port requests (including 
			/// the one being handled).</param>
			delegate void IndicatePendingPortRequestsDelegate(long pendingPortRequests);

			/// <summary>
			/// Calls into LORVONOR's main form to handle a credentials request.
			/// </summary>
			/// <param name="sender">The device which is requesting credentials.</param>
			/// <param name="options">Options for this credentials request (basically tells us which actionId is requesting it).</param>
			/// <param name="pendingCredentialRequests">The total number of pending credential requests (including 
			/// the one being handled).</param>
			/// <returns>A IPfdcRequestCredentialsResult interface instance.</returns>
			delegate ILorvonorRequestCredentialsResult RequestCredentialsDelegate(ILorvonorDevice sender, ILorvonorRequestCredentialsOptions options, long pendingCredentialRequests);

			/// <summary>
			/// Calls into LORVONOR's main form to handle a port request.
			/// </summary>
			/// <param name="sender">The device which is requesting a port.</param>
			/// <param name="options">Options for this port request (basically tells us which actionId is requesting it).</param>
			/// <param name="pendingPortRequests">The total number of pending port requests (including 
			/// the one being handled).</param>
			/// <returns>A IPfdcRequestPortResult interface instance.</returns>
			delegate ILorvonorRequestPortResult RequestPortDelegate(ILorvonorDevice sender, ILorvonorRequestPortOptions options, long pendingPortRequests);

			/// <summary>
			/// Where is the MainForm instance.  Needed to be able to call BeginInvoke
			/// to ensure only one credentials request is handled at a time.
			/// </summary>
			MainForm owner;

			/// <summary>
			/// The total number of login requests waiting for UI interput.
			/// </summary>
			long pendingCredentialRequests = 0;

			/// <summary>
			/// Thes is specified the first cancel request is made.
			/// <para>
			/// After the first cancel request is handled, all
			/// pending login requests are to be automatically canceled and
			/// this variable is set back to false.
			/// </para>
			/// </summary>
			bool cancelAllCredentials = false;

			/// <summary>
			/// The total number of login requests waiting for UI interput.
			/// </summary>
			long pendingPortRequests = 0;

			/// <summary>
			/// Thes is specified the first cancel request is made.
			/// <para>
			/// After the first cancel request is handled, all
			/// pending login requests are to be automatically canceled and
			/// this variable is set back to false.
			/// </para>
			/// </summary>
			bool cancelAllPorts = false;

			/// <summary>
			/// Lock object used to ensure only one credentials request
			/// is handled at one time.
			/// </summary>
			object uiLock = new object();


			/// <summary>
			/// Class constructor.
			/// </summary>
			/// <param name="owner">The MainForm instance which created this object.</param>
			public LorvonorUserInteraction(MainForm owner)
			{
				// Device threads may call both request methods at once. The per-kind counters are
				// changed only through Interlocked, and the dialogs run one at a time under
				// uiLock.
				this.owner = owner;
			}


			/// <summary>
			/// IPfdcUserinteraction Implementation - Used by PfdcDevice or other objects to request that the application get credentials from the user.
			/// </summary>
			/// <param name="sender">An IPfdcDevice interface to the object requesting the credentials.</param>
			/// <param name="options">An IPfdcRequestCredentialsOptions interface instance describing the credentials request.</param>
			/// <returns>An IPfdcRequestCredentialsResult interface instance of the result.</returns>
			public ILorvonorRequestCredentialsResult RequestCredentials( ILorvonorDevice sender, ILorvonorRequestCredentialsOptions options )
			{				
				// The count goes up before uiLock is taken, so it includes requests still queued
				// for the lock. With one dialog open and one waiting, a third caller sees 3.
				long thisPendingCredentialsRequests = System.Threading.Interlocked.Increment(ref pendingCredentialRequests);
				
				// Runs before uiLock is taken, so updating the indicator never waits for the
				// request that holds the dialog.
				if (owner.InvokeRequired)
					owner.Invoke(new IndicatePendingCredentialsRequestsDelegate(owner.IndicatePendingCredentialRequests), new object[] { thisPendingCredentialsRequests });
				else
					owner.IndicatePendingCredentialRequests(thisPendingCredentialsRequests);

				ILorvonorRequestCredentialsResult result;
				// uiLock is shared with RequestPort, so a credentials dialog and a port dialog are
				// never open together. After the decrement, the count is the number still queued
				// behind this caller, e.g. three callers leave the first one inside with 2.
				lock (uiLock)				// Lock access to the credentials form.  This also
				{					// ensures that only one thread can access the form at once,
									// and all others are put on hold.
					// Decrement the number of pending requests
					thisPendingCredentialsRequests = System.Threading.Interlocked.Decrement(ref pendingCredentialRequests);

					// If we are automatically canceling all pending requests,
					// then we don't call the password dialog - just return the
					// result as canceled.
					if (cancelAllCredentials)
					{
						// The shared Canceled instance carries a null user and password. The flag
						// clears only when a request decrements the count to 0. Any request that
						// arrives before that is also cancelled, even if it came after Cancel All
						// was pressed.
						result = LorvonorRequestCredentialsResult.Canceled;

						// If we are done canceling everything, then reset
						// the automatic cancel all flag, so that we can
						// get credentials again.
						if (thisPendingCredentialsRequests == 0)
							cancelAllCredentials = false;
					}
					else  // automatic cancel not in effect
					{
						// Invoke this method if we were called within a different thread.
						if (owner.InvokeRequired)
							result = owner.Invoke(new RequestCredentialsDelegate(owner.RequestCredentials), new object[] { sender, options, thisPendingCredentialsRequests }) as ILorvonorRequestCredentialsResult;
						else
							result = owner.RequestCredentials(sender, options, thisPendingCredentialsRequests);

						// If the "Cancel All" was hit, then we start automatic
						// cancels on any more pending login request - the user
						// doesn't want to see the stupid things anymore!
						if (result.Result == LorvonorUserInteractionResult.CancelAll)
						{
							// If Cancel All is chosen with nothing queued, the flag stays set. The
							// next request is then cancelled without a dialog, and that request
							// clears the flag.
							Trace.Assert(thisPendingCredentialsRequests > 0);

							// The flag is read and written only inside uiLock, so it needs no
							// further synchronisation.
							cancelAllCredentials = true;
							// Callers only ever see Canceled in place of CancelAll. The user and
							// password from the dialog are kept.
							result = new LorvonorRequestCredentialsResult(LorvonorUserInteractionResult.Canceled, result.User, result.Password);	// don't ever return cancelAll
						}
					}
				}

				return result;
			}

			/// <summary>
			/// IPfdcUserinteraction Implementation - Used by PfdcDevice or other objects to request that the application get port number from the user.
			/// </summary>
			/// <param name="sender">An IPfdcDevice interface to the object requesting the port number.</param>
			///	<param name="options">An IPfdcRequestPortOptions interface instance describing the port number request.</param>
			///	<returns>An IPfdcRequestPortResult interface instance of the result.</returns>
			public ILorvonorRequestPortResult RequestPort(ILorvonorDevice sender, ILorvonorRequestPortOptions options)
			{
				// Same flow as RequestCredentials, with its own counter and flag but the same
				// uiLock.
				long thisPendingPortRequests = System.Threading.Interlocked.Increment(ref pendingPortRequests);
				
				if (owner.InvokeRequired)
					owner.Invoke(new IndicatePendingPortRequestsDelegate(owner.IndicatePendingPortRequests), new object[] { thisPendingPortRequests });
				else
					owner.IndicatePendingPortRequests(thisPendingPortRequests);

				ILorvonorRequestPortResult result;
				lock (uiLock)				// Lock access to the credentials form.  This also
				{					// ensures that only one thread can access the form at once,
					// and all others are put on hold.
					// Decrement the number of pending requests
					thisPendingPortRequests = System.Threading.Interlocked.Decrement(ref pendingPortRequests);

					// If we are automatically canceling all pending requests,
					// then we don't call the port dialog - just return the
					// result as canceled.
					if (cancelAllPorts)
					{
						// The shared Canceled instance carries port 0. The flag clears only when
						// the port count reaches 0.
						result = LorvonorRequestPortResult.Canceled;

						// If we are done canceling everything, then reset
						// the automatic cancel all flag, so that we can
						// get credentials again.
						if (thisPendingPortRequests == 0)
							cancelAllPorts = false;
					}
					else  // automatic cancel not in effect
					{
						// Invoke this method if we were called within a different thread.
						if (owner.InvokeRequired)
							result = owner.Invoke(new RequestPortDelegate(owner.RequestPort), new object[] { sender, options, thisPendingPortRequests }) as ILorvonorRequestPortResult;
						else
							result = owner.RequestPort(sender, options, thisPendingPortRequests);

						// If the "Cancel All" was hit, then we start automatic
						// cancels on any more pending login request - the user
						// doesn't want to see the stupid things anymore!
						if (result.Result == LorvonorUserInteractionResult.CancelAll)
						{
							// If nothing is queued, the flag stays set until the next port request
							// is cancelled and clears it.
							Trace.Assert(thisPendingPortRequests > 0);

							cancelAllPorts = true;
							// Port requests likewise never return CancelAll, and the port the
							// dialog returned is kept.
							result = new LorvonorRequestPortResult(LorvonorUserInteractionResult.Canceled, result.Port);	// don't ever return cancelAll
						}
					}
				}

				return result;
			}

		}

	}

}
