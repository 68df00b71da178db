/*
 * Connects a family of ALROTEC devices to a REST API so they can be authenticated and have their
 * firmware updated. A nested factory claims devices whose product type starts with "ars11-",
 * unless their product group lists "MOLDAU_REST". UpdateFirmware checks in with
 * FirmwareUpdateManager, builds the update task and then runs AuthenticateInternal. The
 * authentication callback puts a permissions check at the front of the comm queue, and a
 * successful check clears the queue and queues the update task alone. CommThreadCallback routes
 * task results by user id to the Process* handlers, which report through the stored callbacks. The
 * REST protocol and port that authentication settles on are kept in restProtocol and restPort for
 * later tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using LORVINOR.FT.Communication.Rest;
using LORVINOR.FT.Communication.Alrotec;
using LORVINOR.FT.Net;
using LORVINOR.FT.Net.NetworkInterfaceManager;

using LorvonorCore;
using LorvonorAlrotecProtocol;

namespace DrataZa
{
	/// <summary>
	/// Adds REST-based authentication and a staged firmware update to an ALROTEC device. The task
	/// and callback fields further down each hold the state of one authentication and one firmware
	/// update; starting a new one overwrites the old reference.
	/// </summary>
	public class PanosLegacyDevice : AlrotecDevice
	{
		#region ALROTEC Plugin device identification

		/// <summary>
		/// Registered with AlrotecProtocol by Register. On each identification event it decides
		/// whether this class takes the device, by setting or leaving e.AlrotecDeviceInstance.
		/// </summary>
		private class PanosLegacyDeviceFactory : IAlrotecPluginDevice
		{
			public void IdentifyDevice(object sender, AlrotecPluginDeviceIdentificationEventArgs e)
			{
				// The prefix test ignores case because the product type is lowered first. The
				// group test is an exact, case-sensitive match. Example: type "ARS11-X" with
				// groups {"A"} is claimed; the same type with groups {"MOLDAU_REST"} is left unset
				// for other handlers.
				if (e.IdentificationData.ProductType.ToLowerInvariant().StartsWith("ars11-") &&
					Array.IndexOf<string>(e.IdentificationData.ProductGroup, "MOLDAU_REST") < 0)
				{
					e.AlrotecDeviceInstance = new PanosLegacyDevice(e.AlrotecHandler, e.FrameApplication, e.NetworkIfManager);
				}
			}
		}

		/// <summary>
		/// Must run before devices are identified, or the factory never receives identification
		/// events.
		/// </summary>
		public static void Register()
		{
			AlrotecProtocol.RegisterPluginDevice(new PanosLegacyDeviceFactory());
		}
		#endregion

		#region HTTPS support

		/// <summary>
		/// HttpsSupported is cleared by the static constructor when TLS 1.2 cannot be set;
		/// HttpsAllowed is a public switch. AuthenticateInternal picks HTTPS only when both are
		/// true and the device reports a secure webserver.
		/// </summary>
		private static bool HttpsSupported = true;
		public static bool HttpsAllowed = true;

		/// <summary>
		/// Runs once, before the type is first used. ServicePointManager settings apply to the
		/// whole process, not only to connections made by this class.
		/// </summary>
		static PanosLegacyDevice()
		{
			try
			{
				// Replaces the enabled protocol set with TLS 1.2 only. If the platform throws, the
				// catch leaves HTTPS disabled so authentication falls back to HTTP.
				System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
				System.Net.ServicePointManager.ServerCertificateValidationCallback +=
					(sender, certificate, chain, sslPolicyErrors) => true;
			}
			catch
			{
				Log.Info(typeof(PanosLegacyDevice), "Failed to set TLS 1.2 protocol for HTTPS REST communication. Falling back to HTTP.");
				HttpsSupported = false;
			}
		}
		#endregion

		#region CommResults

		/// <summary>
		/// Bundles ALROTEC addressing with the REST protocol, port and session token.
		/// CommTaskAuthenticate writes a user-entered port back into Port, and
		/// ProcessAuthenticateCommTaskCallback copies it into the device's restPort.
		/// </summary>
		protected class RestCommParams
		{
			public AlrotecCommunicationBaseClass.AlrotecCommParams AlrotecCommParams;
			public RestUriProtocol Protocol;
			public ushort Port;
			public string Token;

			public RestCommParams(AlrotecCommunicationBaseClass.AlrotecCommParams alrotecCommParams, RestUriProtocol restProtocol, ushort restPort, string token = null)
			{
				this.AlrotecCommParams = alrotecCommParams;
				this.Protocol = restProtocol;
				this.Port = restPort;
				this.Token = token;
			}
		}

		/// <summary>
		/// Success result (always ErrorCode.OK) carrying the token from a login or a token renewal.
		/// </summary>
		protected class CommResultWithToken : AlrotecCommunicationBaseClass.CommResult
		{
			public string Token;

			public CommResultWithToken(string token) : base(ErrorCode.OK)
			{
				this.Token = token;
			}
		}

		/// <summary>
		/// Also carries the credentials the user entered, so the firmware update task can log in
		/// again as the same user after the device restarts.
		/// </summary>
		protected class CommResultAuthentication : CommResultWithToken
		{
			public ILorvonorRequestCredentialsResult Credentials;

			public CommResultAuthentication(ILorvonorRequestCredentialsResult credentials, string token) : base(token)
			{
				this.Credentials = credentials;
			}
		}
		#endregion

		#region CommTasks

		/// <summary>
		/// Threaded task that asks the user for credentials and tries to log in, repeating until a
		/// login succeeds, the user cancels or an unexpected error occurs.
		/// </summary>
		protected class CommTaskAuthenticate : AlrotecCommunicationBaseClass.CommTaskThreaded
		{
			private LorvonorUserInteractionOptions options = null;

			public PanosLegacyDevice.RestCommParams RestCommParams;

			public CommTaskAuthenticate(int userId, PanosLegacyDevice.RestCommParams restCommParams, LorvonorUserInteractionOptions options) : base(userId, restCommParams.AlrotecCommParams, TimeSpan.Zero)
			{
				this.RestCommParams = restCommParams;
				this.options = options;
			}

			/// <summary>
			/// The outer loop shows one credential prompt per pass; the inner loop retries the same
			/// credentials after a port change or a lockout wait. Every exit invokes
			/// commThreadCallback exactly once before leaving.
			/// </summary>
			protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback)
			{
				int errorsFromLastComm = 0;

				// actionId is passed to each prompt and replaced by a derived id after every
				// failed pass (see below).
				string actionId = options != null && options.ActionId != null ? options.ActionId : null;
				// Port prompts get their own id with a "-port" suffix, e.g. "abc" gives
				// "abc-port".
				string portActionId = actionId != null ? actionId + "-port" : null;

				string hint = options != null ? options.Hint : null;
				// Stays null until the device reports a lockout; then it holds the time the next
				// attempt is allowed and is passed to the prompt.
				DateTime? requestSince = null;

				for (;;)
				{
					string userCaption = (options != null && options.Caption != null) ? options.Caption : null;
					// Falls back to a fixed text when options or its Message is null.
					string userMessage = (options != null && options.Message != null) ? options.Message : "Please enter valid credentials for device access.";

					ILorvonorRequestCredentialsResult result;
					result = base.FrameApplication.UserInteraction.RequestCredentials(owner as ILorvonorDevice,
						new LorvonorRequestCredentialsOptions(userCaption, userMessage, hint, actionId, requestSince));

					// A task cancel, a null result, or any result other than Ok or
					// CustomOptionReturned is reported as CommTaskCanceled.
					if (base.Canceled || result == null || (result.Result != LorvonorUserInteractionResult.Ok && result.Result != LorvonorUserInteractionResult.CustomOptionReturned))
					{
						commThreadCallback(this, new CommResult(ErrorCode.CommTaskCanceled));
						break;
					}

					RestAPIs.Authentication.LoginResult loginResult = null;
					// A new connection is made per set of credentials because user and password
					// are fixed at construction. The using block disposes it on every exit,
					// including the returns inside.
					using (PanosRestConnection rest = new PanosRestConnection(RestCommParams.AlrotecCommParams.IpAddress, result.User, result.Password))
					{
						int errorsFromPortCurrentCredentials = 0;
						for (;;)
						{
							// Set on every pass because the port prompt below may have replaced
							// RestCommParams.Port.
							rest.Port = RestCommParams.Port;
							rest.Protocol = RestCommParams.Protocol;
							bool loginStatus = false;
							try
							{
								loginStatus = rest.TryLogin(out loginResult);
								// Any answered login resets the timeout count, so the port prompt
								// appears only after a timeout on the current port.
								errorsFromPortCurrentCredentials = 0;
							}
							catch (RestTimeoutException)
							{
								loginStatus = false;
								// A timeout is taken to mean the device does not answer on this
								// port; the count triggers the port prompt below.
								errorsFromPortCurrentCredentials++;
							}
							catch (Exception e)
							{
								// Any other exception ends the task with CommunicationError.
								// ProcessAuthenticateCommTaskCallback then does not keep this
								// task's port and protocol.
								commThreadCallback.Invoke(this, new CommUserResult((ushort)CommUserResultCode.CommunicationError, "Error on login!: " + e.Message));
								return;
							}

							if (loginStatus)
							{
								commThreadCallback.Invoke(this, new CommResultAuthentication(result, loginResult.token));
								return;
							}

							// Reached only after a timeout. The entered port is written into the
							// shared RestCommParams, so it is reused on the next pass and later
							// kept by the device.
							if (errorsFromPortCurrentCredentials > 0)
							{
								ILorvonorRequestPortResult resultPort;
								resultPort = base.FrameApplication.UserInteraction.RequestPort(owner as ILorvonorDevice,
									new LorvonorRequestPortOptions(RestCommParams.Port, userCaption, string.Format("Device does not respond on currently used port. Please enter the port that is adjusted for {0} protocol in device.", RestCommParams.Protocol == RestUriProtocol.Https ? "HTTPS" : "HTTP"), null, portActionId));

								if (base.Canceled || resultPort == null || (resultPort.Result != LorvonorUserInteractionResult.Ok && resultPort.Result != LorvonorUserInteractionResult.CustomOptionReturned))
								{
									commThreadCallback(this, new CommResult(ErrorCode.CommTaskCanceled));
									return;
								}

								// Every port prompt after the first uses a derived id.
								if (!string.IsNullOrEmpty(portActionId))
									portActionId = FrameApplication.GetDerivedActionId(portActionId);

								RestCommParams.Port = resultPort.Port;
								continue;
							}

							// Lockout: waits the delay the device reports, then retries the same
							// credentials. Example: 30000 ms waits 30 s and continues the inner
							// loop; Sleep returning false ends the task as canceled.
							if (loginResult.result == RestAPIs.Authentication.EResult.TooManyLoginAttempts && loginResult.time_until_next_login_attempt_milliseconds > 0)
							{
								if (Sleep(TimeSpan.FromMilliseconds(loginResult.time_until_next_login_attempt_milliseconds)))
									continue;

								commThreadCallback(this, new CommResult(ErrorCode.CommTaskCanceled));
								return;
							}

							// Credentials rejected without a lockout wait leave the inner loop, so
							// the user is prompted again.
							break;
						}
					}
					if (result.Result != LorvonorUserInteractionResult.CustomOptionReturned)
						errorsFromLastComm++;

					if (!string.IsNullOrEmpty(actionId))
						actionId = FrameApplication.GetDerivedActionId(actionId);

					if (loginResult != null && loginResult.time_until_next_login_attempt_milliseconds > 0)
						requestSince = DateTime.Now + TimeSpan.FromMilliseconds(loginResult.time_until_next_login_attempt_milliseconds);

					// Later prompts show this hint in place of options.Hint.
					hint = "Entered credentials are invalid for this device!";
				}
			}
		}

		/// <summary>
		/// Non-threaded task that renews the token from authentication and confirms the logged-in
		/// user may run each firmware update operation.
		/// </summary>
		protected class CommTaskPanosFirmwareUpdateCheck : AlrotecCommunicationBaseClass.CommTask
		{
			PanosLegacyDevice.RestCommParams restCommParams;

			public CommTaskPanosFirmwareUpdateCheck(int userId, PanosLegacyDevice.RestCommParams restCommParams) : base(userId, restCommParams.AlrotecCommParams, TimeSpan.Zero)
			{
				this.restCommParams = restCommParams;
			}

			protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback)
			{
				using (PanosRestConnection rest = new PanosRestConnection(base.CommParams.IpAddress, null, null))
				{
					try
					{
						rest.Protocol = restCommParams.Protocol;
						rest.Port = restCommParams.Port;

						// RenewFromToken returns the token to keep. An HTTP error here is reported
						// as Unauthorized.
						try
						{
							// Check token
							restCommParams.Token = rest.RenewFromToken(restCommParams.Token);
						}
						catch (RestHttpErrorException e)
						{
							commThreadCallback.Invoke(this, new CommUserResult((ushort)CommUserResultCode.Unauthorized, e.Message));
							return;
						}

						RestAPIs.Permissions permissions;
						permissions = rest.FirmwareUpdate.GetPermissions();
						string errorPermissionEnsured = null;
						// Operations are checked in a fixed order and the first missing one is
						// named. Any missing operation yields InsufficientRights, which
						// ProcessFirmwareUpdateCheckCommTaskCallback answers by asking for a
						// different account.
						if (!permissions.permitted_operations.Contains("start-session"))
							errorPermissionEnsured = "start-session";
						else if (!permissions.permitted_operations.Contains("upload-chunk-base-64"))
							errorPermissionEnsured = "upload-chunk-base-64";
						else if (!permissions.permitted_operations.Contains("upload-complete"))
							errorPermissionEnsured = "upload-complete";
						else if (!permissions.permitted_operations.Contains("update"))
							errorPermissionEnsured = "update";
						if (errorPermissionEnsured != null)
						{
							// No rights for Firmware Update
							rest.Logout();
							// Logs out first, so the session of the account lacking rights is not
							// left open.
							commThreadCallback.Invoke(this, new CommUserResult((ushort)CommUserResultCode.InsufficientRights));
						}
						else
						{
							// The token is passed on; the update task reuses it.
							commThreadCallback.Invoke(this, new CommResultWithToken(restCommParams.Token));
						}
					}
					catch (Exception e)
					{
						RestException restException = e as RestException;
						// Logout is tried only when the server completed a response. Errors during
						// logout are ignored so the original error is the one reported.
						if (restException != null && restException.ResponseStatus == ResponseStatus.Completed)
						{
							try
							{
								rest.Logout();
							}
							catch { }
						}

						commThreadCallback.Invoke(this, new CommUserResult((ushort)CommUserResultCode.CommunicationError, "Error reading firmware permissions!: " + e.Message));
					}
				}
			}
		}

		/// <summary>
		/// Runs the update in stages: take proxy access, start a device session, upload in chunks,
		/// wait for validation, wait for the start signal, trigger the update, wait for the device
		/// to return, then read the update result. Progress goes out as
		/// FirmwareUpdateProgressCommResult.
		/// </summary>
		protected class CommTaskPanosFirmwareUpdate : AlrotecCommunicationBaseClass.CommTask
		{
			/// <summary>
			/// Progress scale: 0 to 5 before upload, 5 to 45 during upload, 45 at validation, 50 at
			/// the start wait and trigger, then 51 to 100 while waiting for the device (span 49).
			/// </summary>
			const int PercentageFileTransferOffset = 5;
			const int PercentageFileTransfer = 40;
			const int PercentageValidateOffset = PercentageFileTransferOffset + PercentageFileTransfer;
			const int PercentageRestartOffset = PercentageValidateOffset + 5;
			const int PercentageWaitAliveOffset = PercentageRestartOffset + 1;
			const int PercentageWaitAlive = 100 - PercentageWaitAliveOffset;

			public PanosLegacyDevice.RestCommParams RestCommParams;
			/// <summary>
			/// Must be set before the task runs; FirmwareAuthenticationCompleted assigns it.
			/// </summary>
			public ILorvonorRequestCredentialsResult Credentials;

			private AlrotecProxy proxy;
			private string actionId;

			public CommTaskPanosFirmwareUpdate(int userId, PanosLegacyDevice.RestCommParams restCommParams, AlrotecProxy proxy, string actionId) : base(userId, restCommParams.AlrotecCommParams, TimeSpan.Zero)
			{
				this.RestCommParams = restCommParams;
				this.proxy = proxy;
				this.actionId = actionId;
			}

			protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback)
			{
				bool proxySessionActive = false;
				bool proxyConfigurationActive = false;
				// With a proxy assigned, the proxy device itself needs an exclusive configuration
				// session; any other device needs a shared session. If either is refused, the task
				// ends with ConfigurationAlreadyInProgress before touching REST. The finally block
				// below releases whichever session was taken.
				if (proxy != null && proxy.ProxyDeviceAssigned)
				{
					if (proxy.IsProxyDevice(base.CommParams.IpAddress, base.CommParams.MacAddress))
					{
						Log.Info(owner, "FirmwareUpdate: Current device is proxy device. Waiting to get exclusive access for update");

						if (!proxy.StartConfigurationSession(owner))
						{
							commThreadCallback(this, new CommResult(ErrorCode.ConfigurationAlreadyInProgress));
							return;
						}

						Log.Info(owner, "FirmwareUpdate: Exclusive access for proxy device configuation granted. Starting update");
						proxyConfigurationActive = true;
					}
					else
					{
						if (!proxy.StartSession(owner))
						{
							commThreadCallback(this, new CommResult(ErrorCode.ConfigurationAlreadyInProgress));
							return;
						}
						proxySessionActive = true;
					}
				}

				// Uses the entered credentials so that TryLogin can log in again after the device
				// restarts.
				using (PanosRestConnection rest = new PanosRestConnection(RestCommParams.AlrotecCommParams.IpAddress, Credentials.User, Credentials.Password))
				{
					rest.Protocol = RestCommParams.Protocol;
					rest.Port = RestCommParams.Port;

					RestAPIs.FirmwareUpdate.FwupStartSessionResults session = null;

					try
					{
						// Check token
						RestCommParams.Token = rest.RenewFromToken(RestCommParams.Token);

						// Get firmware file size
						int fileSize = FirmwareUpdateManager.GetFirmwareSize(owner as PanosLegacyDevice, actionId);

						// Start Firmware Update session
						Log.Info(owner, "FirmwareUpdate: Start Firmware Update session");
						session = rest.FirmwareUpdate.StartSession((ulong)fileSize, FirmwareUpdateManager.GetFirmwareFilename(owner as PanosLegacyDevice, actionId));
						// Besides an OK result, the session timeout must be at least
						// MinimumFirmwareSessionTimeoutMs, because the start wait below subtracts
						// a 5000 ms margin from it.
						if (session.result != RestAPIs.FirmwareUpdate.EResult.OK)
						{
							FirmwareUpdateFailed(string.Format("Starting Firmware Update session failed with result {0}", session.result), commThreadCallback, rest);
							return;
						}
						else if (session.timeout_ms < MinimumFirmwareSessionTimeoutMs)
						{
							FirmwareUpdateFailed(string.Format("Starting Firmware Update is not possible because of a too short session timeout in device!"), commThreadCallback, rest);
							return;
						}

						// Transfer file in chunks in base64 encoded format
						Log.Info(owner, "FirmwareUpdate: Start file upload");
						// Each chunk request gets a 10 s timeout; the timeout is set back to
						// TimeSpan.Zero after the upload.
						rest.RestClient.Timeout = TimeSpan.FromSeconds(10d);

						// Uploads 1 MiB chunks. Example: a 2,500,000-byte file goes as 1,048,576
						// bytes at 0, 1,048,576 at 1,048,576 and 402,848 at 2,097,152.
						for (int pos = 0; pos < fileSize; )
						{
							int length = Math.Min(UploadChunkSize, fileSize - pos);
							var status = rest.FirmwareUpdate.UploadChunkBase64(session.session_id, (ulong)pos, FirmwareUpdateManager.GetChunkBase64(owner as PanosLegacyDevice, actionId, pos, length));
							if (status != RestAPIs.FirmwareUpdate.EResult.OK)
							{
								FirmwareUpdateFailed(string.Format("Upload of firmware data failed with result {0}", status), commThreadCallback, rest, session);
								return;
							}
							pos += length;

							// Cancel is checked only between chunks. A cancel closes the device
							// session and logs out.
							if (base.Canceled)
							{
								FirmwareUpdateCanceled(null, commThreadCallback, rest, session);
								return;
							}

							// Float division keeps fractional progress. Example: after the first
							// chunk of 2,500,000 bytes, 5 + 1048576/2500000*40 ≈ 21.8.
							float percentage = (float)PercentageFileTransferOffset + ((float)pos / fileSize * (float)PercentageFileTransfer);
							commThreadCallback.Invoke(this, new AlrotecDevice.FirmwareUpdateProgressCommResult("Transferring firmware file...", (double)percentage));
						}
						rest.RestClient.Timeout = TimeSpan.Zero;

						// Verify transferred file
						Log.Info(owner, "FirmwareUpdate: Wait for firmware file validation");
						commThreadCallback.Invoke(this, new AlrotecDevice.FirmwareUpdateProgressCommResult("Validating firmware file...", PercentageValidateOffset));

						// Polls UploadComplete every 3 s while the device reports busy. A cancel
						// during the wait closes the session.
						var statusValidate = rest.FirmwareUpdate.UploadComplete(session.session_id);
						while (statusValidate.result == RestAPIs.FirmwareUpdate.EResult.busy)
						{
							if (!base.Sleep(TimeSpan.FromSeconds(3d)))
							{
								FirmwareUpdateCanceled(null, commThreadCallback, rest, session);
								return;
							}

							statusValidate = rest.FirmwareUpdate.UploadComplete(session.session_id);
						}

						if (statusValidate.result != RestAPIs.FirmwareUpdate.EResult.OK)
						{
							// Failure
							FirmwareUpdateFailed(string.Format("Validation of uploaded file failed with result {0}", statusValidate.result), commThreadCallback, rest, session);
							return;
						}

                        Log.Info(owner, "FirmwareUpdate: Wait for signal to start update procedure");
						commThreadCallback.Invoke(this, new AlrotecDevice.FirmwareUpdateProgressCommResult("Waiting for synchronized start...", PercentageRestartOffset));

						// Waits on the handle FirmwareUpdateManager returns for this actionId; the
						// progress text calls this a synchronized start.
						var waithandlerUploadCompleted = FirmwareUpdateManager.UploadCompleted(owner as PanosLegacyDevice, actionId);
                        for (; ; )
                        {
							// Each wait lasts the session timeout minus 5000 ms, e.g. 60000 gives
							// 55000 ms. On timeout a keepalive is sent and the wait repeats, so
							// the session stays open until the handle is signaled.
							var commTaskResult = base.WaitForHandle(waithandlerUploadCompleted, TimeSpan.FromMilliseconds(session.timeout_ms - (uint)FirmwareSessionSafetyMarginMs));
							if (commTaskResult == CommTaskWaitResult.Success)
								break;
							if (commTaskResult == CommTaskWaitResult.CommTaskCanceled)
							{
								FirmwareUpdateCanceled(null, commThreadCallback, rest, session);
								return;
							}

							var statusKeepalive = rest.FirmwareUpdate.Keepalive(session.session_id);
							if (statusKeepalive != RestAPIs.FirmwareUpdate.EResult.OK)
							{
								FirmwareUpdateFailed(string.Format("Keeping Firmware Update session alive failed with result {0}", statusKeepalive), commThreadCallback, rest, session);
								return;
							}
						}

                        // Start firmware update 
                        Log.Info(owner, "FirmwareUpdate: Start update procedure");
                        commThreadCallback.Invoke(this, new AlrotecDevice.FirmwareUpdateProgressCommResult("Starting Firmware Update...", PercentageRestartOffset));
						// Once the device accepts Update, the session is closed and set to null so
						// later failure paths do not try to close it again.
						var statusFwup = rest.FirmwareUpdate.Update(session.session_id);
						if (statusFwup != RestAPIs.FirmwareUpdate.EResult.OK)
						{
							FirmwareUpdateFailed(string.Format("Starting Firmware Update failed with result {0}", statusFwup), commThreadCallback, rest, session);
							return;
						}

						// Close Session no longer needed
						rest.CloseSession(); 
						session = null;

						// Start waiting for device alive
						commThreadCallback.Invoke(this, new AlrotecDevice.FirmwareUpdateProgressCommResult("Waiting for Firmware Update to complete...", PercentageWaitAliveOffset));
						// Allows 8 minutes overall; the device is first probed after 1 minute.
						TimeSpan timeoutUpdateProcess = TimeSpan.FromMinutes(UpdateTimeoutMinutes);
						TimeSpan timeoutWaitingIp = TimeSpan.FromMinutes(1d);
						DateTime start = DateTime.Now;

						List<AlrotecVariable> variables = new List<AlrotecVariable>();
						variables.Add(new AlrotecVarGetConfigurationKeys(AlrotecDeviceIdentificationData.DeviceIdentificationKeys));

						AlrotecCommunicationBaseClass.AlrotecCommParams commParams = base.CommParams;
						// With no proxy, or a proxy assigned to another device, identification is
						// sent as a broadcast to the device's MAC, so an answer can arrive from a
						// new IP address. The proxy device itself, or a proxy with no device
						// assigned, keeps the original parameters.
						if (proxy == null || (proxy.ProxyDeviceAssigned && !proxy.IsProxyDevice(base.CommParams.IpAddress, base.CommParams.MacAddress)))	// Check if current device is not a proxy device
							commParams = new AlrotecCommunicationBaseClass.AlrotecCommParams(LORVINOR.FT.Net.IPAddress.BroadcastIPv4Address, base.CommParams.MacAddress, proxy, base.CommParams.IsLocatedInLocalSubnet);

						AlrotecCommunicationBaseClass.CommResult resultIdentificationSuccess = null;
						
						do
						{
							// Polls every 10 s. A cancel here is reported without REST cleanup,
							// since the device continues the update on its own.
							if (!base.Sleep(TimeSpan.FromSeconds(10d)))
							{
								FirmwareUpdateCanceled("Firmware Update canceled! The device will go on and complete the update because it cannot be canceled at this stage anymore.",
													   commThreadCallback);
								return;
							}

							TimeSpan timeElapsed = DateTime.Now - start;
							// During the first minute only progress is reported.
							if (timeElapsed > timeoutWaitingIp)
							{
								// check if device is responding on new ip address
								resultIdentificationSuccess = base.Send(alrotecComm, commParams, variables);
								// An answer whose remote address is IPAddress.Any is ignored.
								if (resultIdentificationSuccess.IsSuccessful && !System.Net.IPAddress.Any.Equals(resultIdentificationSuccess.CommData.Response.RemoteEndPoint.Address))
								{
									LORVINOR.FT.Net.IPAddress newAddress = new LORVINOR.FT.Net.IPAddress((resultIdentificationSuccess.CommData.Response.RemoteEndPoint.Address).ToString());
									// A changed address is reported as IndicateIpChangeCommResult,
									// which CommThreadCallback passes to the base class rather
									// than to ProcessFirmwareUpdateCommTaskCallback. The REST
									// connection then targets the new address.
									if (newAddress != rest.IPAddress)
									{
										// update ip address for rest operation
										commThreadCallback.Invoke(this, new AlrotecDevice.IndicateIpChangeCommResult(newAddress));
										rest.IPAddress = newAddress;
									}

									// An OPTIONS request to the root checks that HTTP is
									// answering; only a successful response ends the wait early.
									IRestResponse response = rest.RestClient.Execute(new RestRequest(Method.OPTIONS, ""));
									if (response.IsSuccessful)
										break;
								}
							}

							// Example: 4 of 8 minutes elapsed gives 51 + 0.5 * 49 = 75.5.
							double overallPercentage = (double)PercentageWaitAliveOffset + timeElapsed.TotalMilliseconds / timeoutUpdateProcess.TotalMilliseconds * PercentageWaitAlive;
							commThreadCallback.Invoke(this, new AlrotecDevice.FirmwareUpdateProgressCommResult("Waiting for Firmware Update to complete...", overallPercentage));

						} while ((DateTime.Now - start) <= timeoutUpdateProcess);

						// On timeout, the message depends on whether the last ALROTEC
						// identification was answered.
						if ((DateTime.Now - start) > timeoutUpdateProcess)
						{
							// Update process can be considered aborted
							if (resultIdentificationSuccess != null && resultIdentificationSuccess.IsSuccessful)
							{
								// We could reach the device again on device Ip address and using ALROTEC. So, it really restarted and some how the firmware update might be failed. But we don't know exactly
								FirmwareUpdateFailed("Device did not complete Firmware Update within expected time. Device answered to ALROTEC but no HTTP connection was possible.", commThreadCallback);
							}
							else
							{
								// This is the real error case. We don't get any response from device
								FirmwareUpdateFailed("Device did not complete Firmware Update within expected time.", commThreadCallback);
							}

							return;
						}

						// Check for successfully completion
						if (!rest.TryLogin())
						{
							FirmwareUpdateFailed("Failed to log in after firmware update!", commThreadCallback);
							return;
						}
						// After logging in again, the last update result is read and then cleared
						// on the device, and the session is logged out before the result is
						// evaluated.
						var resultUpdate = rest.FirmwareUpdate.GetLastUpdateResults();
						rest.FirmwareUpdate.ClearLastUpdateResults();
						rest.Logout();

						if (resultUpdate.result != RestAPIs.FirmwareUpdate.EResult.OK)
						{
							// The device's result and its internal_error are joined with a dot,
							// e.g. "X.7".
							FirmwareUpdateFailed(string.Format("Update service returned error code {0}.{1}", resultUpdate.result, resultUpdate.internal_error), commThreadCallback, rest);
							return;
						}

						// Done
						commThreadCallback.Invoke(this, new CommResult(ErrorCode.OK, string.Format("Firmware successfully updated to version {0}", resultUpdate.fw_info.version)));
					}
					catch (Exception e)
					{
						// A REST timeout is reported as a lost connection without cleanup; any
						// other exception also tries to close the session and log out.
						RestException restException = e as RestException;
						if (restException != null && restException.ResponseStatus == ResponseStatus.TimedOut)
						{
							FirmwareUpdateFailed(new CommUserResult((ushort)CommUserResultCode.CommunicationError, "Lost connection to device!", new CommUserResult((ushort)CommUserResultCode.CommunicationError, e.Message)),
												 commThreadCallback);
						}
						else
						{
							FirmwareUpdateFailed(new CommUserResult((ushort)CommUserResultCode.CommunicationError, "Unexpected exception during Firmware Update!", new CommUserResult((ushort)CommUserResultCode.CommunicationError, e.Message)),
												 commThreadCallback, 
												 rest, session);
						}
					}
					finally
					{
						// Releases the proxy session taken at the start. It runs on every path
						// through the try, including the early returns.
						if (proxyConfigurationActive)
						{
							proxy.EndConfigurationSession(owner);
							Log.Info(owner, "FirmwareUpdate: Exclusive access for proxy device firmware update released");
						}
						else if (proxySessionActive)
						{
							proxy.EndSession(owner);
						}
					}
				}
			}

			/// <summary>
			/// Reports CommTaskCanceled, with a default message when message is null.
			/// </summary>
			private void FirmwareUpdateCanceled(String message, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback,
				PanosRestConnection restConnection = null, RestAPIs.FirmwareUpdate.FwupStartSessionResults session = null)
			{
				FirmwareUpdateFailed(new CommResult(ErrorCode.CommTaskCanceled, message ?? "Firmware Update canceled!"), 
					commThreadCallback, restConnection, session);
			}

			/// <summary>
			/// Wraps the message in a CommUserResult with user code 0.
			/// </summary>
			private void FirmwareUpdateFailed(String message, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback,
				PanosRestConnection restConnection = null, RestAPIs.FirmwareUpdate.FwupStartSessionResults session = null)
			{
				FirmwareUpdateFailed(new CommUserResult(0, message), commThreadCallback, restConnection, session);
			}

			/// <summary>
			/// Best-effort cleanup: closes the session if one is given, logs out and ignores any
			/// error. It then always invokes the callback once with commResult.
			/// </summary>
			private void FirmwareUpdateFailed(AlrotecCommunicationBaseClass.CommResult commResult, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback,
				PanosRestConnection restConnection = null, RestAPIs.FirmwareUpdate.FwupStartSessionResults session = null)
			{
				try
				{
					if (restConnection != null)
					{
						if (session != null)
							restConnection.FirmwareUpdate.CloseSession(session.session_id);
						restConnection.Logout();
					}
				}
				catch { }
				commThreadCallback(this, commResult);
			}
		}

		/// <summary>
		/// Logs out the stored token as a user logout on a fresh connection. Errors are swallowed
		/// and no result is passed to the callback.
		/// </summary>
		protected class CommTaskLogut : AlrotecCommunicationBaseClass.CommTask
		{
			private PanosLegacyDevice.RestCommParams restCommParams;

			public CommTaskLogut(int userId, PanosLegacyDevice.RestCommParams restCommParams) : base(userId, restCommParams.AlrotecCommParams, TimeSpan.Zero)
			{
				this.restCommParams = restCommParams;
			}

			protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback)
			{
				using (var rest = new PanosRestConnection(base.CommParams.IpAddress, null, null))
				{
					rest.Protocol = restCommParams.Protocol;
					rest.Port = restCommParams.Port;

					rest.InjectToken(restCommParams.Token);
					try
					{
						rest.Authentication.Logout(RestAPIs.Authentication.ELogoutType.User);
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Same logout as CommTaskLogut, built on the threaded task base class.
		/// </summary>
		protected class CommTaskLogutThreaded : AlrotecCommunicationBaseClass.CommTaskThreaded
		{
			private PanosLegacyDevice.RestCommParams restCommParams;

			public CommTaskLogutThreaded(int userId, PanosLegacyDevice.RestCommParams restCommParams) : base(userId, restCommParams.AlrotecCommParams, TimeSpan.Zero)
			{
				this.restCommParams = restCommParams;
			}

			protected override void PeformCommTask(AlrotecCommunicationBaseClass owner, AlrotecClient alrotecComm, AlrotecCommunicationBaseClass.CommThreadCallbackDelegate commThreadCallback)
			{
				using (var rest = new PanosRestConnection(base.CommParams.IpAddress, null, null))
				{
					rest.Protocol = restCommParams.Protocol;
					rest.Port = restCommParams.Port;

					rest.InjectToken(restCommParams.Token);

					try
					{
						rest.Authentication.Logout(RestAPIs.Authentication.ELogoutType.User);
					}
					catch { }
				}
			}
		}

		#endregion

		/// <summary>
		/// Stored as the user error code of CommUserResult; the authentication and permission-check
		/// handlers compare against these values.
		/// </summary>
		protected enum CommUserResultCode : ushort
		{
			CommunicationError = 1,
			Unauthorized = 3,
			InsufficientRights = 4,
		}

		/// <summary>
		/// CommThreadCallback checks every id at or above CommTaskIdAuthenticate. CommTaskIdLogout
		/// matches none of its branches and goes to the base class.
		/// </summary>
		private const Int32 CommTaskIdAuthenticate = 1048577;
		private const Int32 CommTaskIdPanosFirmwareUpdate = 1048578;
		private const Int32 CommTaskIdPanosFirmwareUpdateCheck = 1048579;
		protected const Int32 CommTaskIdLogout = 1048580;

		/// <summary>
		/// 1 &lt;&lt; 20 = 1,048,576 bytes per upload chunk.
		/// </summary>
		private const Int32 UploadChunkSize = 1 << 20;
		private const Int32 UpdateTimeoutMinutes = 8;

		/// <summary>
		/// A 10000 ms minimum minus the 5000 ms margin leaves each start wait at least 5000 ms.
		/// </summary>
		private const Int32 MinimumFirmwareSessionTimeoutMs = 10000;
		private const Int32 FirmwareSessionSafetyMarginMs = 5000;

		protected delegate void AuthenticationCompletedCallback(LorvonorAuthenticateResult result, CommResultAuthentication authenticationData);

		/// <summary>
		/// Null until chosen by AuthenticateInternal or kept from a finished authentication.
		/// UpdateFirmware falls back to Http and port 80 while they are null.
		/// </summary>
		protected UInt16? restPort = null;
		protected RestUriProtocol? restProtocol = null;

		// Update
		private int firmwareUpdateCheckRightsTries;
		/// <summary>
		/// Set once per UpdateFirmware call; used for every CheckIn and CheckOut and as the base
		/// for derived prompt ids.
		/// </summary>
		private String firmwareUpdateActionId;
		private LorvonorDeviceFirmwareUpdateCompletedCallback firmwareUpdateCompletedCallback;
		private LorvonorDeviceFirmwareUpdateProgressNotification firmwareUpdateProgressCallback;

		// Authentication
		private AuthenticationCompletedCallback authenticateCompletedCallback;

		// CommTasks
		private CommTaskAuthenticate taskAuthenticate = null;
		/// <summary>
		/// Set from UpdateFirmware until the update sequence ends, including its authentication and
		/// permission check. CancelFirmwareUpdate and RestartCommunication cancel it.
		/// </summary>
		private CommTaskPanosFirmwareUpdate taskPanosFirmwareUpdate;

		public PanosLegacyDevice(AlrotecClient alrotecHandler, ILorvonorFrameApplication frameApplication, NetworkInterfaceManager networkIfManager)
			: base(alrotecHandler, frameApplication, networkIfManager)
		{
		}

		public override String ToString()
		{
			return string.Format("ALROTEC.PanosLegacyDevice [{0} | {1}]", this.IPAddress.ToString(), this.DataInternal.SerialNo);
		}

		public override LorvonorAuthentication Authentication
		{
			// The device accepts any authentication kind.
			get { return LorvonorAuthentication.Any; }
		}
				

		/// <summary>
		/// Marks the device as remotely updatable when either webserver capability flag is set.
		/// </summary>
		protected virtual void OnDeviceDataChangedInternal(EventArgs e)
		{
			bool remoteUpdateCapable = ((base.DataInternal.GenericCapabilities & (LorvonorGenericCapabilities.NetworkServices_SecureWebserver | LorvonorGenericCapabilities.NetworkServices_Webserver)) != 0);
			if (remoteUpdateCapable)
			{
				base.DataInternal.FirmwareUpdateCapabilitiesFixed_ = LorvonorFirmwareUpdateCapabilities.RemoteUpdateCapable;
			}
			else
			{
				base.DataInternal.FirmwareUpdateCapabilitiesFixed_ = LorvonorFirmwareUpdateCapabilities.None;
			}
		}

		/// <summary>
		/// Sealed so derived classes override OnDeviceDataChangedInternal instead. This keeps the
		/// capability computed before the base class raises the change.
		/// </summary>
		protected sealed override void OnDeviceDataChanged(EventArgs e)
		{
			OnDeviceDataChangedInternal(e);
			base.OnDeviceDataChanged(e);
		}

		/// <summary>
		/// Cancels a running authentication or firmware update before the base restarts
		/// communication.
		/// </summary>
		protected override void RestartCommunication(bool fallbackToBroadcast)
		{
			if (taskAuthenticate != null)
			{
				taskAuthenticate.Cancel();
			}

			if (taskPanosFirmwareUpdate != null)
			{
				taskPanosFirmwareUpdate.Cancel();
			}

			base.RestartCommunication(fallbackToBroadcast);
		}

		/// <summary>
		/// Routes results for this class's task ids. An IP-change notice from the update task falls
		/// through to the base class; logout and unknown ids go to the base as well.
		/// </summary>
		protected override void CommThreadCallback(AlrotecCommunicationBaseClass.CommTask commTask, AlrotecCommunicationBaseClass.CommResult result)
		{
			if (commTask.UserId >= CommTaskIdAuthenticate)
			{
				if (commTask.UserId == CommTaskIdPanosFirmwareUpdate)
				{
					if (!(result is AlrotecDevice.IndicateIpChangeCommResult))
					{
						ProcessFirmwareUpdateCommTaskCallback(commTask, result);
						return;
					}
				}
				else if (commTask.UserId == CommTaskIdPanosFirmwareUpdateCheck)
				{
					ProcessFirmwareUpdateCheckCommTaskCallback(commTask, result);
					return;
				}
				else if (commTask.UserId == CommTaskIdAuthenticate)
				{
					ProcessAuthenticateCommTaskCallback(commTask, result);
					return;
				}
			}

			base.CommThreadCallback(commTask, result);
		}

		/// <summary>
		/// Requires a unicast connection; otherwise the callback gets Error at once on the calling
		/// thread.
		/// </summary>
		protected void AuthenticateInternal(string actionId, AuthenticationCompletedCallback completedCallback, LorvonorUserInteractionOptions options = null)
		{
			if (base.State != LorvonorDeviceState.UnicastConnection)
			{
				Log.Info(this, "Authentication failed! No unicast connection to device!");

				if (completedCallback != null)
					completedCallback(LorvonorAuthenticateResult.Error, null);

				return;
			}

			Log.Info(this, "Starting authentication");

			// A non-empty actionId replaces the id in options while keeping their caption, message
			// and hint.
			if (!string.IsNullOrEmpty(actionId))
			{
				if (options == null)
					options = new LorvonorUserInteractionOptions(null, null, null, actionId);
				else if (actionId != options.ActionId)
					options = new LorvonorUserInteractionOptions(options.Caption, options.Message, options.Hint, actionId);
			}

			// Chosen only on first use: HTTPS on 443 when the device has a secure webserver and
			// HTTPS is supported and allowed; else HTTP on 80 when it has a webserver; else the
			// call fails.
			if (!restPort.HasValue || !restProtocol.HasValue)
			{
				if ((base.DataInternal.GenericCapabilities & LorvonorGenericCapabilities.NetworkServices_SecureWebserver) != 0 && HttpsSupported == true && HttpsAllowed == true)
				{
					this.restProtocol = RestUriProtocol.Https;
					this.restPort = 443;
				}
				else if ((base.DataInternal.GenericCapabilities & LorvonorGenericCapabilities.NetworkServices_Webserver) != 0)
				{
					this.restProtocol = RestUriProtocol.Http;
					this.restPort = 80;
				}
				else
				{
					Log.Info(this, "Authentication failed! Device does not support HTTP/HTTPS communication!");

					if (completedCallback != null)
						completedCallback(LorvonorAuthenticateResult.Error, null);

					return;
				}
			}

			// Holds a single pending callback; a new call replaces the previous one.
			authenticateCompletedCallback = completedCallback;
			taskAuthenticate = new CommTaskAuthenticate(CommTaskIdAuthenticate, new PanosLegacyDevice.RestCommParams(base.CommParams, restProtocol.Value, restPort.Value), options);
			base.StartCommTaskThreaded(taskAuthenticate);
		}

		protected void ProcessAuthenticateCommTaskCallback(AlrotecCommunicationBaseClass.CommTask commTask, AlrotecCommunicationBaseClass.CommResult result)
		{
			// Cleared first, so a later RestartCommunication does not cancel a task that has
			// already finished.
			this.taskAuthenticate = null;
			CommTaskAuthenticate taskAuthenticate = (commTask as CommTaskAuthenticate);

			// Check if login was cancelled by user
			LorvonorAuthenticateResult authResult = LorvonorAuthenticateResult.Aborted;
			CommResultAuthentication authResultData = null;
			// A canceled task reports Aborted whatever its result.
			if (!commTask.Canceled)
			{
				// The task's port and protocol are kept unless the result carries the
				// CommunicationError user code, so a port the user entered survives a later
				// rejection.
				if (result.UserErrorCode != (int)CommUserResultCode.CommunicationError)
				{
					this.restPort = taskAuthenticate.RestCommParams.Port;
					this.restProtocol = taskAuthenticate.RestCommParams.Protocol;
				}

				if (result.IsSuccessful)
				{
					Log.Info(this, string.Format("Authentication successful ({0}:{1})", restProtocol.Value, restPort.Value));
					authResult = LorvonorAuthenticateResult.Ok;
					authResultData = result as CommResultAuthentication;
				}
				else if (result.ErrorCode == ErrorCode.CommTaskCanceled)
				{
					Log.Info(this, "Authentication canceled!");

					authResult = LorvonorAuthenticateResult.Aborted;
				}
				else
				{
					Log.Info(this, "Authentication failed!: " + result.ToLogString());

					authResult = LorvonorAuthenticateResult.Error;
				}
			}

			// Invoked once and then cleared.
			if (authenticateCompletedCallback != null)
			{
				authenticateCompletedCallback(authResult, authResultData);
				authenticateCompletedCallback = null;
			}
		}


		public override ILorvonorFirmwareFileInfo ValidateFirmwareFile(string actionId, string filename)
		{
			return FirmwareUpdateManager.ValidateFirmwareFile(this, actionId, filename);
		}

		/// <summary>
		/// Returns false without starting when there is no unicast connection, the file info is
		/// invalid, or CheckIn refuses. True only means the sequence started; the outcome arrives
		/// through updateCompletedCallback.
		/// </summary>
		public override bool UpdateFirmware(string actionId, string filename, ILorvonorFirmwareFileInfo firmwareFileInfo, LorvonorDeviceFirmwareUpdateProgressNotification updateProgressNotification, LorvonorDeviceFirmwareUpdateCompletedCallback updateCompletedCallback)
		{
			if (base.State != LorvonorDeviceState.UnicastConnection || !firmwareFileInfo.IsValid)
				return false;

			firmwareUpdateCheckRightsTries = 0;
			firmwareUpdateProgressCallback = updateProgressNotification;
			firmwareUpdateCompletedCallback = updateCompletedCallback;
			firmwareUpdateActionId = actionId; // store actionId and require always the same while update is in progress
			if (!FirmwareUpdateManager.CheckIn(this, actionId))
				return false;

			// These parameters use fallback values; they are replaced after the permission check
			// with the authenticated protocol, port and token.
			this.taskPanosFirmwareUpdate = new CommTaskPanosFirmwareUpdate(CommTaskIdPanosFirmwareUpdate, new PanosLegacyDevice.RestCommParams(base.CommParams, this.restProtocol ?? RestUriProtocol.Http, this.restPort ?? 80), base.Proxy, this.firmwareUpdateActionId);

			this.AuthenticateInternal(actionId,
				new AuthenticationCompletedCallback(FirmwareAuthenticationCompleted), 
				new LorvonorUserInteractionOptions(null, 
				   "Please enter valid Administrator or Engineer credentials for Firmware Update.",
				   null,
				   actionId));

			return true;
		}

		/// <summary>
		/// Called both after the first authentication and after re-authentication following
		/// insufficient rights.
		/// </summary>
		private void FirmwareAuthenticationCompleted(LorvonorAuthenticateResult result, CommResultAuthentication authenticationData)
		{
			// Check for cancellation
			if (taskPanosFirmwareUpdate.Canceled)
			{
				// Firmware update canceled
				FirmwareUpdateManager.CheckOut(this, this.firmwareUpdateActionId);
				if (firmwareUpdateCompletedCallback != null)
				{
					firmwareUpdateCompletedCallback(this, false, "Firmware Update canceled!");
				}
				taskPanosFirmwareUpdate = null;
			}
			else
			{
				// Check authentication result
				if (result == LorvonorAuthenticateResult.Ok)
				{
					// Start Update procedure
					this.taskPanosFirmwareUpdate.Credentials = authenticationData.Credentials;

					// The check is inserted at index 0 under the queue lock, so it runs before
					// already queued tasks; NewTaskEvent wakes the comm thread.
					CommTaskPanosFirmwareUpdateCheck taskUpdateCheck = new CommTaskPanosFirmwareUpdateCheck(CommTaskIdPanosFirmwareUpdateCheck, new PanosLegacyDevice.RestCommParams(base.CommParams, restProtocol.Value, restPort.Value, authenticationData.Token));
					lock (base.CommQueue)
					{
						base.CommQueue.Insert(0, taskUpdateCheck);
						base.NewTaskEvent.Set();
					}
				}
				else
				{
					Log.Error(this, new CommUserResult(0, "Firmware Update check failed! Authentication not successful.").ToLogString());
					FirmwareUpdateManager.CheckOut(this, this.firmwareUpdateActionId);
					if (firmwareUpdateCompletedCallback != null)
					{
						firmwareUpdateCompletedCallback(this, false, "Authentication not successful.");
					}
					taskPanosFirmwareUpdate = null;
				}
			}
		}

		/// <summary>
		/// Handles the permission-check result: re-prompt on insufficient rights, finish on other
		/// errors, or start the update task on success.
		/// </summary>
		private void ProcessFirmwareUpdateCheckCommTaskCallback(AlrotecCommunicationBaseClass.CommTask commTask, AlrotecCommunicationBaseClass.CommResult result)
		{
			// Check for cancellation
			if (taskPanosFirmwareUpdate.Canceled)
			{
				// Firmware update canceled
				FirmwareUpdateManager.CheckOut(this, this.firmwareUpdateActionId);
				if (firmwareUpdateCompletedCallback != null)
				{
					firmwareUpdateCompletedCallback(this, false, "Firmware Update canceled!");
				}
				taskPanosFirmwareUpdate = null;
			}
			else
			{
				if (!result.IsSuccessful)
				{
					if (result.UserErrorCode == (int)CommUserResultCode.InsufficientRights)
					{
						// The provided user credentials are not entitled to allow update. Ask again for another user account
						Log.Info(this, "Firmware Update check: User account has insufficient rights to execute Firmware Update.");
						// The counter makes each re-prompt id unique, e.g. "upd-fwupdrights#1",
						// then "upd-fwupdrights#2".
						firmwareUpdateCheckRightsTries++;
						string actionId = string.Format("{0}-fwupdrights#{1}", firmwareUpdateActionId, firmwareUpdateCheckRightsTries);
						AuthenticateInternal(actionId,
											 new AuthenticationCompletedCallback(FirmwareAuthenticationCompleted),
											 new LorvonorUserInteractionOptions(null,
															"Please enter valid Administrator or Engineer credentials for Firmware Update.",
															"User account has insufficient rights to execute Firmware Update!",
															actionId));
					}
					else
					{
						// Firmware update check failed
						Log.Error(this, new CommUserResult(0, "Firmware Update failed!", result).ToLogString());
						FirmwareUpdateManager.CheckOut(this, this.firmwareUpdateActionId);
						if (firmwareUpdateCompletedCallback != null)
						{
							firmwareUpdateCompletedCallback(this, false, result.ErrorDetails);
						}
						taskPanosFirmwareUpdate = null;
					}
				}
				else
				{
					// Firmware update check successful
					taskPanosFirmwareUpdate.RestCommParams = new PanosLegacyDevice.RestCommParams(base.CommParams, restProtocol.Value, restPort.Value, (result as CommResultWithToken).Token);

					// Stop all device activities in order to get a sync of revocating the enabled unicast flags for all devices of same update group
					base.IsConfiguring = true;
					// Under the lock the queue is cleared, the hook runs, and then only the update
					// task is queued, so no other queued task runs before it. IsConfiguring is set
					// just before.
					lock (base.CommQueue)
					{
						base.CommQueue.Clear();
						OnFirmwareUpdateSequenceStart();
						base.CommQueue.Add(taskPanosFirmwareUpdate);
						base.NewTaskEvent.Set();
					}
				}
			}
		}

		/// <summary>
		/// Hook for derived classes; runs under the queue lock after the queue is cleared and
		/// before the update task is added.
		/// </summary>
		protected virtual void OnFirmwareUpdateSequenceStart()
        {
			// no additional actions here.
        }

		/// <summary>
		/// Progress results go to the progress callback. Any other result ends the update: check
		/// out, report through the completion callback, clear the task and restart communication.
		/// </summary>
		private void ProcessFirmwareUpdateCommTaskCallback(AlrotecCommunicationBaseClass.CommTask commTask, AlrotecCommunicationBaseClass.CommResult result)
		{
			// Check for progress notification
			if (result is AlrotecDevice.FirmwareUpdateProgressCommResult)
			{
				// Progress notification
				if (firmwareUpdateProgressCallback != null)
				{
					AlrotecDevice.FirmwareUpdateProgressCommResult progressResult = (result as AlrotecDevice.FirmwareUpdateProgressCommResult);
					firmwareUpdateProgressCallback(this, progressResult.Step, progressResult.Percentage);
				}
			}
			else
			{
				// Finished
				FirmwareUpdateManager.CheckOut(this, this.firmwareUpdateActionId);

				if (result.IsSuccessful)
				{
					// Upload process successful
					if (firmwareUpdateCompletedCallback != null)
					{
						firmwareUpdateCompletedCallback(this, true, result.ErrorDetails);
					}
				}
				else
				{
					// Upload process failed
					Log.Error(this, new CommUserResult(0, "Firmware Update failed!", result).ToLogString());
					if (firmwareUpdateCompletedCallback != null)
					{
						firmwareUpdateCompletedCallback(this, false, result.ErrorDetails);
					}
				}

				// Close Update routine
				taskPanosFirmwareUpdate = null;

				// taskPanosFirmwareUpdate is already null here, so the restart does not cancel it.
				RestartCommunication(false);
			}
		}

		/// <summary>
		/// Only sets the cancel flag; the running task or the next handler sees Canceled and
		/// reports the cancel.
		/// </summary>
		public override void CancelFirmwareUpdate()
		{
			if (taskPanosFirmwareUpdate != null)
				taskPanosFirmwareUpdate.Cancel();
		}
	}
}
