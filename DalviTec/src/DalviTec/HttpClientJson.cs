/*
 * Sends requests to the server named by the "svrPath" app setting and returns what comes back. The
 * bearer token comes from a passed UserToken or from the "access_token" setting. Each call builds
 * a new HttpClient with a 30-minute timeout, stores it in the shared static field, and blocks on
 * the task's Result. The string methods return the body on 200, a retMsg serialised as JSON with
 * RetCode -1 for other statuses, and exception text on failure. Callers must tell these three
 * cases apart from the text itself.
 */
using DalviTec.Models;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace DalviTec
{
    public class HttpClientJson
    {
        /// <summary>
        /// Each call overwrites this field with a fresh client before using it, so no client is
        /// carried from one call to the next.
        /// </summary>
        private static HttpClient _httpClient;

        /// <summary>
        /// Posts parameters form-url-encoded. When parameters is null the request has no body. The
        /// token comes from userToken, not from configuration.
        /// </summary>
        public static string SendByHttpClienttoApi(string apiName, UserToken userToken, Dictionary<string, string> parameters)
        {
            try
            {
                _httpClient = new HttpClient();
                _httpClient.Timeout = TimeSpan.FromMinutes(30);
                // If "svrPath" is missing, GetAppConfig returns null and the Uri constructor
                // throws, so the caller gets exception text back.
                _httpClient.BaseAddress = new Uri(AppSetingFun.GetAppConfig("svrPath"));
                _httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + userToken.access_token);
                HttpResponseMessage resp = null;
                if (parameters == null)
                {
                    resp = _httpClient.PostAsync(apiName, null).Result;
                }
                else
                {
                    resp = _httpClient.PostAsync(apiName, new FormUrlEncodedContent(parameters)).Result;
                }
                // Only exactly 200 counts as success, so other 2xx codes such as 201 or 204 are
                // wrapped as errors.
                if (resp.StatusCode.Equals(HttpStatusCode.OK))
                {
                    return resp.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    retMsg rs = new retMsg();
                    rs.RetCode = -1;
                    rs.Msg = resp.Content.ReadAsStringAsync().Result;
                    return TxtToJson.GetJson<retMsg>(rs);
                }
            }
            catch (Exception ex)
            {
                // Blocking on Result wraps failures in an AggregateException, so the inner
                // exception holds the real error when there is one.
                return (ex.InnerException ?? ex).ToString();
            }
        }

        public static string SendByHttpClienttoApi(string apiName)
        {
            try
            {
                _httpClient = new HttpClient();
                _httpClient.Timeout = TimeSpan.FromMinutes(30);
                _httpClient.BaseAddress = new Uri(AppSetingFun.GetAppConfig("svrPath"));
                _httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + AppSetingFun.GetAppConfig("access_token"));
                HttpResponseMessage resp = _httpClient.PostAsync(apiName, null).Result;

                if (resp.StatusCode.Equals(HttpStatusCode.OK))
                {
                    return resp.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    retMsg rs = new retMsg();
                    rs.RetCode = -1;
                    rs.Msg = resp.Content.ReadAsStringAsync().Result;
                    return TxtToJson.GetJson<retMsg>(rs);
                }
            }
            catch (Exception ex)
            {
                return (ex.InnerException ?? ex).ToString();
            }
        }

        /// <summary>
        /// Serialises obj to UTF-8 JSON with Newtonsoft and posts it as the body.
        /// </summary>
        public static string SendByHttpClienttoApi(string apiName, Object obj)
        {
            try
            {

                HttpContent content = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                _httpClient = new HttpClient();
                _httpClient.Timeout = TimeSpan.FromMinutes(30);
                _httpClient.BaseAddress = new Uri(AppSetingFun.GetAppConfig("svrPath"));
                _httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + AppSetingFun.GetAppConfig("access_token"));
                HttpResponseMessage resp = _httpClient.PostAsync(apiName, content).Result;

                if (resp.StatusCode.Equals(HttpStatusCode.OK))
                {
                    return resp.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    retMsg rs = new retMsg();
                    rs.RetCode = -1;
                    rs.Msg = resp.Content.ReadAsStringAsync().Result;
                    return TxtToJson.GetJson<retMsg>(rs);
                }
            }
            catch (Exception ex)
            {
                return (ex.InnerException ?? ex).ToString();
            }
        }


        /// <summary>
        /// Returns the response body as a stream, which the caller must dispose. GetStreamAsync
        /// throws on a non-success status, so that case also returns null, the same as a network
        /// failure.
        /// </summary>
        public static Stream GetImageByHttpClienttoApi(string apiName)
        {
            try
            {

                _httpClient = new HttpClient();
                _httpClient.Timeout = TimeSpan.FromMinutes(30);
                _httpClient.BaseAddress = new Uri(AppSetingFun.GetAppConfig("svrPath"));
                _httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + AppSetingFun.GetAppConfig("access_token"));
                return _httpClient.GetStreamAsync(apiName).Result;

            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Builds the URL by appending apiName to "svrPath". Flurl throws on non-2xx responses by
        /// default, so errors come back as exception text here, not as a retMsg.
        /// </summary>
        public static string SendByFlurlApi(string apiName, Object obj)
        {
            try
            {
                return AppSetingFun.GetAppConfig("svrPath").AppendPathSegment(apiName)
                        .WithOAuthBearerToken(AppSetingFun.GetAppConfig("access_token"))
                        .PostJsonAsync(obj).ReceiveString().Result;
            }
            catch (Exception ex)
            {
                return (ex.InnerException ?? ex).ToString();
            }
        }

        /// <summary>
        /// Hands the server path, apiName and file list to UpLoadFileTest.BatchUpLoadFiles and
        /// returns its string.
        /// </summary>
        public static string UpLoadFilesApi(string apiName, List<CreateTmplImgPathInput> obj)
        {
            try
            {
                return new UpLoadFileTest().BatchUpLoadFiles(AppSetingFun.GetAppConfig("svrPath"), apiName, obj);

            }
            catch (Exception ex)
            {
                return (ex.InnerException ?? ex).ToString();
            }
        }


    }
}
