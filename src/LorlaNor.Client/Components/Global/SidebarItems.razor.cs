/*
 * Builds a sidebar menu in code, choosing its entries from the user's "AccountType" claim values
 * and, for system admins, from whether the "MultiTenancy" feature key is present. BuildRenderTree
 * tests four account types one after another, so a user holding several of these values gets every
 * matching group, even if that repeats links. Each entry goes through AddItem, which wraps one
 * HxSidebarItem in its own render region. AddTourDashboard wraps the dashboard entry in a div that
 * carries a tour-step attribute.
 */
using LorlaNor.Client.StateContainers;
using LorlaNor.Shared.Extensions;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace LorlaNor.Client.Components.Global;

/// <summary>
/// Applies the nested attribute declared below, so the component runs as interactive WebAssembly
/// with prerendering turned off.
/// </summary>
[SidebarItems.WebAssemblyWithoutPrerendering]
public class SidebarItems : ComponentBase
{
    /// <summary>
    /// Must be set before rendering, because BuildRenderTree reads Auth.User with no null check.
    /// </summary>
    [Parameter] public AuthenticationState Auth { get; set; }

    /// <summary>
    /// Read only when the user holds "System Admin". For other users it can be null without error.
    /// </summary>
    [Parameter] public FeaturesStateContainer FeaturesStateContainer { get; set; }

    /// <summary>
    /// Each account-type group uses its own block of sequence numbers (0–4, 10–16, 20–23, 30–35).
    /// Because of this, items from different groups never share a sequence number when the renderer
    /// compares the tree across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Auth.User.Claims.HasClaimAnyValue("AccountType", new[] { "System Admin" }))
        {
            // Only the key's presence counts here; the value stored under it is never read.
            if (FeaturesStateContainer.Features.ContainsKey("MultiTenancy"))
            {
                AddItem(builder, 0, "Tenant Management", BootstrapIcon.Building, "/administration/tenants");
            }
            AddItem(builder, 1, "User Accounts", BootstrapIcon.People, "/administration/users");
            AddItem(builder, 2, "Account Type Defaults", BootstrapIcon.PersonFillLock, "/administration/accounttypes");
            AddItem(builder, 3, "Features", BootstrapIcon.App, "/administration/features");
            AddItem(builder, 4, "Data Conversion", BootstrapIcon.DatabaseFillGear, "/conversion");
        }

        if (Auth.User.Claims.HasClaimAnyValue("AccountType", new[] { "Tenant Admin" }))
        {
            AddTourDashboard(builder, 10, "/admin/dashboard");
            AddItem(builder, 11, "Locations", BootstrapIcon.GeoAltFill, "/locations");
            AddItem(builder, 12, "Documents", BootstrapIcon.FileEarmarkText, "/documentbatches");
            AddItem(builder, 13, "Report Incident", BootstrapIcon.Asterisk, "/incidents");
            AddItem(builder, 14, "Driver Toolbox", BootstrapIcon.SuitcaseLgFill, "/toolbox");
            AddItem(builder, 15, "Award History", BootstrapIcon.ListCheck, "/userawards");
            // A null href leaves Href unset on this parent item. Its children are built by the
            // lambda into their own fragment, so their sequences start again at 0.
            AddItem(builder, 16, "Administration", BootstrapIcon.Gear, null, administration =>
            {
                AddItem(administration, 0, "User Accounts", BootstrapIcon.People, "/administration/users");
                AddItem(administration, 1, "Note Categories", BootstrapIcon.ListCheck, "/notecategories");
                AddItem(administration, 2, "Document Types", BootstrapIcon.ListCheck, "/documenttypes");
                AddItem(administration, 3, "Award Points", BootstrapIcon.ListCheck, "/awardamounts");
                AddItem(administration, 4, "PPEs", BootstrapIcon.ListCheck, "/Ppes");
            });
        }

        if (Auth.User.Claims.HasClaimAnyValue("AccountType", new[] { "Dispatcher" }))
        {
            AddItem(builder, 20, "Locations", BootstrapIcon.GeoAltFill, "/locations");
            AddItem(builder, 21, "Documents", BootstrapIcon.FileEarmarkText, "/documentbatches");
            AddItem(builder, 22, "Report Incident", BootstrapIcon.Asterisk, "/incidents");
            AddItem(builder, 23, "Driver Toolbox", BootstrapIcon.SuitcaseLgFill, "/toolbox");
        }

        if (Auth.User.Claims.HasClaimAnyValue("AccountType", new[] { "Driver" }))
        {
            AddTourDashboard(builder, 30, "/dashboard");
            AddItem(builder, 31, "Locations", BootstrapIcon.GeoAltFill, "/locations");
            AddItem(builder, 32, "Documents", BootstrapIcon.FileEarmarkText, "/documentbatches");
            AddItem(builder, 33, "Report Incident", BootstrapIcon.Asterisk, "/incidents");
            AddItem(builder, 34, "Driver Toolbox", BootstrapIcon.SuitcaseLgFill, "/toolbox");
            AddItem(builder, 35, "Award History", BootstrapIcon.ListCheck, "/userawards");
        }
    }

    private static void AddTourDashboard(RenderTreeBuilder builder, int sequence, string href)
    {
        // The region gives this entry a private sequence space, so the inner numbers 0–3 cannot
        // clash with the caller's numbers.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "data-tour-step", "first-object");
        builder.AddAttribute(2, "b-9585619e1k");
        AddItem(builder, 3, "Dashboard", BootstrapIcon.Speedometer, href);
        builder.CloseElement();
        builder.CloseRegion();
    }

    private static void AddItem(RenderTreeBuilder builder, int sequence, string text, IconBase icon, string href, RenderFragment childContent = null)
    {
        // Opening a region here is why every call site can pass small sequence numbers, and why
        // the child numbers 0–5 repeat for every item.
        builder.OpenRegion(sequence);
        builder.OpenComponent<HxSidebarItem>(0);
        builder.AddComponentParameter(1, "Text", text);
        builder.AddComponentParameter(2, "Icon", icon);
        // Optional parameters are added only when supplied, so a null value is never passed in
        // explicitly.
        if (href != null)
        {
            builder.AddComponentParameter(3, "Href", href);
        }
        // With NavLinkMatch.All the item is active only on an exact URL match, not for sub-paths.
        builder.AddComponentParameter(4, "Match", NavLinkMatch.All);
        if (childContent != null)
        {
            builder.AddComponentParameter(5, "ChildContent", childContent);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private sealed class WebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
    {
        /// <summary>
        /// Passing false disables prerendering, so this menu is built only in the browser, once the
        /// authentication state and feature data are supplied.
        /// </summary>
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
    }
}
