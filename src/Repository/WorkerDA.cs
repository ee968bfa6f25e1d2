/*
 * Reads and writes a worker's profile, education, work history and availability rows through the
 * shared AppDbContext, and lists users through a stored procedure. Each public method wraps its
 * work in try/catch and reports the outcome as an ApiResponseBO whose ResponseCode is "ok",
 * "warning" or "error", so callers branch on that code rather than on exceptions. The
 * add-or-update methods choose their path by the model's Id: above zero updates an existing row,
 * and anything else inserts. Saving availability is the only multi-step write held in an explicit
 * transaction.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using melvoRix.BO;
using melvoRix.Context;
using melvoRix.Interface;

namespace melvoRix.Repository
{
    public class WorkerDA : IWorkerDA
    {
        /// <summary>
        /// Shared by every method; changes tracked on it reach the database only at each
        /// SaveChanges call.
        /// </summary>
        public readonly AppDbContext _dbContext;
        private readonly IConfiguration _configuration;

        public WorkerDA(AppDbContext context, IConfiguration configuration)
        {
            _dbContext = context;
            _configuration = configuration;
        }

        /// <summary>
        /// Looks up a profile by the owning user's Guid; with no ordering applied, it returns
        /// whichever matching row the query yields first.
        /// </summary>
        public ApiResponseBO getWorkerProfileByWorkerID(Guid Id)
        {
            try
            {
                var obj = _dbContext.tbl_worker_profile.Where(x => x.UserId == Id).FirstOrDefault();
                if (obj != null)
                    return new ApiResponseBO { ResponseCode = "ok", data = obj };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Worker profile not found" };
            }
            catch (Exception ex)
            {
                // Any failure, a lost connection included, comes back as an error response that
                // carries the exception itself as data instead of being thrown.
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
        /// <summary>
        /// Same as getWorkerProfileByWorkerID, but matches the profile's own integer key.
        /// </summary>
        public ApiResponseBO getWorkerProfileByID(int Id)
        {
            try
            {
                var obj = _dbContext.tbl_worker_profile.Where(x => x.Id == Id).FirstOrDefault();
                if (obj != null)
                    return new ApiResponseBO { ResponseCode = "ok", data = obj };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Worker profile not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }

        /// <summary>
        /// Returns a single education row for the user: the first one the unordered query yields,
        /// if the user has several.
        /// </summary>
        public ApiResponseBO getWorkerEducationDetailByWorkerID(Guid Id)
        {
            try
            {
                var obj = _dbContext.tbl_worker_education.Where(x => x.UserId == Id).FirstOrDefault();
                if (obj != null)
                    return new ApiResponseBO { ResponseCode = "ok", data = obj };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Worker education details not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
        /// <summary>
        /// Fetches one education row by its own key.
        /// </summary>
        public ApiResponseBO getWorkerEducationDetailByID(int Id)
        {
            try
            {
                var obj = _dbContext.tbl_worker_education.Where(x => x.Id == Id).FirstOrDefault();
                if (obj != null)
                    return new ApiResponseBO { ResponseCode = "ok", data = obj };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Worker education details not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }

        /// <summary>
        /// Like the education lookup, yields one work history row per call: the first the query
        /// returns for the user.
        /// </summary>
        public ApiResponseBO getWorkerWorkHistoryByWorkerID(Guid Id)
        {
            try
            {
                var obj = _dbContext.tbl_worker_work_history.Where(x => x.UserId == Id).FirstOrDefault();
                if (obj != null)
                    return new ApiResponseBO { ResponseCode = "ok", data = obj };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Worker work history details not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
        /// <summary>
        /// Fetches one work history row by its own key.
        /// </summary>
        public ApiResponseBO getWorkerWorkHistoryByID(int Id)
        {
            try
            {
                var obj = _dbContext.tbl_worker_work_history.Where(x => x.Id == Id).FirstOrDefault();
                if (obj != null)
                    return new ApiResponseBO { ResponseCode = "ok", data = obj };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Worker work history details not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }

        /// <summary>
        /// Updates when model.Id is above zero and inserts otherwise; the update path also rewrites
        /// the linked user's contact fields, while the insert path touches only the profile table.
        /// </summary>
        public ApiResponseBO AddUpdateWorkerProfile(WorkerProfileBO model, TblUser loginUser)
        {
            try
            {
                if (model.Id > 0)
                {
                    // Both lookups run first; a missing user row only skips the contact update,
                    // but a missing profile row ends the call with a warning.
                    var userobj = _dbContext.tbl_user.Where(x => x.Id == model.UserId).FirstOrDefault();
                    var obj = _dbContext.tbl_worker_profile.Where(x => x.Id == model.Id).FirstOrDefault();
                    if (obj != null)
                    {
                        if (userobj != null)
                        {
                            // Excludes the user being edited, so saving an unchanged number
                            // passes; the mobile number is checked before the email, and the first
                            // clash returns before anything is changed.
                            var takenByOtherUser = _dbContext.tbl_user.Any(x => x.MobileNumber == model.MobileNumber && x.Id != model.UserId );
                            if (takenByOtherUser)
                                return new ApiResponseBO { ResponseCode = "warning", Message = "Mobile number already register with other user" };
                             takenByOtherUser = _dbContext.tbl_user.Any(x => x.Email == model.Email && x.Id != model.UserId);
                            if (takenByOtherUser)
                                return new ApiResponseBO { ResponseCode = "warning", Message = "Email already register with other user" };

                            userobj.MobileNumber = model.MobileNumber;
                            userobj.FirstName = model.FirstName;
                            userobj.LastName = model.LastName;
                            userobj.Email = model.Email;
                            userobj.MiddleName = model.MiddleName;
                        }
                        // Profile fields are overwritten with the model's values exactly as given,
                        // nulls included.
                        obj.ModifiedDate = DateTime.Now;
                        obj.ModifiedBy = loginUser.Id;
                        obj.CellPhoneProvider = model.CellPhoneProvider;
                        obj.City = model.City;
                        obj.Dob = model.Dob;
                        obj.EmergencyContact = model.EmergencyContact;
                        obj.HomePhone = model.HomePhone;
                        obj.State = model.State;
                        obj.StreetAddress = model.StreetAddress;
                        obj.Zip = model.Zip;
                        // One SaveChanges writes the user and profile edits together, so either
                        // both reach the database or the call returns an error response.
                        _dbContext.SaveChanges();
                        return new ApiResponseBO { ResponseCode = "ok", Message = "Worker Profile updated successfully" };
                    }
                    else
                        return new ApiResponseBO { ResponseCode = "warning", Message = "Worker not found" };
                }
                else
                {
                    // The new profile is linked by model.UserId as given, without looking up the
                    // user row.
                    var worker = new TblWorkerProfile
                    {
                        HomePhone = model.HomePhone,
                        CellPhoneProvider = model.CellPhoneProvider,
                        City = model.City,
                        CreatedBy = loginUser.Id,
                        Dob = model.Dob,
                        EmergencyContact = model.EmergencyContact,
                        State = model.State,
                        StreetAddress = model.StreetAddress,
                        UserId = model.UserId,
                        Zip = model.Zip,
                    };
                    _dbContext.tbl_worker_profile.Add(worker);
                    _dbContext.SaveChanges();
                    return new ApiResponseBO { ResponseCode = "ok", Message = "Worker Profile added successfully" };
                }
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
        /// <summary>
        /// Takes the entity itself as the model: on insert that same instance is added and tracked,
        /// and on update its fields are copied onto the loaded row.
        /// </summary>
        public ApiResponseBO AddUpdateWorkerEducation(TblWorkerEducation model, TblUser loginUser)
        {
            try
            {

                if (model.Id > 0)
                {
                    var obj = _dbContext.tbl_worker_education.Where(x => x.Id == model.Id).FirstOrDefault();
                    if (obj != null)
                    {
                        obj.ModifiedDate = DateTime.Now;
                        obj.ModifiedBy = loginUser.Id;
                        obj.Address = model.Address;
                        // UserId is overwritten too, so an update can move the entry to another
                        // user.
                        obj.UserId = model.UserId;
                        obj.Degree = model.Degree;
                        obj.EducationType = model.EducationType;
                        obj.Name = model.Name;
                        obj.NumberOfYearsCompleted = model.NumberOfYearsCompleted;
                        _dbContext.SaveChanges();
                        return new ApiResponseBO { ResponseCode = "ok", Message = "Worker education details updated successfully" };

                    }
                    else
                        return new ApiResponseBO { ResponseCode = "warning", Message = "Worker not found" };
                }
                else
                {
                    // Only CreatedBy is stamped here; the other audit values come from the model
                    // as posted.
                    model.CreatedBy = loginUser.Id;
                    _dbContext.tbl_worker_education.Add(model);
                    _dbContext.SaveChanges();
                    return new ApiResponseBO { ResponseCode = "ok", Message = "Worker education details added successfully" };
                }
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }

        /// <summary>
        /// Mirrors AddUpdateWorkerEducation for work history rows: an Id above zero updates the
        /// loaded row, and otherwise the posted entity is inserted with CreatedBy set.
        /// </summary>
        public ApiResponseBO AddUpdateWorkerWorkHistory(TblWorkerWorkHistory model, TblUser loginUser)
        {
            try
            {

                if (model.Id > 0)
                {
                    var obj = _dbContext.tbl_worker_work_history.Where(x => x.Id == model.Id).FirstOrDefault();
                    if (obj != null)
                    {
                        obj.ModifiedDate = DateTime.Now;
                        obj.ModifiedBy = loginUser.Id;
                        obj.UserId = model.UserId;
                        obj.Address = model.Address;
                        obj.FacilityName = model.FacilityName;
                        obj.Name = model.Name;
                        obj.Phone = model.Phone;
                        obj.Position = model.Position;
                        _dbContext.SaveChanges();
                        return new ApiResponseBO { ResponseCode = "ok", Message = "Work history details updated successfully" };
                    }
                    else
                        return new ApiResponseBO { ResponseCode = "warning", Message = "Not found" };
                }
                else
                {
                    model.CreatedBy = loginUser.Id;
                    _dbContext.tbl_worker_work_history.Add(model);
                    _dbContext.SaveChanges();
                    return new ApiResponseBO { ResponseCode = "ok", Message = "Work history added successfully" };
                }
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }

        /// <summary>
        /// Replaces a worker's active slots for each posted date: old active rows for that date are
        /// switched off, then one new active row is built per comma-separated slot id, all inside
        /// one transaction.
        /// </summary>
        public ApiResponseBO AddUpdateWorkerAvailability(workerAvailability model, TblUser loginUser)
        {
            try
            {
                // Declared with using, so an exception before Commit disposes the transaction
                // uncommitted, and the deactivations already saved in it are rolled back.
                using var transaction = _dbContext.Database.BeginTransaction();
                var avilabilitylist = new List<TblWorkerAvailability>();
                // A null slots list throws here and returns an error; an empty list skips all work
                // and later yields the warning.
                if (model.slots.Count > 0)
                {
                    foreach (var slot in model.slots)
                    {
                        // Rows are soft-deleted by clearing IsActive rather than removed, and only
                        // rows on the same calendar date as this slot entry are touched;
                        // ModifiedBy is stored as the Guid's string form, unlike the Guid columns
                        // in the other tables.
                        _dbContext.tbl_worker_availability.Where(x => x.WorkerId == model.workerId && x.Date.Date == slot.date.Date && x.IsActive == true).ToList().ForEach(w =>
                        {
                            w.IsActive = false; w.ModifiedDate = DateTime.Now; w.ModifiedBy = loginUser.Id.ToString();
                        });
                        _dbContext.SaveChanges();
                        // Example: slotIds "1,3" for a date gives two rows with TimeSlotId 1 and
                        // 3; an empty or non-numeric piece, as in "1,,3", makes Convert.ToInt16
                        // throw and rolls everything back.
                        var slotIdArray = slot.slotIds.Split(',');
                        foreach (var slotId in slotIdArray)
                        {
                            var availability = new TblWorkerAvailability();
                            availability.WorkerId = model.workerId;
                            // Date keeps the posted value with its time part, while the
                            // deactivation match above compares dates only.
                            availability.Date = slot.date;
                            availability.TimeSlotId = Convert.ToInt16(slotId);
                            availability.Comment = slot.comment;
                            availability.CreatedDate = DateTime.Now;
                            availability.CreatedBy = loginUser.Id.ToString();
                            availability.IsActive = true;
                            avilabilitylist.Add(availability);
                        }
                     
                    }
                    // New rows are added only after every date has been processed, so if a date
                    // appears twice in slots, the second pass cannot see the first pass's rows and
                    // both sets are inserted as active.
                    if (avilabilitylist.Count>0)
                    {
                        _dbContext.tbl_worker_availability.AddRange(avilabilitylist);
                        _dbContext.SaveChanges();
                    }
                    // Commit is reached only when slots is non-empty; with an empty list the
                    // transaction is disposed without any writes.
                    transaction.Commit();
                }
                
              
             
                if (model.slots.Count > 0)
                    return new ApiResponseBO { ResponseCode = "ok", Message = "Availability added successfully" };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Slot not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
        /// <summary>
        /// Returns the worker's active rows, matching the month and the year separately against
        /// each row's Date; an empty result still comes back as ok with an empty list.
        /// </summary>
        public ApiResponseBO getWorkerAvailability(string workerId, int month, int year)
        {
            try
            {
                var obj = _dbContext.tbl_worker_availability.Where(x => x.WorkerId == workerId && x.IsActive == true && x.Date.Month == month && x.Date.Year == year).ToList();
                if (obj != null)
                    return new ApiResponseBO { ResponseCode = "ok",  data = obj };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }

        /// <summary>
        /// Runs the stored procedure with a fixed argument through the keyless userList set; the
        /// rows are not tracked, and an empty result still returns ok.
        /// </summary>
        public ApiResponseBO GetWorkerList()
        {
            try
            {
                List<userList> workerList = _dbContext.tbl_sp_userList.FromSqlRaw("CALL GetUserListByUserType(2)").ToList();

                return new ApiResponseBO { ResponseCode = "ok", data = workerList };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
    }
}
