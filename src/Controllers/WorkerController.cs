/*
 * Exposes the worker routes under api/Worker/{action}. Each route forwards to the IWorkerDA method
 * of the same name and returns its envelope. The get routes are anonymous GETs that read their
 * arguments from the query string. The AddUpdate routes are token-guarded POSTs that also pass the
 * caller's user, looked up through IAccountDA.
 */
using System;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using melvoRix.BO;
using melvoRix.Context;
using melvoRix.Interface;

namespace melvoRix.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class WorkerController : ControllerBase
    {
        private readonly IWorkerDA _workerDA;
        private readonly IAccountDA _accountDA;

        public WorkerController(IWorkerDA workerDA, IAccountDA accountDA)
        {
            _workerDA = workerDA;
            _accountDA = accountDA;
        }

        /// <summary>
        /// Routes ending in ByWorkerID take the worker's user Guid, and routes ending in ByID take
        /// the row's int Id. If the value does not parse, the framework answers 400 before this
        /// action runs.
        /// </summary>
        [HttpGet]
        public ApiResponseBO getWorkerWorkHistoryByWorkerID(Guid Id) => _workerDA.getWorkerWorkHistoryByWorkerID(Id);

        [HttpGet]
        public ApiResponseBO getWorkerWorkHistoryByID(int Id) => _workerDA.getWorkerWorkHistoryByID(Id);

        [HttpGet]
        public ApiResponseBO getWorkerEducationDetailByID(int Id) => _workerDA.getWorkerEducationDetailByID(Id);

        [HttpGet]
        public ApiResponseBO getWorkerEducationDetailByWorkerID(Guid Id) => _workerDA.getWorkerEducationDetailByWorkerID(Id);

        [HttpGet]
        public ApiResponseBO getWorkerProfileByID(int Id) => _workerDA.getWorkerProfileByID(Id);

        [HttpGet]
        public ApiResponseBO getWorkerProfileByWorkerID(Guid Id) => _workerDA.getWorkerProfileByWorkerID(Id);

        /// <summary>
        /// month and year select the calendar month whose active slots are returned.
        /// </summary>
        [HttpGet]
        public ApiResponseBO getWorkerAvailability(string workerId, int month, int year) => _workerDA.getWorkerAvailability(workerId, month, year);

        [HttpPost, Authorize]
        public ApiResponseBO AddUpdateWorkerWorkHistory(TblWorkerWorkHistory model) => _workerDA.AddUpdateWorkerWorkHistory(model, this.LoginUser(_accountDA));

        [HttpPost, Authorize]
        public ApiResponseBO AddUpdateWorkerEducation(TblWorkerEducation model) => _workerDA.AddUpdateWorkerEducation(model, this.LoginUser(_accountDA));

        [HttpPost, Authorize]
        public ApiResponseBO AddUpdateWorkerProfile(WorkerProfileBO model) => _workerDA.AddUpdateWorkerProfile(model, this.LoginUser(_accountDA));

        [HttpGet]
        public ApiResponseBO GetWorkerList() => _workerDA.GetWorkerList();

        /// <summary>
        /// The body lists dates, each with comma-separated slot ids. A later call for the same date
        /// replaces that date's active slots, as WorkerTests show.
        /// </summary>
        [HttpPost, Authorize]
        public ApiResponseBO AddUpdateWorkerAvailability(workerAvailability model) => _workerDA.AddUpdateWorkerAvailability(model, this.LoginUser(_accountDA));
    }
}
