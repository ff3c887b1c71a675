/*
 * Result envelope for service calls, holding a value plus an error flag, a message and a stack
 * trace.
 */
namespace Shared.Communication
{
    public class ServiceReturnObject<T>
    {
        public bool HasError { get; set; }
        public string ErrorString { get; set; }
        public string StackTrace { get; set; }

        public T Value { get; set; }

        public ServiceReturnObject()
        {
            HasError = false; ErrorString = string.Empty;
        }

        public void Initialize(T value)
        {
            Value = value;
        }

        /// <summary>
        /// Sets the error flag but leaves Value as it was, so callers check HasError before reading
        /// it.
        /// </summary>
        public void AddError(string error, string stackTrace = "")
        {
            HasError = true; ErrorString = error; StackTrace = stackTrace;
        }
    }
}
