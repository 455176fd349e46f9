/*
 * Extension that counts a request as successful only when its result is Success, so in-progress
 * and every error result return false.
 */
using UnityEngine.Networking;

namespace Talneto.BaselineZ.Platform.Core.Cloud.Infrastructure.Rest
{
    public static class UnityWebRequestEx
    {
        public static bool IsSuccess(this UnityWebRequest request)
        {
            return (request.result == UnityWebRequest.Result.Success);
        }
    }
}
