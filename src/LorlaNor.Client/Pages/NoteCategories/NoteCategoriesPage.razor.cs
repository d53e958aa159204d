/*
 * Shows note categories in a server-paged Telerik grid, with a search box, a "Show Inactive"
 * checkbox, a Clear button and an add/edit modal, all built as a hand-written render tree.
 * BuildRenderTree wraps the page in an AuthorizeView for the "Tenant Admin" policy and sends
 * everyone else to "/". BuildAuthorizedContent, BuildCardHeader, BuildCardBody and
 * BuildGridColumns each emit one part of the tree. The grid pulls rows through ReadItems, which
 * copies the current filter and the grid's request into a new model for
 * NoteCategoryService.GetGrid. Editing the search text, toggling the checkbox, clearing, or
 * closing the modal goes through OnFilter, which resets to page one and rebinds the grid.
 */
using Telerik.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Authorization;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using System.Linq.Expressions;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using LorlaNor.Shared.Models.NoteCategories;
using LorlaNor.Shared.Extensions;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Services.Api.NoteCategories;

namespace LorlaNor.Client.Pages.NoteCategories
{
    /// <summary>
    /// [Authorize] only requires a signed-in user; the "Tenant Admin" policy is checked later
    /// inside BuildRenderTree. The nested render-mode attribute makes the page interactive in
    /// WebAssembly.
    /// </summary>
    [Authorize]
    [Layout(typeof(MainLayout))]
    [Route("/notecategories")]
    [NoteCategoriesPage.WebAssemblyRenderMode]
    public class NoteCategoriesPage : ComponentBase
    {
        [Inject]
        NavigationManager NavigationManager { get; set; } = default!;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Holds the search text and inactive flag behind the SearchText and ShowInactive
        /// properties. ReadItems never sends this instance; it builds a fresh model from those
        /// properties, so the grid request is only set on that copy.
        /// </summary>
        NoteCategoryGridFilterModel Filter { get; set; } = new NoteCategoryGridFilterModel();
        /// <summary>
        /// When DebounceAsync returns true, ReadItems returns without loading anything.
        /// </summary>
        DebounceHelper DebounceHelper { get; set; } = new DebounceHelper();

        /// <summary>
        /// Filled by the reference capture at sequence 118, so it stays null until the grid has
        /// rendered once.
        /// </summary>
        TelerikGrid<NoteCategoryGridModel> _grid;

        /// <summary>
        /// Controls the loader overlay. It turns false after the first read that gets past the
        /// debounce and the service call, and nothing sets it back to true.
        /// </summary>
        bool _initialLoad = true;
        /// <summary>
        /// Bound two-way to the grid's Page parameter. OnFilter sets it back to 1 so a new filter
        /// starts on the first page.
        /// </summary>
        int CurrentPage { get; set; } = 1;

        protected override async Task OnParametersSetAsync()
        {

        }

        [Inject]
        NoteCategoryService NoteCategoryService { get; set; } = default!;
        /// <summary>
        /// The grid calls this through OnRead for every page change, sort and Rebind. It first
        /// checks the debounce, then sends the search text, inactive flag and args.Request (which
        /// holds the grid's paging and sorting) to GetGrid. The API result and args are then passed
        /// to ToTelerikDataClientResult.
        /// </summary>
        private async Task ReadItems(GridReadEventArgs args)
        {
            // A skipped read leaves _initialLoad unchanged, so on the first load the loader stays
            // visible.
            if (await DebounceHelper.DebounceAsync(SearchText))
                return;

            var filter = new NoteCategoryGridFilterModel
            {
                SearchText = this.SearchText,
                DataSourceRequest = args.Request,
                ShowInactive = this.ShowInactive,
            };
            var apiResult = await NoteCategoryService.GetGrid(filter);
            apiResult.ToTelerikDataClientResult(args);
            // Runs only after GetGrid returns, so an exception from the service call leaves the
            // loader showing.
            _initialLoad = false;
        }

