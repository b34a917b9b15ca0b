/*
 * Enumerates instance kinds with fixed numbers, using zero for no instance.
 */
namespace TorteRen.Profinet.Configuration {
    
    public enum InstanceType {
        
        NoInstance = 0,
        
        Device = 1,
        
        Controller = 2,
    }
}
