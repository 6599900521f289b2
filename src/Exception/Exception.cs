namespace Bralerio.AppServices.Exception
{
    /// <summary>
    /// The application's own exception, raised by the business layer and the bridges.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }

        public Exception(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
