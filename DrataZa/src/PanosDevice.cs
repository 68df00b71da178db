/*
 * Drives a Panos device that announces a REST product group, on top of the legacy ALROTEC device
 * handling. A successful login queues a one-shot task that renews the token and reads the device's
 * REST capabilities. Its callback marks firmware update, I/O connection and NE107 status as
 * supported or not, and queues a task repeating every 10 seconds when I/O info or diagnosis is
 * offered. Both tasks report through CommThreadCallback, which routes them by user id, and their
 * failures can drop the state back to NotAuthenticated. The token from the last good cycle is kept
 * so the device can log out on deactivation or before a firmware update.
 */
using System;
using System.Text;
using System.Collections.Generic;
using LORVINOR.FT;
using LorvonorCore;
using LorvonorAlrotecProtocol;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Communication.Rest;
using DrataZa.RestAPIs;
using System.Diagnostics.Contracts;

namespace DrataZa
{
	/// <summary>
	/// Class for communication with Panos devices via ALROTEC protocol
	/// </summary>
	public class PanosDevice : PanosLegacyDevice
	{
		/// <summary>
		/// User ids of the two REST tasks. Both exceed the 0x100000 threshold tested in
		/// CommThreadCallback, so their results reach the REST handlers here.
		/// </summary>
		private const int CommTaskIdReadRestCapabilities = 1048676;
		private const int CommTaskIdReadCyclicRestData = 1048677;

		/// <summary>
		/// Error codes the REST tasks place in CommUserResult. The callbacks treat
		/// UserErrorCodeAuthentication as a lost login and UserErrorCodeGeneric as any other
		/// failure.
		/// </summary>
		private const ushort UserErrorCodeGeneric = 1;
		private const ushort UserErrorCodeAuthentication = 3;

		/// <summary>
		/// Backing field for the authentication state. Write it through AuthenticationState so the
		/// dependent device parameters are reset on each change.
		/// </summary>
		private LorvonorAuthentication authenticationState;
		/// <summary>
		/// To register the plugin class - to be called before use of class AlrotecProtocol
		/// </summary>
		public new static void Register()
		{
			// Registers a fresh factory instance, whose IdentifyDevice turns a matching
			// identification into a PanosDevice.
			AlrotecProtocol.RegisterPluginDevice(new PanosDeviceFactory());
		}

		/// <summary>
		/// Factory class for creating instances of class PanosDevice
		/// </summary>
		private class PanosDeviceFactory : IAlrotecPluginDevice
		{
			#region IAlrotecPluginDevice Members
			public void IdentifyDevice(object sender, AlrotecPluginDeviceIdentificationEventArgs e)
			{
				// Claims the device only if its product group array contains exactly MOLDAU_REST;
				// otherwise AlrotecDeviceInstance is left untouched.
				if (Array.IndexOf(e.IdentificationData.ProductGroup, "MOLDAU_REST") >= 0)
					e.AlrotecDeviceInstance = new PanosDevice(e.AlrotecHandler, e.FrameApplication, e.NetworkIfManager);
			}

			#endregion
		}

		public PanosDevice(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication, LORVINOR.FT.Net.NetworkInterfaceManager.NetworkInterfaceManager networkIfManager)
			: base(alrotecHandler, frameApplication, networkIfManager)
		{
			// Starts as NotSupported. OnDeviceDataChangedInternal moves it to NotAuthenticated
			// once the device data advertise a REST login capability.
			AuthenticationState = LorvonorAuthentication.NotSupported;
		}

		public override string ToString()
		{
			return string.Format("ALROTEC.PanosDevice [{0} | {1}]", this.IPAddress.ToString(), this.DataInternal.SerialNo);
		}

