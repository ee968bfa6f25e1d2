/*
 * Row shape for the result of the user-list stored procedure, which AppDbContext exposes as
 * tbl_sp_userList and WorkerDA fills with FromSqlRaw.
 */
using Microsoft.EntityFrameworkCore;
using System;

namespace melvoRix.BO
{
    /// <summary>
    /// Keyless, so EF Core only reads these rows and never tracks them for inserts or updates.
    /// </summary>
    [Keyless]
    public class userList
    {
        public string? userId { get; set; }
        public string? firstName { get; set; }
        public string? lastName { get; set; }
        public string? middleName { get; set; }
        public string? fullName { get; set; }
        public string? email { get; set; }
        public string? mobileNumber { get; set; }
        public string? userType { get; set; }
        public string? totalRating { get; set; }
        public string? aboutMe { get; set; }
        public bool? onVacationMode { get; set; }
        public DateTime? onVacationFromDate { get; set; }
        public DateTime? onVacationToDate { get; set; }
        public string? onVacationComment { get; set; }

    }
}
