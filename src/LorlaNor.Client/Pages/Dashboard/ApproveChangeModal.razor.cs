/*
 * Shows a modal dialog for approving a pending change, with a single choice of points to award. A
 * caller opens it through Show with a pending-change id. Show loads the point options, rebuilds
 * the form model and EditContext around that id, then opens the HxModal. The render tree is built
 * by hand: the modal's body holds an EditForm wrapping a one-tab panel with a select bound to the
 * model's Points. The Approve button validates, posts through PendingChangesService, and closes
 * the dialog only when no client or server errors are left.
 */
using System.Linq.Expressions;
using LorlaNor.Client.Services.Api.AwardAmounts;
using LorlaNor.Client.Services.Api.PendingChanges;
using LorlaNor.Shared.Models.PendingChanges;
using Havit.Blazor.Components.Web.Bootstrap;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Security.Claims;
using LorlaNor.Client.Layouts;
using Microsoft.JSInterop;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Helpers;
using Newtonsoft.Json;

namespace LorlaNor.Client.Pages.Dashboard;

[Authorize]
[Layout(typeof(MainLayout))]
[ApproveChangeModal.WebAssemblyWithoutPrerenderAttribute]
public class ApproveChangeModal : ComponentBase
{
  
    /// <summary>
    /// Filled by Show through an `as` cast, so it is null whenever the service returns a sequence
    /// that is not a List.
    /// </summary>
    private List<Shared.Models.Generic.DropdownItem>? _pointItems;
    /// <summary>
    /// While true, the footer's Approve button renders disabled.
    /// </summary>
    private bool _saving;
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it stays null until the first render;
    /// Show and HandleCloseClick return early until then.
    /// </summary>
    private HxModal? _modal;
    private string? _pendingChangeId = null;
    private ApprovePendingChangeModel ApprovePendingChangeModel { get; set; } = new ApprovePendingChangeModel();
    /// <summary>
    /// Remembers the active tab across re-renders; it is fed back as InitialActiveTabId and updated
    /// by ActiveTabIdChanged.
    /// </summary>
    private string _persistentTabId = "details";

    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private PendingChangesService PendingChangesService { get; set; } = null!;
    [Inject] private AwardAmountService AwardAmountService { get; set; } = null!;
    [Inject] protected IHxMessageBoxService MessageBox { get; set; } = null!;
    [Inject] public IJSRuntime JS { get; set; } = null!;
    /// <summary>
    /// Forwarded to HxModal's OnClosed, so the parent hears when the dialog closes.
    /// </summary>
    [Parameter] public EventCallback ModalClosed { get; set; }
    /// <summary>
    /// Awaited with the null-forgiving operator, so a missing cascading authentication state makes
    /// OnInitializedAsync throw.
    /// </summary>
    [CascadingParameter] private Task<AuthenticationState>? AuthState { get; set; }

    private AuthenticationState? _authState;

    private string Title
    {
        get { return "Approve Change"; }
    }

    /// <summary>
    /// Set true by SaveAndClose, or by ShouldISubmit when no Enter press was recorded.
    /// </summary>
    public bool shouldsubmit { get; set; } = default!;

    /// <summary>
    /// Records an Enter key press from PreventSubmit until ShouldISubmit consumes and clears it.
    /// </summary>
    public bool entersubmit { get; set; } = default!;

    private EditContext? EditContext { get; set; }
    /// <summary>
    /// Server errors returned by ApiResponseHelper, rendered above the select; cleared on every
    /// submit and on every Show.
    /// </summary>
    List<string> _additionalErrors = new List<string>();

    protected override async Task OnInitializedAsync()
    {
        _authState = await AuthState!;
        ApprovePendingChangeModel = new ApprovePendingChangeModel();
        // Gives RenderBody a valid EditContext before Show has ever been called.
        EditContext = new EditContext(ApprovePendingChangeModel);
    }

