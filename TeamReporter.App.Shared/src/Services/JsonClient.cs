/*
 * Wraps an HttpClient to call a JSON REST service and turn replies into typed results. Most verb
 * methods serialize the body with Json.NET as UTF-8 application/json, send it, report the call to
 * App Center Analytics through TrackHttpRequest, and pass the response to CheckResponse, either
 * directly or through GetResponse for deserialization. CheckResponse lets success responses
 * through. For 401 or 403 while the user is signed in, it ends the session and returns to the
 * login page. Otherwise it throws an Exception carrying the response body. Default headers and
 * cookies live on the shared client, so they apply to every later request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Services
{
    public class JsonClient : IRestClient
    {
        /// <summary>
        /// Created once per instance, so headers set through AddHeader persist for every later call
        /// on this object.
        /// </summary>
        public readonly HttpClient Client;
        /// <summary>
        /// Only the parameterless constructor sets this and wires it into the handler; the
        /// HttpClient constructor leaves it null, and assigning a new container later does not
        /// change the one the handler already holds.
        /// </summary>
        public CookieContainer Cookies { get; set; }

        /// <summary>
        /// Passes straight through to the underlying HttpClient, which rejects changes once it has
        /// started sending requests.
        /// </summary>
        public TimeSpan Timeout
        {
            get => Client.Timeout;
            set => Client.Timeout = value;
        }

        protected string StringContentType => "application/json";

        public JsonClient()
        {
            Cookies = new CookieContainer();
            var handler = new HttpClientHandler { CookieContainer = Cookies };
            Client = new HttpClient(handler);
            // Every request from a client built this way carries the header source: app; a client
            // passed into the other constructor does not get it.
            Client.DefaultRequestHeaders.Add("source", "app");
        }

        public JsonClient(HttpClient client)
        {
            // A null argument falls back to a plain HttpClient with no cookie container and no
            // source header.
            Client = client ?? new HttpClient();
        }

        public void AddHeader(string key, string value)
        {
            // DefaultRequestHeaders.Add appends to an existing header rather than replacing it, so
            // the old value is removed first; calling AddHeader twice with the same key leaves
            // only the second value.
            if (Client.DefaultRequestHeaders.Contains(key))
                RemoveHeader(key);

            Client.DefaultRequestHeaders.Add(key, value);
        }

        public void RemoveHeader(string key)
        {
            // The Contains check makes removing an absent header a no-op.
            if (Client.DefaultRequestHeaders.Contains(key))
                Client.DefaultRequestHeaders.Remove(key);
        }

        public async Task<T> PostAsync<T>(string address, object dto) where T : class
        {
            var serializedObject = JsonConvert.SerializeObject(dto);
            // Tracking runs before GetResponse, so the call is recorded even when CheckResponse
            // then throws.
            var response = await Client.PostAsync(address, new StringContent(serializedObject, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PostAsync), address, dto, response);
            return await GetResponse<T>(response);
        }

        public async Task<T> PutAsync<T>(string address, object dto) where T : class
        {
            var serializedObject = JsonConvert.SerializeObject(dto);
            var response = await Client.PutAsync(address, new StringContent(serializedObject, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PutAsync), address, dto, response);
            return await GetResponse<T>(response);
        }

        /// <summary>
        /// The raw GetAsync overloads skip tracking and status checks and hand back the response as
        /// is; the caller owns and disposes it.
        /// </summary>
        public async Task<HttpResponseMessage> GetAsync(string address)
        {
            return await Client.GetAsync(address);
        }

        public async Task<HttpResponseMessage> GetAsync(string address, CancellationToken cancellationToken)
        {
            return await Client.GetAsync(address, cancellationToken);
        }

        public async Task<T> GetAsync<T>(string address) where T : class
        {
            var response = await Client.GetAsync(address);
            TrackHttpRequest(nameof(GetAsync), address, null, response);
            return await GetResponse<T>(response);
        }

        /// <summary>
        /// Builds the query by plain concatenation, e.g. address "items" with {a:1, b:2} becomes
        /// "items?a=1&amp;b=2&amp;", trimmed to "items?a=1&amp;b=2"; an empty dictionary leaves
        /// "items?". Keys and values are inserted as given, so callers must pass already escaped
        /// text.
        /// </summary>
        public async Task<T> GetAsync<T>(string address, Dictionary<string, string> values) where T : class
        {
            var uri = new StringBuilder(address);
            uri.Append("?");

            foreach (var query in values)
                uri.Append($"{query.Key}={query.Value}&");

            var response = await Client.GetAsync(uri.ToString().TrimEnd('&'));
            // Only the base address is tracked, not the query string.
            TrackHttpRequest(nameof(GetAsync), address, null, response);
            return await GetResponse<T>(response);
        }

        public async Task<T> DeleteAsync<T>(string address) where T : class
        {
            var response = await Client.DeleteAsync(address);
            TrackHttpRequest(nameof(DeleteAsync), address, null, response);
            return await GetResponse<T>(response);
        }

        /// <summary>
        /// Returns the checked response itself, or null when CheckResponse ended an expired
        /// session.
        /// </summary>
        public async Task<HttpResponseMessage> PostAsync(string address, object dto)
        {
            var serializedObject = JsonConvert.SerializeObject(dto);
            var response = await Client.PostAsync(address, new StringContent(serializedObject, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PostAsync), address, dto, response);
            return await CheckResponse(response);
        }

        /// <summary>
        /// Content is sent exactly as given, and neither this overload nor the cancellable ones
        /// below are tracked.
        /// </summary>
        public async Task<HttpResponseMessage> PostAsync(string address, HttpContent dto)
        {
            var response = await Client.PostAsync(address, dto);
            return await CheckResponse(response);
        }

        public async Task<HttpResponseMessage> PostAsync(string address, object dto, CancellationToken cancellationToken)
        {
            var serializedObject = JsonConvert.SerializeObject(dto);
            var response = await Client.PostAsync(address, new StringContent(serializedObject, Encoding.UTF8, StringContentType), cancellationToken);
            return await CheckResponse(response);
        }

        public async Task<HttpResponseMessage> PostAsync(string address, HttpContent dto, CancellationToken cancellationToken)
        {
            var response = await Client.PostAsync(address, dto, cancellationToken);
            return await CheckResponse(response);
        }

        public async Task PutAsync(string address, object dto)
        {
            var serializedObject = JsonConvert.SerializeObject(dto);
            var response = await Client.PutAsync(address, new StringContent(serializedObject, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PutAsync), address, dto, response);
            await CheckResponse(response);
        }

        public async Task DeleteAsync(string address)
        {
            var response = await Client.DeleteAsync(address);
            TrackHttpRequest(nameof(DeleteAsync), address, null, response);
            await CheckResponse(response);
        }

        public async Task<T> PostAsync<T>(string address) where T : class
        {
            // Sends an empty body that still carries the JSON content type.
            var response = await Client.PostAsync(address, new StringContent(string.Empty, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PostAsync), address, null, response);
            return await GetResponse<T>(response);
        }

        public async Task<T> PutAsync<T>(string address) where T : class
        {
            var response = await Client.PutAsync(address, new StringContent(string.Empty, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PutAsync), address, null, response);
            return await GetResponse<T>(response);
        }

        public async Task PostAsync(string address)
        {
            var response = await Client.PostAsync(address, new StringContent(string.Empty, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PostAsync), address, null, response);
            await CheckResponse(response);
        }

        public async Task PutAsync(string address)
        {
            var response = await Client.PutAsync(address, new StringContent(string.Empty, Encoding.UTF8, StringContentType));
            TrackHttpRequest(nameof(PutAsync), address, null, response);
            await CheckResponse(response);
        }

        /// <summary>
        /// When CheckResponse returns null on an expired session, generic callers get null rather
        /// than the error body.
        /// </summary>
        private async Task<T> GetResponse<T>(HttpResponseMessage response) where T : class
        {
            // A null result means the session was ended, so the generic caller gets null instead
            // of an exception.
            if (await CheckResponse(response) == null)
                return null;
            var result = await response.Content.ReadAsStringAsync();
            // When T is string, the raw body is returned without going through Json.NET.
            if (typeof(T) == typeof(string))
                return result as T;

            T model = JsonConvert.DeserializeObject<T>(result);
            response.Dispose();
            return model;
        }

        /// <summary>
        /// Returns the same response on success, null after handling an expired session, and
        /// otherwise throws.
        /// </summary>
        private async Task<HttpResponseMessage> CheckResponse(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
                return response;

            // check if token has expired
            if ((response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden) && UserManager.Current.IsAuthenticated)
            {
                // Runs only while the user is marked authenticated; step 218 clears that flag
                // before any await, so later 401 or 403 replies skip this block and throw with
                // their body.
                var suspects = new Dictionary<string, string>
                {
                    { "UserId", UserManager.Current.UserId},
                    { "Username", UserManager.Current.UserName},
                    { "Response", response.ToString() }
                };

                Analytics.TrackEvent("Unauthorized_Request", suspects);

                try
                {
                    UserManager.Current.IsAuthenticated = false;

                    await Task.Delay(1000);
                    await Application.Current.MainPage.DisplayAlert(Localization.Common.SessionHasExpiredModalTitle, Localization.Common.SessionHasExpiredModalDescription, "Ok");

                    NavigationHelper.RestartFromAsync(new LoginPage());
                    // Session data is cleared after navigation to the login page is started.
                    App.Container.Resolve<IAuthenticationService>().ClearUserSessionData();
                    // The failed response is not read or disposed on this path.
                    return null;
                }
                catch (Exception ex)
                {
                    // If the alert or navigation throws, the failure is logged and execution falls
                    // through to the throw below, so the caller gets an exception rather than
                    // null.
                    var suspicious = new Dictionary<string, string>
                    {
                        { "UserId", UserManager.Current.UserId},
                        { "Username", UserManager.Current.UserName},
                        { "Exception", ex.ToString()}
                    };

                    Analytics.TrackEvent("TryToAutoLogin_Failed", suspicious);
                }
            }

            // For any other failure the body becomes the exception message, e.g. a 500 reply with
            // body "boom" throws Exception("boom").
            var responseString = await response.Content.ReadAsStringAsync();
            response.Dispose();
            throw new Exception(responseString);
        }

        /// <summary>
        /// Being async void, callers continue without waiting for it, and any error inside is
        /// swallowed. Only the payload's type name and the body's length are recorded, never their
        /// content. StatusCode joins the numeric code and address, e.g. "404 - users/5".
        /// </summary>
        private async void TrackHttpRequest(string method, string address, object data, HttpResponseMessage response)
        {
            try
            {
                var responseString = await response.Content?.ReadAsStringAsync();
                var suspects = new Dictionary<string, string>
                {
                    { "Method", method},
                    { "Address", address},
                    { "Data", data == null ? "null" : data.GetType().Name },
                    { "Response", string.IsNullOrEmpty(responseString) ? "null" : responseString.Length + " chars" },
                    { "StatusCode", ((int)response.StatusCode) + " - " + address},
                };

                Analytics.TrackEvent("Http_Request", suspects);
            }
            catch
            {
                // ignore
            }
        }
    }
}
