/*
 * Signs a user in to two web endpoints with HTTP GET requests, one on the identity hub and one on
 * the website, each carrying the security key from SystemConstants. Each method returns true only
 * for a success status code. It returns false for a non-success status, a timeout or any
 * exception, and reports exceptions to Sentry instead of rethrowing. The website variant sends the
 * user id encrypted through ICryptography, together with the code.
 */
using bravivan.shared.security;
using Sentry;
using System.Net;
using System.Web;

namespace bravivan.mobile.data
{
    public class IdentityHubApiService : IIdentityHubApiService
    {
        private readonly ICryptography _cryptography;

        public IdentityHubApiService(ICryptography cryptography)
        {
            _cryptography = cryptography;
        }
        public async Task<bool> LoginUsingIdentityAsync(string code, string userId)
        {
            try

            {
                // A new HttpClient with a 10-second timeout is created for each call. A timeout
                // raises a TaskCanceledException, which the catch below turns into false.
                using (var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    using (var request = new HttpRequestMessage())
                    {
                        request.Method = HttpMethod.Get;
                        // Code and security key are URL-encoded, while userId is inserted as
                        // given.
                        request.RequestUri =
                           new Uri($"{SystemConstants.IdentityHubUrl}/hub2/Login?code={HttpUtility.UrlEncode(code)}&securityKey={HttpUtility.UrlEncode(SystemConstants.IdentityHubUrlSecurityKey)}&userId={userId}");
                        request.Headers.Add(HttpRequestHeader.ContentType.ToString(), "application/x-www-form-urlencoded");
                        var response = await httpClient.SendAsync(request);
                        // The body is read and discarded; only the status code decides the result.
                        await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                            return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
                return false;
            }
        }

        public async Task<bool> LoginUsingWebsiteAsync(string code, string userId)
        {
            try

            {
                // Encryption runs before the client is built, so a failure in ICryptography also
                // ends in the catch and returns false.
                var encryptedUserId = _cryptography.Encrypt(userId, code);
                using (var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    using (var request = new HttpRequestMessage())
                    {
                        request.Method = HttpMethod.Get;
                        // The security key and the code are URL-encoded into code1 and code2. The
                        // encrypted user id goes into code3 exactly as Encrypt returned it.
                        request.RequestUri =
                           new Uri($"{SystemConstants.WebsiteIdentityHubUrl}/hub/identity/login?code1={HttpUtility.UrlEncode(SystemConstants.IdentityHubUrlSecurityKey)}&code2={HttpUtility.UrlEncode(code)}&code3={encryptedUserId}");
                        request.Headers.Add(HttpRequestHeader.ContentType.ToString(), "application/x-www-form-urlencoded");
                        var response = await httpClient.SendAsync(request);
                        await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                            return false;
                    }
                }
                return true;
            }
            catch(Exception ex)
            {
                SentrySdk.CaptureException(ex);
                return false;
            }
        }

    }
}
