namespace LorlaNor.Client.Services
{
    /// <summary>
    /// Raised for every exception the app logs; the toast host shows it to the user.
    /// </summary>
    public interface IUnhandledExceptionSender
    {
        event EventHandler<Exception> UnhandledExceptionThrown;
    }
}