        /// <summary>
        /// Assigned by the reference capture at sequence 122 in BuildAuthorizedContent, and null
        /// before that first render.
        /// </summary>
        NoteCategoryEditModal NoteCategoryEditModal { get; set; } = default!;
        /// <summary>
        /// The header's "Add Note Category" button calls this with null. Clicking a row's name or
        /// pencil icon passes model.Id. Calls made before the modal reference exists are ignored.
        /// </summary>
        private async Task AddEdit(string id = null!)
        {
            if (this.NoteCategoryEditModal is null)
            {
                return;
            }
            await this.NoteCategoryEditModal.AddEdit(id);
        }

        /// <summary>
        /// The getter turns a null filter value into "", so the input and the debounce always get a
        /// string. Each value the setter commits stores the text and rebinds the grid through
        /// OnFilter.
        /// </summary>
        private string SearchText
        {
            get => Filter.SearchText ?? "";
            set
            {
                Filter.SearchText = value;
                OnFilter();
            }
        }

        /// <summary>
        /// Each checkbox toggle stores the flag and rebinds at once through OnFilter.
        /// </summary>
        private bool ShowInactive
        {
            get => Filter.ShowInactive;
            set
            {
                Filter.ShowInactive = value;
                OnFilter();
            }
        }
        /// <summary>
        /// Also passed to the modal as its ModalClosed callback, so the list reloads after the
        /// modal closes. The null-conditional call lets it run before the grid reference exists.
        /// </summary>
        private void OnFilter()
        {
            CurrentPage = 1;
            _grid?.Rebind();
        }

        /// <summary>
        /// Replaces the whole filter model, so SearchText reads whatever a new model holds, mapped
        /// to "" if null. ShowInactive gets that model's default. It also clears any filter
        /// descriptors in the grid's state before rebinding. It uses _grid directly, and is reached
        /// from the Clear button rendered beside the grid.
        /// </summary>
        public async Task ClearFilter()
        {
            Filter = new NoteCategoryGridFilterModel();

            var gridState = _grid.GetState();
            gridState.FilterDescriptors = new List<IFilterDescriptor>();
            await _grid.SetStateAsync(gridState);
            OnFilter();
        }

