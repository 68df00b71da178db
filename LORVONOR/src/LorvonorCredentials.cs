using System;

using LorvonorCore;

namespace LORVONOR
{
	/// <summary>
	/// The base class for credentials managed by the LorvonorCredentialCache class
	/// </summary>
	internal class Credentials
	{
		/// <summary>
		/// The different type's of credentials
		/// </summary>
		/// <remarks>
		/// Note that this list is arranged in order from most-specific (at the
		/// top of the list) to least specific (at the bottom of the list)
		/// </remarks>
		public enum CredentialsType
		{
			/// <summary>
			/// Credentials consulted if actionId-, deviceType-, and 
			/// device-specific credentials are not found
			/// </summary>
			AllPurpose = 0,

			/// <summary>
			/// Credentials that just apply to devices of a certain device 
			/// type
			/// </summary>		
			DeviceType = 1,

			/// <summary>
			/// Credentials that are just for a given actionId
			/// </summary>
			Action = 2,

			/// <summary>
			/// Credentials for a specific device
			/// </summary>
			DeviceOnly = 3
		}

		/// <summary>
		/// The type of credentials
		/// </summary>
		public CredentialsType Type { get; private set; }

		/// <summary>
		/// The username
		/// </summary>
		public string User { get; private set; }

		/// <summary>
		/// The password for the credentials
		/// </summary>
		public string Password { get; private set; }

		/// <summary>
		/// The constructor for this class
		/// </summary>
		/// <param name="type">The type of credentials</param>
		/// <param name="user">The username</param>
		/// <param name="password">The password</param>
		public Credentials(CredentialsType type, string user, string password)
		{
			// Each subclass passes its own fixed Type, so Type always matches the subclass. User
			// and password are stored unchecked and may be null.
			Type = type;
			User = user;
			Password = password;
		}

		/// <summary>
		/// Get a Lorvonor result with the specified result type
		/// </summary>
		/// <returns>A new object with the specified result and the username
		/// and password set to those of these credentials</returns>
		public ILorvonorRequestCredentialsResult GetPureCredentials(LorvonorUserInteractionResult result)
		{
			// Returns a new object on every call. The result code is passed through unchecked, so
			// any value, including CancelAll, is possible.
			return new LorvonorRequestCredentialsResult(result, User, Password);		
		}
	}

	/// <summary>
	/// A Credentials object specifically for credentials for a specific device
	/// </summary>
	internal class DeviceCredentials : Credentials
	{
		/// <summary>
		/// The device serial number
		/// </summary>
		public string Serial { get; private set; }

		/// <summary>
		/// The constructor for this class
		/// </summary>
		/// <param name="serial">The device serial number</param>
		/// <param name="user">The username</param>
		/// <param name="password">The password</param>
		public DeviceCredentials(string serial, string user, string password)
			: base(CredentialsType.DeviceOnly, user, password)
		{
			// Serial is stored as given, with no check for null or empty.
			Serial = serial;
		}
	}

	/// <summary>
	/// A Credentials object specifically for credentials for a specific device type
	/// </summary>
	internal class DeviceTypeCredentials : Credentials
	{
		/// <summary>
		/// The device type - (i.e. PAN_VM_300)
		/// </summary>
		public string DeviceType { get; private set; }

		/// <summary>
		/// The constructor for this class
		/// </summary>
		/// <param name="deviceType">The device type - (i.e. PAN_VM_300)</param>
		/// <param name="user">The username</param>
		/// <param name="password">The password</param>
		public DeviceTypeCredentials(string deviceType, string user, string password)
			: base(CredentialsType.DeviceType, user, password)
		{
			// The device type string is stored as given, and matching is left to the cache.
			DeviceType = deviceType;
		}

	}

	/// <summary>
	/// A Credentials object specifically for credentials for a specific actionId
	/// </summary>
	internal class ActionCredentials : Credentials
	{
		/// <summary>
		/// The ActionId
		/// </summary>
		public string ActionId { get; private set; }

		/// <summary>
		/// The constructor for this object
		/// </summary>
		/// <param name="actionId">The ActionId</param>
		/// <param name="user">The username</param>
		/// <param name="password">The password</param>
		public ActionCredentials(string actionId, string user, string password)
			: base(CredentialsType.Action, user, password)
		{
			// The actionId is kept verbatim, so "X" and a derived "X+1" are different ids.
			ActionId = actionId;		
		}
	}

	/// <summary>
	/// A Credentials object specifically for credentials to be entered if not
	/// found in the credentials cache
	/// </summary>
	internal class AllPurposeCredentials : Credentials
	{
		/// <summary>
		/// The constructor for this object
		/// </summary>
		/// <param name="user">The username</param>
		/// <param name="password">The password</param>
		public AllPurposeCredentials(string user, string password)
			: base(CredentialsType.AllPurpose, user, password)
		{
		}
	}
}
