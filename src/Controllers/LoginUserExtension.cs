using System;
using Microsoft.AspNetCore.Mvc;
using melvoRix.Context;
using melvoRix.Interface;

namespace melvoRix.Controllers
{
    public static class LoginUserExtension
    {
        /// <summary>
        /// The user named by the bearer token's "id" claim, or null when no token was sent.
        /// </summary>
        public static TblUser LoginUser(this ControllerBase controller, IAccountDA accountDA)
        {
            var id = controller.User.FindFirst("id")?.Value;
            return id == null ? null : accountDA.getUserByID(Guid.Parse(id));
        }
    }
}
