/*
 * Unsubscribe result: base success and error fields plus the list of previous subscriptions as
 * strings.
 */
using System.Collections.Generic;

namespace BelteZo.Models.QuavoZo
{
    public class UnSubscribeResponseQuavoZo : ValuePropsBaseQuavoZo
    {
        public UnSubscribeData Data { get; set; }


    }

    public class UnSubscribeData
    {
        public IReadOnlyList<string> PreviousSubscriptions { get; set; }
    }
    
}
