using Talneto.BaselineZ.Platform.Core.Cloud.Infrastructure.Rest;
using UnityEngine.Networking;
using Xunit;

namespace Talneto.BaselineZ.Tests
{
    public class WebRequestHelperTests
    {
        [Fact]
        public void AcceptAllCertsGivesAnAcceptingHandlerAndIsRaisedOnlyOnAChange()
        {
            int changes = 0;
            WebRequestAuthWrapper.AcceptAllCerts = false;
            WebRequestAuthWrapper.AcceptAllCertsChanged += value => changes++;
            Assert.Null(WebRequestAuthWrapper.WrapRequest(new UnityWebRequest()).certificateHandler);

            WebRequestAuthWrapper.AcceptAllCerts = false;
            WebRequestAuthWrapper.AcceptAllCerts = true;
            Assert.Equal(1, changes);
            Assert.True(WebRequestAuthWrapper.WrapRequest(new UnityWebRequest()).certificateHandler.ValidateCertificateNative(new byte[] { 1 }));
        }

        [Theory]
        [InlineData(UnityWebRequest.Result.InProgress, false)]
        [InlineData(UnityWebRequest.Result.Success, true)]
        public void IsSuccessTellsWhetherTheResultIsSuccess(UnityWebRequest.Result result, bool isSuccess)
        {
            Assert.Equal(isSuccess, new UnityWebRequest { result = result }.IsSuccess());
        }
    }
}
