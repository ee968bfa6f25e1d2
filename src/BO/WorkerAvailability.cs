/*
 * Describes a worker's availability as a list of dated slot entries, passed to
 * IWorkerDA.AddUpdateWorkerAvailability.
 */
using System;
using System.Collections.Generic;

namespace melvoRix.BO
{
    public class workerAvailability
    {
        public string workerId { get; set; }
        public List<AvailabilitySlots> slots;
    }
    public class AvailabilitySlots
    {
        public DateTime date { get; set; }
        /// <summary>
        /// All slot ids for one date are kept in a single string.
        /// </summary>
        public string slotIds { get; set; }
        public string comment { get; set; }
    }
}
