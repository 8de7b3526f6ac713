/*
 * Session extensions that write any object as a JSON string under a key and read it back as a
 * chosen type with System.Text.Json.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace ETrade.Data.Helpers
{
    public static class SessionHelper
    {
        public static int Count { get; set; }

        public static void SetObjectAsJson(this ISession session, string key, object value)
        {
            session.SetString(key, JsonSerializer.Serialize(value));
        }

        public static T? GetObjectFromJson<T>(this ISession session, string key)
        {
            var value = session.GetString(key);
            // A missing key gives default(T), which is null for classes and zero for numbers, and
            // nothing is deserialized.
            return value == null ? default : JsonSerializer.Deserialize<T>(value);
        }
    }
}
