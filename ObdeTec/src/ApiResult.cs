/*
 * Builds uniform API results that pair a success flag with an ApiResultStatus code and an optional
 * message, and a generic subclass adds a payload. The shorter Success overloads forward to the
 * full ones, filling in a null message and the Successful status where either is left out. Fail
 * sets IsSuccess to false and defaults the status to Failed.
 */
namespace ObdeTec
{
    public class ApiResult
    {
        public bool IsSuccess { get; set; }

        public ApiResultStatus Status { get; set; }

        public string StatusMessage { get; set; }

        /// <summary>
        /// IsSuccess and Status are set independently, so a success can carry a status other than
        /// Successful, such as Exists.
        /// </summary>
        public static ApiResult Success(string message,ApiResultStatus status)
        {
            return new ApiResult { IsSuccess = true, Status =status, StatusMessage = message };
        }
        public static ApiResult Success(string message)
        {
            return Success(message, ApiResultStatus.Successful);
        }
        public static ApiResult Success(ApiResultStatus status)
        {
            // The null literal gives no type to infer T from, so this call binds to the
            // non-generic string overload and the result has no payload.
            return Success(null, status);
        }
        public static ApiResult Success()
        {
            return Success(null,ApiResultStatus.Successful);
        }
        public static ApiResult<T> Success<T>(T result,string message,ApiResultStatus status)
        {
            return new ApiResult<T> { IsSuccess = true, Status = status, StatusMessage = message, Result = result };
        }

        public static ApiResult<T> Success<T>(T result)
        {
            return Success(result, null, ApiResultStatus.Successful);
        }
        public static ApiResult<T> Success<T>(T result, string message)
        {
            return Success(result, message,  ApiResultStatus.Successful);
        }
        public static ApiResult<T> Success<T>(T result,ApiResultStatus status)
        {
            return Success(result, null, status);
        }

        public static ApiResult Fail(string message,ApiResultStatus status = ApiResultStatus.Failed)
        {
            return new ApiResult { IsSuccess = false, Status = status, StatusMessage = message };
        }

        /// <summary>
        /// Unlike Fail, this keeps a payload alongside the failure so callers can still read
        /// Result.
        /// </summary>
        public static ApiResult<T> Fail<T>(T result, string message, ApiResultStatus status = ApiResultStatus.Failed)
        {
            return new ApiResult<T> { Result = result, IsSuccess = false, Status = status, StatusMessage = message };
        }
    }

    public class ApiResult<T> : ApiResult
    {
        public T Result { get; set; }
    }

    /// <summary>
    /// Members are numbered implicitly from 0 (Successful 0, Failed 1, ContentInvalid 8), so
    /// inserting or reordering members shifts the values of those that follow.
    /// </summary>
    public enum ApiResultStatus : int
    {
        Successful,
        Failed,
        Unauthorized,
        Invalid,
        Exists,
        NonExists,
        Expired,
        OrderNotCompleted,
        ContentInvalid
    }
}
