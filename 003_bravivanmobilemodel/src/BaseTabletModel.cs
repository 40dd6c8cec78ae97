namespace bravivan.mobile.model
{
    /// <summary>
    /// BaseModel class
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BaseTabletModel<T> where T : class
    {
        /// <summary>
        /// Data
        /// </summary>
        public T? Data { get; set; }
        /// <summary>
        /// IsSuccessful
        /// </summary>
        public bool IsSuccessful { get; set; }
        /// <summary>
        /// StatusCode of http response
        /// </summary>
        public int StatusCode { get; set; }

        /// <summary>
        /// response message
        /// </summary>
        public string? Message { get; set; }

        /// <summary>
        /// Static method used for success response
        /// </summary>
        /// <param name="data"></param>
        /// <returns>BaseModel</returns>
        public static BaseTabletModel<T> Success(T data) => new BaseTabletModel<T> { Data = data, StatusCode = 0, IsSuccessful = true };

        /// <summary>
        /// Static method used for success response
        /// </summary>
        /// <param name="data"></param>
        /// <param name="statusCode"></param>
        /// <returns>BaseModel with T type object</returns>
        public static BaseTabletModel<T> Success(T data, int statusCode) => new BaseTabletModel<T> { Data = data, StatusCode = statusCode, IsSuccessful = true };

        /// <summary>
        /// //Static method used for success response
        /// </summary>
        /// <param name="statusCode"></param>
        /// <returns>BaseModel with T type object</returns>
        public static BaseTabletModel<T> Success(int statusCode) => new BaseTabletModel<T> { StatusCode = statusCode, IsSuccessful = true };

        /// <summary>
        /// Static method used for fail response
        /// </summary>
        /// <param name="message"></param>
        /// <param name="statusCode"></param>
        /// <returns>new instance of BaseModel with message, statusCode and IsSuccessful as parameter</returns>
        public static BaseTabletModel<T> Fail(string message, int statusCode) => new BaseTabletModel<T> { Message = message, StatusCode = statusCode, IsSuccessful = false };

        /// <summary>
        /// Static method used for fail response
        /// </summary>
        /// <param name="message"></param>
        /// <returns>new instance of BaseModel with message, statusCode and IsSuccessful as parameter</returns>
        public static BaseTabletModel<T> Fail(string message) => new BaseTabletModel<T> { Message = message, IsSuccessful = false };

        /// <summary>
        /// Static method to set all BaseModel paramenter
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isSuccessful"></param>
        /// <param name="statusCode"></param>
        /// <returns>new instance of BaseModel with data, statusCode and IsSuccessful as parameter</returns>
        public static BaseTabletModel<T> Set(T data, bool isSuccessful, int statusCode) => new BaseTabletModel<T> { Data = data, IsSuccessful = isSuccessful, StatusCode = statusCode };

        /// <summary>
        /// static method to set all BaseModel paramenter
        /// </summary>
        /// <param name="isSuccessful"></param>
        /// <param name="statusCode"></param>
        /// <returns>new instance of BaseModel with IsSuccessful as parameter</returns>
        public static BaseTabletModel<T> Set(bool isSuccessful, int statusCode) => new BaseTabletModel<T> { Data = null, IsSuccessful = isSuccessful, StatusCode = statusCode };

        /// <summary>
        /// static method to set all BaseModel paramenters
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isSuccessful"></param>
        /// <param name="message"></param>
        /// <returns>new instance of BaseModel with data, messageage and IsSuccessful as parameter</returns>
        public static BaseTabletModel<T> Set(T data, bool isSuccessful, string message) => new BaseTabletModel<T> { Data = data, IsSuccessful = isSuccessful, Message = message };
    }
}
