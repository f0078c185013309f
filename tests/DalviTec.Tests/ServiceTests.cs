/*
 * Exercises login, the HTTP helpers and the application config against the web service whose
 * address ServiceFixture provides. Login returns JSON text, which parses as UserToken on success
 * and as retMsg on failure. After the private Login stores the access token, the post-and-upload
 * test makes its helper calls without passing a token.
 */
using DalviTec.Domain;
using DalviTec.Models;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace DalviTec.Tests
{
    /// <summary>
    /// Login and the service calls, against the web service stand-in.
    /// </summary>
    [Collection("Service")]
    public class ServiceTests
    {
        private readonly ServiceFixture service;

        /// <summary>
        /// xUnit supplies the fixture shared by the Service collection.
        /// </summary>
        public ServiceTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void LoginGivesATokenForGoodCredentialsAndTheInvalidGrantTextOtherwise()
        {
            UserToken token = TxtToJson.GetModel<UserToken>(UserImp.Login("admin", "123456", service.Url));
            Assert.False(string.IsNullOrEmpty(token.access_token));
            Assert.Equal("1", token.user_id);
            // The module tree comes back as a JSON array of two role names.
            Assert.Equal("[\"管理员\",\"扫描员\"]", UserImp.GetModuleTreeByUserId(token));

            // A wrong password gives text that parses as retMsg, with RetCode -1.
            retMsg rt = TxtToJson.GetModel<retMsg>(UserImp.Login("admin", "wrong", service.Url));
            Assert.Equal(-1, rt.RetCode);
            Assert.Contains("The user name or password is incorrect.", rt.Msg);
        }

        [Fact]
        public void AReplyThatIsNot200ComesBackAsRetMsg()
        {
            // A made-up token gets a non-200 reply, which the helper returns as retMsg text.
            retMsg rt = TxtToJson.GetModel<retMsg>(HttpClientJson.SendByHttpClienttoApi("api/Act/GetUserOwnedRoles", new UserToken { access_token = "unknown" }, null));
            Assert.Equal(-1, rt.RetCode);
        }

        [Fact]
        public void AJsonPostAndAnUploadReachTheServiceAndReadBack()
        {
            Login();
            tbFrame frame = new tbFrame { FrameID = "F1", FrameName = "考号", FrameType = 1, ExamCourseId = "E7", PageNo = 2, X = 10, Y = 20, Width = 30, Height = 40 };
            Assert.Equal(0, TxtToJson.GetModel<retMsg>(HttpClientJson.SendByHttpClienttoApi("api/Tmpl/SaveFrames", new List<tbFrame> { frame })).RetCode);
            List<tbFrame> saved = TxtToJson.GetModel<List<tbFrame>>(HttpClientJson.SendByHttpClienttoApi("api/Tmpl/GetFrames?examCourseId=E7&pageNo=2"));
            // The frames are compared as JSON text, so every serialized field must survive the
            // round trip.
            Assert.Equal(TxtToJson.GetJson(new List<tbFrame> { frame }), TxtToJson.GetJson(saved));

            string file = Path.Combine(Helpers.TempDir(), "tmpl.png");
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4 });
            // Uploads the four bytes written above for course E7, page 2; GetTmplImg must return
            // them unchanged.
            retMsg rt = TxtToJson.GetModel<retMsg>(HttpClientJson.UpLoadFilesApi("api/Tmpl/UpLoadTmplImg", new List<CreateTmplImgPathInput> { new CreateTmplImgPathInput { FilePath = file, ExamCourseId = "E7", PageNo = 2 } }));
            Assert.Equal(0, rt.RetCode);
            using (Stream stream = HttpClientJson.GetImageByHttpClienttoApi("api/Tmpl/GetTmplImg?examCourseId=E7&pageNo=2"))
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, copy.ToArray());
            }
        }

        /// <summary>
        /// Stores the token as the login window does.
        /// </summary>
        private void Login()
        {
            UserToken token = TxtToJson.GetModel<UserToken>(UserImp.Login("admin", "123456", service.Url));
            // Later helper calls in this class pass no token, so they depend on the value stored
            // here under access_token.
            sysPubComm.SaveActPwd("access_token", token.access_token);
        }

        [Fact]
        public void UpdateAppConfigThenGetAppConfigReadsTheNewValue()
        {
            // A fresh random value keeps the last read from passing on a value left over from an
            // earlier run.
            string value = Guid.NewGuid().ToString("N");
            AppSetingFun.UpdateAppConfig("imgPath", "first");
            Assert.Equal("first", AppSetingFun.GetAppConfig("imgPath"));
            AppSetingFun.UpdateAppConfig("imgPath", value);
            Assert.Equal(value, AppSetingFun.GetAppConfig("imgPath"));
            Assert.Null(AppSetingFun.GetAppConfig("BatchId"));
        }
    }
}
