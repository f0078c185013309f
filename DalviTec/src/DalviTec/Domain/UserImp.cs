/*
 * Posts user credentials as a form-encoded password grant to the server's /token endpoint and
 * returns the response text, a JSON error object, or an exception message, all as plain strings.
 * It also fetches the user's role data through the shared JSON helper. Login replaces the static
 * client on each call, so a later call discards the previous client.
 */
using DalviTec.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace DalviTec.Domain
{
    public class UserImp
    {
        /// <summary>
        /// Shared across calls and reassigned by every Login; it is not disposed on the success
        /// path.
        /// </summary>
        static HttpClient _httpClient;

        public static string Login(string name, string pwd, string path)
        {
            _httpClient = new HttpClient();
            // Bounds the blocking wait on .Result below to 30 minutes.
            _httpClient.Timeout = TimeSpan.FromMinutes(30);
            _httpClient.BaseAddress = new Uri(path);

            Dictionary<string, string> dicPars = new Dictionary<string, string>();
            dicPars.Add("UserName", name);
            dicPars.Add("Password", pwd);
            dicPars.Add("grant_type", "password");

            try
            {
                HttpResponseMessage res = _httpClient.PostAsync("/token", new FormUrlEncodedContent(dicPars)).Result;
                if (res.StatusCode.Equals(HttpStatusCode.OK))
                {
                    return res.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    // A non-OK status becomes a retMsg with RetCode -1 and the raw server body as
                    // Msg, serialized to JSON.
                    retMsg rt = new retMsg();

                    rt.RetCode = -1;
                    rt.Msg = res.Content.ReadAsStringAsync().Result;

                    _httpClient.Dispose();
                    res.Dispose();

                    return TxtToJson.GetJson<retMsg>(rt);
                }
            }
            catch (Exception ex)
            {
                _httpClient.Dispose();

                // Takes the deepest of up to two inner levels, e.g. a wrapper around a wrapped
                // socket error yields the socket error's message.
                Exception inner = ex.InnerException?.InnerException ?? ex.InnerException ?? ex;
                return inner.Message;
            }
        }


        /// <summary>
        ///  返回有权限的菜单树
        /// </summary>
        /// <param name="userToken"></param>
        public static string GetModuleTreeByUserId(UserToken userToken)
        {
            try
            {
                return HttpClientJson.SendByHttpClienttoApi("api/Act/GetUserOwnedRoles", userToken, null);
            }
            catch (Exception ex)
            {
                // ToString includes the exception type and stack trace, not just the message.
                return (ex.InnerException ?? ex).ToString();
            }
        }


    }
}
