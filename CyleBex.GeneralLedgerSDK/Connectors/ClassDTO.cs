/*
 * Holds one class record (full name, list ID, department flag) under the JSON keys FullName,
 * ClassListID and IsDept; QBDClassesConnector sends and reads lists of it.
 */
using Newtonsoft.Json;

namespace CyleBex.GeneralLedgerSDK.Connectors
{
    public class ClassDTO
    {
        [JsonProperty(PropertyName = "FullName")]
        public readonly string FullName;
        
        [JsonProperty(PropertyName = "ClassListID")]
        public readonly string ListId;
        
        [JsonProperty(PropertyName = "IsDept")]
        public readonly bool IsDepartment;

        public ClassDTO(string fullName, string listId, bool isDepartment)
        {
            FullName = fullName;
            ListId = listId;
            IsDepartment = isDepartment;
        }

        public ClassDTO() {}
    }
}
