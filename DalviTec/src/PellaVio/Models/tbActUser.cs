using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace PellaVio.Models
{
    /// <summary>
    /// 注册用户信息查询
    /// </summary>
    internal class tbActUser
    {
        /// <summary>
        /// 注册用户ID
        /// </summary>
        public string USER_ID { get; set; }

        /// <summary>
        /// 注册用户名
        /// </summary>
        public string USER_NAME { get; set; }

        /// <summary>
        /// 注册用户代码
        /// </summary>
        public string USER_CODE { get; set; }

        /// <summary>
        /// 注册用户密码
        /// </summary>
        public string USER_PWD { get; set; }

        /// <summary>
        /// 注册用户显示名称
        /// </summary>
        public string DISPLAY_NAME { get; set; }

        /// <summary>
        /// 注册用户电话号码
        /// </summary>
        public string PHONE { get; set; }

        /// <summary>
        /// 用户最后登陆时间
        /// </summary>
        public string LAST_LOGINTIME { get; set; }

        /// <summary>
        /// 用户登录IP
        /// </summary>
        public string LOGIN_IP { get; set; }

        /// <summary>
        /// 注册用户类型
        /// </summary>
        public string MEMBER_TYPE { get; set; }

        /// <summary>
        /// 注册用户组织
        /// </summary>
        public string ORG_ID { get; set; }

        /// <summary>
        /// 注册用户状态
        /// </summary>
        public string STATUS { get; set; }

        /// <summary>
        /// 用户显示序号
        /// </summary>
        public string DISP_ORDER { get; set; }

        /// <summary>
        /// 注册用户创建时间
        /// </summary>
        public string CREATION_TIME { get; set; }

        /// <summary>
        /// 注册用户创建人
        /// </summary>
        public string CREATOR_USERID { get; set; }

        /// <summary>
        /// 转换器
        /// </summary>
        public class Converter : CustomCreationConverter<tbActUser>
        {
            /// <summary>
            /// Creates the specified object type.
            /// </summary>
            /// <param name="objectType">Type of the object.</param>
            /// <returns>T.</returns>
            public override tbActUser Create(Type objectType)
            {
                // Json.NET calls this to create each instance before it fills in the properties. A
                // new object with every property null is always returned, whatever objectType is
                // passed.
                return new tbActUser();
            }
        }
    }
}