    /// <summary>
    /// Wired as the EditForm's OnValidSubmit and also called directly by SaveAndClose. On a
    /// non-success status the helper works against EditContext, and its returned list replaces
    /// _additionalErrors.
    /// </summary>
    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();
        var response = await PendingChangesService.Approve(ApprovePendingChangeModel);
        if (!response.HttpResponseMessage.IsSuccessStatusCode)
        {
            _additionalErrors = ApiResponseHelper.ProcessServerValidation<string>(EditContext!, response);
        }
        _saving = false;
    }

    private async Task SaveAndClose()
    {
        if (EditContext == null)
        {
            return;
        }
        // Validate runs the DataAnnotationsValidator rendered in the details tab, so attribute
        // rules on the model are checked before any request is sent.
        if (EditContext.Validate())
        {
            shouldsubmit = true;
            await OnValidSubmit();
            // A failed response leaves unmapped errors or field messages, which keep the dialog
            // open.
            if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    /// <summary>
    /// Replaces the model and EditContext, so a previous Points choice and any earlier validation
    /// messages are dropped. StateHasChanged re-renders the body against the new context before the
    /// modal opens.
    /// </summary>
    protected async Task LoadData(string pendingChangeId)
    {
        ApprovePendingChangeModel = new ApprovePendingChangeModel()
        {
            Id = pendingChangeId,
        };

        EditContext = new EditContext(ApprovePendingChangeModel);
        StateHasChanged();
    }

    private async Task<IEnumerable<Shared.Models.Generic.DropdownItem>> GetPointItems()
    {
        return await AwardAmountService.GetAmountsSelector();
    }


    public void PreventSubmit(KeyboardEventArgs ev)
    {
        // Only the Enter key sets the flag; every other key leaves it unchanged.
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    /// <summary>
    /// Example: after Enter, entersubmit is true, so shouldsubmit becomes false and the flag is
    /// cleared; with no Enter press, shouldsubmit becomes true.
    /// </summary>
    public void ShouldISubmit()
    {
        if (entersubmit)
        {
            shouldsubmit = false;
        }
        else
        {
            shouldsubmit = true;
        }

        entersubmit = false;
    }

    public async Task Show(string pendingChangeId)
    {
        _saving = false;
        _additionalErrors.Clear();
        // The dropdown options are fetched before the modal check, so they are loaded even when
        // the dialog cannot open yet.
        var pointItems = await GetPointItems();
        _pointItems = pointItems as List<Shared.Models.Generic.DropdownItem>;
        _pendingChangeId = pendingChangeId;

        // Before the first render no modal reference exists, so the id is stored but the form is
        // not rebuilt and nothing is shown.
        if (_modal is null)
            return;
        await LoadData(pendingChangeId);
        await _modal.ShowAsync();
    }

    /// <summary>
    /// Used by the Close button and by SaveAndClose after a clean save.
    /// </summary>
    private async Task HandleCloseClick()
    {
        if (_modal is null)
            return;
        await _modal.HideAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxModal>(0);
        builder.AddComponentParameter(1, "Size", ModalSize.Regular);
        builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
        builder.AddComponentParameter(3, "ShowCloseButton", false);
        // A static backdrop keeps the dialog open when the user clicks outside it.
        builder.AddComponentParameter(4, "Backdrop", ModalBackdrop.Static);
        builder.AddAttribute(5, "HeaderTemplate", (RenderFragment)RenderHeader);
        builder.AddAttribute(6, "BodyTemplate", (RenderFragment)RenderBody);
        builder.AddAttribute(7, "FooterTemplate", (RenderFragment)RenderFooter);
        // Captures the rendered HxModal instance into _modal, which Show and HandleCloseClick
        // need.
        builder.AddComponentReferenceCapture(8, reference => _modal = (HxModal)reference);
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "h5");
        builder.AddAttribute(1, "class", "mb-0");
        builder.AddContent(2, Title);
        builder.CloseElement();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        if (ApprovePendingChangeModel == null)
        {
            return;
        }

        builder.OpenComponent<EditForm>(0);
        // The form is given an explicit EditContext rather than a Model, so the context rebuilt in
        // LoadData is the one validated and bound.
        builder.AddComponentParameter(1, "Id", "ContactForm");
        builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
        builder.AddComponentParameter(3, "EditContext", EditContext);
        // The EditContext argument is ignored; the tab panel reads the component's own fields.
        builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => RenderTabPanel));
        builder.CloseComponent();
    }

    private void RenderTabPanel(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxTabPanel>(0);
        builder.AddComponentParameter(1, "NavVariant", NavVariant.Underline);
        // Only the active tab is rendered, and the single "details" tab matches the initial value
        // of _persistentTabId.
        builder.AddComponentParameter(2, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
        builder.AddComponentParameter(3, "InitialActiveTabId", _persistentTabId);
        builder.AddComponentParameter(4, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, (string tabId) =>
        {
            _persistentTabId = tabId;
        }));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenComponent<HxTab>(0);
            tabs.AddComponentParameter(1, "Title", "Details");
            tabs.AddComponentParameter(2, "Id", "details");
            tabs.AddAttribute(3, "Content", (RenderFragment)RenderDetailsTab);
            tabs.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderDetailsTab(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        // Bootstrap shows .invalid-feedback only after a sibling marked .is-invalid, so the empty
        // is-invalid div makes the messages visible.
        if (_additionalErrors != null && _additionalErrors.Count > 0)
        {
            builder.OpenElement(1, "div");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "is-invalid");
            builder.CloseElement();
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "invalid-feedback");
            foreach (var error in _additionalErrors)
            {
                // Reusing sequence numbers 6 and 7 inside the loop is fine here because each
                // message is plain text with no element state to preserve.
                builder.OpenElement(6, "div");
                builder.AddContent(7, error);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "row gy-2");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "col-12");
        builder.OpenComponent<HxSelect<string, Shared.Models.Generic.DropdownItem>>(12);
        builder.AddComponentParameter(13, "Label", "Points to Award");
        builder.AddComponentParameter(14, "LabelCssClass", "small text-muted");
        builder.AddComponentParameter(15, "Data", _pointItems);
        builder.AddComponentParameter(16, "TextSelector", new Func<Shared.Models.Generic.DropdownItem, string>(p => p.Name));
        builder.AddComponentParameter(17, "ValueSelector", new Func<Shared.Models.Generic.DropdownItem, string>(p => p.Value));
        // Keeps the options in the order the award amount service returned them.
        builder.AddComponentParameter(18, "AutoSort", false);
        builder.AddComponentParameter(19, "ValidationMessageMode", ValidationMessageMode.Regular);
        // Value, ValueChanged and ValueExpression together form a two-way binding to Points. The
        // expression lets validation messages for Points appear under this select.
        builder.AddComponentParameter(20, "Value", ApprovePendingChangeModel.Points);
        builder.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
        {
            ApprovePendingChangeModel.Points = value;
        }));
        builder.AddComponentParameter(22, "ValueExpression", (Expression<Func<string>>)(() => ApprovePendingChangeModel.Points));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-100");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "float: right;");

        builder.OpenComponent<HxButton>(4);
        builder.AddComponentParameter(5, "CssClass", "me-1");
        builder.AddComponentParameter(6, "Color", ThemeColor.Secondary);
        builder.AddComponentParameter(7, "Text", "Close");
        builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
        builder.CloseComponent();

        builder.OpenComponent<HxButton>(9);
        builder.AddComponentParameter(10, "Color", ThemeColor.Primary);
        builder.AddComponentParameter(11, "Text", "Approve");
        // Disables Approve while a request is in progress, which blocks repeated clicks.
        builder.AddComponentParameter(12, "Enabled", !_saving);
        builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Nested so that the class-level attribute can name a render mode with prerendering switched
    /// off.
    /// </summary>
    private sealed class WebAssemblyWithoutPrerenderAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }

}
