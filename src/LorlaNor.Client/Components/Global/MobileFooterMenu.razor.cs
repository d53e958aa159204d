/*
 * Keeps the mobile footer menu in step with the current route and feature state: initialization
 * records the base-relative path, listens for navigation, refreshes the shared features container
 * and then re-renders on container changes, while Dispose removes both handlers.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
namespace LorlaNor.Client.Components.Global
{
    public partial class MobileFooterMenu : ComponentBase, IDisposable
    {
        [Inject]
        private LorlaNor.Client.StateContainers.FeaturesStateContainer FeaturesStateContainer { get; set; }

        [Inject]
        private IWebAssemblyHostEnvironment HostEnvironment { get; set; }
        [Inject]
        private Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; }
        [Inject]
        private Client.Services.Api.Features.FeatureService FeaturesService { get; set; }
        private string currentUrl;

        protected override async Task OnInitializedAsync()
        {
            currentUrl = NavigationManager.ToBaseRelativePath(NavigationManager.Uri);
            NavigationManager.LocationChanged += OnLocationChanged;

            await FeaturesService.UpdateFeaturesContainer();
            FeaturesStateContainer.OnChange += StateHasChanged;
        }

        private void OnLocationChanged(object sender, LocationChangedEventArgs e)
        {
            currentUrl = NavigationManager.ToBaseRelativePath(e.Location);
            // The navigation event does not re-render the component by itself, so the new path
            // shows only after this call.
            StateHasChanged();
        }

        public void Dispose()
        {
            // Without unsubscribing, the injected services would keep calling into this component
            // after it is disposed.
            NavigationManager.LocationChanged -= OnLocationChanged;
            FeaturesStateContainer.OnChange -= StateHasChanged;
        }
    }
}
