/*
 * Envelope for paged results whose setters are private, so only the static factories can fill it.
 * The Success variants set data, totals and page position, and the first one defaults the status
 * to 200. The Fail variants set only the error, the status and a false success flag. That leaves
 * Data null and TotalCount, PageSize and CurrentPage at 0.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model
{
    [DataContract]
    public class PagedResponse<T> where T : class
    {
        [DataMember(Order = 1)]
        public T Data { get; private set; }
        [DataMember(Order = 2)]
        public bool IsSuccessful { get; private set; }
        [DataMember(Order = 3)]
        public int StatusCode { get; private set; }
        [DataMember(Order = 4)]
        public Error Error { get; private set; }
        [DataMember(Order = 5)]
        public int TotalCount { get; private set; }
        [DataMember(Order = 6)]
        public int PageSize { get; private set; }
        [DataMember(Order = 7)]
        public int CurrentPage { get; private set; }

        /// <summary>
        /// Argument order is data, totalCount, currentPage, pageSize. Passing four numbers after
        /// data selects the overload below instead, where the first number is read as the status
        /// code, not the total.
        /// </summary>
        public static PagedResponse<T> Success(T data, int totalCount, int currentPage, int pageSize)
        {
            return new PagedResponse<T>
            {
                Data = data,
                TotalCount = totalCount,
                PageSize = pageSize,
                CurrentPage = currentPage,
                StatusCode = 200,
                IsSuccessful = true
            };
        }

        public static PagedResponse<T> Success(T data, int statusCode, int totalCount, int currentPage, int pageSize)
        {
            return new PagedResponse<T>
            {
                Data = data,
                StatusCode = statusCode,
                IsSuccessful = true,
                TotalCount = totalCount,
                PageSize = pageSize,
                CurrentPage = currentPage,
            };
        }

        /// <summary>
        /// No paging values are set, so a client reading a failure sees zeros for the counts and
        /// page position.
        /// </summary>
        public static PagedResponse<T> Fail(Error error, int statusCode)
        {
            return new PagedResponse<T>
            {
                Error = error,
                StatusCode = statusCode,
                IsSuccessful = false
            };
        }

        /// <summary>
        /// Wraps the message in a new Error, so the resulting Errors list has exactly one entry.
        /// </summary>
        public static PagedResponse<T> Fail(string errorMessage, int statusCode, bool isShow)
        {
            return new PagedResponse<T>
            {
                Error = new Error(errorMessage, isShow),
                StatusCode = statusCode,
                IsSuccessful = false
            };
        }
    }
}
