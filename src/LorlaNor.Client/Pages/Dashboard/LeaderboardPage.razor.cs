/*
 * Renders an authorized leaderboard page that loads the top ten point holders from the user award
 * service and shows them as a three-place podium above a ranked table. The render tree is built by
 * hand: BuildRenderTree wraps everything in a layout component and an AuthorizeView, whose content
 * calls BuildContent, which emits the header, the podium and a card whose body is BuildTable. The
 * component's state is the loaded list and a flag marking the current-month view. AllTime and
 * CurrentMonth set both together; they run at initialization and again when a header link is
 * clicked. Every render reads that shared state, so the podium, the table and the highlighted tab
 * reflect the last completed load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.UserAwards;
using LorlaNor.Shared.Models.UserAwards;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace LorlaNor.Client.Pages.Dashboard;

/// <summary>
/// The page needs an authenticated user, and the render-mode attribute nested at the bottom of the
/// class makes it run in the browser through WebAssembly.
/// </summary>
[Authorize]
[Layout(typeof(MainLayout))]
[Route("/leaderboard")]
[LeaderboardPage.InteractiveWebAssemblyRenderMode]
public class LeaderboardPage : ComponentBase
{
    /// <summary>
    /// Text style shared by the second- and third-place names; the winner's name uses its own
    /// larger, bolder style.
    /// </summary>
    private const string SideNameStyle = "width: 110px; text-align: center; color: #EAEDF4; font-size: 16px; font-family: Roboto; font-weight: 500; line-height: 19px; letter-spacing: 0.39px; word-wrap: break-word";
    /// <summary>
    /// Shared by all three podium point labels so their numbers look alike.
    /// </summary>
    private const string PointsStyle = "text-align: center; color: #010D18; font-size: 12px; font-family: Roboto; font-weight: 500; line-height: 12.43px; letter-spacing: 0.39px; word-wrap: break-word";
    private const string StarIconPath = "M9.66669 21.75L14.5 18.0646L19.3334 21.75L17.5209 15.7688L22.3542 12.325H16.4334L14.5 6.04167L12.5667 12.325H6.64585L11.4792 15.7688L9.66669 21.75ZM14.5 26.5833C12.8285 26.5833 11.2577 26.2661 9.78752 25.6318C8.31738 24.9974 7.03856 24.1365 5.95106 23.049C4.86356 21.9615 4.00262 20.6826 3.36825 19.2125C2.73387 17.7424 2.41669 16.1715 2.41669 14.5C2.41669 12.8285 2.73387 11.2576 3.36825 9.7875C4.00262 8.31736 4.86356 7.03854 5.95106 5.95104C7.03856 4.86354 8.31738 4.0026 9.78752 3.36823C11.2577 2.73385 12.8285 2.41667 14.5 2.41667C16.1715 2.41667 17.7424 2.73385 19.2125 3.36823C20.6827 4.0026 21.9615 4.86354 23.049 5.95104C24.1365 7.03854 24.9974 8.31736 25.6318 9.7875C26.2662 11.2576 26.5834 12.8285 26.5834 14.5C26.5834 16.1715 26.2662 17.7424 25.6318 19.2125C24.9974 20.6826 24.1365 21.9615 23.049 23.049C21.9615 24.1365 20.6827 24.9974 19.2125 25.6318C17.7424 26.2661 16.1715 26.5833 14.5 26.5833Z";
    /// <summary>
    /// Static markup placed above the winner's column on the podium.
    /// </summary>
    private const string CrownIcon = "<svg class=\"mb-2\" width=\"48\" height=\"33\" viewBox=\"0 0 48 33\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\"M48 12.2651C48 14.1562 46.4685 15.6911 44.5811 15.6911C44.547 15.6911 44.5196 15.6911 44.4855 15.6844L41.1427 28.4569H6.85725L3.27525 16.6642C1.4565 16.5893 0 15.0885 0 13.245C0 11.3539 1.5315 9.819 3.41887 9.819C5.30587 9.819 6.83775 11.3539 6.83775 13.245C6.83775 13.6357 6.7695 14.0194 6.65325 14.3689L14.9336 19.2135L21.9352 6.32437C20.9711 5.72137 20.3351 4.6455 20.3351 3.426C20.3351 1.53487 21.8666 0 23.754 0C25.6414 0 27.1729 1.53487 27.1729 3.426C27.1729 4.6455 26.5369 5.72137 25.5728 6.32437L32.5744 19.2135L41.5931 13.9372C41.3198 13.4437 41.1623 12.8752 41.1623 12.2651C41.1623 10.3669 42.6938 8.83912 44.5811 8.83912C46.4685 8.83912 48 10.3672 48 12.2651ZM41.1427 29.8282H6.85725V32.571H41.1431L41.1427 29.8282Z\" fill=\"#FFBF00\"></path></svg>";

    /// <summary>
    /// Supplied by a cascading authentication provider, so it may be null when the page is rendered
    /// outside one.
    /// </summary>
    [CascadingParameter]
    private Task<AuthenticationState> AuthState { get; set; }
    
    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] private UserAwardService UserAwardService { get; set; }

    /// <summary>
    /// Null until the first load finishes; PlaceAt and BuildTable both treat null as "nothing to
    /// show yet".
    /// </summary>
    private List<UserPointGroup> _leaderboard;
    /// <summary>
    /// Starts true to match the current-month load done in OnInitializedAsync, and picks which
    /// header link is highlighted yellow.
    /// </summary>
    private bool _currentMonth = true;
    
    protected override async Task OnInitializedAsync()
    {
        // Without an authentication state no data is loaded, and the page renders with an empty
        // podium and table.
        if (AuthState is null) return;
        // Waits for authentication to resolve before calling the award service.
        await AuthState;

        await CurrentMonth();
    }

    /// <summary>
    /// Runs when the "All Time" link is clicked; because the callback targets this component, the
    /// page re-renders once the task completes.
    /// </summary>
    private async Task AllTime()
    {
        // The second argument is true here and false in CurrentMonth; that is the only difference
        // between the two loads, and both ask for ten entries.
        _leaderboard = await UserAwardService.GetTopPoints(10, true);
        _currentMonth = false;
    }
    
    private async Task CurrentMonth()
    {
        _leaderboard = await UserAwardService.GetTopPoints(10, false);
        _currentMonth = true;
    }

    /// <summary>
    /// Skip plus FirstOrDefault returns null instead of throwing when the list holds fewer entries
    /// than the index, or when it is not loaded. For example, with two entries PlaceAt(2) is null
    /// and the third podium column shows no name or points.
    /// </summary>
    private UserPointGroup PlaceAt(int index) => _leaderboard?.Skip(index).FirstOrDefault();

    /// <summary>
    /// Builds the podium star markup, splicing the given fill colour into the shared path so one
    /// shape serves both silver and bronze.
    /// </summary>
    private static string StarIcon(string fill) =>
        "<svg style=\"margin: 15px 0px 5px 0px;\" width=\"29\" height=\"29\" viewBox=\"0 0 29 29\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path d=\""
        + StarIconPath + "\" fill=\"" + fill + "\"></path></svg>";

    /// <summary>
    /// Sequence numbers are fixed per source location, which lets Blazor's diffing match elements
    /// between renders, including those repeated inside the table loop.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikLayout>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(layoutBuilder =>
        {
            layoutBuilder.OpenComponent<AuthorizeView>(2);
            // Only users who satisfy the "Driver" policy see any of the page content; others get
            // the AuthorizeView's empty default.
            layoutBuilder.AddComponentParameter(3, "Policy", "Driver");
            // The authentication state passed in is ignored; BuildContent reads the component's
            // fields directly.
            layoutBuilder.AddAttribute(4, "ChildContent", (RenderFragment<AuthenticationState>)(_ => BuildContent));
            layoutBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Order matters: the header, podium and table card are emitted in sequence inside one
    /// container div.
    /// </summary>
    private void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "container");

        BuildHeader(builder);
        BuildPodium(builder);

        // The card's body is supplied as a render fragment, so BuildTable runs whenever the card
        // renders its body.
        builder.OpenComponent<HxCard>(77);
        builder.AddAttribute(78, "BodyTemplate", (RenderFragment)BuildTable);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Builds the title card and the two clickable period links; the opened div and span elements
    /// are closed in reverse order at the end.
    /// </summary>
    private void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "mb-3 card transparent-mobile");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "card-header");
        builder.AddMarkupContent(11, "<div class=\"d-flex w-100 justify-content-between\"><h5 class=\"mb-2 yellow\">Leader Board</h5></div>");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "style", "text-align:center");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "style", "color: #EAEDF4; font-size: 16px; font-family: Roboto; font-weight: 500; line-height: 12.43px; letter-spacing: 0.39px; word-wrap: break-word");

        builder.OpenElement(16, "span");
        builder.AddAttribute(17, "style", "cursor: pointer;");
        // Exactly one of the two links carries the "yellow" class, chosen by _currentMonth, which
        // marks the active period.
        builder.AddAttribute(18, "class", _currentMonth ? "" : "yellow");
        builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AllTime));
        builder.AddContent(20, "All Time");
        builder.CloseElement();

        builder.AddContent(21, " | ");

        builder.OpenElement(22, "span");
        builder.AddAttribute(23, "style", "cursor: pointer;");
        builder.AddAttribute(24, "class", _currentMonth ? "yellow" : "");
        builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CurrentMonth));
        // Uses the local clock and current culture, giving the full month name followed by the
        // four-digit year.
        builder.AddContent(26, DateTime.Now.ToString("MMMM yyyy"));
        builder.CloseElement();

        // These four closes match the divs opened at sequence numbers 14, 12, 9 and 7.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out the top three left to right as second, first, third, so the winner sits in the
    /// middle.
    /// </summary>
    private void BuildPodium(RenderTreeBuilder builder)
    {
        // Each place may be null, and the null-conditional reads below then render empty name and
        // points text.
        var first = PlaceAt(0);
        var second = PlaceAt(1);
        var third = PlaceAt(2);

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "mb-4");
        builder.OpenElement(30, "div");
        // Aligning to the bottom, with column heights of 120, 180 and 110 pixels, lines the bases
        // up and makes the centre column the tallest.
        builder.AddAttribute(31, "class", "d-flex justify-content-center align-items-end");

        // Second place
        builder.OpenElement(32, "div");
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "mb-2");
        builder.AddAttribute(35, "style", SideNameStyle);
        builder.AddContent(36, second?.Name);
        builder.CloseElement();
        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "style", "text-align: center; margin-bottom: 10px; background-color:white;width: 110px; height: 120px; border-radius: 10px 0px 0px 10px;");
        builder.AddMarkupContent(40, StarIcon("#828689"));
        builder.AddMarkupContent(41, "<div style=\"margin-bottom: 20px; text-align: center; color: #010D18; font-size: 34.17px; font-family: Roboto; font-weight: 500; line-height: 26.55px; letter-spacing: 0.83px; word-wrap: break-word\">2</div>");
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "style", PointsStyle);
        builder.AddContent(44, second?.Points);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // First place
        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "style", "text-align:center;");
        builder.AddMarkupContent(48, CrownIcon);
        builder.OpenElement(49, "div");
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "mb-2");
        // The winner's name is larger and heavier than SideNameStyle.
        builder.AddAttribute(52, "style", "width: 110px; text-align: center; color: #EAEDF4; font-size: 20px; font-family: Roboto; font-weight: 900; line-height: 21px; letter-spacing: 0.39px; word-wrap: break-word");
        builder.AddContent(53, first?.Name);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(55, "div");
        builder.AddAttribute(56, "class", "yellow-background");
        builder.AddAttribute(57, "style", "width: 110px; height: 180px; border-radius: 10px;box-shadow: 0px 4px 4px rgba(0, 0, 0, 0.25);");
        builder.AddMarkupContent(58, "<div style=\"padding-top: 70px; margin-bottom: 38px; text-align: center; color: #010D18; font-size: 60.31px; font-family: Roboto; font-weight: 500; line-height: 46.86px; letter-spacing: 1.46px; word-wrap: break-word\">1</div>");
        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "style", PointsStyle);
        builder.AddContent(61, first?.Points);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Third place
        builder.OpenElement(63, "div");
        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "class", "mb-2");
        builder.AddAttribute(66, "style", SideNameStyle);
        builder.AddContent(67, third?.Name);
        builder.CloseElement();
        builder.OpenElement(69, "div");
        // The rounded corners on the right mirror the second-place column's left corners, so the
        // three blocks read as one podium.
        builder.AddAttribute(70, "style", "text-align: center; margin-bottom: 10px; background-color:white;width: 110px; height: 110px; border-radius: 0px 10px 10px 0px;");
        builder.AddMarkupContent(71, StarIcon("#CD7F32"));
        builder.AddMarkupContent(72, "<div style=\"margin-bottom: 10px; text-align: center; color: #010D18; font-size: 34.17px; font-family: Roboto; font-weight: 500; line-height: 26.55px; letter-spacing: 0.83px; word-wrap: break-word\">3</div>");
        builder.OpenElement(73, "div");
        builder.AddAttribute(74, "style", PointsStyle);
        builder.AddContent(75, third?.Points);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Closes the flex row and then the outer margin wrapper.
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits one row per loaded entry; with no list yet, only an empty row div is produced.
    /// </summary>
    private void BuildTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(79, "div");
        builder.AddAttribute(80, "class", "row gx-2");
        if (_leaderboard != null)
        {
            builder.OpenElement(81, "div");
            builder.AddAttribute(82, "class", "col-12 pe-4 ps-4 mb-2");
            builder.OpenElement(83, "table");
            builder.AddAttribute(84, "style", "margin-top: 15px;");

            // Ranks follow list order, so equal points still get distinct ranks: entries holding
            // 50, 50 and 40 points show as 1., 2. and 3.
            var rank = 1;
            foreach (var entry in _leaderboard)
            {
                builder.OpenElement(85, "tr");
                builder.AddAttribute(86, "style", "border-bottom: 1px rgba(234, 236, 244, 0.19) solid");

                builder.OpenElement(87, "td");
                builder.AddAttribute(88, "style", "padding: 5px; text-align: right;");
                builder.AddContent(89, $"{rank}.");
                builder.CloseElement();

                builder.OpenElement(91, "td");
                builder.AddAttribute(92, "style", "padding: 5px; padding-left: 10px; width: 100%;");
                // A missing name renders as an empty cell instead of null content.
                builder.AddContent(93, entry.Name ?? "");
                builder.CloseElement();

                builder.OpenElement(95, "td");
                builder.AddAttribute(96, "style", "padding: 5px; text-align: right;");
                builder.AddContent(97, entry.Points);
                builder.CloseElement();

                builder.CloseElement();
                rank++;
            }

            builder.CloseElement();
            builder.CloseElement();
        }
        // Closes the outer row div in both branches, so the open and close calls stay balanced
        // even when no list is loaded.
        builder.CloseElement();
    }

    private sealed class InteractiveWebAssemblyRenderModeAttribute : RenderModeAttribute
    {
        /// <summary>
        /// Passing false turns off prerendering, so the page only renders in the browser and its
        /// initialization and load happen once there.
        /// </summary>
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
    }
}
