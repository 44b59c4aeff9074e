namespace FendeNor.Core
{
    public enum ResultCode
    {
        Success,
        Error,
        TimeOut
    }

    /// <summary>
    /// The envelope of every call: the document service answers in it, and the client reports its own
    /// failures in it.
    /// </summary>
    public class Result<T>
    {
        public ResultCode Code { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
    }

    public static class Result
    {
        public static Result<T> Failure<T>(ResultCode code, string message)
        {
            return new Result<T> { Code = code, Message = message };
        }
    }
}
