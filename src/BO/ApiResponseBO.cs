/*
 * Carries a response code, message and any payload object back from most data-access calls below.
 */
namespace melvoRix.BO
{
    public class ApiResponseBO
    {
        public string ResponseCode { get; set; }
        public string Message { get; set; }
        public object data { get; set; }
    }
}