		/// <summary>
		/// Method to call OnDataChanged if the authentication state is changed
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnDeviceDataChangedInternal(System.EventArgs e)
		{
			// True when either REST authentication or token login is flagged in the generic
			// capabilities; one flag is enough.
			bool loginSignaled = (this.DataInternal.GenericCapabilities & (LorvonorGenericCapabilities.RestAuthentication | LorvonorGenericCapabilities.RestTokenLogin)) != 0;
			// Snapshot so that a data-changed event is raised only if the checks below actually
			// moved the state.
			LorvonorAuthentication origAuthenticationState = authenticationState;

			// Two transitions: NotSupported becomes NotAuthenticated when login appears, and
			// ProcessingAuthentication, Authenticated or NotAuthenticated fall back to
			// NotSupported when it disappears. Any other state is left as it is.
			if (AuthenticationState == LorvonorAuthentication.NotSupported)
			{
				if (loginSignaled) AuthenticationState = LorvonorAuthentication.NotAuthenticated;
			}
			else
				if (authenticationState == LorvonorAuthentication.ProcessingAuthentication || authenticationState == LorvonorAuthentication.Authenticated || authenticationState == LorvonorAuthentication.NotAuthenticated)
				{
					if (!loginSignaled)
						AuthenticationState = LorvonorAuthentication.NotSupported;
				}

			if (authenticationState != origAuthenticationState)
				OnDataChanged(e);
		}

		protected override void RestartCommunication(bool fallbackToBroadcast)
		{
			// Drops authentication and forgets the cyclic token before the base restart, so no
			// later logout is attempted with a token from the previous connection.
			AuthenticationState = LorvonorAuthentication.NotSupported;
			currentCyclicToken = null;

			base.RestartCommunication(fallbackToBroadcast);
		}

		/// <summary>
		/// Overwritten to Log out on the REST server if the device is deactivated
		/// </summary>
		protected override void OnCommThreadDeactivate()
		{
			AuthenticationState = LorvonorAuthentication.NotSupported;

			// Logs out only if a cyclic read has succeeded and left a token. The logout task is
			// started on its own thread rather than queued.
			if (currentCyclicToken != null)
				StartCommTaskThreaded(new CommTaskLogutThreaded(CommTaskIdLogout,
					new RestCommParams(CommParams, restProtocol.Value, restPort.Value, currentCyclicToken)));
		}

		protected override void CommThreadCallback(CommTask commTask, CommResult result)
		{
			// Ids above 0x100000 are checked against the two REST task ids. Any other id,
			// including an unmatched one above the threshold, falls through to the base class.
			if (commTask.UserId > 0x100000)
			{
				// Rest Communication
				if (commTask.UserId == CommTaskIdReadRestCapabilities)
				{
					ProcessReadRestCapabilitiesCommTaskCallback(result);
					return;
				}
				if (commTask.UserId == CommTaskIdReadCyclicRestData)
				{
					ProcessReadCyclicRestDataCommTaskCallback(commTask, result);
					return;
				}
			}

			/// Let the base class handle all other CommTask types!
			base.CommThreadCallback(commTask, result);
		}

		protected override void OnFirmwareUpdateSequenceStart()
		{
			base.OnFirmwareUpdateSequenceStart();

			// Queues a logout with the last cyclic token after the base class has run its part.
			// Add appends it behind tasks already waiting, unlike the front insertions used for
			// REST reads.
			if (currentCyclicToken != null)
				CommQueue.Add(new CommTaskLogut(CommTaskIdLogout, new RestCommParams(CommParams, restProtocol.Value, restPort.Value, currentCyclicToken)));
		}




		public override LorvonorAuthentication Authentication { get { return authenticationState; } }

		protected LorvonorAuthentication AuthenticationState
		{
			get { return authenticationState; }
			set
			{
				// Only a real change does anything. Entering NotAuthenticated or NotSupported
				// clears the firmware update capabilities and gives NE107 status and both I/O
				// values the matching marker; the other states leave the data alone. The setter
				// raises no event, so callers call OnDataChanged themselves.
				if (value != authenticationState)
				{
					authenticationState = value;
					if (authenticationState == LorvonorAuthentication.NotAuthenticated)
					{
						DataInternal.FirmwareUpdateCapabilitiesFixed_ = LorvonorFirmwareUpdateCapabilities.None;
						DataInternal.NE107Status_ = LorvonorDeviceParamter<LorvonorNE107Status>.NotAuthenticated;
						DataInternal.IoConnectionActive_ = LorvonorDeviceParamter<bool>.NotAuthenticated;
						DataInternal.IoConnectionDetails_ = LorvonorDeviceParamter<string>.NotAuthenticated;
					}
					else if (authenticationState == LorvonorAuthentication.NotSupported)
					{
						DataInternal.FirmwareUpdateCapabilitiesFixed_ = LorvonorFirmwareUpdateCapabilities.None;
						DataInternal.NE107Status_ = LorvonorDeviceParamter<LorvonorNE107Status>.NotSupported;
						DataInternal.IoConnectionActive_ = LorvonorDeviceParamter<bool>.NotSupported;
						DataInternal.IoConnectionDetails_ = LorvonorDeviceParamter<string>.NotSupported;
					}
				}
			}
		}

