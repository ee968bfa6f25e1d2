/*
 * A user-type row, shown here only by its integer Id.
 */
namespace melvoRix.Context
{
    public class TblMasterUserType
    {
        public int Id { get; set; }
    }
}
