/*
 * Exercises the customer profile routes end to end. It covers creating and updating a profile,
 * filtering the customer list by user type, and a profile that a logged-in user creates for a new
 * email.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static melvoRix.Tests.Api;

namespace melvoRix.Tests
{
    public class CustomerTests
    {
        [Fact]
        public async Task AddUpdateCustomerProfile_creates_then_updates_the_profile_that_getCustomerProfileByID_reads()
        {
            // Type 1 is the customer type, as the list test below relies on.
            var customer = await NewUser(1);
            var created = await Call("api/Customer/AddUpdateCustomerProfile", new { FacilityName = "Oak Care", DON_Obj = new { Don_Name = "Dee", Don_Email = "dee@example.com" } }, customer.Token);
            Assert.Equal("Customer Profile created successfully", (string)created["message"]);
            // The profile is read by the owner's user id, and the group fields come back flat, as
            // don_Name and don_Email.
            var profile = (await Call("api/Customer/getCustomerProfileByID?customerId=" + customer.Id))["data"];
            Assert.Equal(("Oak Care", "Dee", "dee@example.com"), ((string)profile["facilityName"], (string)profile["don_Name"], (string)profile["don_Email"]));

            // The update sends the row's Id and only the head-office group.
            var updated = await Call("api/Customer/AddUpdateCustomerProfile", new { Id = (int)profile["id"], UserId = customer.Id, FacilityName = "Oak Care Two", customer.Email, PhoneNo = customer.MobileNumber, HeadOffice_Obj = new { HeadOffice_City = "Austin" } }, customer.Token);
            Assert.Equal("Customer Profile updated successfully", (string)updated["message"]);
            profile = (await Call("api/Customer/getCustomerProfileByID?customerId=" + customer.Id))["data"];
            // The DON name set at creation survives an update that sent no DON_Obj.
            Assert.Equal(("Oak Care Two", "Austin", "Dee"), ((string)profile["facilityName"], (string)profile["headOffice_City"], (string)profile["don_Name"]));
        }

        [Fact]
        public async Task GetCustomerList_lists_the_users_of_type_1()
        {
            var customer = await NewUser(1);
            var worker = await NewUser(2);
            var customers = (await Call("api/Customer/GetCustomerList"))["data"];
            Assert.Contains(customers, c => (string)c["userId"] == customer.Id && (string)c["email"] == customer.Email);
            Assert.DoesNotContain(customers, c => (string)c["userId"] == worker.Id);
        }

        [Fact]
        public async Task A_customer_created_by_an_admin_gets_its_own_user_with_its_email_and_no_shared_password()
        {
            var admin = await NewUser(1);
            var email = Unique() + "@example.com";
            // The admin's own token is sent, yet the profile belongs to a new user made for this
            // email.
            var created = await Call("api/Customer/AddUpdateCustomerProfile", new { IsCreatedByAdmin = true, FacilityName = "Pine Care", Email = email, PhoneNo = Unique() }, admin.Token);
            Assert.Equal("ok", (string)created["responseCode"]);

            var user = Db(db => db.tbl_user.Single(x => x.Email == email));
            // That user is marked as admin-created and records the admin as its creator.
            Assert.Equal((true, Guid.Parse(admin.Id)), (user.IsCreatedByAdmin, user.CreatedBy));
            var profile = (await Call("api/Customer/getCustomerProfileByID?customerId=" + user.Id))["data"];
            Assert.Equal(("Pine Care", email), ((string)profile["facilityName"], (string)profile["email"]));
            // A login with this fixed password is refused.
            Assert.Equal("Unauthorized", (string)(await Call("api/Account/Login", new { Email = email, Password = "tempPass" }))["responseCode"]);
        }
    }
}
