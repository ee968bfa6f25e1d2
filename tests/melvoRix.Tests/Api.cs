using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace melvoRix.Tests
{
    /// <summary>
    /// Calls the routes of the program as Program.cs joins it, against the MariaDB that the README's test command starts.
    /// </summary>
    public static class Api
    {
        static readonly HttpClient Client = new WebApplicationFactory<Program>().CreateClient();

        public static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 12);

        public static async Task<JObject> Call(string route, object body = null, string token = null)
        {
            var action = route.Split('/', '?')[2];
            var request = new HttpRequestMessage(action.StartsWith("get", StringComparison.OrdinalIgnoreCase) ? HttpMethod.Get : HttpMethod.Post, route);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            if (token != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            var response = await Client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }
    }
}
