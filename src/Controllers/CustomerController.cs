/*
 * Exposes the customer routes under api/Customer/{action} and forwards each to ICustomerDA. Only
 * AddUpdateCustomerProfile needs a bearer token. IAccountDA is used only to look up the caller's
 * user for that route.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using melvoRix.BO;
using melvoRix.Interface;

namespace melvoRix.Controllers
{
    [Route("api/[controller]/[action]")]
    [ApiController]
    public class CustomerController : ControllerBase
    {
        private readonly ICustomerDA _customerDA;
        private readonly IAccountDA _accountDA;

        public CustomerController(ICustomerDA customerDA, IAccountDA accountDA)
        {
            _customerDA = customerDA;
            _accountDA = accountDA;
        }

        [HttpPost, Authorize]
        public ApiResponseBO AddUpdateCustomerProfile(CustomerProfileBO model) => _customerDA.AddUpdateCustomerProfile(model, this.LoginUser(_accountDA));

        [HttpGet]
        public ApiResponseBO GetCustomerList() => _customerDA.GetCustomerList();

        /// <summary>
        /// customerId comes from the query string. It is the profile owner's user id, not the
        /// profile's own Id.
        /// </summary>
        [HttpGet]
        public ApiResponseBO getCustomerProfileByID(string customerId) => _customerDA.getCustomerProfileByID(customerId);
    }
}
