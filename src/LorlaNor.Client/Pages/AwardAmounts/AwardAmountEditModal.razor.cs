/*
 * Renders an offcanvas panel, built in code rather than markup, for adding, editing and deleting
 * one award amount. A parent calls AddEdit with an id or none. LoadData then fetches that record,
 * or makes a blank one, and rebuilds the EditContext before the panel is shown. Save validates on
 * the client first, then OnValidSubmit sends Add or Update depending on whether the model has an
 * Id, and reloads the model from the returned data on success. HandleCloseClick hides the panel
 * and raises ModalClosed, and the offcanvas's own OnClosed is wired to the same callback. The
 * panel reference is captured on the first render, so AddEdit does nothing until the component has
 * rendered once.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services;
using LorlaNor.Client.Services.Api.AwardAmounts;
using LorlaNor.Shared.Models.AwardAmounts;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.AwardAmounts;

[Authorize]
[Layout(typeof(Layouts.MainLayout))]
[AwardAmountEditModal.WebAssemblyWithoutPrerender]
public class AwardAmountEditModal : ComponentBase
{
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private AwardAmountService AwardAmountService { get; set; }

    [Inject]
    protected IHxMessageBoxService MessageBox { get; set; }

    [Parameter]
    public EventCallback ModalClosed { get; set; }

    /// <summary>
    /// It starts as a blank model so IsNew, Title and the footer have something to read before
    /// initialization runs.
    /// </summary>
    private AwardAmountEditModel AwardAmountEditModel { get; set; } = new();
    private bool _saving;
    private string Title => IsNew ? "Add Award Amount" : "Edit Award Amount";
    /// <summary>
    /// This is fed back as InitialActiveTabId on every render, so the tab the user picked survives
    /// re-renders.
    /// </summary>
    private string _persistentTabId = "details";

    /// <summary>
    /// It stays null until the first render captures it at sequence 28, and AddEdit,
    /// HandleCloseClick and the body template all check it.
    /// </summary>
    private HxOffcanvas? _addEditAwardAmountModal;
    /// <summary>
    /// A null Id means the record has not been stored yet, and both the Add/Update choice and the
    /// Title follow it.
    /// </summary>
    private bool IsNew => AwardAmountEditModel?.Id == null;
    private List<string> _additionalErrors = new List<string>();
    public bool shouldsubmit { get; set; }
    public bool entersubmit { get; set; }
    private EditContext EditContext { get; set; }

    /// <summary>
    /// This gives the form a valid context before any AddEdit call loads a real record.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        AwardAmountEditModel = new AwardAmountEditModel();
        EditContext = new EditContext(AwardAmountEditModel);
    }

    private async Task OnValidSubmit()
    {
        // While this is set, the Save button is disabled, because BuildFooter passes Enabled =
        // !_saving.
        _saving       = true;
        _additionalErrors.Clear();
        var response = IsNew ? await AwardAmountService.Add(AwardAmountEditModel) : await AwardAmountService.Update(AwardAmountEditModel);

        if (response.HttpResponseMessage.IsSuccessStatusCode)
        {
            // Data is passed as an id and fetched again. After an add, the reloaded model has its
            // Id, so IsNew turns false, the title reads Edit and Delete appears.
            await LoadData(response.Data);
        }
        else
        {
            // The server's field errors are mapped onto the EditContext; whatever comes back here
            // is listed above the form, and SaveAndClose treats a non-empty list or a field error as a failed save.
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
        }
        _saving = false;
    }

    /// <summary>
    /// This is the Save button's path, and unlike the form's own submit it can close the panel.
    /// </summary>
    private async Task SaveAndClose()
    {
        if (EditContext != null)
        {
            // Validate runs the DataAnnotations rules through the validator rendered in
            // BuildDetails. If it fails, the messages stay shown and no server call is made.
            if (EditContext.Validate())
            {
                shouldsubmit = true;
                await OnValidSubmit();
                // The panel closes only when the save left no listed errors and no field errors.
                if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
                {
                    await HandleCloseClick();
                }
            }
        }
    }
    
    /// <summary>
    /// A null id, or a GetById that returns null, yields a blank model. A new EditContext is
    /// required because a context is bound to one model instance, and the old one would keep
    /// validating the previous object.
    /// </summary>
    protected async Task LoadData(string? id = null)
    {
        AwardAmountEditModel = id != null ? await AwardAmountService.GetById(id) ?? new AwardAmountEditModel() : new AwardAmountEditModel();
        EditContext = new EditContext(AwardAmountEditModel);
        StateHasChanged();
    }

    /// <summary>
    /// This is the entry point for the parent. Errors from the previous opening are cleared before
    /// the record is loaded and the panel is shown.
    /// </summary>
    public async Task AddEdit(string id = null)
    {
        _saving = false;

        if (_addEditAwardAmountModal == null)
        {
            return;
        }
        _additionalErrors.Clear();
        await LoadData(id);
        await _addEditAwardAmountModal.ShowAsync();
    }

    /// <summary>
    /// This records an Enter key press so that ShouldISubmit can tell keyboard submits apart from
    /// clicks.
    /// </summary>
    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    /// <summary>
    /// It consumes the Enter flag: after an Enter press shouldsubmit becomes false, otherwise true,
    /// and entersubmit is reset so the next check starts clean.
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

    /// <summary>
    /// The confirmation text shows the Amount. The Id is assumed present because the Delete button
    /// is only rendered for a non-blank Id.
    /// </summary>
    private async Task Delete()
    {
        _additionalErrors.Clear();
        var choice = await MessageBox.ConfirmAsync("Delete Award Amount", $"Are you sure you want to delete amount {AwardAmountEditModel.Amount}?");
        if (choice)
        {
            var response = await AwardAmountService.Delete(AwardAmountEditModel.Id!);
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                // On failure the server's listed errors replace the current list and appear above
                // the form, and the panel stays open.
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }

    /// <summary>
    /// The panel is hidden first and the parent is notified afterwards. If the panel was never
    /// rendered, neither step happens.
    /// </summary>
    private async Task HandleCloseClick()
    {
        if (_addEditAwardAmountModal == null)
        {
            return;
        }

        await _addEditAwardAmountModal.HideAsync();
        await ModalClosed.InvokeAsync();
    }

    /// <summary>
    /// Sequence numbers are fixed per position so the diffing stays stable. A static backdrop and
    /// no header close button mean the footer buttons are the way to close the panel.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxOffcanvas>(0);
        builder.AddComponentParameter(1, "Size", OffcanvasSize.Large);
        builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
        builder.AddComponentParameter(3, "ShowCloseButton", false);
        builder.AddComponentParameter(4, "Backdrop", OffcanvasBackdrop.Static);
        builder.AddComponentParameter(5, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenElement(6, "h5");
            header.AddAttribute(7, "class", "mb-0");
            header.AddContent(8, Title);
            header.CloseElement();
        }));
        builder.AddComponentParameter(9, "BodyTemplate", (RenderFragment)(body =>
        {
            // Until the reference is captured, the body renders empty. The StateHasChanged in
            // LoadData later fills it in.
            if (_addEditAwardAmountModal == null)
            {
                return;
            }

            body.OpenComponent<EditForm>(10);
            body.AddComponentParameter(11, "Id", "AwardAmountForm");
            // Submitting the form itself, for example with Enter in a field, runs the same save
            // but never closes the panel.
            body.AddComponentParameter(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            // The form is given the context rather than a model, so it follows the context that
            // LoadData replaces.
            body.AddComponentParameter(13, "EditContext", EditContext);
            body.AddComponentParameter(14, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<HxTabPanel>(15);
                form.AddComponentParameter(16, "NavVariant", NavVariant.Underline);
                // Only the active tab's content is rendered into the tree.
                form.AddComponentParameter(17, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
                form.AddComponentParameter(18, "InitialActiveTabId", _persistentTabId);
                form.AddComponentParameter(19, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, (string tabId) =>
                {
                    _persistentTabId = tabId;
                }));
                form.AddComponentParameter(20, "ChildContent", (RenderFragment)(tabs =>
                {
                    tabs.OpenComponent<HxTab>(21);
                    tabs.AddComponentParameter(22, "Title", "Details");
                    tabs.AddComponentParameter(23, "Id", "details");
                    tabs.AddComponentParameter(24, "Content", (RenderFragment)(tab =>
                    {
                        tab.OpenComponent<HxCard>(25);
                        tab.AddComponentParameter(26, "BodyTemplate", (RenderFragment)BuildDetails);
                        tab.CloseComponent();
                    }));
                    tabs.CloseComponent();
                }));
                form.CloseComponent();
            }));
            body.CloseComponent();
        }));
        builder.AddComponentParameter(27, "FooterTemplate", (RenderFragment)BuildFooter);
        builder.AddComponentReferenceCapture(28, value => _addEditAwardAmountModal = (HxOffcanvas)value);
        builder.CloseComponent();
    }

    private void BuildDetails(RenderTreeBuilder card)
    {
        // Placed inside the EditForm, the validator picks up the cascading EditContext, which lets
        // EditContext.Validate apply the model's annotations.
        card.OpenComponent<DataAnnotationsValidator>(0);
        card.CloseComponent();

        if (_additionalErrors != null && _additionalErrors.Count > 0)
        {
            card.OpenElement(1, "div");
            // The empty is-invalid sibling is what makes Bootstrap display the following
            // invalid-feedback block, which it hides otherwise.
            card.AddMarkupContent(2, "<div class=\"is-invalid\"></div>");
            card.OpenElement(3, "div");
            card.AddAttribute(4, "class", "invalid-feedback");
            // Each error gets its own div. Reusing sequence numbers inside the loop is fine
            // because each iteration opens an identical structure.
            foreach (var error in _additionalErrors)
            {
                card.OpenElement(5, "div");
                card.AddContent(6, error);
                card.CloseElement();
            }
            card.CloseElement();
            card.CloseElement();
        }

        card.OpenElement(7, "div");
        card.AddAttribute(8, "class", "row gy-2");

        card.OpenElement(9, "div");
        card.AddAttribute(10, "class", "col-6");
        card.AddMarkupContent(11, "<label class=\"form-label small text-muted\">Points</label>");
        card.OpenComponent<TelerikNumericTextBox<int>>(12);
        card.AddComponentParameter(13, "Decimals", 0);
        card.AddComponentParameter(14, "Arrows", false);
        card.AddComponentParameter(15, "Class", "text-end");
        card.AddComponentParameter(16, "Value", AwardAmountEditModel.Amount);
        card.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) =>
        {
            AwardAmountEditModel.Amount = value;
        }));
        // ValueExpression lets the numeric box find its field in the EditContext so that
        // field-level validation messages attach to it. Value and ValueChanged handle the two-way
        // binding.
        card.AddComponentParameter(18, "ValueExpression", (Expression<Func<int>>)(() => AwardAmountEditModel.Amount));
        card.CloseComponent();
        card.CloseElement();

        // This empty half-width column fills out the row, so the Active switch wraps onto the next
        // line.
        card.AddMarkupContent(19, "<div class=\"col-6\"></div>");

        card.OpenElement(20, "div");
        card.AddAttribute(21, "class", "col-3");
        card.OpenComponent<HxSwitch>(22);
        card.AddComponentParameter(23, "Label", "Active");
        card.AddComponentParameter(24, "LabelCssClass", "small text-muted");
        card.AddComponentParameter(25, "Value", AwardAmountEditModel.IsActive);
        card.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
        {
            AwardAmountEditModel.IsActive = value;
        }));
        card.AddComponentParameter(27, "ValueExpression", (Expression<Func<bool>>)(() => AwardAmountEditModel.IsActive));
        card.CloseComponent();
        card.CloseElement();

        card.CloseElement();
    }

    private void BuildFooter(RenderTreeBuilder footer)
    {
        footer.OpenElement(0, "div");
        footer.AddAttribute(1, "class", "w-100");

        // Only records with a non-blank Id get a Delete button, which is what lets Delete rely on
        // the Id.
        if (!string.IsNullOrWhiteSpace(AwardAmountEditModel.Id))
        {
            footer.OpenElement(2, "div");
            footer.AddAttribute(3, "style", "float: left;");
            footer.OpenComponent<HxButton>(4);
            footer.AddComponentParameter(5, "Text", "Delete");
            footer.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Delete));
            footer.AddComponentParameter(7, "Color", ThemeColor.Danger);
            footer.AddComponentParameter(8, "Outline", true);
            footer.CloseComponent();
            footer.CloseElement();
        }

        footer.OpenElement(9, "div");
        footer.AddAttribute(10, "style", "float: right;");

        footer.OpenComponent<HxButton>(11);
        footer.AddComponentParameter(12, "CssClass", "me-1");
        footer.AddComponentParameter(13, "Color", ThemeColor.Secondary);
        // A new record shows Cancel and an existing one shows Close, but both call
        // HandleCloseClick without saving.
        footer.AddComponentParameter(14, "Text", IsNew ? "Cancel" : "Close");
        footer.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
        footer.CloseComponent();

        footer.OpenComponent<HxButton>(16);
        footer.AddComponentParameter(17, "Color", ThemeColor.Primary);
        footer.AddComponentParameter(18, "Text", "Save");
        footer.AddComponentParameter(19, "Enabled", !_saving);
        footer.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
        footer.CloseComponent();

        footer.CloseElement();
        footer.CloseElement();
    }

    private sealed class WebAssemblyWithoutPrerenderAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