		/// <summary>
		/// Callback stored by the latest Authenticate call that started a login;
		/// AuthenticateFinished reports the result to it.
		/// </summary>
		private LorvonorDeviceAuthenticateCompletedCallback authenticateCompletedCallback;
		public override void Authenticate(string actionId, LorvonorDeviceAuthenticateCompletedCallback authenticateCompletedCallback = null)
		{
			// A running or finished login is not restarted: the stored callback, if any, is told
			// Successful and the method returns.
			if (authenticationState == LorvonorAuthentication.Authenticated || authenticationState == LorvonorAuthentication.ProcessingAuthentication)
			{
				if (this.authenticateCompletedCallback != null)
					this.authenticateCompletedCallback(this, LorvonorAuthenticateResult.Successful, null);
				return;
			}

			this.authenticateCompletedCallback = authenticateCompletedCallback;

			// Listeners see ProcessingAuthentication before AuthenticateInternal runs, with
			// AuthenticateFinished as its completion callback.
			AuthenticationState = LorvonorAuthentication.ProcessingAuthentication;
			OnDataChanged(EventArgs.Empty);
			AuthenticateInternal(actionId, AuthenticateFinished);
		}

		private void AuthenticateFinished(LorvonorAuthenticateResult result, CommResultAuthentication authenticationData)
		{
			if (result == LorvonorAuthenticateResult.Successful)
			{
				AuthenticationState = LorvonorAuthentication.Authenticated;

				CommTaskReadRestCapabilities commTask = new CommTaskReadRestCapabilities(CommTaskIdReadRestCapabilities,
					new RestCommParams(CommParams, restProtocol.Value, restPort.Value, authenticationData.Token));

				// Inserting at index 0 under the queue lock puts the capability read ahead of
				// waiting tasks, and NewTaskEvent wakes the communication thread to pick it up.
				lock (CommQueue)
				{
					CommQueue.Insert(0, commTask);
					NewTaskEvent.Set();
				}
			}
			else
			{
				AuthenticationState = LorvonorAuthentication.NotAuthenticated;
			}

			// The event is raised and the caller's callback invoked for both outcomes, after the
			// state has been set.
			OnDataChanged(EventArgs.Empty);
			if (authenticateCompletedCallback != null)
				authenticateCompletedCallback(this, result, null);
		}

		private void ReadRestCapabilities(CommResultAuthentication authenticationResult)
		{
			// Queues a capability read only for a successful result with a non-empty token;
			// anything else is ignored without a log or event.
			if (authenticationResult != null && authenticationResult.IsSuccessful && !String.IsNullOrEmpty(authenticationResult.Token))
			{
				CommTaskReadRestCapabilities commTask = new CommTaskReadRestCapabilities(CommTaskIdReadRestCapabilities,
					new RestCommParams(CommParams, restProtocol.Value, restPort.Value, authenticationResult.Token));

				lock (CommQueue)
				{
					CommQueue.Insert(0, commTask);
					NewTaskEvent.Set();
				}
			}
		}



		#region RestApi Communication

		/// <summary>
		/// One-shot task with a zero interval that renews the token and reads device information,
		/// whose capability list decides what the device exposes.
		/// </summary>
		protected class CommTaskReadRestCapabilities : CommTask
		{
			private RestCommParams restCommParams;

