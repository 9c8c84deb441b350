/*
 * Callback that receives a list of session ids from a master data refresh.
 */
using System.Collections.Generic;

namespace B
{
    public delegate void MasterDataRefreshCallback(List<string> sessionIds);
}
