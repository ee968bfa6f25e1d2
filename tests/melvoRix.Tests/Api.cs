/*
 * Gives the tests one in-process host and client. It builds GET or POST requests from route names,
 * reads mailed codes, and opens the program's database. The higher helpers chain these: NewUser
 * calls Register and then LogIn, and LogIn calls Login, MailedCode and ValidateOtp, storing the
 * token on the User.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using melvoRix.Context;
using Xunit;

namespace melvoRix.Tests
{
    /// <summary>
    /// Calls the routes of the program as Program.cs joins it, against the MariaDB and the mail
    /// stand-in that the README's test command starts.
    /// </summary>
    public static class Api
    {
        /// <summary>
        /// One static host and client serve every test, so all tests share one database and must
        /// use unique data.
        /// </summary>
        static readonly WebApplicationFactory<Program> Factory = new WebApplicationFactory<Program>();
        static readonly HttpClient Client = Factory.CreateClient();
        /// <summary>
        /// Five directories up from the test binary folder. MailedCode reads the mail files from
        /// here.
        /// </summary>
        static readonly string Mailbox = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/mail/mailbox");

        public class User
        {
            public string Id, Email, MobileNumber, Password = "secret1", Token;
        }

        /// <summary>
        /// Takes the first 12 of a GUID's 32 hex digits, used for emails and mobile numbers.
        /// </summary>
        public static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 12);

        public static Task<HttpResponseMessage> Send(string route, object body = null, string token = null)
        {
            // Index 2 is the action name. For api/Customer/getCustomerProfileByID?customerId=x it
            // is getCustomerProfileByID, which is sent as GET. For api/Account/Login it is Login,
            // which is sent as POST.
            var action = route.Split('/', '?')[2];
            var request = new HttpRequestMessage(action.StartsWith("get", StringComparison.OrdinalIgnoreCase) ? HttpMethod.Get : HttpMethod.Post, route);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            if (token != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return Client.SendAsync(request);
        }

        public static async Task<JObject> Call(string route, object body = null, string token = null)
        {
            var response = await Send(route, body, token);
            // Throws on any non-2xx status, so tests that expect a 401 use Send instead.
            response.EnsureSuccessStatusCode();
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// The code in the newest mail to that address.
        /// </summary>
        public static string MailedCode(string email) =>
            Regex.Match(Directory.GetFiles(Mailbox).OrderByDescending(f => f).Select(File.ReadAllText).First(m => m.Contains("To: " + email)), @"otp is (\d+)").Groups[1].Value;

        /// <summary>
        /// Runs a query on the program's own database.
        /// </summary>
        public static T Db<T>(Func<AppDbContext, T> query)
        {
            // The scope, and the context with it, is disposed on return. The query must therefore
            // produce its result before then rather than return a deferred query.
            using var scope = Factory.Services.CreateScope();
            return query(scope.ServiceProvider.GetRequiredService<AppDbContext>());
        }

        public static Task<JObject> Register(User user, int userTypeId, string token = null) =>
            Call("api/Account/Register", new { UserTypeId = userTypeId, user.Email, FirstName = "Pat", LastName = "Lee", user.MobileNumber, PassWord = user.Password }, token);

        public static async Task<JObject> LogIn(User user)
        {
            Assert.Equal("ok", (string)(await Call("api/Account/Login", new { user.Email, user.Password }))["responseCode"]);
            var validated = await Call("api/Account/ValidateOtp", new { user.Email, Otp = MailedCode(user.Email) });
            // The null-conditional means an answer without data leaves the token null instead of
            // throwing.
            user.Token = (string)validated["data"]?["token"];
            return validated;
        }

        /// <summary>
        /// A new user of that type, registered and logged in with its mailed code.
        /// </summary>
        public static async Task<User> NewUser(int userTypeId = 2)
        {
            var user = new User { Email = Unique() + "@example.com", MobileNumber = Unique() };
            user.Id = (string)(await Register(user, userTypeId))["data"]["id"];
            await LogIn(user);
            return user;
        }
    }
}
