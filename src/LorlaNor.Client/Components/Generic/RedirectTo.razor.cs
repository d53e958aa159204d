/*
 * Navigates to Url when initialized unless AutoTrigger is false, in which case a parent holding a
 * reference can call Trigger itself.
 */
using Microsoft.AspNetCore.Components;
using LorlaNor.Client.Components.Generic.Environment;

namespace LorlaNor.Client.Components.Generic;

public class RedirectTo : ComponentBase
{
    #region dependency injection

    [Inject] public NavigationManager NavigationManager { get; set; }

    #endregion dependency injection

    #region parameters

    [Parameter, EditorRequired]
    public string Url { get; set; }

    [Parameter]
    public bool AutoTrigger { get; set; } = true;

    #endregion parameters
    
    #region methods

    public async Task Trigger()
    {
        if (NavigationManager == null) return;
        if (Url == null) return;
        // The whole URL is lowercased, query string included, so "/Admin/Users?Id=AbC" becomes
        // "/admin/users?id=abc".
        var url = Url.ToLower();
        // With forceLoad and replace both false this is in-app routing that adds a new history
        // entry.
        NavigationManager.NavigateTo(url, false, false);
    }

    protected override async Task OnInitializedAsync()
    {
        if (AutoTrigger)
        {
            await Trigger();
        }
    }
    
    #endregion methods
}
