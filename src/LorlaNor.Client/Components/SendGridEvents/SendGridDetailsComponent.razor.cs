/*
 * Fetches and holds the event list for one message so its markup can show it beneath a grid row.
 */
using LorlaNor.Client.Services.Api.Sendgrid;
using LorlaNor.Shared.Models.Sendgrid;
using Microsoft.AspNetCore.Components;

namespace LorlaNor.Client.Components.SendGridEvents;

public partial class SendGridDetailsComponent(SendgridService sendgridService) : ComponentBase
{
    #region Constructor and Properties

    [Parameter, EditorRequired] public string? Id { get; set; }
    [Parameter, EditorRequired] public string? MessageId { get; set; }

    #endregion

    private List<SendGridEventViewModel>? _events;

    /// <summary>
    /// Reruns on every parameter update, so each new MessageId refetches the list.
    /// </summary>
    protected override async Task OnParametersSetAsync() => _events = await sendgridService.GetMessageEvents(MessageId!);
}
