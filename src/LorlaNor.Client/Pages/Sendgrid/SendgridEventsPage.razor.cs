/*
 * Renders a searchable, pageable, sortable grid of SendGrid event rows, built by hand with a
 * render tree builder. The grid pulls each view through ReadItems, which combines the search box
 * text with the grid's own paging, sort, group and filter request and sends both to
 * SendgridService. Editing the search box or pressing Clear resets to page one and forces a
 * rebind. Expanding a row shows that message's event history through SendGridDetailsComponent.
 */
using System.Linq.Expressions;
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Components.SendGridEvents;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Sendgrid;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Sendgrid;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;
using Telerik.DataSource;

namespace LorlaNor.Client.Pages.Sendgrid;

[Route("/sendgridevents")]
[Layout(typeof(MainLayout))]
[NoPrerenderWebAssemblyRenderMode]
public class SendgridEventsPage : ComponentBase
{
    #region Constructor and Properties


    /// <summary>
    /// Set by the reference capture in RenderGrid once the grid renders; stays null before that,
    /// which OnFilter checks for.
    /// </summary>
    TelerikGrid<SendGridEventViewModel>? _grid;
    /// <summary>
    /// Drives the loader overlay; true until the first ReadItems call completes and never set back
    /// to true afterwards.
    /// </summary>
    private bool _initialLoad = true;

    [Inject] private SendgridService SendgridService { get; init; } = default!;

    #endregion

    #region Event Handlers

    /// <summary>
    /// Telerik calls this whenever the grid needs data: first load, paging, sorting, grouping,
    /// column filters, and each Rebind from OnFilter.
    /// </summary>
    private async Task ReadItems(GridReadEventArgs args)
    {
        // Sends the free-text search together with the grid's paging, sort and column filters in
        // one request.
        var model = new SendgridEventsGridFilterModel
        {
            SearchText = SearchText,
            DataSourceRequest = args.Request
        };

        var result = await SendgridService.GetEvents(model);

        // The grid shows only what this extension writes into args; nothing else in this method
        // sets the grid's data.
        result.ToTelerikDataClientResult(args);

        // The OnRead callback has this page as receiver, so the page re-renders afterwards and the
        // loader hides; if GetEvents throws, this is skipped.
        _initialLoad = false;
    }

    /// <summary>
    /// Runs once when the grid initializes, before its first read, so the first request already
    /// carries this sort.
    /// </summary>
    private void OnStateInit(GridStateEventArgs<SendGridEventViewModel> args)
    {
        var state = new GridState<SendGridEventViewModel>
        {
            SortDescriptors = new List<SortDescriptor>
            {
                new()
                {
                    // The member is matched by name on the view model, not against a displayed
                    // column; newest events come first.
                    Member = "DateCreatedUtc",
                    SortDirection = Telerik.DataSource.ListSortDirection.Descending
                }
            }
        };

        args.GridState = state;
    }

    #endregion


    #region Filter Methods

    /// <summary>
    /// Reads and writes through Filter, mapping a null search to empty; every assignment, including
    /// from the search box, immediately resets paging and rebinds.
    /// </summary>
    private string SearchText { get => Filter.SearchText ?? ""; set { Filter.SearchText = value; OnFilter(); } }
    private SendgridEventsGridFilterModel Filter { get; set; } = new SendgridEventsGridFilterModel();
    /// <summary>
    /// Jumps back to page one before rebinding so a narrower result set does not leave the grid on
    /// a page past its end.
    /// </summary>
    private void OnFilter()
    {
        if (_grid is null) return;
        _grid.CurrentPage = 1;
        _grid.Rebind();
    }

