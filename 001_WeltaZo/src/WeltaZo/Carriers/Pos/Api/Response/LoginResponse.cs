/*
 * Data contracts for the roles returned with a login response. LoginResponse only groups the
 * nested types. RolesContainer holds the roles list, and each Role carries account identifiers as
 * strings. Each Role property reads and writes its own private backing field. Four of those
 * properties set EmitDefaultValue = false, so when a value is null it is left out of the output
 * instead of being written as null. The other properties are always written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.Response
{   
    internal class LoginResponse
    {
        [DataContract]
        public class RolesContainer
        {
            [DataMember(Name = "roles")]
            public List<Role> Roles { get => roles; set => roles = value; }

            /// <summary>
            /// The initializer gives an empty list to code that builds the container with new; a
            /// null roles value in a payload still replaces it through the setter.
            /// </summary>
            private List<Role> roles = new List<Role>();
        }

        [DataContract]
        public class Role
        {
            private string roleName;
            private string crid;
            private string mid;
            private string manifestMid;
            private string accountType;
            private string accountNumber;
            private string permitNumber;
            private string permitZipCode;

            [DataMember(Name = "roleName")]
            public string RoleName { get => roleName; set => roleName = value; }

            [DataMember(Name = "CRID")]
            public string CRID { get => crid; set => crid = value; }

            [DataMember(Name = "MID")]
            public string MID { get => mid; set => mid = value; }

            [DataMember(Name = "manifestMID", EmitDefaultValue = false)]
            public string ManifestMID { get => manifestMid; set => manifestMid = value; }

            [DataMember(Name = "accountType")]
            public string AccountType { get => accountType; set => accountType = value; }

            [DataMember(Name = "accountNumber", EmitDefaultValue = false)]
            public string AccountNumber { get => accountNumber; set => accountNumber = value; }

            [DataMember(Name = "permitNumber", EmitDefaultValue = false)]
            public string PermitNumber { get => permitNumber; set => permitNumber = value; }

            [DataMember(Name = "permitZipCode", EmitDefaultValue = false)]
            public string PermitZipCode { get => permitZipCode; set => permitZipCode = value; }
        }
    }
}
