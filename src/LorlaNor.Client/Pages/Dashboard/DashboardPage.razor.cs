/*
 * Renders the signed-in dashboard at /dashboard: a leaderboard tile and a welcome heading, then a
 * two-column grid of four navigation cards and a tour component. BuildRenderTree builds the render
 * tree by hand and calls AddDashboardButton once per card. Each card's content sits in its own
 * region, so every card can reuse the same inner sequence numbers. The page renders only
 * interactively in the browser through WebAssembly, with prerendering off. Its content is wrapped
 * in an authorization view that requires the Driver policy, and every clickable element navigates
 * through the injected NavigationManager.
 */
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.UserAwards;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;

namespace LorlaNor.Client.Pages.Dashboard;

/// <summary>
/// Reaching the page needs an authenticated user, and BuildRenderTree further limits the content by
/// policy.
/// </summary>
[Authorize]
[Layout(typeof(MainLayout))]
[Route("/dashboard")]
[DashboardPage.WebAssemblyRenderMode]
public class DashboardPage : ComponentBase
{
    /// <summary>
    /// The leaderboard tile's icon is stored as SVG markup and inserted verbatim with
    /// AddMarkupContent, so the browser parses it as elements rather than as escaped text.
    /// </summary>
    private const string LeaderboardIconSvg =
        "<svg width=\"56\" height=\"68\" viewBox=\"0 0 56 68\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><g clip-path=\"url(#clip0_225_624)\"><path d=\"M54.0733 3.63505H46.384C46.4079 2.82986 46.4214 2.02051 46.4214 1.20648C46.4214 0.540261 45.8822 0 45.2172 0H10.7838C10.1189 0 9.57965 0.540261 9.57965 1.20648C9.57965 2.01999 9.59316 2.82986 9.61705 3.63505H1.92674C0.862849 3.63505 0 4.49957 0 5.56552C0 11.537 1.61921 17.3378 4.55944 21.8983C5.98592 24.1114 7.64824 25.9221 9.49913 27.2806C11.4648 28.7239 13.5417 29.5816 15.671 29.8304L15.6835 29.7248C17.8528 33.7543 20.4305 36.5988 23.2382 38.1035C24.5099 38.9243 24.6216 41.14 24.5728 42.4001C24.4943 44.4216 23.926 46.8424 22.9993 49.146H15.3339C14.6684 49.146 14.1297 49.6863 14.1297 50.3525V60.0559H10.6955C10.03 60.0559 9.49134 60.5961 9.49134 61.2624V66.792C9.49134 67.4582 10.0306 67.9984 10.6955 67.9984H45.1284C45.7933 67.9984 46.3326 67.4582 46.3326 66.792V61.2624C46.3326 60.5961 45.7933 60.0559 45.1284 60.0559H41.8718V50.3525C41.8718 49.6863 41.3326 49.146 40.6677 49.146H33.0085C30.9488 44.1317 30.8418 39.2558 32.8319 38.0676C35.6132 36.553 38.1669 33.7215 40.3181 29.7248L40.33 29.8299C42.4599 29.5806 44.5362 28.7228 46.5019 27.2801C48.3528 25.9216 50.0146 24.1103 51.4416 21.8977C54.3818 17.3373 56.001 11.537 56.001 5.565C56.001 4.49853 55.1382 3.63453 54.0743 3.63453L54.0733 3.63505ZM7.79681 19.8033C5.56826 16.3468 4.2171 12.0351 3.91737 7.49651H9.8238C10.336 14.0312 11.6446 20.1349 13.6471 25.2783C11.5163 24.294 9.46848 22.3964 7.79681 19.8033ZM48.2032 19.8033C46.5315 22.3964 44.4832 24.294 42.3529 25.2783C44.3554 20.1349 45.664 14.0317 46.1762 7.49651H52.0826C51.7829 12.0351 50.4317 16.3468 48.2032 19.8033Z\" fill=\"#1A1A1A\"></path></g>"
        + "<defs><clipPath id=\"clip0_225_624\"><rect width=\"56\" height=\"68\" fill=\"white\"></rect></clipPath></defs></svg>";

    /// <summary>
    /// This is supplied when a cascading authentication state provider is present and stays null
    /// otherwise, which OnInitializedAsync tolerates.
    /// </summary>
    [CascadingParameter] private Task<AuthenticationState>? AuthState { get; set; }

    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private UserAwardService UserAwardService { get; set; } = null!;

