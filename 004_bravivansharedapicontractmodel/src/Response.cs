/*
 * Mutable envelope for a single API result that pairs a payload with a success flag, a status code
 * and an optional Error. The static factories cover the common cases: success with or without
 * data, at 200 or at a given status, and failure built from an Error or a plain message. Because
 * the setters are public, callers can also build or change instances directly.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model
{
    [DataContract]
    public class Response<T> where T : class
    {
        [DataMember(Order = 1)]
        public T Data { get; set; }

        [DataMember(Order = 2)]
        public bool IsSuccessful { get; set; }

        [DataMember(Order = 3)]
        public int StatusCode { get; set; }
        [DataMember(Order = 4)]
        public Error Error { get; set; }

        public static Response<T> Success(T data)
        {
            return new Response<T>
            {
                Data = data,
                StatusCode = 200,
                IsSuccessful = true
            };
        }

        public static Response<T> Success(T data, int statusCode)
        {
            return new Response<T>
            {
                Data = data,
                StatusCode = statusCode,
                IsSuccessful = true
            };
        }

        /// <summary>
        /// Sets Data to null explicitly for a success with no payload. Success(int) below ends with
        /// the same null because it leaves Data at its default.
        /// </summary>
        public static Response<T> Success()
        {
            return new Response<T>
            {
                Data = null,
                StatusCode = 200,
                IsSuccessful = true
            };
        }

        public static Response<T> Success(int statusCode)
        {
            return new Response<T>
            {
                StatusCode = statusCode,
                IsSuccessful = true
            };
        }

        /// <summary>
        /// Failures never set Data, so Data stays null for every failure built here.
        /// </summary>
        public static Response<T> Fail(Error error, int statusCode)
        {
            return new Response<T>
            {
                Error = error,
                StatusCode = statusCode,
                IsSuccessful = false
            };
        }

        /// <summary>
        /// Builds a one-message Error carrying the given display flag.
        /// </summary>
        public static Response<T> Fail(string errorMessage, int statusCode, bool isShow)
        {
            return new Response<T>
            {
                Error = new Error(errorMessage, isShow),
                StatusCode = statusCode,
                IsSuccessful = false
            };
        }
    }
}
