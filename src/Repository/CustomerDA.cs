/*
 * Saves and reads customer profiles through the injected AppDbContext with Entity Framework Core,
 * and uses the account layer to create a login user when an admin creates a customer.
 * AddUpdateCustomerProfile picks update or insert from the model's Id. It copies the flat fields
 * and each grouped sub-object that is not null onto a TblCustomerProfile row, then commits with
 * SaveChanges. The read methods find a profile by its user id string or list users through a
 * stored procedure. Each public method catches its exceptions and returns them in an ApiResponseBO
 * with code "error", so callers must check ResponseCode.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using melvoRix.Context;
using melvoRix.Interface;
using melvoRix;
using melvoRix.BO;
using Microsoft.EntityFrameworkCore;

namespace melvoRix.Repository
{
    /// <summary>
    /// Repository for customer profiles; it holds no state of its own beyond the context and
    /// account layer, both supplied per instance.
    /// </summary>
    public class CustomerDA : ICustomerDA
    {
        /// <summary>
        /// Shared tracked context: the user row and the profile row changed in one call are both
        /// committed by the same SaveChanges.
        /// </summary>
        public readonly AppDbContext _dbContext;
        /// <summary>
        /// Used only when an admin creates a customer, to register the matching login user.
        /// </summary>
        private readonly IAccountDA _accountDA;

        public CustomerDA(AppDbContext context,IAccountDA accountDA)
        {
            _dbContext = context;
            _accountDA = accountDA;
        }
        /// <summary>
        /// Updates when model.Id is positive and inserts otherwise. It returns "ok", "warning"
        /// (profile missing or user creation returned null) or "error" with the caught exception.
        /// </summary>
        public ApiResponseBO AddUpdateCustomerProfile(CustomerProfileBO model, TblUser loginUser)
        {
            try
            {
                // An Id of 0 or below means a new profile; for example, Id 0 goes to the insert
                // branch and Id 12 to the update branch.
                if (model.Id > 0)
                {
                    // Takes the first row with this Id; no row gives the "Customer not found"
                    // warning and nothing is saved.
                    var rData = _dbContext.tbl_customer_profile.Where(x => x.Id == model.Id).FirstOrDefault();
                    if (rData != null)
                    {
                        // The user is matched by turning its Id into a string and comparing it
                        // with model.UserId, not with the UserId stored on the profile row. If no
                        // user matches, the profile is still updated.
                        var user = _dbContext.tbl_user.Where(x => x.Id.ToString() == model.UserId).FirstOrDefault();
                        if (user != null)
                        {
                                // Phone and email are written to both the user row and the profile
                                // row so the two stay in step.
                                user.MobileNumber = model.PhoneNo;
                                user.Email = model.Email;
                                user.ModifiedDate = DateTime.Now;
                                // The user row takes the id value itself, while the profile row
                                // below stores it as a string.
                                user.ModifiedBy = loginUser.Id;
                           
                        }
                        rData.ModifiedBy = loginUser.Id.ToString();
                        rData.ModifiedDate = DateTime.Now;
                        // Flat fields are always overwritten, so a null in the model clears the
                        // stored value.
                        rData.Address1 = model.Address1;
                        rData.Address2 = model.Address2;
                        rData.Administrator_Name = model.Administrator_Name;
                        rData.AssistanceAdmin_Name = model.AssistanceAdmin_Name;
                        rData.City = model.City;
                        rData.Comment = model.Comment;
                        rData.ContactDetails = model.ContactDetails;
                        rData.FacilityName = model.FacilityName;
                        rData.Fax = model.Fax;
                        rData.State = model.State;
                        rData.ZipCode = model.ZipCode;
                        rData.PhoneNo = model.PhoneNo;
                        rData.Email = model.Email;
                        // A grouped section is copied only when its object is supplied. Leaving
                        // out DON_Obj, for example, keeps the stored Don_Name and related values
                        // unchanged. The same rule applies to every section below.
                        if (model.AccountPayable_Obj != null)
                        {
                            rData.Account_Payable = model.AccountPayable_Obj.Account_Payable;
                            rData.Account_Payable_Address1 = model.AccountPayable_Obj.Account_Payable_Address1;
                            rData.Account_Payable_Address2 = model.AccountPayable_Obj.Account_Payable_Address2;
                            rData.Account_Payable_City = model.AccountPayable_Obj.Account_Payable_City;
                            rData.Account_Payable_ContactName = model.AccountPayable_Obj.Account_Payable_ContactName;
                            rData.Account_Payable_State = model.AccountPayable_Obj.Account_Payable_State;
                            rData.Account_Payable_ZipCode = model.AccountPayable_Obj.Account_Payable_ZipCode;
                        }
                        if (model.DON_Obj != null)
                        {
                            rData.Don_CellNo = model.DON_Obj.Don_CellNo;
                            rData.Don_Email = model.DON_Obj.Don_Email;
                            rData.Don_Name = model.DON_Obj.Don_Name;
                            rData.Don_PhoneNo = model.DON_Obj.Don_PhoneNo;
                        }
                        if (model.ADON_Obj != null)
                        {
                            rData.Adon_CellNo = model.ADON_Obj.Adon_CellNo;
                            rData.Adon_Email = model.ADON_Obj.Adon_Email;
                            rData.Adon_Name = model.ADON_Obj.Adon_Name;
                            rData.Adon_PhoneNo = model.ADON_Obj.Adon_PhoneNo;
                        }
                        if (model.HeadOffice_Obj != null)
                        {
                            rData.HeadOffice_Address1 = model.HeadOffice_Obj.HeadOffice_Address1;
                            rData.HeadOffice_Address2 = model.HeadOffice_Obj.HeadOffice_Address2;
                            rData.HeadOffice_City = model.HeadOffice_Obj.HeadOffice_City;
                            rData.HeadOffice_ContactName = model.HeadOffice_Obj.HeadOffice_ContactName;
                            rData.HeadOffice_Name = model.HeadOffice_Obj.HeadOffice_Name;
                            rData.HeadOffice_State = model.HeadOffice_Obj.HeadOffice_State;
                            rData.HeadOffice_ZipCode = model.HeadOffice_Obj.HeadOffice_ZipCode;
                        }
                        if (model.PrimaryScheduler_Obj != null)
                        {
                            rData.PrimaryScheduler_CellNo = model.PrimaryScheduler_Obj.PrimaryScheduler_CellNo;
                            rData.PrimaryScheduler_Email = model.PrimaryScheduler_Obj.PrimaryScheduler_Email;
                            rData.PrimaryScheduler_Name = model.PrimaryScheduler_Obj.PrimaryScheduler_Name;
                            rData.PrimaryScheduler_PhoneNo = model.PrimaryScheduler_Obj.PrimaryScheduler_PhoneNo;
                        }
                        if (model.SecondaryAccount_Obj != null)
                        {
                            rData.SecondaryAccount_Address1 = model.SecondaryAccount_Obj.SecondaryAccount_Address1;
                            rData.SecondaryAccount_Address2 = model.SecondaryAccount_Obj.SecondaryAccount_Address2;
                            rData.SecondaryAccount_City = model.SecondaryAccount_Obj.SecondaryAccount_City;
                            rData.SecondaryAccount_ContactName = model.SecondaryAccount_Obj.SecondaryAccount_ContactName;
                            rData.SecondaryAccount_Name = model.SecondaryAccount_Obj.SecondaryAccount_Name;
                            rData.SecondaryAccount_State = model.SecondaryAccount_Obj.SecondaryAccount_State;
                            rData.SecondaryAccount_ZipCode = model.SecondaryAccount_Obj.SecondaryAccount_ZipCode;
                        }
                        if (model.SecondaryScheduler_Obj != null)
                        {
                            rData.SecondaryScheduler_CellNo = model.SecondaryScheduler_Obj.SecondaryScheduler_CellNo;
                            rData.SecondaryScheduler_Email = model.SecondaryScheduler_Obj.SecondaryScheduler_Email;
                            rData.SecondaryScheduler_Name = model.SecondaryScheduler_Obj.SecondaryScheduler_Name;
                            rData.SecondaryScheduler_PhoneNo = model.SecondaryScheduler_Obj.SecondaryScheduler_PhoneNo;
                        }
                        // A single save commits both the profile changes and any user changes
                        // tracked above.
                        _dbContext.SaveChanges();
                        return new ApiResponseBO { ResponseCode = "ok", Message = "Customer Profile updated successfully" };

                    }
                    else
                        return new ApiResponseBO { ResponseCode = "warning", Message = "Customer not found" };
                }
                else
                {
                    // Admin-created customers get a fresh login user first, and its id becomes the
                    // profile's UserId.
                    if (model.IsCreatedByAdmin)
                    {
                        //User Create
                        RegisterModel registerModel = new RegisterModel();
                        registerModel.Email = model.Email;
                        // The facility name becomes the user's first name, and the last name is
                        // empty.
                        registerModel.FirstName = model.FacilityName;
                        registerModel.LastName = "";
                        registerModel.IsCreatedbyAdmin = true;
                        registerModel.MobileNumber = model.PhoneNo;
                        // 16 random bytes in Base64 always give a 24-character string ending in
                        // "==".
                        registerModel.PassWord = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
                        registerModel.UserTypeId = 3;
                        // The acting user is passed on, so the new user's creation is tied to the
                        // admin.
                        var userCreation = _accountDA.Register(registerModel, loginUser);
                        if (userCreation != null)
                        {
                            // If data is not a TblUser, the cast throws. If data is null, reading
                            // user.Id throws. Either way, the catch below returns "error".
                            var user = (TblUser)userCreation.data;
                            model.UserId = user.Id.ToString();
                        }
                        else
                            return new ApiResponseBO { ResponseCode = "warning", Message = "Unable to create customer" };
                    }
                    else
                    {
                        // A customer who is not created by an admin owns the profile through the
                        // logged-in user's id.
                        model.UserId = loginUser.Id.ToString();
                    }
                    TblCustomerProfile rData = new TblCustomerProfile();
                    // UserId must be set before this point by one of the branches above.
                    rData.UserId = model.UserId;
                    rData.CreatedBy = loginUser.Id.ToString();
                    rData.CreatedDate = DateTime.Now;
                    rData.Address1 = model.Address1;
                    rData.Address2 = model.Address2;
                    rData.Administrator_Name = model.Administrator_Name;
                    rData.AssistanceAdmin_Name = model.AssistanceAdmin_Name;
                    rData.City = model.City;
                    rData.Comment = model.Comment;
                    rData.ContactDetails = model.ContactDetails;
                    rData.FacilityName = model.FacilityName;
                    rData.Fax = model.Fax;
                    rData.State = model.State;
                    rData.ZipCode = model.ZipCode;
                    rData.PhoneNo = model.PhoneNo;
                    rData.Email = model.Email;
                    // On a new row, any section left null keeps the entity's default values.
                    if (model.AccountPayable_Obj != null)
                    {
                        rData.Account_Payable = model.AccountPayable_Obj.Account_Payable;
                        rData.Account_Payable_Address1 = model.AccountPayable_Obj.Account_Payable_Address1;
                        rData.Account_Payable_Address2 = model.AccountPayable_Obj.Account_Payable_Address2;
                        rData.Account_Payable_City = model.AccountPayable_Obj.Account_Payable_City;
                        rData.Account_Payable_ContactName = model.AccountPayable_Obj.Account_Payable_ContactName;
                        rData.Account_Payable_State = model.AccountPayable_Obj.Account_Payable_State;
                        rData.Account_Payable_ZipCode = model.AccountPayable_Obj.Account_Payable_ZipCode;
                    }
                    if (model.DON_Obj != null)
                    {
                        rData.Don_CellNo = model.DON_Obj.Don_CellNo;
                        rData.Don_Email = model.DON_Obj.Don_Email;
                        rData.Don_Name = model.DON_Obj.Don_Name;
                        rData.Don_PhoneNo = model.DON_Obj.Don_PhoneNo;
                    }
                    if (model.ADON_Obj != null)
                    {
                        rData.Adon_CellNo = model.ADON_Obj.Adon_CellNo;
                        rData.Adon_Email = model.ADON_Obj.Adon_Email;
                        rData.Adon_Name = model.ADON_Obj.Adon_Name;
                        rData.Adon_PhoneNo = model.ADON_Obj.Adon_PhoneNo;
                    }
                    if (model.HeadOffice_Obj != null)
                    {
                        rData.HeadOffice_Address1 = model.HeadOffice_Obj.HeadOffice_Address1;
                        rData.HeadOffice_Address2 = model.HeadOffice_Obj.HeadOffice_Address2;
                        rData.HeadOffice_City = model.HeadOffice_Obj.HeadOffice_City;
                        rData.HeadOffice_ContactName = model.HeadOffice_Obj.HeadOffice_ContactName;
                        rData.HeadOffice_Name = model.HeadOffice_Obj.HeadOffice_Name;
                        rData.HeadOffice_State = model.HeadOffice_Obj.HeadOffice_State;
                        rData.HeadOffice_ZipCode = model.HeadOffice_Obj.HeadOffice_ZipCode;
                    }
                    if (model.PrimaryScheduler_Obj != null)
                    {
                        rData.PrimaryScheduler_CellNo = model.PrimaryScheduler_Obj.PrimaryScheduler_CellNo;
                        rData.PrimaryScheduler_Email = model.PrimaryScheduler_Obj.PrimaryScheduler_Email;
                        rData.PrimaryScheduler_Name = model.PrimaryScheduler_Obj.PrimaryScheduler_Name;
                        rData.PrimaryScheduler_PhoneNo = model.PrimaryScheduler_Obj.PrimaryScheduler_PhoneNo;
                    }
                    if (model.SecondaryAccount_Obj != null)
                    {
                        rData.SecondaryAccount_Address1 = model.SecondaryAccount_Obj.SecondaryAccount_Address1;
                        rData.SecondaryAccount_Address2 = model.SecondaryAccount_Obj.SecondaryAccount_Address2;
                        rData.SecondaryAccount_City = model.SecondaryAccount_Obj.SecondaryAccount_City;
                        rData.SecondaryAccount_ContactName = model.SecondaryAccount_Obj.SecondaryAccount_ContactName;
                        rData.SecondaryAccount_Name = model.SecondaryAccount_Obj.SecondaryAccount_Name;
                        rData.SecondaryAccount_State = model.SecondaryAccount_Obj.SecondaryAccount_State;
                        rData.SecondaryAccount_ZipCode = model.SecondaryAccount_Obj.SecondaryAccount_ZipCode;
                    }
                    if (model.SecondaryScheduler_Obj != null)
                    {
                        rData.SecondaryScheduler_CellNo = model.SecondaryScheduler_Obj.SecondaryScheduler_CellNo;
                        rData.SecondaryScheduler_Email = model.SecondaryScheduler_Obj.SecondaryScheduler_Email;
                        rData.SecondaryScheduler_Name = model.SecondaryScheduler_Obj.SecondaryScheduler_Name;
                        rData.SecondaryScheduler_PhoneNo = model.SecondaryScheduler_Obj.SecondaryScheduler_PhoneNo;
                    }

                    // Add only tracks the row; it reaches the database when SaveChanges runs on
                    // the next line.
                    _dbContext.tbl_customer_profile.Add(rData);
                    _dbContext.SaveChanges();
                    return new ApiResponseBO { ResponseCode = "ok", Message = "Customer Profile created successfully" };
                }
            }
            catch (Exception ex) 
            {
                // The full exception goes back in data along with its message.
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }

        /// <summary>
        /// Despite its parameter name, it matches on the profile's UserId, not its Id, and returns
        /// the first match found.
        /// </summary>
        public ApiResponseBO getCustomerProfileByID(string customerId)
        {
            try
            {
                var data = _dbContext.tbl_customer_profile.Where(x => x.UserId == customerId).FirstOrDefault();
                if (data != null)
                    return new ApiResponseBO { ResponseCode = "ok", data = data };
                else
                    return new ApiResponseBO { ResponseCode = "warning", Message = "Worker profile not found" };
            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
        public ApiResponseBO GetCustomerList()
        {
            try
            {
                // Runs the stored procedure with the CALL statement. ToList runs the query inside
                // the try, so database errors become an "error" response.
                var data = _dbContext.tbl_sp_userList.FromSqlRaw("CALL GetUserListByUserType(1)").ToList();
                return new ApiResponseBO { ResponseCode = "ok", data = data };

            }
            catch (Exception ex)
            {
                return new ApiResponseBO { ResponseCode = "error", Message = ex.Message, data = ex };
            }
        }
    }
}
