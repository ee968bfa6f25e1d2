/*
 * Entity for a named time slot with a start and end time of day, plus audit fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace melvoRix.Context
{
    public partial class TblMasterSlots
    {
     
        /// <summary>
        /// Short key; WorkerDA parses slot ids with Convert.ToInt16, which gives the same width.
        /// </summary>
        public Int16  Id { get; set; }
        public string SlotName { get; set; }
        public TimeSpan SlotStartTime { get; set; }
        public TimeSpan SlotEndTime { get; set; }
     
        public DateTime CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string? ModifiedBy { get; set; }
    }
}
