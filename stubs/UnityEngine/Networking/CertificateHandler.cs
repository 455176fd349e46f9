// Stand-in for Unity's UnityEngine.Networking.CertificateHandler; the engine asks ValidateCertificateNative.
namespace UnityEngine.Networking
{
    public class CertificateHandler
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) => false;

        public bool ValidateCertificateNative(byte[] certificateData) => ValidateCertificate(certificateData);
    }
}
