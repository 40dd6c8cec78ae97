/*
 * Turns an upstream response into a failure to pass on, or into null when it succeeded, so callers
 * continue only when the result is null.
 */
namespace bravivan.shared.api.contract.model
{
    public class ResponseValidator
    {
        public static Response<TResponse> Validate<TResponse>(Response<TResponse> response) where TResponse : class
        {
            if (response == null)
            {
                // A missing response becomes a 500 failure with a fixed message and the display
                // flag set to false.
                return Response<TResponse>.Fail(new Error("Internal error, please contact administrator", false), 500);
            }
            else if (!response.IsSuccessful)
            {
                // The new Error reuses the upstream Errors list instance and keeps the upstream
                // status code.
                return Response<TResponse>.Fail(new Error(response.Error.Errors, response.Error.IsShow), response.StatusCode);
            }
            else
            {
                return null;
            }
        }
    }
}