			public CommTaskReadRestCapabilities(int userId, RestCommParams restCommParams)
				: base(userId, restCommParams.AlrotecCommParams, TimeSpan.Zero)
			{
				this.restCommParams = restCommParams;
			}

			protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
			{
				RestAPIs.DeviceInformation.Properties deviceInformation;
				// A new connection is opened for each run and disposed at its end. Only the
				// address, protocol and port come from the parameters; no credentials are given.
				using (PanosRestConnection restConn = new PanosRestConnection(restCommParams.AlrotecCommParams.IpAddress, null, null))
				{
					restConn.Protocol = restCommParams.Protocol;
					restConn.Port = restCommParams.Port;

					try
					{
						// Renewal returns the token to use from here on. It is stored back in the
						// parameters so the result carries the current token.
						try
						{
							// Check the existing token
							restCommParams.Token = restConn.RenewFromToken(restCommParams.Token);
						}
						catch (RestHttpErrorException ex)
						{
							// Renewal resulted in an error, maybe the connection failed
							commThreadCallback(this, new CommUserResult(UserErrorCodeAuthentication, ex.Message));
							// An HTTP error during renewal is reported as an authentication error,
							// which makes the callback set NotAuthenticated.
							return;
						}

						deviceInformation = restConn.DeviceInformation.GetProperties();

						CommResultRestCapabilities commResultReadDynamicData = new CommResultRestCapabilities(deviceInformation, restCommParams.Token);
						commThreadCallback(this, commResultReadDynamicData);
					}
					catch (Exception e)
					{
						// On an Unauthorized REST response the connection is logged out, ignoring
						// any error from that, before the generic error is reported. Other
						// exceptions are reported the same way without a logout.
						RestException restException = e as RestException;
						if (restException != null && restException.ResponseStatus == ResponseStatus.Unauthorized)
						{
							// Logout
							try { restConn.Logout(); }
							catch { }
						}

						commThreadCallback(this, new CommUserResult(UserErrorCodeGeneric, "Error reading REST capabilities!: " + e.Message));
					}
				}
			}
		}

		/// <summary>
		/// Repeating task that renews the token on each run and polls I/O info and diagnosis status
		/// for whichever of the two remain in its capability list.
		/// </summary>
		protected class CommTaskReadCyclicRestData : CommTask
		{
			/// <summary>
			/// Number of consecutive Unauthorized responses after which an endpoint is dropped from
			/// polling.
			/// </summary>
			private const int FailCountLimit = 3;

			private RestCommParams restCommParams;
			private IList<string> capabilities;
			/// <summary>
			/// Consecutive Unauthorized counters, one per endpoint. A successful read resets its
			/// counter to zero.
			/// </summary>
			private int ioFailCount;
			private int namurStatusFailCount;

			public CommTaskReadCyclicRestData(int userId, RestCommParams restCommParams, TimeSpan interval, IList<string> capabilities)
				: base(userId, restCommParams.AlrotecCommParams, interval)
			{
				this.restCommParams = restCommParams;
				this.capabilities = capabilities;
			}

			protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, CommThreadCallbackDelegate commThreadCallback)
			{
				RestAPIs.DeviceInformation.IoInfoProperties ioProperties = null;
				uint? namurStatus = null;

				using (PanosRestConnection restConn = new PanosRestConnection(CommParams.IpAddress, null, null))
				{
					restConn.Protocol = restCommParams.Protocol;
					restConn.Port = restCommParams.Port;

					try
					{
						try
						{
							// Check the existing token
							restCommParams.Token = restConn.RenewFromToken(restCommParams.Token);
						}
						catch (RestHttpErrorException ex)
						{
							// Renewal resulted in an error, maybe the connection failed
							commThreadCallback(this, new CommUserResult(UserErrorCodeAuthentication, ex.Message));
							// An authentication error ends the repetition by setting the interval
							// to zero, the value the one-shot capability task is created with.
							Interval = TimeSpan.Zero;
							return;
						}


						// Example with a limit of 3: two Unauthorized replies followed by a
						// success reset the counter, while three in a row remove the ioinfo entry.
						// If diagnosis was already gone, the list is then empty and the interval
						// drops to zero. Other REST errors are rethrown to the outer catch.
						if (capabilities.Contains("pf-deviceinformation/ioinfo"))
						{
							try
							{
								ioProperties = restConn.DeviceInformation.ioinfo.GetProperties();
								ioFailCount = 0;
							}
							catch (RestException ex)
							{
								if (ex.ResponseStatus == ResponseStatus.Unauthorized)
								{
									ioFailCount++;
									if (ioFailCount >= FailCountLimit)
									{
										capabilities.Remove("pf-deviceinformation/ioinfo");
										if (capabilities.Count == 0) Interval = TimeSpan.Zero;
									}
								}
								else
									throw;
							}
						}

						// Same counting for the diagnosis endpoint, using its own counter.
						if (capabilities.Contains("pf-diagnosismanager"))
						{
							try
							{
								namurStatus = restConn.DiagnosisManager.GetDeviceStatus();
								namurStatusFailCount = 0;
							}
							catch (RestException ex)
							{
								if (ex.ResponseStatus == ResponseStatus.Unauthorized)
								{
									namurStatusFailCount++;
									if (namurStatusFailCount >= FailCountLimit)
									{
										capabilities.Remove("pf-diagnosismanager");
										if (capabilities.Count == 0) Interval = TimeSpan.Zero;
									}
								}
								else
									throw;
							}
						}
					}
					catch (Exception e)
					{
						// Any other failure also stops the repetition and is reported with the
						// generic code.
						commThreadCallback(this, new CommUserResult(UserErrorCodeGeneric, e.Message));
						Interval = TimeSpan.Zero;
						return;
					}
				}

				// A value left null means that endpoint was skipped or answered Unauthorized on
				// this run; the callback turns that into NotAvailable.
				CommResultCyclicData commResultCyclicData = new CommResultCyclicData();
				commResultCyclicData.Token = restCommParams.Token;
				if (ioProperties != null)
					commResultCyclicData.IoProperties = ioProperties;
				if (namurStatus != null)
					commResultCyclicData.NamurStatus = namurStatus;
				commThreadCallback(this, commResultCyclicData);
			}
		}

		/// <summary>
		/// Carries the device information together with the token renewed during the read.
		/// </summary>
		protected class CommResultRestCapabilities : CommResultWithToken
		{
			public readonly RestAPIs.DeviceInformation.Properties DeviceInformation;
			public CommResultRestCapabilities(RestAPIs.DeviceInformation.Properties deviceInformation, string token)
				:base(token)
			{
				this.DeviceInformation = deviceInformation;
			}
		}

		#endregion



		private string currentCyclicToken;

