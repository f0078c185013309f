using DalviTec.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace DalviTec
{
    /// <summary>
    /// 批量上传文件
    /// </summary>
    public class UpLoadFileTest
    {
        /// <summary>
        /// Posts every file as multipart form data, each with its ExamCourseId and PageNo fields in
        /// the same order, under the stored bearer token, and returns the service's reply.
        /// </summary>
        public string BatchUpLoadFiles(string svrPath, string apiName, List<CreateTmplImgPathInput> lsInput)
        {
            using (HttpClient client = new HttpClient())
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                client.Timeout = TimeSpan.FromMinutes(30);
                client.BaseAddress = new Uri(svrPath);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AppSetingFun.GetAppConfig("access_token"));
                foreach (CreateTmplImgPathInput input in lsInput)
                {
                    ByteArrayContent file = new ByteArrayContent(File.ReadAllBytes(input.FilePath));
                    file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    content.Add(file, "files", Path.GetFileName(input.FilePath));
                    content.Add(new StringContent(input.ExamCourseId ?? ""), "ExamCourseId");
                    content.Add(new StringContent(input.PageNo.ToString()), "PageNo");
                }
                HttpResponseMessage resp = client.PostAsync(apiName, content).Result;
                return resp.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
