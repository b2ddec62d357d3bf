/*
 * Wraps one HttpWebRequest behind IWebRequestWrapper, forwarding method, redirect and credential
 * settings and exposing an asynchronous Begin/End pair that yields only the response headers. The
 * certificate-validation flag is kept in a field of its own, since the request itself holds only a
 * callback.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    internal class WebRequestWrapper : IWebRequestWrapper
    {
        private readonly HttpWebRequest _hwr;

        /// <summary>
        /// Starts true, matching a freshly created request that has no per-request validation
        /// callback.
        /// </summary>
        private bool _certificateValidation = true;

        public WebRequestWrapper(Uri uri)
        {
            _hwr = (HttpWebRequest)WebRequest.Create(uri);
        }

        public string Method
        {
            get
            {
                return _hwr.Method;
            }
            set
            {
                _hwr.Method = value;
            }
        }

        public bool AllowAutoRedirect
        {
            get
            {
                return _hwr.AllowAutoRedirect;
            }
            set
            {
                _hwr.AllowAutoRedirect = value;
            }
        }

        public bool UseDefaultCredentials
        {
            get
            {
                return _hwr.UseDefaultCredentials;
            }
            set
            {
                _hwr.UseDefaultCredentials = value;
            }
        }

        public bool CertificateValidation
        {
            get
            {
                return _certificateValidation;
            }
            set
            {
                _certificateValidation = value;

                if (!_certificateValidation)
                {
                    _hwr.ServerCertificateValidationCallback = (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors) => true;
                }
                else
                {
                    // Turning the flag back on clears the per-request callback that the false
                    // branch installs.
                    _hwr.ServerCertificateValidationCallback = null;
                }
            }
        }

        public ICredentials Credentials
        {
            get
            {
                return _hwr.Credentials;
            }
            set
            {
                _hwr.Credentials = value;
            }
        }

        public IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
        {
            return this._hwr.BeginGetResponse(callback, state);
        }

        /// <summary>
        /// Must be given the IAsyncResult from BeginGetResponse; the using block disposes the
        /// response before returning, and only its Headers collection is handed to the caller.
        /// </summary>
        public WebHeaderCollection EndGetResponseHeaders(IAsyncResult asyncResult)
        {
            using (var webResponse = _hwr.EndGetResponse(asyncResult))
            {
                return webResponse.Headers;
            }
        }
    }
}
