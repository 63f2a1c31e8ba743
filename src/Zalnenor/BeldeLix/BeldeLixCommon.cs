/*
 * Two enums for the licensing code. LicenseStatus lists the states a license can be in.
 * LicmgrMethods names request methods, and its Description attributes carry each method's string,
 * which is empty for None.
 */
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text.Json.Serialization;

namespace Zalnenor.BeldeLix
{
    enum LicenseStatus
    {
        unknown,
        activated,
        pending,
        banned,
        trialExpired
    }
    enum LicmgrMethods
    {
        [System.ComponentModel.Description("")]
        None,
        [System.ComponentModel.Description("register")]
        register,
        [System.ComponentModel.Description("verify")]
        verify,
        [System.ComponentModel.Description("activate")]
        activate,
        [System.ComponentModel.Description("listPlan")]
        listPlan
    }
}
