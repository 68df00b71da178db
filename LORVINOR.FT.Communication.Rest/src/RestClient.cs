using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace LORVINOR.FT.Communication.Rest
{
    /// <summary>
    /// Client for accessing Rest services
    /// </summary>
    public class RestClient
    {
        #region Constants

        /// <summary>
        /// Used when no timeout is given or a zero timeout is set.
        /// </summary>
        private const int DefaultTimeoutMs = 3000;

        #endregion

        #region Fields

        private ISession                            _session;
        private IAuthenticator                      _authenticator;
        private IRestUri                            _uri;
        private string                              _basePath;
        private readonly Configuration              _configuration = new Configuration();
        private readonly Dictionary<string, string> _defaultHeaderMap = new Dictionary<string, string>();

        private TimeSpan                            _timeout = TimeSpan.FromMilliseconds(DefaultTimeoutMs);
        
        private IRestExecutor _executor = new HttpWebRequestExecutor();

        /// <summary>
        /// Serializes every Execute call on this client. Lock and Unlock let a caller hold it
        /// across several calls; the mutex is re-entrant for the same thread.
        /// </summary>
        private Mutex _lockMutex = new Mutex(false);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RestClient"/> class
        /// with default configuration and the given base URI.
        /// </summary>
        public RestClient(IRestUri uri)
        {
            Uri = uri;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RestClient"/> class
        /// with default configuration and base path.
        /// </summary>
        public RestClient(IRestUri uri, TimeSpan timeout) :
            this(uri)
        {
            Timeout = timeout;
        }

        #endregion Constructors

        #region Control Properties

        
        public IRestUri Uri
        { 
            get { return _uri; } 
            set
            {
                // The base path is captured only when the Uri reference changes, so changes made
                // inside the same IRestUri instance are not picked up.
                if (value != _uri)
                {
                    _uri = value;
                    if (_uri == null)
                        _basePath = null;
                    else
                        _basePath = _uri.GetUri();
                }
            }
        }

        
        public IAuthenticator Authenticator
        { 
            get { return _authenticator; }
            set { _authenticator = value; }
        }

        public TimeSpan Timeout
        {
            get { return _timeout; }
            set {
                if (value < TimeSpan.Zero)
                    throw new ArgumentOutOfRangeException("Timeout", "Value must be greater than or equal to 0!");
                
                // In case of '0' use DEFAULT value.
                if (value == TimeSpan.Zero)
                    value = TimeSpan.FromMilliseconds(DefaultTimeoutMs);

                _timeout = value; 
            }
        }

        public ISession Session
        {
            get { return _session; }
            set
            {
                // Setting the same session again does nothing. The old session is unregistered
                // before the new one is registered.
                if (_session != value)
                {
                    if (_session != null)
                        _session.OnUnregister(this);
                    
                    _session = value;

                    if (_session != null)
                        _session.OnRegister(this);
                }
            }
        }

        #endregion

        #region Public Methods

        public void Lock()
        {
            _lockMutex.WaitOne();
        }

        public void Unlock()
        {
            _lockMutex.ReleaseMutex();
        }

        /// <summary>
        /// Gets the default header.
        /// </summary>
        /// <value>The default header.</value>
        public Dictionary<string, string> DefaultHeader
        {
            get { return this._defaultHeaderMap; }
        }

        /// <summary>
        /// Gets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public Configuration Config 
        {
            get { return this._configuration; }
        }

        /// <summary>
        /// Make a Rest request.
        /// </summary>
        /// <param name="request"><see cref="RestRequest"/> object</param>
        /// <returns>The <see cref="RestResponse"/> object.</returns>
        public IRestResponse Execute(IRestRequest request)
        {
            _lockMutex.WaitOne();
            try
            {
                return Execute(request, null);
            }
            finally
            {
                _lockMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// The pipeline order matters: clone, session create, base path, timeout, default headers,
        /// authenticator, session send, transport, session receive. The authenticator sees the
        /// final path and headers.
        /// </summary>
        private IRestResponse Execute(IRestRequest request, object sessionRequestIdentifier)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // Always clone the REQUEST!
            var sendRequest = request.Clone() as IRestRequest;

            /*
             * Session creates new request always, because the request
             * is modified because of authentication, etc.
             */
            if (_session != null)
                sessionRequestIdentifier = _session.OnCreateRequest(this, sessionRequestIdentifier, sendRequest);


            // Preprocess Request
            if (!String.IsNullOrEmpty(_basePath))
                sendRequest.Path = UriExtensions.Combine(_basePath, sendRequest.Path);
            
            if (!sendRequest.Timeout.HasValue)
                sendRequest.Timeout = Timeout;

            // Add default headers
            foreach (var header in _defaultHeaderMap)
                sendRequest.HeaderParams.Add(header.Key, header.Value);
            
            // Authenticate the request - it could change the request
            if (_authenticator != null)
                _authenticator.Authenticate(this, sendRequest);
            
            // Session The non-modified request by the authenticator
            if (_session != null)
                sessionRequestIdentifier = _session.OnSend(this, sessionRequestIdentifier, sendRequest);
            

            // Make the HTTP request
            IRestResponse response = _executor.Execute(sendRequest);
            
            
            // Session the response
            if (_session != null)
            {
                bool retryRequest = false;
                sessionRequestIdentifier = _session.OnReceive(this, sessionRequestIdentifier, response, out retryRequest);
                
                // The retry goes back through the whole pipeline, reusing the session's
                // identifier. It repeats for as long as the session asks for it.
                if (retryRequest)
                    response = Execute(request, sessionRequestIdentifier);
            }

            return response;
        }


        /// <summary>
        /// Add default header.
        /// </summary>
        /// <returns>The default header.</returns>
        /// <param name="key">Header field name.</param>
        /// <param name="value">Header field value.</param>
        public void AddDefaultHeader (string key, string value)
        {
            // Adding a key twice throws ArgumentException.
            _defaultHeaderMap.Add(key, value);
        }

        /// <summary>
        /// Escape string. Not supported, always returns null.
        /// </summary>
        /// <param name="str">String to be escaped</param>
        /// <returns>Always null</returns>
        public string EscapeString (string str)
        {
            return null;
        }

        /// <summary>
        /// If parameter is DateTime, output in a formatted string (default ISO 8601), customizable with Configuration.DateTime.Format property.
        ///  If parameter is a list of string, join the list with ",".
        ///  Otherwise just return the string.
        /// </summary>
        /// <param name="obj">The parameter (header, path, query, form).</param>
        /// <returns>Formatted string.</returns>
        public string ParameterToString (object obj)
        {
            if (obj is DateTime)
                return ((DateTime)obj).ToString(_configuration.DateTimeFormat);

            if (obj is List<string>)
                return String.Join(",", (obj as List<string>).ToArray());

            return Convert.ToString (obj);
        }


        public object Deserialize(string content, Type type, Dictionary<string, string> headers = null)
        {
            return DeserializeData(content, type, headers, _configuration);
        }

        /// <summary>
        /// Deserialize the JSON string into a proper object.
        /// </summary>
        /// <param name="content">The HTTP response.</param>
        /// <param name="type">Object type.</param>
        /// <param name="headers">Headers.</param>
        /// <param name="config">Configuration.</param>
        /// <returns>Object representation of the JSON string.</returns>
        public static object DeserializeData(string content, Type type, Dictionary<string, string> headers = null, Configuration config = null)
        {
            // For object the raw payload string is returned as is, with no parsing.
            if (type == typeof(Object)) // return an object
            {
                return content;
            }

            // Writes the payload to a temporary file and returns an open stream on it. The caller
            // owns the stream and the file.
            if (type == typeof(Stream))
            {
                config = config ?? new Configuration();
                var tempDir = string.IsNullOrEmpty(config.TempFolderPath) ? Path.GetTempPath() : config.TempFolderPath;
                var fileName = tempDir + Guid.NewGuid();

                if (headers != null)
                    foreach (var header in headers)
                    {
                        if (header.Key.ToLowerInvariant() == "content-disposition")
                        {
                            // Takes the file name from Content-Disposition. For example,
                            // filename="a.txt" gives a.txt. Only the first Content-Disposition
                            // header is used.
                            var regex = new Regex(@".*filename=['\""]?([^'\""\s]+)['\""]?$");
                            var match = regex.Match(header.Value);

                            if (!match.Success)
                                break;

                            // GetFileName strips any directory part, so the file stays inside
                            // tempDir.
                            fileName = tempDir + Path.GetFileName(match.Groups[1].Value.Replace("\"", "").Replace("'", ""));
                            break;
                        }
                    }

                File.WriteAllText(fileName, content);
                return new FileStream(fileName, FileMode.Open);
            }


            // Nullable<DateTime> is parsed as a round-trip date; other Nullable types are
            // converted to their underlying type.
            if (Nullable.GetUnderlyingType(type) == typeof(DateTime)) // return a datetime object
            {
                return DateTime.Parse(content, null, DateTimeStyles.RoundtripKind);
            }

            if (type == typeof (string) || Nullable.GetUnderlyingType(type) != null) // return primitive type
            {
                return ConvertType(content, Nullable.GetUnderlyingType(type) ?? type);
            }

            // at this point, it must be a model (json)
            try
            {
                return JsonConvert.DeserializeObject(content, type);
            }
            catch (JsonSerializationException je)
            {
                // The rethrow keeps the exception type but adds the target type and the raw
                // content to the message.
                throw new JsonSerializationException(string.Format("Failed to deserialize response for type \"{0}\": \"{1}\"", type, content), je);
            }
            catch (IOException e)
            {
                throw new RestException(e.Message, e);
            }
        }


        public string Serialize(object obj)
        {
            return SerializeData(obj);
        }

        /// <summary>
        /// Serialize an object into JSON string.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>JSON string.</returns>
        public static string SerializeData(object obj)
        {
            if (obj == null)
                return null;

            // Strings are returned as is, not as quoted JSON strings.
            var data = obj as string;
            if (data != null)
                return data;

            try
            {
                return JsonConvert.SerializeObject(obj);
            }
            catch (Exception e)
            {
                throw new RestException(e.Message, e);
            }
        }


        /// <summary>
        /// Encode string in base64 format.
        /// </summary>
        /// <param name="text">String to be encoded.</param>
        public static string Base64Encode(string text)
        {
            byte[] textByte = Encoding.UTF8.GetBytes(text);
            return System.Convert.ToBase64String(textByte);
        }

        /// <summary>
        /// Convert data object into type (Generic conversion)
        /// </summary>
        /// <returns>Converted data object</returns>
        /// <param name="fromObject">Source object</param>
        /// <param name="toObject">Destination object</param>
        public static object ConvertType(object fromObject, Type toObject)
        {
            
            return Convert.ChangeType(fromObject, toObject);
        }
        #endregion

        #region Serializer Classes

        #region class Configuration

        /// <summary>
        /// Configuration class to set the polymorphic deserializer and static configurations.
        /// </summary>
        public class Configuration
        {

            /// <summary>
            /// "o" is the round-trip format. For example, 2000-01-02T03:04:05.0000000Z.
            /// </summary>
            private const string ISO8601_DATETIME_FORMAT = "o";

            private string _tempFolderPath = Path.GetTempPath();
            private string _dateTimeFormat = ISO8601_DATETIME_FORMAT;

            /// <summary>
            /// Gets or sets the temp folder path.
            /// </summary>
            /// <value>An instance of the Temp Folder Path</value>
            public string TempFolderPath
            {
                get { return _tempFolderPath; }
                set
                {
                    // Null or empty is stored as is. DeserializeData then falls back to the system
                    // temp path.
                    if (string.IsNullOrEmpty(value))
                    {
                        this._tempFolderPath = value;
                        return;
                    }

                    // Create the temp folder if it doesn't exist
                    if (!Directory.Exists(value))
                        Directory.CreateDirectory(value);

                    // create the directory name accordingly to the local operating system
                    if (value[value.Length - 1] != Path.DirectorySeparatorChar)
                        this._tempFolderPath = value + Path.DirectorySeparatorChar;
                    else
                        this._tempFolderPath = value;
                }
            }

            /// <summary>
            /// Gets or sets the the date time format used when serializing in the REST Client
            /// </summary>
            /// <remarks>By default ISO 8601 - "o" for roundtrip.</remarks>
            public string DateTimeFormat 
            {
                get { return _dateTimeFormat; }
                set
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        // Never allow a blank or null string, go back to the default
                        _dateTimeFormat = ISO8601_DATETIME_FORMAT;
                        return;
                    }

                    // Caution, no validation when you choose date time format other than ISO 8601
                    _dateTimeFormat = value;
                }
            }
        }
        #endregion

        #endregion
    }

}
