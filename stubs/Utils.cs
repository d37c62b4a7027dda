// Stand-in for the processing service's utilities (NationalInstruments.TDM.Processing.Utils),
// which are not available here. JSON is handed on to Newtonsoft.Json, SID lookups to the
// framework's SecurityIdentifier.
using System;
using System.Security.Principal;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.Processing.Utils
{
    /// <summary>
    /// JSON reading for service messages.
    /// </summary>
    public static class TdmJsonConverter
    {
        public static T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }

    public static class Utils
    {
        public static class SecurityUtils
        {
            /// <summary>
            /// Looks up the account name of a SID; false when the SID maps to no account.
            /// </summary>
            public static bool LookupAcocuntFromSid(string sid, out string name)
            {
                name = null;
                try
                {
                    name = new SecurityIdentifier(sid).Translate(typeof(NTAccount)).Value;
                    return true;
                }
                catch (IdentityNotMappedException)
                {
                    return false;
                }
            }
        }
    }
}