    protected override async Task OnInitializedAsync()
    {
        // With no cascaded state there is nothing to wait for, so initialization completes at
        // once.
        if (AuthState == null)
        {
            return;
        }

        // Awaiting holds initialization until authentication has resolved; the resolved state
        // itself is not stored.
        await AuthState;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literal constants in source order, because the renderer's diff
        // matches frames between renders by them; computed or reordered values would make it
        // mismatch or rebuild elements.
        builder.OpenComponent<TelerikLayout>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(layoutBuilder =>
        {
            layoutBuilder.OpenComponent<AuthorizeView>(2);
            // AuthorizeView renders ChildContent only when the user satisfies the Driver policy;
            // otherwise nothing inside this block appears.
            layoutBuilder.AddComponentParameter(3, "Policy", "Driver");
            layoutBuilder.AddAttribute(4, "ChildContent", (RenderFragment<AuthenticationState>)(authContext => contentBuilder =>
            {
                contentBuilder.OpenElement(5, "div");
                contentBuilder.AddAttribute(6, "class", "container");

                contentBuilder.OpenElement(7, "div");
                contentBuilder.AddAttribute(8, "class", "mt-5 mb-5");
                contentBuilder.OpenElement(9, "div");
                contentBuilder.AddAttribute(10, "style", "text-align:center; margin:10px;");

                contentBuilder.OpenElement(11, "div");
                // The URI is relative and resolves against the app base, so a base of /app/ leads
                // to /app/leaderboard.
                contentBuilder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo("leaderboard")));
                contentBuilder.AddAttribute(13, "class", "yellow-background");
                contentBuilder.AddAttribute(14, "style", "cursor: pointer; margin: auto; border-radius: 10px; padding: 10px 20px 10px 20px; width: 94px;");
                contentBuilder.AddMarkupContent(15, LeaderboardIconSvg);
                contentBuilder.CloseElement();

                // These constant markup strings are inserted without encoding, so only fixed text
                // belongs here, never user data.
                contentBuilder.AddMarkupContent(16, "<div style=\"margin-top: 10px;color: white;font-size: 16px;font-family: Roboto;font-weight: 500;\">Leader Board</div>");
                contentBuilder.AddMarkupContent(17, "<div style=\"text-align: center; color: #EAECF4; font-size: 43.17px; font-family: Agdasima; font-weight: 700; text-transform: uppercase; line-height: 37.99px; letter-spacing: 1.19px; word-wrap: break-word\">Welcome Back!</div>");
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();

                contentBuilder.OpenElement(18, "div");
                contentBuilder.AddAttribute(19, "class", "row gx-2");
                // Each card gets its own outer sequence (20 to 23), and the region inside
                // AddDashboardButton scopes its inner numbers 0 to 10, so the four calls do not
                // collide.
                AddDashboardButton(contentBuilder, 20, "locations", BootstrapIcon.GeoAltFill, "Locations");
                AddDashboardButton(contentBuilder, 21, "documentbatches", BootstrapIcon.FileEarmarkText, "Documents");
                AddDashboardButton(contentBuilder, 22, "incidents", BootstrapIcon.ExclamationOctagonFill, "Report Incident");
                AddDashboardButton(contentBuilder, 23, "toolbox", BootstrapIcon.SuitcaseLgFill, "Driver Toolbox");
                contentBuilder.CloseElement();
                contentBuilder.OpenComponent<Tour>(24);
                contentBuilder.CloseComponent();

                contentBuilder.CloseElement();
            }));
            layoutBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one half-width column holding a card, with an icon above a caption; clicking the card
    /// navigates to target. Each call site must pass a distinct sequence.
    /// </summary>
    private void AddDashboardButton(RenderTreeBuilder builder, int sequence, string target, IconBase icon, string caption)
    {
        // The region gives the inner sequence numbers their own scope, which is why they can
        // restart at 0 even though the caller is already past 20.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-6");
        builder.OpenComponent<HxCard>(2);
        builder.AddComponentParameter(3, "CssClass", "dashboard-button");
        builder.AddComponentParameter(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo(target)));
        builder.AddAttribute(5, "BodyTemplate", (RenderFragment)(bodyBuilder =>
        {
            bodyBuilder.OpenElement(6, "div");
            bodyBuilder.OpenComponent<HxIcon>(7);
            bodyBuilder.AddComponentParameter(8, "Icon", icon);
            bodyBuilder.CloseComponent();
            bodyBuilder.OpenElement(9, "div");
            // AddContent encodes caption as text, unlike the markup strings in BuildRenderTree.
            bodyBuilder.AddContent(10, caption);
            bodyBuilder.CloseElement();
            bodyBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// This private nested attribute sets the render mode and can only be applied within
    /// DashboardPage.
    /// </summary>
    private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
    {
        /// <summary>
        /// With prerender false the server does no prerendering, so the page first appears once the
        /// WebAssembly runtime has loaded in the browser.
        /// </summary>
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
