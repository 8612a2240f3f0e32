using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// HttpClient wrapper to simplify the use: do not need deserializers and set default values ​​to GET
    /// </summary>
    public interface IRestClient
    {
        /// <summary>
        /// Shared across requests, so cookies set by one response are sent on later calls that use
        /// this client.
        /// </summary>
        CookieContainer Cookies { get; set; }
        /// <summary>
        /// Applies to every request made through this client.
        /// </summary>
        TimeSpan Timeout { get; set; }

        /// <summary>
        /// Send header value
        /// </summary>
        void AddHeader(string key, string value);
        /// <summary>
        /// Remove header value
        /// </summary>
        void RemoveHeader(string key);
        /// <summary>
        /// POST json + return object
        /// </summary>
        Task<T> PostAsync<T>(string address, object dto) where T : class;
        /// <summary>
        /// PUT jso + return object
        /// </summary>
        Task<T> PutAsync<T>(string address, object dto) where T : class;
        /// <summary>
        /// GET + return response
        /// </summary>
        Task<HttpResponseMessage> GetAsync(string address);
        /// <summary>
        /// GET with cancel + return response
        /// </summary>
        Task<HttpResponseMessage> GetAsync(string address, CancellationToken cancellationToken);
        /// <summary>
        /// GET + return object
        /// </summary>
        Task<T> GetAsync<T>(string address) where T : class;
        /// <summary>
        /// GET + open values ​​+ return object
        /// </summary>
        Task<T> GetAsync<T>(string address, Dictionary<string, string> values) where T : class;
        /// <summary>
        /// DELETE + return object
        /// </summary>
        Task<T> DeleteAsync<T>(string address) where T : class;
        /// <summary>
        /// Finishing POST dto with json and return only response
        /// </summary>
        Task<HttpResponseMessage> PostAsync(string address, object dto);
        /// <summary>
        /// Finishing POST dto with HttpContent and return only response
        /// </summary>
        Task<HttpResponseMessage> PostAsync(string address, HttpContent dto);
        /// <summary>
        /// Finishing POST dto with json and return only response with cancel
        /// </summary>
        Task<HttpResponseMessage> PostAsync(string address, object dto, CancellationToken cancellationToken);
        /// <summary>
        /// Finishing POST dto with HttpContent and return only response with cancel
        /// </summary>
        Task<HttpResponseMessage> PostAsync(string address, HttpContent dto, CancellationToken cancellationToken);
        /// <summary>
        /// Finishing PUT dto and return only response
        /// </summary>
        Task PutAsync(string address, object dto);
        /// <summary>
        /// Finishing DELETE (address) and return only response
        /// </summary>
        Task DeleteAsync(string address);
        /// <summary>
        /// Finishing POST dto bypass any answers
        /// </summary>
        Task<T> PostAsync<T>(string address) where T : class;
        /// <summary>
        /// Finishing PUT dto bypass any answers
        /// </summary>
        Task<T> PutAsync<T>(string address) where T : class;
        /// <summary>
        /// Finishing POST dto bypass any answers
        /// </summary>
        Task PostAsync(string address);
        /// <summary>
        /// Finishing PUT dto bypass any answers
        /// </summary>
        Task PutAsync(string address);
    }
}
