/*
 * Implements IDiagnosisManager over a RestClient by calling the base class's generic property
 * readers, returning either the whole Properties set or only the top_summary_status property's
 * data value.
 */
namespace DrataZa.RestAPIs
{
    using static DrataZa.RestAPIs.DiagnosisManager;
    using LORVINOR.FT.Communication.Rest;

    public class DiagnosisManagerApi : PanosRestApiBase, IDiagnosisManager
    {
        public DiagnosisManagerApi(RestClient restClient)
            : base(restClient, "pf-diagnosismanager")
        {
        }

        public Properties GetProperties()
        {
            return GetProperties<Properties>();
        }

        public uint GetDeviceStatus()
        {
            // The status arrives wrapped in UintData, so only its data field is returned.
            return GetProperty<UintData>("top_summary_status").data;
        }
    }
}
