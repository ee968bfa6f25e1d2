/*
 * Exercises the worker routes end to end. Each AddUpdate route adds a row when no Id is sent and
 * updates it when one is, and both getters are checked for each kind of row. The tests also cover
 * replacing availability by date and the worker list's type filter. A theory checks that five
 * add-or-update routes answer a warning for an Id that has no row.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static melvoRix.Tests.Api;

namespace melvoRix.Tests
{
    public class WorkerTests
    {
        [Fact]
        public async Task AddUpdateWorkerProfile_adds_then_updates_the_profile_and_the_users_name()
        {
            var worker = await NewUser();
            // No Id is sent, so a profile is added, and the getter then reads it by the worker's
            // user id.
            Assert.Equal("ok", (string)(await Call("api/Worker/AddUpdateWorkerProfile", new { UserId = worker.Id, City = "Austin", Dob = "1990-05-01" }, worker.Token))["responseCode"]);
            var profile = (await Call("api/Worker/getWorkerProfileByWorkerID?Id=" + worker.Id))["data"];
            Assert.Equal("Austin", (string)profile["city"]);

            // The update also carries name, email and mobile, and GetWorkerList below shows that
            // the user's first name changed as well.
            var updated = await Call("api/Worker/AddUpdateWorkerProfile", new { Id = (int)profile["id"], UserId = worker.Id, City = "Dallas", FirstName = "Robin", LastName = "Lee", worker.Email, worker.MobileNumber }, worker.Token);
            Assert.Equal("Worker Profile updated successfully", (string)updated["message"]);
            Assert.Equal("Dallas", (string)(await Call("api/Worker/getWorkerProfileByID?Id=" + profile["id"]))["data"]["city"]);
            Assert.Contains((await Call("api/Worker/GetWorkerList"))["data"], w => (string)w["userId"] == worker.Id && (string)w["firstName"] == "Robin");
        }

        [Fact]
        public async Task AddUpdateWorkerEducation_adds_then_updates_what_the_education_getters_read()
        {
            var worker = await NewUser();
            // No Id is sent, so an education row is added. The by-worker getter returns a single
            // object, and sending that object's Id back updates the row.
            await Call("api/Worker/AddUpdateWorkerEducation", new { UserId = worker.Id, Name = "State College", Degree = "RN" }, worker.Token);
            var education = (await Call("api/Worker/getWorkerEducationDetailByWorkerID?Id=" + worker.Id))["data"];
            Assert.Equal("RN", (string)education["degree"]);

            var updated = await Call("api/Worker/AddUpdateWorkerEducation", new { Id = (int)education["id"], UserId = worker.Id, Name = "State College", Degree = "BSN" }, worker.Token);
            Assert.Equal("Worker education details updated successfully", (string)updated["message"]);
            Assert.Equal("BSN", (string)(await Call("api/Worker/getWorkerEducationDetailByID?Id=" + education["id"]))["data"]["degree"]);
        }

        [Fact]
        public async Task AddUpdateWorkerWorkHistory_adds_then_updates_what_the_work_history_getters_read()
        {
            var worker = await NewUser();
            // Follows the same add-then-update pattern as education, for work history.
            await Call("api/Worker/AddUpdateWorkerWorkHistory", new { UserId = worker.Id, FacilityName = "Elm House", Position = "Aide" }, worker.Token);
            var history = (await Call("api/Worker/getWorkerWorkHistoryByWorkerID?Id=" + worker.Id))["data"];
            Assert.Equal("Aide", (string)history["position"]);

            var updated = await Call("api/Worker/AddUpdateWorkerWorkHistory", new { Id = (int)history["id"], UserId = worker.Id, FacilityName = "Elm House", Position = "Nurse" }, worker.Token);
            Assert.Equal("Work history details updated successfully", (string)updated["message"]);
            Assert.Equal("Nurse", (string)(await Call("api/Worker/getWorkerWorkHistoryByID?Id=" + history["id"]))["data"]["position"]);
        }

        [Fact]
        public async Task AddUpdateWorkerAvailability_keeps_only_the_newest_slots_of_a_date_active()
        {
            var worker = await NewUser();
            // Slot ids are sent as comma-separated strings: day 5 gets slots 1 and 2, and day 6
            // gets slot 1.
            var first = await Call("api/Worker/AddUpdateWorkerAvailability", new { workerId = worker.Id, slots = new[] { new { date = "2027-03-05", slotIds = "1,2", comment = "days" }, new { date = "2027-03-06", slotIds = "1", comment = "" } } }, worker.Token);
            Assert.Equal("ok", (string)first["responseCode"]);
            // The second call names only day 5, with slot 3.
            await Call("api/Worker/AddUpdateWorkerAvailability", new { workerId = worker.Id, slots = new[] { new { date = "2027-03-05", slotIds = "3", comment = "nights" } } }, worker.Token);

            // Sorted before comparing because order is not asserted. The result (5,3),(6,1) shows
            // day 5's earlier slots were dropped and day 6 was left unchanged.
            var active = (await Call($"api/Worker/getWorkerAvailability?workerId={worker.Id}&month=3&year=2027"))["data"]
                .Select(a => (((DateTime)a["date"]).Day, (int)a["timeSlotId"])).OrderBy(a => a);
            Assert.Equal(new[] { (5, 3), (6, 1) }, active);
        }

        [Fact]
        public async Task AddUpdateWorkerAvailability_warns_without_slots_and_returns_the_error_envelope_for_a_slot_id_that_is_not_a_number_keeping_the_slots_it_had()
        {
            var worker = await NewUser();
            var none = await Call("api/Worker/AddUpdateWorkerAvailability", new { workerId = worker.Id, slots = new object[0] }, worker.Token);
            Assert.Equal(("warning", "Slot not found"), ((string)none["responseCode"], (string)none["message"]));

            await Call("api/Worker/AddUpdateWorkerAvailability", new { workerId = worker.Id, slots = new[] { new { date = "2027-03-05", slotIds = "1" } } }, worker.Token);
            // A slot id that is not a number fails to parse, and the envelope's data then holds
            // the serialized exception, whose ClassName key is read as is.
            var bad = await Call("api/Worker/AddUpdateWorkerAvailability", new { workerId = worker.Id, slots = new[] { new { date = "2027-03-05", slotIds = "one" } } }, worker.Token);
            Assert.Equal("error", (string)bad["responseCode"]);
            Assert.Equal("System.FormatException", (string)bad["data"]["ClassName"]);
            // One active slot remains: the one set before the failing call.
            Assert.Single((await Call($"api/Worker/getWorkerAvailability?workerId={worker.Id}&month=3&year=2027"))["data"]);
        }

        [Fact]
        public async Task GetWorkerList_lists_the_users_of_type_2()
        {
            // Users of both types are created, so the list must include the worker and leave out
            // the customer.
            var worker = await NewUser(2);
            var customer = await NewUser(1);
            var workers = (await Call("api/Worker/GetWorkerList"))["data"];
            // fullName joins the first and last names that Api.Register sends.
            Assert.Contains(workers, w => (string)w["userId"] == worker.Id && (string)w["email"] == worker.Email && (string)w["fullName"] == "Pat Lee");
            Assert.DoesNotContain(workers, w => (string)w["userId"] == customer.Id);
        }

        /// <summary>
        /// Each route gets Id int.MaxValue, which no row has, from a type-2 user, and all five must
        /// answer a warning.
        /// </summary>
        [Theory]
        [InlineData("api/Account/AddUpdateBankDetails")]
        [InlineData("api/Customer/AddUpdateCustomerProfile")]
        [InlineData("api/Worker/AddUpdateWorkerProfile")]
        [InlineData("api/Worker/AddUpdateWorkerEducation")]
        [InlineData("api/Worker/AddUpdateWorkerWorkHistory")]
        public async Task An_update_of_an_Id_that_does_not_exist_answers_a_warning(string route)
        {
            var user = await NewUser();
            Assert.Equal("warning", (string)(await Call(route, new { Id = int.MaxValue }, user.Token))["responseCode"]);
        }
    }
}
