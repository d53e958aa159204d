// Stand-in for Havit.Blazor's message box (not served here): IHxMessageBoxService asks HxMessageBoxHost to show a modal and waits for the button.
namespace Havit.Blazor.Components.Web.Bootstrap;

public interface IHxMessageBoxService
{
    /// <summary>Shows Yes/No; true when the user answers Yes.</summary>
    Task<bool> ConfirmAsync(string title, string text);

    /// <summary>Shows the text with an OK button; completes when it is clicked.</summary>
    Task ShowAsync(string title, string text);
}

internal sealed class HxMessageBoxService : IHxMessageBoxService
{
    internal sealed record Request(string Title, string Text, bool Confirm, TaskCompletionSource<bool> Answer);

    private readonly List<Request> _queue = new();
    internal event Action Changed;
    internal Request Current => _queue.FirstOrDefault();

    public Task<bool> ConfirmAsync(string title, string text) => Enqueue(title, text, true);

    public Task ShowAsync(string title, string text) => Enqueue(title, text, false);

    private Task<bool> Enqueue(string title, string text, bool confirm)
    {
        if (Changed is null) throw new InvalidOperationException("IHxMessageBoxService needs an <HxMessageBoxHost /> on the page (e.g. in the layout).");
        var request = new Request(title, text, confirm, new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously));
        _queue.Add(request);
        Changed();
        return request.Answer.Task;
    }

    internal void Answer(bool result)
    {
        if (Current is not { } request) return;
        _queue.Remove(request);
        request.Answer.SetResult(result);
        Changed?.Invoke();
    }
}
