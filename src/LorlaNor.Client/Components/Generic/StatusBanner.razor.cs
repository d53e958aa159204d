/*
 * Polls StatusService every 30 seconds and compares the reported Version with the client
 * assembly's version. On a mismatch it sets _showReload, which renders a fixed bar across the top
 * with a Reload button, and it stops polling. Reload does a full browser load of the current
 * address, and disposing the component disposes the timer.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using LorlaNor.Client.Services.Api.Status;
using System.Timers;

namespace LorlaNor.Client.Components.Generic;

[StatusBanner.RenderModeWebAssembly]
public class StatusBanner : ComponentBase, IDisposable
{
    #region dependency injection

    [Inject] private StatusService StatusService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    #endregion

    #region state management
    /// <summary>
    /// Once true it is never reset; the bar stays until the page reloads.
    /// </summary>
    private bool _showReload;

    /// <summary>
    /// The interval is 30,000 ms, so the first check happens 30 seconds after initialization rather
    /// than at startup, and it then repeats each interval until stopped.
    /// </summary>
    private System.Timers.Timer _timer = new(30 * 1000);
    #endregion state management

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (_showReload)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "shadow-sm position-fixed start-0 top-0 w-100 bg-success text-white");
            __builder.AddAttribute(2, "style", "z-index: 99; height:40px;");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "w-100 position-relative d-flex");
            __builder.AddMarkupContent(5, "<div class=\"w-100 h-100 position-absolute d-flex flex-column justify-content-center align-items-center pe-none\"><div>\r\n                    New Update Available.  Please reload the page.\r\n                </div></div>\r\n            <div class=\"flex-fill\"></div>\r\n            ");
            __builder.OpenComponent<HxButton>(6);
            __builder.AddComponentParameter(7, "Text", "Reload");
            __builder.AddComponentParameter(8, "Color", ThemeColor.Light);
            __builder.AddComponentParameter(9, "Outline", true);
            __builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ReloadAsync));
            __builder.AddComponentParameter(11, "style", "min-width: 5em;");
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
    
    protected override void OnInitialized()
    {
        // Set up the timer to call a method every 30 seconds
        _timer.Elapsed += async (sender, e) => await HandleTimer();
        _timer.Start();
    }

    private async Task HandleTimer()
    {
        // Without the service no check is made, but the timer keeps ticking.
        if (StatusService == null) return;
        // Any failure is swallowed, leaving the timer running so the next tick tries again.
        try
        {
            var status = await StatusService.GetStatus();
            // A null status or version counts as no news, and polling continues.
            if (status?.Version != null)
            {
                if (typeof(Program).Assembly.GetName().Version?.ToString() != status.Version)
                {
                    _showReload = true;
                    // The change comes from a timer callback rather than a UI event, so a
                    // re-render has to be requested explicitly.
                    StateHasChanged();
                    // Stopping here means at most one mismatch is reported and no further status
                    // requests are made.
                    _timer.Stop();
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private async Task ReloadAsync()
    {
        if (NavigationManager == null) return;
        // forceLoad makes the browser fetch the current address afresh instead of routing in-app,
        // which is what loads the newer client build.
        NavigationManager.NavigateTo(NavigationManager.Uri, forceLoad:true);
    }

    public void Dispose()
    {
        // Disposing the timer stops further ticks after the component leaves the page.
        _timer.Dispose();
    }

    private sealed class RenderModeWebAssemblyAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
