/*
 * Holds a process-wide switch that, when on, makes WrapRequest attach a certificate handler that
 * accepts every server certificate. Listeners hear of changes through AcceptAllCertsChanged.
 */
using UnityEngine.Networking;

namespace Talneto.BaselineZ.Platform.Core.Cloud.Infrastructure.Rest
{
    public static class WebRequestAuthWrapper
    {
        private static bool m_acceptAllCerts;
        public static bool AcceptAllCerts
        {
            get => m_acceptAllCerts;
            set
            {
                // Raises the event only on an actual change, so setting the same value again stays
                // silent.
                if (m_acceptAllCerts != value)
                {
                    m_acceptAllCerts = value;
                    AcceptAllCertsChanged?.Invoke(m_acceptAllCerts);
                }
            }
        }

        public static event System.Action<bool> AcceptAllCertsChanged;

        public static UnityWebRequest WrapRequest(UnityWebRequest request)
        {
            // When off, the request's existing handler is left alone. The flag is read per call,
            // so only requests wrapped after a change follow it.
            if (AcceptAllCerts)
            {
                request.certificateHandler = new AcceptAllCertificates();
            }

            return request;
        }

        private class AcceptAllCertificates : CertificateHandler
        {
            protected override bool ValidateCertificate(byte[] certificateData)
            {
                return true;
            }
        }
    }
}
