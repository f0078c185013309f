using Newtonsoft.Json;

namespace PellaVio.Models
{
    /// <summary>
    /// 错误信息类
    /// </summary>
    public class ErrorMsg
    {
        /// <summary>
        /// 错误类型
        /// </summary>
        public string error { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string error_description { get; set; }
    }
}
