/*
 * Callback that HardCollector raises when SetConfiguration receives a different configuration id.
 */
namespace App.Routing
{
    public delegate void ConfigChangeHandler(Seldevel.Model.IConfigurationChangedArgs a);
}
