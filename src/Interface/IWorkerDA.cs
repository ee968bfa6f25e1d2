/*
 * Declares worker operations. Work history, education and profile can each be looked up by the
 * record's int id or by the worker's Guid. It also covers availability for a given month, the
 * worker list, and add-or-update calls that receive the acting user.
 */
using System;
using melvoRix.BO;
using melvoRix.Context;

namespace melvoRix.Interface
{
    public interface IWorkerDA
    {
        ApiResponseBO getWorkerWorkHistoryByWorkerID(Guid Id);
        ApiResponseBO getWorkerWorkHistoryByID(int Id);
        ApiResponseBO getWorkerEducationDetailByID(int Id);
        ApiResponseBO getWorkerEducationDetailByWorkerID(Guid Id);
        ApiResponseBO getWorkerProfileByID(int Id);
        ApiResponseBO getWorkerProfileByWorkerID(Guid Id);
        /// <summary>
        /// Availability is asked for one calendar month at a time, with the month and year given as
        /// ints.
        /// </summary>
        ApiResponseBO getWorkerAvailability(string workerId, int month, int year);
        ApiResponseBO AddUpdateWorkerWorkHistory(TblWorkerWorkHistory model, TblUser loginUser);
        ApiResponseBO AddUpdateWorkerEducation(TblWorkerEducation model, TblUser loginUser);
        ApiResponseBO AddUpdateWorkerProfile(WorkerProfileBO model, TblUser loginUser);
        ApiResponseBO GetWorkerList();
        ApiResponseBO AddUpdateWorkerAvailability(workerAvailability model, TblUser loginUser);
    }
}