    /// <summary>
    /// Wired to the Clear button; clears both the search text and any column filter-menu values,
    /// then reloads from page one.
    /// </summary>
    public async Task ClearFilter()
    {
        // Replacing the model also empties SearchText, because that property reads from Filter;
        // the setter is bypassed so no rebind happens yet.
        Filter = new SendgridEventsGridFilterModel();

        // Relies on the grid having rendered, which it has once the Clear button beside it can be
        // clicked.
        var state = _grid!.GetState();
        state.FilterDescriptors = new List<IFilterDescriptor>();
        await _grid.SetStateAsync(state);

        OnFilter();
    }
    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikLayout>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)RenderPage);
        builder.CloseComponent();
    }

    private void RenderPage(RenderTreeBuilder builder)
    {
        // Defines the 40px, fully rounded circular--square class used by the Email column's avatar
        // images.
        builder.AddMarkupContent(0, "<style>\n    .circular--square {\n        border-radius: 50%;\n        width: 40px;\n    }\n</style>\n");

        builder.OpenComponent<EnvironmentPageTitle>(1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(0, "SendGrid Events - ");
            title.AddContent(1, "LorlaNor");
        }));
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "col-md");
        builder.OpenComponent<HxCard>(7);
        builder.AddAttribute(8, "HeaderTemplate", (RenderFragment)(header =>
            header.AddMarkupContent(0, "<div class=\"d-flex w-100 justify-content-between\"><h5 class=\"mb-0\">SendGrid Events</h5></div>")));
        builder.AddAttribute(9, "BodyTemplate", (RenderFragment)RenderBody);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row gy-2");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-lg-8 col-md-12");
        builder.OpenComponent<HxInputText>(4);
        // Commits the value on change rather than per keystroke, so the server is queried once per
        // edit instead of on every character.
        builder.AddComponentParameter(5, "BindEvent", BindEvent.OnChange);
        builder.AddComponentParameter(6, "Placeholder", "Search...");
        builder.AddComponentParameter(7, "Value", SearchText);
        // Assigning through the SearchText setter is what triggers OnFilter and the rebind.
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { SearchText = value; }));
        builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => SearchText));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "col-lg-4 col-md-12");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "d-inline-flex align-items-center");
        builder.OpenComponent<HxButton>(14);
        builder.AddComponentParameter(15, "Text", "Clear");
        builder.AddComponentParameter(16, "Color", ThemeColor.Secondary);
        builder.AddComponentParameter(17, "Outline", true);
        builder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "mt-3");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "position-relative");

        builder.OpenComponent<TelerikLoaderContainer>(23);
        builder.AddComponentParameter(24, "Visible", _initialLoad);
        builder.AddComponentParameter(25, "Text", "Please wait...");
        builder.CloseComponent();

        // The region gives RenderGrid its own sequence-number scope, so its numbers starting at 0
        // do not collide with the ones used here.
        builder.OpenRegion(26);
        RenderGrid(builder);
        builder.CloseRegion();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikGrid<SendGridEventViewModel>>(0);
        builder.AddComponentParameter(1, "Class", "defaultgridheight");
        builder.AddComponentParameter(2, "Sortable", true);
        builder.AddComponentParameter(3, "Pageable", true);
        builder.AddComponentParameter(4, "Groupable", true);
        builder.AddComponentParameter(5, "PageSize", 25);
        // Using OnRead means the grid holds no data of its own and asks ReadItems for every view.
        builder.AddComponentParameter(6, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
        builder.AddComponentParameter(7, "SelectionMode", Telerik.Blazor.GridSelectionMode.None);
        builder.AddComponentParameter(8, "OnStateInit", EventCallback.Factory.Create<GridStateEventArgs<SendGridEventViewModel>>(this, OnStateInit));
        builder.AddComponentParameter(9, "FilterMode", Telerik.Blazor.GridFilterMode.FilterMenu);
        builder.AddAttribute(10, "GridColumns", (RenderFragment)RenderColumns);
        // Renders only for an expanded row, giving it its own details component keyed by that
        // row's MessageId.
        builder.AddAttribute(11, "DetailTemplate", (RenderFragment<SendGridEventViewModel>)(item => detail =>
        {
            if (item != null)
            {
                detail.OpenComponent<SendGridDetailsComponent>(0);
                detail.AddComponentParameter(1, "MessageId", item.MessageId);
                detail.CloseComponent();
            }
        }));
        // Captures the grid instance so OnFilter and ClearFilter can reset paging, rebind and
        // change its state.
        builder.AddComponentReferenceCapture(12, reference => _grid = (TelerikGrid<SendGridEventViewModel>)reference);
        builder.CloseComponent();
    }

    private static void RenderColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridColumn>(0);
        builder.AddComponentParameter(1, "Field", "Timestamp");
        builder.AddComponentParameter(2, "Title", "Timestamp");
        builder.AddComponentParameter(3, "Width", "200px");
        // Templates receive the row as object, so each one pattern-matches to the view model
        // before rendering.
        builder.AddAttribute(4, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (context is SendGridEventViewModel item)
            {
                cell.OpenElement(0, "span");
                // Requires Timestamp to have a value; shown in the browser's local zone in the
                // current culture's short date and time format.
                cell.AddContent(1, item.Timestamp.Value.ToLocalTime().ToString("g"));
                cell.CloseElement();
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(5);
        builder.AddComponentParameter(6, "Field", "Email");
        builder.AddComponentParameter(7, "Title", "Email");
        builder.AddComponentParameter(8, "Width", "250px");
        builder.AddAttribute(9, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (context is SendGridEventViewModel item)
            {
                cell.OpenElement(0, "img");
                cell.AddAttribute(1, "alt", item.Email);
                cell.AddAttribute(2, "src", item.GravatarUrl);
                cell.AddAttribute(3, "class", "circular--square");
                cell.CloseElement();
                cell.AddMarkupContent(4, " ");
                cell.OpenElement(5, "span");
                cell.AddAttribute(6, "style", "margin-left: 8px;");
                cell.AddContent(7, item.Email);
                cell.CloseElement();
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(10);
        builder.AddComponentParameter(11, "Field", "Subject");
        builder.AddComponentParameter(12, "Title", "Subject");
        builder.AddComponentParameter(13, "Width", "350px");
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(14);
        builder.AddComponentParameter(15, "Field", "InitiatedByUserName");
        builder.AddComponentParameter(16, "Title", "Initiated By");
        builder.AddComponentParameter(17, "Width", "250px");
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(18);
        builder.AddComponentParameter(19, "Field", "MessageId");
        builder.AddComponentParameter(20, "Title", "Message ID");
        builder.AddComponentParameter(21, "Width", "250px");
        builder.CloseComponent();

        builder.OpenComponent<GridColumn>(22);
        builder.AddComponentParameter(23, "Field", "EventType");
        builder.AddComponentParameter(24, "Title", "Last Event");
        builder.AddComponentParameter(25, "Width", "140px");
        builder.AddAttribute(26, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (context is SendGridEventViewModel item)
            {
                RenderEventBadge(cell, item.EventType);
            }
        }));
        builder.CloseComponent();
    }

    private static void RenderEventBadge(RenderTreeBuilder builder, string? eventType)
    {
        // Maps known event names to a badge color and a spaced label, so SpamReport becomes a
        // Danger badge reading Spam Report; any other name falls to Secondary with its raw text,
        // and null leaves the badge empty.
        var (color, text) = eventType switch
        {
            "Open" => (ThemeColor.Success, "Open"),
            "Click" => (ThemeColor.Info, "Click"),
            "Bounce" => (ThemeColor.Danger, "Bounce"),
            "Dropped" => (ThemeColor.Warning, "Dropped"),
            "Processed" => (ThemeColor.Primary, "Processed"),
            "Delivered" => (ThemeColor.Success, "Delivered"),
            "SpamReport" => (ThemeColor.Danger, "Spam Report"),
            "Unsubscribe" => (ThemeColor.Warning, "Unsubscribe"),
            "GroupResubscribe" => (ThemeColor.Success, "Group Resubscribe"),
            "GroupUnsubscribe" => (ThemeColor.Warning, "Group Unsubscribe"),
            _ => (ThemeColor.Secondary, eventType)
        };

        builder.OpenComponent<HxBadge>(0);
        builder.AddComponentParameter(1, "Type", BadgeType.RoundedPill);
        builder.AddComponentParameter(2, "Color", color);
        builder.AddComponentParameter(3, "CssClass", "w-100");
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Render-mode attribute applied to this page: it runs as interactive WebAssembly with
    /// prerendering off, so the first render and every data read happen in the browser.
    /// </summary>
    private sealed class NoPrerenderWebAssemblyRenderModeAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }

    #endregion
}
