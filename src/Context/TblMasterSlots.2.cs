namespace melvoRix.Context
{
    /// <summary>
    /// Lookup table of shift slots, referenced by Id from availability slot lists.
    /// </summary>
    public class TblMasterSlots
    {
        public int Id { get; set; }
        public string Slot { get; set; }
    }
}
