/*
 * Class record read from api/gl/classes by GetAllClassesByRealmId.
 */
namespace CyleBex.GeneralLedgerSDK.Models
{
    public class ClassModel
    {
        public string FullName { get; set; }
        public string ClassListID { get; set; }
        public bool IsDept { get; set; }
    }
}