		/// <summary>
		/// Evaluates the result of reading the REST capabilities
		/// </summary>
		/// <param name="result">CommResult</param>
		private void ProcessReadRestCapabilitiesCommTaskCallback(CommResult result)
		{
            // Results that arrive after the state has left Authenticated, for example after a
            // restart, are dropped without an event.
            if (AuthenticationState != LorvonorAuthentication.Authenticated)
                return;

			if (result.UserErrorCode == UserErrorCodeAuthentication)
			{
				Log.Info(this, "Authentication error!: " + result.ToLogString());
				AuthenticationState = LorvonorAuthentication.NotAuthenticated;
			}
			else
			{
				// Everything is reset to NotSupported first. Each capability found then lifts its
				// value to NotAvailable until the cyclic read supplies a real one. A generic
				// failure keeps the reset values.
				DataInternal.FirmwareUpdateCapabilitiesFixed_ = LorvonorFirmwareUpdateCapabilities.None;

				DataInternal.IoConnectionActive_ = LorvonorDeviceParamter<bool>.NotSupported;
				DataInternal.IoConnectionDetails_ = LorvonorDeviceParamter<string>.NotSupported;

				DataInternal.NE107Status_ = LorvonorDeviceParamter<LorvonorNE107Status>.NotSupported;

				if (result.IsSuccessful)
				{
					CommResultRestCapabilities commResultReadDynamicData = (CommResultRestCapabilities)result;
					if (commResultReadDynamicData.DeviceInformation != null)
					{
						if (commResultReadDynamicData.DeviceInformation.capabilities.Contains("pf-firmwareupdate"))
							DataInternal.FirmwareUpdateCapabilitiesFixed_ = LorvonorFirmwareUpdateCapabilities.OfflineViaJson;

						if (commResultReadDynamicData.DeviceInformation.capabilities.Contains("pf-deviceinformation/ioinfo"))
						{
							DataInternal.IoConnectionActive_ = LorvonorDeviceParamter<bool>.NotAvailable;
							DataInternal.IoConnectionDetails_ = LorvonorDeviceParamter<string>.NotAvailable;
						}
						if (commResultReadDynamicData.DeviceInformation.capabilities.Contains("pf-diagnosismanager"))
						{
							DataInternal.NE107Status_ = LorvonorDeviceParamter<LorvonorNE107Status>.NotAvailable;
						}

						if (commResultReadDynamicData.DeviceInformation.capabilities.Contains("pf-deviceinformation/ioinfo") ||
							commResultReadDynamicData.DeviceInformation.capabilities.Contains("pf-diagnosismanager"))
						{
							// The cyclic task gets the renewed token, a 10 second interval and the
							// capability list from the device information. It goes to the queue
							// front like the capability read.
							CommTaskReadCyclicRestData commTask = new CommTaskReadCyclicRestData(CommTaskIdReadCyclicRestData,
								new RestCommParams(CommParams, restProtocol.Value, restPort.Value, commResultReadDynamicData.Token),
								TimeSpan.FromSeconds(10), commResultReadDynamicData.DeviceInformation.capabilities);

							lock (CommQueue)
							{
								CommQueue.Insert(0, commTask);
								NewTaskEvent.Set();
							}
						}
					}
				}
				else
					Log.Info(this, "Reading REST capabilities failed!: " + result.ToLogString());
			}

			// Raised whatever the outcome, including after an authentication error.
			OnDataChanged(EventArgs.Empty);
		}

		protected class CommResultCyclicData : CommResultWithToken
		{
			/// <summary>
			/// Null means the endpoint was not read on that run.
			/// </summary>
			public RestAPIs.DeviceInformation.IoInfoProperties IoProperties = null;
			public uint? NamurStatus = null;
			public CommResultCyclicData()
				: base(null)
			{ }
		}

