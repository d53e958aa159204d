/*
 * Handles the sidebar footer's behaviour. It asks JavaScript whether the app is already installed,
 * starts installation on request, and opens the tenant edit modal. The markup half captures
 * TenantEditModal only for tenant admins, so EditTenant depends on that capture having happened.
 * Parameters come from Sidebar, including the current URL and the profile container.
 */
using LorlaNor.Client.Pages.Administration.Tenants;
using LorlaNor.Client.StateContainers;
using LorlaNor.Shared.Extensions;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace LorlaNor.Client.Components.Global;

[SidebarFooterItems.WebAssemblyRenderModeAttribute]
public partial class SidebarFooterItems
{
	[Inject] private IJSRuntime JsRuntime { get; set; }
	[Parameter] public AuthenticationState Auth { get; set; }
	[Parameter] public ProfileStateContainer ProfileStateContainer { get; set; }
	[Parameter] public string currentUrl { get; set; }
	[Parameter] public NavigationManager NavigationManager { get; set; }

	TenantEditModal TenantEditModal;

	/// <summary>
	/// Starts false, so the install prompt shows until the JavaScript check reports true.
	/// </summary>
	bool isInstalled;
	protected override async Task OnInitializedAsync()
	{
		try
		{
			// Any exception from the interop call is caught and ignored, which leaves isInstalled
			// false. This also covers a missing BlazorPWA object.
			isInstalled = await JsRuntime.InvokeAsync<bool>("BlazorPWA.isPWAInstalled");

		}
		catch (Exception)
		{

		}
		
	}

	/// <summary>
	/// This is marked callable from JavaScript and also bound to the install icon's click in the
	/// markup.
	/// </summary>
	[JSInvokable]
	public async Task BlazorInstallMethod()
	{
		await JsRuntime.InvokeVoidAsync("BlazorPWA.installPWA");
	}

	private async Task EditTenant(string tenantId)
	{
		// The reference is only captured when the tenant-admin branch rendered the modal. For
		// other users it stays null, and the call becomes a no-op.
		if (TenantEditModal is null)
			return;

		await TenantEditModal.AddEditAsync(tenantId);
	}

	private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
	{
		public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
	}
}
