/*
 * Data contracts for the payment authorization exchange: a request listing roles with account and
 * permit details, and a response carrying the authorization token and a list of roles. RoleRequest
 * extends RoleBase, so each request role writes the four base fields alongside its own. Response
 * roles are read as RoleBase only, so account and permit fields are not read back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Pos.Api.OAuth.PaymentTokenObjects
{
    [DataContract]
    internal class PaymentTokenRequest
    {
        [DataMember(Name = "roles")]
        internal List<RoleRequest> Roles { get; set; }
    }

    [DataContract]
    internal class RoleRequest : RoleBase
    {
        [DataMember(Name = "accountType")]
        internal string AccountType { get; set; }

        [DataMember(Name = "accountNumber")]
        internal string AccountNumber { get; set; }

        [DataMember(Name = "permitNumber")]
        internal string PermitNumber { get; set; }

        [DataMember(Name = "permitZipCode")]
        internal string PermitZipCode { get; set; }
    }

    [DataContract]
    internal class PaymentTokenResponse
    {
        [DataMember(Name = "paymentAuthorizationToken")]
        internal string PaymentAuthorizationToken { get; set; }

        [DataMember(Name = "roles")]
        internal List<RoleBase> Roles { get; set; }
    }

    [DataContract]
    internal class RoleBase
    {
        [DataMember(Name = "roleName")]
        internal string RoleName { get; set; }

        /// <summary>
        /// These JSON keys are upper-case, unlike the camel-case keys of the other members; the
        /// Name values set the exact key written and read.
        /// </summary>
        [DataMember(Name = "CRID")]
        internal string CRID { get; set; }

        [DataMember(Name = "MID")]
        internal string MID { get; set; }

        [DataMember(Name = "manifestMID")]
        internal string ManifestMID { get; set; }
    }
}
