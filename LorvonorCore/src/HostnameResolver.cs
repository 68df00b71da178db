using LORVINOR.FT.Net;

namespace LorvonorCore
{
	/// <summary>
	/// A helper class to resolve host IP addresses to host names
	/// </summary>
	public class HostnameResolver
	{
		/// <summary>
		/// Called once host name has been resolved
		/// </summary>
		public delegate void ResolveResultDelegate(HostnameResolver sender, string hostName);


		private ResolveResultDelegate resultDelegate;
		private IPAddress hostAddress;
		private object tag;


		/// <summary>
		/// Constructor
		/// </summary>
		public HostnameResolver(IPAddress hostAddress, ResolveResultDelegate resultDelegate)
		{
			this.hostAddress = hostAddress;
			this.resultDelegate = resultDelegate;
		}


		/// <summary>
		/// Host address to resolve
		/// </summary>
		public IPAddress HostAddress
		{
			get { return hostAddress; }
		}

		/// <summary>
		/// Free to use object
		/// </summary>
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}


		/// <summary>
		/// Starts to resolve the host name
		/// </summary>
		public void Start()
		{
			// Runs synchronously on the caller's thread despite the Start name.
			string hostName;
			try
			{
				System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(hostAddress.DotNetIpAddress);
				hostName = hostEntry.HostName;
			}
			catch
			{
				hostName = null;
			}
			// The callback runs once; clearing it afterwards makes a second Start call throw.
			resultDelegate(this, hostName);
			resultDelegate = null;
		}

		public override string ToString()
		{
			return "LORVONOR.HostnameResolver " + hostAddress.ToString();
		}
	}
}
