/*
 * Callback that receives the arguments of a cloud connect configuration change.
 */
using MagHubShared;

namespace App.Alerts
{
    public delegate void CloudConnectConfigHandler(CloudConnectConfigChangedArgs a);
}
