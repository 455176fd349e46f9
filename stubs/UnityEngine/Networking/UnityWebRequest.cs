// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: it sends nothing, so the host sets its result.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        public Result result { get; set; }
        public CertificateHandler certificateHandler { get; set; }
    }
}
