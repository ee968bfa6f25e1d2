/*
 * Declares customer profile operations: an add-or-update that receives the acting user, a full
 * list, and a lookup by string id.
 */
using melvoRix.BO;
using melvoRix.Context;

namespace melvoRix.Interface
{
    public interface ICustomerDA
    {
        ApiResponseBO AddUpdateCustomerProfile(CustomerProfileBO model, TblUser loginUser);
        ApiResponseBO GetCustomerList();
        ApiResponseBO getCustomerProfileByID(string customerId);
    }
}
