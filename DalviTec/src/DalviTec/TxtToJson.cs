using Newtonsoft.Json;

namespace DalviTec
{
    /// <summary>
    /// JSON 与实体的转换
    /// </summary>
    public class TxtToJson
    {
        public static string GetJson<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Fields the JSON lacks keep their defaults, so a reply of another shape gives an entity
        /// whose members are null.
        /// </summary>
        public static T GetModel<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
