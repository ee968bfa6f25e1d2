/*
 * EF Core context that maps each table class to a set and is handed to WorkerDA, which queries,
 * tracks and saves through it.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using melvoRix.BO;

namespace melvoRix.Context
{
    public class AppDbContext : DbContext
    {
        public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
        {
        }

        public DbSet<TblAppSetting> tbl_app_setting { get; set; }
        public DbSet<TblMasterUserType> tbl_master_user_type { get; set; }
        public virtual DbSet<TblUser> tbl_user { get; set; }
        public DbSet<TblUserBankDetail> tbl_user_bank_detail { get; set; }
        public DbSet<TblUserDocument> tbl_user_document { get; set; }
        public DbSet<TblWorkerEducation> tbl_worker_education { get; set; }
        public DbSet<TblWorkerProfile> tbl_worker_profile { get; set; }
        public DbSet<TblWorkerWorkHistory> tbl_worker_work_history { get; set; }
        public DbSet<TblWorkerAvailability> tbl_worker_availability { get; set; }

        public DbSet<TblCustomerProfile> tbl_customer_profile { get; set; }
        public DbSet<TblAuthOTP> tbl_auth_OTP { get; set; }
        public DbSet<TblMasterSlots> tbl_master_slots { get; set; }

        /// <summary>
        /// Keyless set read only through raw SQL in WorkerDA, so the procedure's result columns
        /// must match the userList property names to fill each row.
        /// </summary>
        public DbSet<userList> tbl_sp_userList { get; set; }

    }
   
}
