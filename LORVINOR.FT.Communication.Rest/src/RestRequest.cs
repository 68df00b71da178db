/*
 * Mutable description of one REST call. Its query and header dictionaries are created on first
 * access, and Clone copies them so that a sent copy can be changed freely.
 */
using System;
using System.Collections.Generic;

namespace LORVINOR.FT.Communication.Rest
{
    public class RestRequest : IRestRequest, ICloneable
    {
        #region Fields

        private Dictionary<string, string> _queryParams;
        private Dictionary<string, string> _headerParams;

        #endregion

        #region Properties

        public string Path { get; set; }
        public Method Method { get; set; }
        public TimeSpan? Timeout { get; set; }
        public string Payload { get; set; }
        public object Tag { get; set; }

        /// <summary>
        /// These flags test the fields directly, so checking for parameters never allocates an
        /// empty dictionary.
        /// </summary>
        public bool HasQueryParams { get { return _queryParams != null && _queryParams.Count > 0; } }
        public bool HasHeaderParams { get { return _headerParams != null && _headerParams.Count > 0; } }



        public Dictionary<string,string> QueryParams 
        { 
            get 
            { 
                if (_queryParams == null)
                    _queryParams = new Dictionary<string, string>();

                return _queryParams;
            }
            set
            {
                // Setting null is allowed; the next get creates a new empty dictionary.
                _queryParams = value;
            }
        }
        public Dictionary<string,string> HeaderParams 
        { 
            get 
            { 
                if (_headerParams == null)
                    _headerParams = new Dictionary<string, string>();
                
                return _headerParams;
            }
            set
            {
                _headerParams = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Method at the enum's default value and Path null.
        /// </summary>
        public RestRequest() {}

        public RestRequest(Method method, string path)
        {
            Method = method;
            Path = path;
        }
            

        #endregion

        #region IClonable implementation

        public object Clone()
        {
            // MemberwiseClone would share the dictionaries, so they are copied below. Missing
            // ones stay null.
            var req = MemberwiseClone() as RestRequest;

            if (_queryParams != null)
                req.QueryParams = new Dictionary<string, string>(_queryParams);

            if (_headerParams != null)
                req.HeaderParams = new Dictionary<string, string>(_headerParams);

            // Path, Payload, Timeout and Method need no copying, but Tag refers to the same object
            // in both requests.
            return req;
        }

        #endregion


    }
}
