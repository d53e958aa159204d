/*
 * Shows a searchable, pageable grid of document types to users who meet the "Tenant Admin" policy,
 * sends everyone else to the root URL, and opens a modal to add or edit an entry. The render tree
 * is built by hand, split across several builder methods. The search box and the inactive checkbox
 * write into Filter through properties whose setters reset to page 1 and rebind the grid.
 * Rebinding makes the grid call ReadItems, which joins the filter with the grid's paging and
 * sorting request and asks DocumentTypeService for the rows. The grid and modal references are
 * captured during rendering, and closing the modal triggers the same reload.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services;
using LorlaNor.Client.Services.Api.DocumentTypes;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models;
using LorlaNor.Shared.Models.DocumentTypes;
using LorlaNor.Client.Components.Generic.Environment;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using System.Collections.Generic;
using HxThemeColor = Havit.Blazor.Components.Web.Bootstrap.ThemeColor;

namespace LorlaNor.Client.Pages.DocumentTypes;

[Authorize]
[Layout(typeof(MainLayout))]
[Route("/documenttypes")]
[DocumentTypesPage.InteractiveWebAssemblyWithoutPrerender]
public class DocumentTypesPage : ComponentBase
{
    [Inject]
    NavigationManager NavigationManager { get; set; } = null!;
    /// <summary>
    /// Set by the reference capture in BuildCardBody, so it stays null until the grid has rendered
    /// once; OnFilter checks for that, while ClearFilter assumes it is set.
    /// </summary>
    TelerikGrid<DocumentTypeGridModel>? _grid;
    [Inject]
    DocumentTypeService DocumentTypeService { get; set; } = null!;
    DocumentTypeEditModal? DocumentTypeEditModal { get; set; }
    /// <summary>
    /// Holds the search text and the show-inactive flag behind the SearchText and ShowInactive
    /// properties; ReadItems copies these two values into a fresh filter on every read.
    /// </summary>
    DocumentTypeGridFilterModel Filter { get; set; } = new DocumentTypeGridFilterModel();
    DebounceHelper DebounceHelper { get; set; } = new DebounceHelper();

    /// <summary>
    /// Drives the loader overlay's Visible flag and is cleared only after a read gets past the
    /// debounce and the service call, so the overlay stays up until the first such read ends.
    /// </summary>
    bool _initialLoad = true;
    /// <summary>
    /// Two-way bound to the grid's Page, so user paging is written back here and OnFilter can push
    /// the grid back to page 1.
    /// </summary>
    int CurrentPage { get; set; } = 1;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
    }

    protected override async Task OnParametersSetAsync()
    {

    }

    /// <summary>
    /// OnRead handler for the grid, called on first load, on paging or sorting, and after every
    /// Rebind.
    /// </summary>
    private async Task ReadItems(GridReadEventArgs args)
    {
        // A true result makes this read return at once without calling the service or clearing
        // _initialLoad.
        var debounced = await DebounceHelper.DebounceAsync(this.SearchText, 0, 300);
        if (debounced) return;

        // args.Request carries the grid's page, page size and sort state, so the service gets
        // paging together with the search text and inactive flag.
        DocumentTypeGridFilterModel filter = new()
        {
            SearchText = SearchText,
            DataSourceRequest = args.Request,
            ShowInactive = this.ShowInactive
        };

        (await DocumentTypeService.GetGrid(filter)).ToTelerikDataClientResult(args);

        _initialLoad = false;
    }

    /// <summary>
    /// Used both for adding (null id) and for editing a row; it does nothing if the modal has not
    /// yet been captured by a render.
    /// </summary>
    private async Task AddEdit(string? id = null)
    {
        if (this.DocumentTypeEditModal is null)
            return;

        await this.DocumentTypeEditModal.AddEdit(id);
    }

    #region Filter

    /// <summary>
    /// Any assignment, including the two-way binding of the search input, goes through OnFilter, so
    /// each committed search resets to page 1 and reloads.
    /// </summary>
    private string SearchText { get => this.Filter.SearchText ?? ""; set { this.Filter.SearchText = value; this.OnFilter(); } }
    private bool ShowInactive { get => this.Filter.ShowInactive; set { this.Filter.ShowInactive = value; this.OnFilter(); } }

    /// <summary>
    /// Resetting CurrentPage before Rebind matters. Without it, a search that narrows results to 10
    /// rows while the grid sits on page 3 would request a page that no longer exists.
    /// </summary>
    private void OnFilter()
    {
        CurrentPage = 1;

        if (this._grid is not null)
            this._grid.Rebind();
    }

    /// <summary>
    /// Assigning a new filter bypasses the property setters, so the search text falls back to ""
    /// and ShowInactive to false without a reload. Clearing the grid's filter descriptors through
    /// its state comes first, and OnFilter is then called once at the end to reload.
    /// </summary>
    public async Task ClearFilter()
    {
        this.Filter = new DocumentTypeGridFilterModel();

        GridState<DocumentTypeGridModel> state = this._grid!.GetState();
        state.FilterDescriptors = new List<Telerik.DataSource.IFilterDescriptor>();
        await this._grid.SetStateAsync(state);
        
        this.OnFilter();
    }

    #endregion

    #region Layout

    /// <summary>
    /// Sequence numbers are fixed literals shared by all the builder methods in this class, which
    /// lets render diffing match frames across renders. A new frame needs a number not used
    /// elsewhere here.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TelerikLayout>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(layout =>
        {
            layout.OpenComponent<AuthorizeView>(2);
            layout.AddAttribute(3, "Policy", "Tenant Admin");
            // The method group BuildAuthorizedContent serves directly as the RenderFragment, and
            // the authentication state argument is ignored.
            layout.AddAttribute(4, "Authorized", (RenderFragment<AuthenticationState>)(authContext => BuildAuthorizedContent));
            // Users who fail the policy get a RedirectTo component pointing at "/" instead of the
            // page content.
            layout.AddAttribute(123, "NotAuthorized", (RenderFragment<AuthenticationState>)(authContext => notAuthorized =>
            {
                notAuthorized.OpenComponent<RedirectTo>(124);
                notAuthorized.AddAttribute(125, "Url", "/");
                notAuthorized.CloseComponent();
            }));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildAuthorizedContent(RenderTreeBuilder content)
    {
        content.OpenComponent<EnvironmentPageTitle>(5);
        content.AddAttribute(6, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(7, "Document Types - ");
            title.AddContent(8, "LorlaNor");
        }));
        content.CloseComponent();

        content.OpenElement(10, "div");
        content.AddAttribute(11, "class", "row");
        content.OpenElement(12, "div");
        content.AddAttribute(13, "class", "col-md");
        content.OpenComponent<HxCard>(14);
        content.AddAttribute(15, "HeaderTemplate", (RenderFragment)BuildCardHeader);
        content.AddAttribute(24, "BodyTemplate", (RenderFragment)BuildCardBody);
        content.CloseComponent();
        content.CloseElement();
        content.CloseElement();

        // The modal sits outside the card and is captured into DocumentTypeEditModal, so AddEdit
        // can reach it. Its ModalClosed callback runs OnFilter, which returns to page 1 and
        // reloads after a save or cancel.
        content.OpenComponent<DocumentTypeEditModal>(120);
        content.AddAttribute(121, "ModalClosed", EventCallback.Factory.Create(this, OnFilter));
        content.AddComponentReferenceCapture(122, modal => this.DocumentTypeEditModal = (DocumentTypeEditModal)modal);
        content.CloseComponent();
    }

    private void BuildCardHeader(RenderTreeBuilder header)
    {
        header.OpenElement(16, "div");
        header.AddAttribute(17, "class", "d-flex w-100 justify-content-between");
        header.AddMarkupContent(18, "<h5 class=\"mb-0\">Document Types</h5>");
        header.OpenComponent<HxButton>(19);
        header.AddAttribute(20, "Size", ButtonSize.Small);
        header.AddAttribute(21, "Color", HxThemeColor.Primary);
        header.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async _ => await AddEdit(null)));
        header.AddAttribute(23, "Text", "Add Document Type");
        header.CloseComponent();
        header.CloseElement();
    }

    private void BuildCardBody(RenderTreeBuilder body)
    {
        body.OpenElement(25, "div");
        body.AddAttribute(26, "class", "row gy-2");

        body.OpenElement(27, "div");
        body.AddAttribute(28, "class", "col-lg-8 col-md-12");
        body.OpenComponent<HxInputText>(29);
        // With OnChange the value commits when the input changes (for example on blur), not on
        // each keystroke, so the SearchText setter and the reload fire once per commit.
        body.AddAttribute(30, "BindEvent", BindEvent.OnChange);
        body.AddAttribute(31, "Placeholder", "Search Name");
        body.AddAttribute(32, "Value", SearchText);
        body.AddAttribute(33, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => SearchText = value));
        // ValueExpression identifies the bound field for the input component, alongside the
        // Value/ValueChanged pair.
        body.AddAttribute(34, "ValueExpression", (Expression<Func<string>>)(() => SearchText));
        body.CloseComponent();
        body.CloseElement();

        body.OpenElement(36, "div");
        body.AddAttribute(37, "class", "col-lg-4 col-md-12");
        body.OpenElement(38, "div");
        body.AddAttribute(39, "class", "d-inline-flex align-items-center");
        body.OpenComponent<HxCheckbox>(40);
        body.AddAttribute(41, "CssClass", "me-4");
        body.AddAttribute(42, "Text", "Show Inactive");
        body.AddAttribute(43, "Value", ShowInactive);
        body.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => ShowInactive = value));
        body.AddAttribute(45, "ValueExpression", (Expression<Func<bool>>)(() => ShowInactive));
        body.CloseComponent();
        body.OpenComponent<HxButton>(47);
        body.AddAttribute(48, "Text", "Clear");
        body.AddAttribute(49, "Color", HxThemeColor.Secondary);
        body.AddAttribute(50, "Outline", true);
        // ClearFilter resets the search text and the checkbox and reloads from page 1.
        body.AddAttribute(51, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
        body.CloseComponent();
        body.CloseElement();
        body.CloseElement();

        body.CloseElement();

        body.OpenElement(53, "div");
        body.AddAttribute(54, "class", "mt-3");
        body.OpenElement(55, "div");
        body.AddAttribute(56, "class", "position-relative");
        body.OpenComponent<TelerikLoaderContainer>(57);
        // The loader overlays the grid inside the position-relative wrapper while _initialLoad is
        // true.
        body.AddAttribute(58, "Visible", _initialLoad);
        body.AddAttribute(59, "Text", "Please wait...");
        body.CloseComponent();
        body.OpenComponent<TelerikGrid<DocumentTypeGridModel>>(61);
        body.AddAttribute(62, "Class", "defaultgridheight");
        body.AddAttribute(63, "Sortable", true);
        body.AddAttribute(64, "Pageable", true);
        body.AddAttribute(65, "Groupable", true);
        body.AddAttribute(66, "PageSize", 25);
        body.AddAttribute(67, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
        // Adds the row-hover class to every row.
        body.AddAttribute(68, "OnRowRender", new Action<GridRowRenderEventArgs>(row => row.Class = "row-hover"));
        body.AddAttribute(69, "SelectionMode", GridSelectionMode.None);
        // The grid's own filtering UI is off; filtering comes only from the search box and
        // checkbox above it.
        body.AddAttribute(70, "FilterMode", GridFilterMode.None);
        body.AddAttribute(71, "Page", CurrentPage);
        body.AddAttribute(72, "PageChanged", EventCallback.Factory.Create<int>(this, (int page) => CurrentPage = page));
        body.AddAttribute(73, "GridColumns", (RenderFragment)BuildGridColumns);
        body.AddComponentReferenceCapture(118, grid => _grid = (TelerikGrid<DocumentTypeGridModel>)grid);
        body.CloseComponent();
        body.CloseElement();
        body.CloseElement();
    }

    private void BuildGridColumns(RenderTreeBuilder columns)
    {
        columns.OpenComponent<GridColumn>(74);
        columns.AddAttribute(75, "Field", "Name");
        columns.AddAttribute(76, "Title", "Name");
        columns.AddAttribute(77, "Width", "400px");
        columns.AddAttribute(78, "TextAlign", ColumnTextAlign.Left);
        // The whole name cell is clickable and opens the modal for that row's Id; rows that are
        // not DocumentTypeGridModel render an empty cell.
        columns.AddAttribute(79, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (context is DocumentTypeGridModel model)
            {
                cell.OpenElement(80, "div");
                cell.AddAttribute(81, "class", "custom-ellipsis hover-link");
                cell.AddAttribute(82, "style", "cursor: pointer;");
                cell.AddAttribute(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEdit(model.Id)));
                cell.AddContent(84, model.Name);
                cell.CloseElement();
            }
        }));
        columns.CloseComponent();

        columns.OpenComponent<GridColumn>(86);
        columns.AddAttribute(87, "Field", "IsActive");
        columns.AddAttribute(88, "Title", "Active");
        columns.AddAttribute(89, "Width", "100px");
        // Exactly one badge is drawn: green "Active" when IsActive is true, otherwise red
        // "Inactive". The return keeps the first branch from falling through to the second.
        columns.AddAttribute(90, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (((DocumentTypeGridModel)context).IsActive)
            {
                cell.OpenComponent<HxBadge>(91);
                cell.AddAttribute(92, "Type", BadgeType.RoundedPill);
                cell.AddAttribute(93, "CssClass", "w-100");
                cell.AddAttribute(94, "Color", HxThemeColor.Success);
                cell.AddAttribute(95, "ChildContent", (RenderFragment)(badge => badge.AddContent(96, "Active")));
                cell.CloseComponent();
                return;
            }

            cell.OpenComponent<HxBadge>(97);
            cell.AddAttribute(98, "Type", BadgeType.RoundedPill);
            cell.AddAttribute(99, "CssClass", "w-100");
            cell.AddAttribute(100, "Color", HxThemeColor.Danger);
            cell.AddAttribute(101, "ChildContent", (RenderFragment)(badge => badge.AddContent(102, "Inactive")));
            cell.CloseComponent();
        }));
        columns.CloseComponent();

        // The Actions column has no Field and is locked, so it stays in view when the grid scrolls
        // sideways. Its pencil icon opens the same edit modal as clicking the name.
        columns.OpenComponent<GridColumn>(104);
        columns.AddAttribute(105, "Title", "Actions");
        columns.AddAttribute(106, "Width", "75px");
        columns.AddAttribute(107, "Locked", true);
        columns.AddAttribute(108, "Template", (RenderFragment<object>)(context => cell =>
        {
            if (context is DocumentTypeGridModel model)
            {
                cell.OpenElement(109, "div");
                cell.AddAttribute(110, "class", "hover-target");
                cell.OpenComponent<HxTooltip>(111);
                cell.AddAttribute(112, "Text", "Edit");
                cell.AddAttribute(113, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<HxIcon>(114);
                    tooltip.AddAttribute(115, "Icon", BootstrapIcon.PencilFill);
                    tooltip.AddAttribute(116, "style", "cursor: pointer; margin-left: 10px;");
                    tooltip.AddAttribute(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => AddEdit(model.Id)));
                    tooltip.CloseComponent();
                }));
                cell.CloseComponent();
                cell.CloseElement();
            }
        }));
        columns.CloseComponent();
    }

    /// <summary>
    /// The render mode on this page, set by its class attribute, runs it interactively in
    /// WebAssembly with prerendering switched off (the false argument), so it renders only in the
    /// browser.
    /// </summary>
    private sealed class InteractiveWebAssemblyWithoutPrerenderAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
    }

    #endregion
}