		/// <summary>
		/// Evaluates the result of the reading of cyclic REST data
		/// </summary>
		/// <param name="commTask">CommTask</param>
		/// <param name="result">CommResult</param>
		protected void ProcessReadCyclicRestDataCommTaskCallback(CommTask commTask, CommResult result)
		{
			// Cleared first so a token is kept only while cyclic reads succeed. A later logout
			// then uses the latest good token or is skipped.
			currentCyclicToken = null;
            if (AuthenticationState != LorvonorAuthentication.Authenticated)
                return;

			if (result.IsSuccessful)
			{
				CommResultCyclicData commResultCyclicData = (CommResultCyclicData)result;
				currentCyclicToken = commResultCyclicData.Token;

				ILorvonorDeviceParamter<bool> origIoConnectionActive = DataInternal.IoConnectionActive_;
				ILorvonorDeviceParamter<string> origIoConnectionDetails = DataInternal.IoConnectionDetails_;
				ILorvonorDeviceParamter<LorvonorNE107Status> origNE107Status = DataInternal.NE107Status_;

				// Values marked NotSupported by the capability read stay that way. Supported
				// values are refreshed, or set to NotAvailable when this run returned nothing.
				if (DataInternal.IoConnectionActive_.State != LorvonorDeviceParameterState.NotSupported)
				{
					if (commResultCyclicData.IoProperties != null)
					{
						DataInternal.IoConnectionActive_ = new LorvonorDeviceParamter<bool>(commResultCyclicData.IoProperties.io_connection_active);
						// Connection info entries are joined with " / ", so [a, b] gives "a / b";
						// an empty list gives an empty string.
						DataInternal.IoConnectionDetails_ = new LorvonorDeviceParamter<string>(commResultCyclicData.IoProperties.connection_info.Count > 0 ? Join(" / ", commResultCyclicData.IoProperties.connection_info) : "");
					}
					else
					{
						DataInternal.IoConnectionActive_ = LorvonorDeviceParamter<bool>.NotAvailable;
						DataInternal.IoConnectionDetails_ = LorvonorDeviceParamter<string>.NotAvailable;
					}
				}

				if (DataInternal.NE107Status_.State != LorvonorDeviceParameterState.NotSupported)
				{
					if (commResultCyclicData.NamurStatus != null)
					{
						// Maps the device status number (NE107SummaryStatus) to the NE107 state of the
						// same meaning: 0 Off, 1 Ok, 3 OutOfSpecification, 5 MaintenanceRequired, 6
						// FunctionCheck, 7 Failure; any other value becomes Unknown rather than failing.
						switch (commResultCyclicData.NamurStatus.Value)
						{
							case 0: DataInternal.NE107Status_ = new LorvonorDeviceParamter<LorvonorNE107Status>(LorvonorNE107Status.Off); break;
							case 1: DataInternal.NE107Status_ = new LorvonorDeviceParamter<LorvonorNE107Status>(LorvonorNE107Status.Ok); break;
							case 5: DataInternal.NE107Status_ = new LorvonorDeviceParamter<LorvonorNE107Status>(LorvonorNE107Status.MaintenanceRequired); break;
							case 3: DataInternal.NE107Status_ = new LorvonorDeviceParamter<LorvonorNE107Status>(LorvonorNE107Status.OutOfSpecification); break;
							case 7: DataInternal.NE107Status_ = new LorvonorDeviceParamter<LorvonorNE107Status>(LorvonorNE107Status.Failure); break;
							case 6: DataInternal.NE107Status_ = new LorvonorDeviceParamter<LorvonorNE107Status>(LorvonorNE107Status.FunctionCheck); break;
							default: DataInternal.NE107Status_ = LorvonorDeviceParamter<LorvonorNE107Status>.Unknown; break;
						}
					}
					else DataInternal.NE107Status_ = LorvonorDeviceParamter<LorvonorNE107Status>.NotAvailable;
				}

				// If all three values equal their previous ones, only an update is signalled; any
				// difference raises a data-changed event instead.
				if (DataInternal.IoConnectionActive_.Equals(origIoConnectionActive) &&
					DataInternal.IoConnectionDetails_.Equals(origIoConnectionDetails) &&
					DataInternal.NE107Status_.Equals(origNE107Status))
					OnDeviceDataUpdated(EventArgs.Empty);
				else
					OnDeviceDataChanged(EventArgs.Empty);
			}
			else
			{
				// Both failure kinds end authentication and differ only in the log text. The
				// cyclic task has already set its interval to zero on these paths.
				if (result.UserErrorCode == UserErrorCodeAuthentication)
				{
					Log.Info(this, "Authentication failed!: " + result.ToLogString());
					AuthenticationState = LorvonorAuthentication.NotAuthenticated;
					OnDataChanged(EventArgs.Empty);
				}
				else
				{
					Log.Info(this, "Reading cyclic REST data failed!: " + result.ToLogString());
					AuthenticationState = LorvonorAuthentication.NotAuthenticated;
					OnDataChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Appends each string followed by the separator, then trims the last separator. With
		/// omitEmptyStrings, null and empty entries are skipped; otherwise null is written as
		/// empty.
		/// </summary>
		private static String Join(string separator, IEnumerable<string> strings, bool omitEmptyStrings = false)
		{
			StringBuilder ret = new StringBuilder();
			separator = separator ?? "";
			foreach (string s in strings)
			{
				if (!String.IsNullOrEmpty(s) || !omitEmptyStrings)
				{
					ret.Append(s ?? "");
					ret.Append(separator);
				}
			}
			// Removes the trailing separator: a and b with " / " build "a / b / " and return "a /
			// b". An empty sequence returns an empty string.
			if (ret.Length > separator.Length) ret.Length -= separator.Length;
			return ret.ToString();
		}
	}
}