        /// <summary>
        /// Sequence numbers are fixed per source position, and Blazor's diffing needs them stable,
        /// not consecutive. The NotAuthorized branch uses 123–125 so it never overlaps the 5–122
        /// used by the authorized content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikLayout>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(layoutBuilder =>
            {
                layoutBuilder.OpenComponent<AuthorizeView>(2);
                layoutBuilder.AddComponentParameter(3, "Policy", "Tenant Admin");
                // Ignores the AuthenticationState and always renders the same page content.
                layoutBuilder.AddAttribute(4, "Authorized", (RenderFragment<AuthenticationState>)(authContext => BuildAuthorizedContent));
                // Users who fail the "Tenant Admin" policy are sent to "/" by RedirectTo.
                layoutBuilder.AddAttribute(123, "NotAuthorized", (RenderFragment<AuthenticationState>)(authContext => redirectBuilder =>
                {
                    redirectBuilder.OpenComponent<RedirectTo>(124);
                    redirectBuilder.AddComponentParameter(125, "Url", "/");
                    redirectBuilder.CloseComponent();
                }));
                layoutBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes the page title, then a single card inside a Bootstrap row and column, then the
        /// edit modal. The modal sits outside the card, and its reference is captured for AddEdit.
        /// </summary>
        private void BuildAuthorizedContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EnvironmentPageTitle>(5);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(7, "NoteCategories - ");
                titleBuilder.AddContent(8, "LorlaNor");
            }));
            builder.CloseComponent();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "row");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-md");
            builder.OpenComponent<HxCard>(14);
            // Method groups are converted to RenderFragment, so each template is rebuilt from
            // current field values whenever the card re-renders.
            builder.AddAttribute(15, "HeaderTemplate", (RenderFragment)BuildCardHeader);
            builder.AddAttribute(24, "BodyTemplate", (RenderFragment)BuildCardBody);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<NoteCategoryEditModal>(120);
            builder.AddComponentParameter(121, "ModalClosed", EventCallback.Factory.Create(this, OnFilter));
            builder.AddComponentReferenceCapture(122, value => this.NoteCategoryEditModal = (NoteCategoryEditModal)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the heading on the left and a small primary add button on the right.
        /// </summary>
        private void BuildCardHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "d-flex w-100 justify-content-between");
            builder.AddMarkupContent(18, "<h5 class=\"mb-0\">Note Categories</h5>");
            builder.OpenComponent<HxButton>(19);
            builder.AddComponentParameter(20, "Size", ButtonSize.Small);
            builder.AddComponentParameter(21, "Color", ThemeColor.Primary);
            // Passing null asks AddEdit for the add case rather than editing an existing row.
            builder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async _ => await AddEdit(null!)));
            builder.AddComponentParameter(23, "Text", "Add Note Category");
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes the filter row (search input, checkbox, Clear button), then the loader and grid
        /// wrapped in a relatively positioned container.
        /// </summary>
        private void BuildCardBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row gy-2");

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col-lg-8 col-md-12");
            builder.OpenComponent<HxInputText>(29);
            // OnChange commits the text when the input changes value, not on every keystroke, so
            // each commit causes one rebind.
            builder.AddComponentParameter(30, "BindEvent", BindEvent.OnChange);
            builder.AddComponentParameter(31, "Placeholder", "Search Name");
            builder.AddComponentParameter(32, "Value", SearchText);
            builder.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SearchText = value));
            // The ValueExpression identifies the bound property to the input component, as Blazor
            // input components require.
            builder.AddComponentParameter(34, "ValueExpression", (Expression<Func<string>>)(() => SearchText));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col-lg-4 col-md-12");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "d-inline-flex align-items-center");
            builder.OpenComponent<HxCheckbox>(40);
            builder.AddComponentParameter(41, "CssClass", "me-4");
            builder.AddComponentParameter(42, "Text", "Show Inactive");
            builder.AddComponentParameter(43, "Value", ShowInactive);
            builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ShowInactive = value));
            builder.AddComponentParameter(45, "ValueExpression", (Expression<Func<bool>>)(() => ShowInactive));
            builder.CloseComponent();
            builder.OpenComponent<HxButton>(47);
            builder.AddComponentParameter(48, "Text", "Clear");
            builder.AddComponentParameter(49, "Color", ThemeColor.Secondary);
            builder.AddComponentParameter(50, "Outline", true);
            // ClearFilter is async; the callback factory awaits it and re-renders the page
            // afterwards.
            builder.AddComponentParameter(51, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilter));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "mt-3");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "position-relative");
            builder.OpenComponent<TelerikLoaderContainer>(57);
            // Visible only while _initialLoad is true, i.e. until the first read finishes.
            builder.AddComponentParameter(58, "Visible", _initialLoad);
            builder.AddComponentParameter(59, "Text", "Please wait...");
            builder.CloseComponent();
            // Because OnRead is set, paging and sorting go through ReadItems to the server rather
            // than being done on local data. Pages hold 25 rows, and grouping, selection and
            // built-in filtering are turned off.
            builder.OpenComponent<TelerikGrid<NoteCategoryGridModel>>(61);
            builder.AddComponentParameter(62, "Class", "defaultgridheight");
            builder.AddComponentParameter(63, "Sortable", true);
            builder.AddComponentParameter(64, "Pageable", true);
            builder.AddComponentParameter(65, "Groupable", false);
            builder.AddComponentParameter(66, "PageSize", 25);
            builder.AddComponentParameter(67, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            // Every row gets the "row-hover" class, whatever its data.
            builder.AddComponentParameter(68, "OnRowRender", (Action<GridRowRenderEventArgs>)(row => row.Class = "row-hover"));
            builder.AddComponentParameter(69, "SelectionMode", GridSelectionMode.None);
            builder.AddComponentParameter(70, "FilterMode", GridFilterMode.None);
            builder.AddComponentParameter(71, "Page", CurrentPage);
            // Keeps CurrentPage in step when the user pages, so OnFilter's reset to 1 starts from
            // the real current page.
            builder.AddComponentParameter(72, "PageChanged", EventCallback.Factory.Create<int>(this, value => CurrentPage = value));
            builder.AddAttribute(73, "GridColumns", (RenderFragment)BuildGridColumns);
            builder.AddComponentReferenceCapture(118, value => _grid = (TelerikGrid<NoteCategoryGridModel>)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Defines three columns: a clickable Name, an Active badge, and a locked Actions column
        /// with an edit icon.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridColumn>(74);
            builder.AddComponentParameter(75, "Field", "Name");
            builder.AddComponentParameter(76, "Title", "Name");
            builder.AddComponentParameter(77, "Width", "400px");
            builder.AddComponentParameter(78, "TextAlign", ColumnTextAlign.Left);
            // The template context arrives as object. The pattern match renders an empty cell for
            // anything that is not a NoteCategoryGridModel.
            builder.AddAttribute(79, "Template", (RenderFragment<object>)(context => cellBuilder =>
            {
                if (context is NoteCategoryGridModel model)
                {
                    cellBuilder.OpenElement(80, "div");
                    cellBuilder.AddAttribute(81, "class", "custom-ellipsis hover-link");
                    cellBuilder.AddAttribute(82, "style", "cursor: pointer;");
                    // Clicking the name opens the modal for that row, the same way the pencil icon
                    // does.
                    cellBuilder.AddAttribute(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEdit(model.Id)));
                    cellBuilder.AddContent(84, model.Name);
                    cellBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(86);
            builder.AddComponentParameter(87, "Field", "IsActive");
            builder.AddComponentParameter(88, "Title", "Active");
            builder.AddComponentParameter(89, "Width", "100px");
            builder.AddAttribute(90, "Template", (RenderFragment<object>)(context => cellBuilder =>
            {
                // An active row gets a green "Active" pill and returns early. Every other row
                // falls through to the red "Inactive" pill.
                if (((NoteCategoryGridModel)context).IsActive)
                {
                    cellBuilder.OpenComponent<HxBadge>(91);
                    cellBuilder.AddComponentParameter(92, "Type", BadgeType.RoundedPill);
                    cellBuilder.AddComponentParameter(93, "CssClass", "w-100");
                    cellBuilder.AddComponentParameter(94, "Color", ThemeColor.Success);
                    cellBuilder.AddAttribute(95, "ChildContent", (RenderFragment)(badgeBuilder => badgeBuilder.AddContent(96, "Active")));
                    cellBuilder.CloseComponent();
                    return;
                }
                cellBuilder.OpenComponent<HxBadge>(97);
                cellBuilder.AddComponentParameter(98, "Type", BadgeType.RoundedPill);
                cellBuilder.AddComponentParameter(99, "CssClass", "w-100");
                cellBuilder.AddComponentParameter(100, "Color", ThemeColor.Danger);
                cellBuilder.AddAttribute(101, "ChildContent", (RenderFragment)(badgeBuilder => badgeBuilder.AddContent(102, "Inactive")));
                cellBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(104);
            builder.AddComponentParameter(105, "Title", "Actions");
            builder.AddComponentParameter(106, "Width", "75px");
            // Locked keeps the Actions column fixed in place while the other columns scroll
            // horizontally.
            builder.AddComponentParameter(107, "Locked", true);
            builder.AddAttribute(108, "Template", (RenderFragment<object>)(context => cellBuilder =>
            {
                if (context is NoteCategoryGridModel model)
                {
                    cellBuilder.OpenElement(109, "div");
                    cellBuilder.AddAttribute(110, "class", "hover-target");
                    cellBuilder.OpenComponent<HxTooltip>(111);
                    cellBuilder.AddComponentParameter(112, "Text", "Edit");
                    cellBuilder.AddAttribute(113, "ChildContent", (RenderFragment)(tooltipBuilder =>
                    {
                        tooltipBuilder.OpenComponent<HxIcon>(114);
                        tooltipBuilder.AddComponentParameter(115, "Icon", BootstrapIcon.PencilFill);
                        tooltipBuilder.AddComponentParameter(116, "style", "cursor: pointer; margin-left: 10px;");
                        // Captures this row's model, so each icon edits its own category.
                        tooltipBuilder.AddComponentParameter(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => AddEdit(model.Id)));
                        tooltipBuilder.CloseComponent();
                    }));
                    cellBuilder.CloseComponent();
                    cellBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Passing false to InteractiveWebAssemblyRenderMode turns off prerendering, so the page
        /// renders only once it is running in the browser. Each read of Mode creates a new
        /// instance.
        /// </summary>
        private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
        }
    }
}
