/*
 * Adds a Slot text property to the partial TblMasterSlots entity class.
 */
namespace melvoRix.Context
{
    public partial class TblMasterSlots
    {
        public string Slot { get; set; }
    }
}
