using System.Threading.Tasks;
using Xunit;
using static melvoRix.Tests.Api;

namespace melvoRix.Tests
{
    public class AccountTests
    {
        [Fact]
        public async Task Register_adds_a_worker_that_the_worker_list_shows_once_per_email()
        {
            var email = Unique() + "@example.com";
            var user = new { UserTypeId = 2, Email = email, FirstName = "Wanda", LastName = "Worker", MobileNumber = Unique(), PassWord = "secret1" };
            var registered = await Call("api/Account/Register", user);
            Assert.Equal("ok", (string)registered["responseCode"]);

            var workers = await Call("api/Worker/GetWorkerList");
            Assert.Contains(workers["data"], w => (string)w["email"] == email && (string)w["userId"] == (string)registered["data"]["id"]);

            var again = await Call("api/Account/Register", user);
            Assert.Equal("warning", (string)again["responseCode"]);
            Assert.Equal("Email Already Exists", (string)again["message"]);
        }
    }
}
