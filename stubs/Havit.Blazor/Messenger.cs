// Stand-in for Havit.Blazor's messenger (not served here): IHxMessengerService keeps the messages that HxMessenger shows as toasts.
namespace Havit.Blazor.Components.Web.Bootstrap;

public class MessengerMessage
{
    public string Title { get; set; }
    public string Text { get; set; }
    public string CssClass { get; set; }
    public Havit.Blazor.Components.Web.IconBase Icon { get; set; }
    /// <summary>Milliseconds until the message hides itself; null keeps it until closed.</summary>
    public int? AutohideDelay { get; set; }
}

public interface IHxMessengerService
{
    void AddMessage(MessengerMessage message);
    void AddInformation(string text);
    void AddError(string text);
}

internal sealed class HxMessengerService : IHxMessengerService
{
    internal List<MessengerMessage> Messages { get; } = new();
    internal event Action Changed;

    public void AddMessage(MessengerMessage message)
    {
        Messages.Add(message);
        Changed?.Invoke();
    }

    public void AddInformation(string text) => AddMessage(new MessengerMessage { Text = text, CssClass = "text-bg-info", AutohideDelay = 5000 });

    public void AddError(string text) => AddMessage(new MessengerMessage { Text = text, CssClass = "text-bg-danger" });

    internal void Remove(MessengerMessage message)
    {
        if (Messages.Remove(message)) Changed?.Invoke();
    }
}
