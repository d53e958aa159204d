/*
 * Keeps the sidebar in step with navigation, feature flags and the user's profile. On start it
 * records the current relative URL and loads the feature and profile state containers through
 * their services. It then subscribes to change events so the sidebar re-renders, and it
 * unsubscribes on dispose. The render-mode attribute makes the component run interactively in
 * WebAssembly without prerendering.
 */
using LorlaNor.Client.Pages.Administration.Tenants;
using LorlaNor.Client.Services.Api.Features;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Client.StateContainers;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.JSInterop;

namespace LorlaNor.Client.Components.Global;

[Sidebar.WebAssemblyRenderModeAttribute]
public partial class Sidebar : IDisposable
{
	[Inject] private IWebAssemblyHostEnvironment HostEnvironment { get; set; }
	[Inject] private NavigationManager NavigationManager { get; set; }
	[Inject] private FeatureService FeaturesService { get; set; }
	[Inject] private ProfileService ProfileService { get; set; }
	[Inject] private ProfileStateContainer ProfileStateContainer { get; set; }
	[Inject] private FeaturesStateContainer FeaturesStateContainer { get; set; }
	[Inject] private IJSRuntime JsRuntime { get; set; }

	/// <summary>
	/// Base-relative path of the current page. It is passed down to the footer, where it becomes
	/// the logout ReturnUrl.
	/// </summary>
	private string currentUrl;

	protected override async Task OnInitializedAsync()
	{
		currentUrl = NavigationManager.ToBaseRelativePath(NavigationManager.Uri);
		NavigationManager.LocationChanged += OnLocationChanged;
		// Each update is awaited before the matching OnChange subscription. ComponentBase renders
		// again once this task completes anyway, so changes made during the load still appear.
		await FeaturesService.UpdateFeaturesContainer();
		FeaturesStateContainer.OnChange += StateHasChanged;
		await ProfileService.UpdateProfileContainer();
		ProfileStateContainer.OnChange += StateHasChanged;
	}

	private void OnLocationChanged(object sender, LocationChangedEventArgs e)
	{
		// Re-rendering here pushes the new path into the footer's currentUrl parameter.
		currentUrl = NavigationManager.ToBaseRelativePath(e.Location);
		StateHasChanged();
	}

	/// <summary>
	/// Removes all three handlers. This stops the long-lived navigation manager and state
	/// containers from calling StateHasChanged on a disposed component. Removing a handler that was
	/// never added is harmless.
	/// </summary>
	public void Dispose() {
		NavigationManager.LocationChanged -= OnLocationChanged;
		FeaturesStateContainer.OnChange -= StateHasChanged;
		ProfileStateContainer.OnChange -= StateHasChanged;
	}

	private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
	{
		/// <summary>
		/// Passing false turns prerendering off, so the component first renders in the browser.
		/// </summary>
		public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
	}
}
