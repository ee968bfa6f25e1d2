/*
 * Entity for one education entry of a user, such as a degree and years completed, with audit
 * fields.
 */
using System;

namespace melvoRix.Context
{
    public class TblWorkerEducation
    {
        /// <summary>
        /// Zero or below makes AddUpdateWorkerEducation insert rather than update.
        /// </summary>
        public int Id { get; set; }
        public Guid UserId { get; set; }
       public string EducationType { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int? NumberOfYearsCompleted { get; set; }
        public string Degree { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public Guid? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }

   
}
