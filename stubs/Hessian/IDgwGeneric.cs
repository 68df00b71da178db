// Stand-in (not part of the program): the diagnostic gateway's Hessian interface, as the program
// calls it.
namespace FDS.Tools.HessianDiagGateway
{
    public interface IDgwGeneric
    {
        /// <summary>The devices the gateway sees: return code, count, then a TLV list per device.</summary>
        byte[] FindNeighbours(uint scanDurationMs, uint scanRetries);

        /// <summary>Passes an ALROTEC frame to the target and returns return code, count and the replies.</summary>
        byte[] TunnelALROTEC(byte[] targetAddress, uint timeoutMs, uint retryOrMultiple, byte[] alrotecFrame);
    }
}
