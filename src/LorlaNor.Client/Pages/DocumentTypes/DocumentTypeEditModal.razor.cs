/*
 * A Blazor component that shows an offcanvas panel for adding, editing and deleting a document
 * type, with its whole render tree built in code. A parent calls AddEdit with an optional id.
 * LoadData fetches the model, or makes a blank one, and rebuilds the EditContext before the panel
 * opens. Save validates the form and then calls OnValidSubmit, which calls Add or Update depending
 * on whether the model has an Id. Errors returned by the server land in the EditContext or in
 * _additionalErrors, and closing hides the panel and raises ModalClosed.
 */
using System.Linq.Expressions;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.DocumentTypes;
using LorlaNor.Shared.Models.DocumentTypes;
using LorlaNor.Shared.Models.Generic;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace LorlaNor.Client.Pages.DocumentTypes;

[Authorize]
[Layout(typeof(Layouts.MainLayout))]
[DocumentTypeEditModal.WebAssemblyWithoutPrerendering]
public class DocumentTypeEditModal : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private DocumentTypeService DocumentTypeService { get; set; } = null!;
    [Inject] protected IHxMessageBoxService MessageBox { get; set; } = null!;
    [Parameter] public EventCallback ModalClosed { get; set; }
    
    /// <summary>
    /// LoadData replaces this object outright, so EditContext must be rebuilt alongside it or the
    /// form would validate a stale instance.
    /// </summary>
    private DocumentTypeEditModel DocumentTypeEditModel { get; set; } = new DocumentTypeEditModel();
    private List<DropdownItem> PlaceholderDropdownItems { get; set; } = new List<DropdownItem>()
    {
        new DropdownItem() { Name = "Placeholder", Value = "Placeholder"}
    };
        
    private string DropdownPlaceholder = "Placeholder";

    /// <summary>
    /// Keeps the active tab across renders: ActiveTabIdChanged writes it and the tab panel reads it
    /// back as its initial tab.
    /// </summary>
    private string _persistentTabId = "details";
    /// <summary>
    /// Holds server errors that are not tied to a field. Save, AddEdit and Delete clear it before
    /// they start, and a failed request replaces it.
    /// </summary>
    private List<string> _additionalErrors = new List<string>();

    private string Title => IsNew ? "Add Document Type" : "Edit Document Type";
    /// <summary>
    /// A null Id means the record has not been saved yet, for example the blank model made by
    /// LoadData(null). That decides the title, the Add-or-Update choice and the Cancel/Close text.
    /// </summary>
    private bool IsNew => DocumentTypeEditModel?.Id == null;
        
    /// <summary>
    /// Disables the Save button while the Add or Update request is running.
    /// </summary>
    private bool _saving;
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it is null until the first render has
    /// finished.
    /// </summary>
    private HxOffcanvas? _addEditDocumentTypeModal;

    /// <summary>
    /// SaveAndClose sets this to true, and ShouldISubmit sets it from entersubmit.
    /// </summary>
    public bool shouldsubmit { get; set; }
    public bool entersubmit { get; set; }

    /// <summary>
    /// Assigned in OnInitializedAsync and in LoadData, and always wraps the current
    /// DocumentTypeEditModel.
    /// </summary>
    private EditContext EditContext { get; set; } = null!;

    /// <summary>
    /// Gives the first render a blank model and context to bind to before any record is loaded.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        DocumentTypeEditModel = new DocumentTypeEditModel();
        EditContext = new EditContext(DocumentTypeEditModel);
    }
    
    /// <summary>
    /// Runs from SaveAndClose and also from the EditForm's own valid submit, such as pressing Enter
    /// in a field; only the first of these closes the panel.
    /// </summary>
    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();
                
        var response = IsNew
            ? await DocumentTypeService.Add(DocumentTypeEditModel)
            : await DocumentTypeService.Update(DocumentTypeEditModel);

        if (response.HttpResponseMessage.IsSuccessStatusCode)
        {
            // On success the response data is passed as an id and reloaded, so a newly added
            // record gets its Id and the title switches to "Edit Document Type".
            await LoadData(response.Data);
        }
        else
        {
            // Writes field-level server messages into the current EditContext and returns the
            // remaining ones for display above the form.
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
        }
        
        _saving = false;
    }

    /// <summary>
    /// The Save button sits in the footer, outside the EditForm, so validation is run by hand here
    /// rather than by a form submit.
    /// </summary>
    private async Task SaveAndClose()
    {
        if (EditContext is null) return;
        if (EditContext.Validate())
        {
            shouldsubmit = true;
                    
            // After a successful save, LoadData has already swapped in a fresh EditContext with no
            // messages. After a failure, the old context still holds the server's field errors,
            // which keep the panel open.
            await OnValidSubmit();
                    
            // The panel closes only when the save produced no extra or field errors; otherwise it
            // stays open to show them.
            if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    /// <summary>
    /// A null id, or a lookup that returns null, both give a blank model. The new EditContext
    /// discards earlier validation messages, and StateHasChanged is needed because a parent's call
    /// does not re-render this component by itself.
    /// </summary>
    protected async Task LoadData(string? id = null)
    {
        DocumentTypeEditModel = id is not null 
            ? await DocumentTypeService.GetById(id) ?? new DocumentTypeEditModel()
            : new DocumentTypeEditModel();

        EditContext = new EditContext(DocumentTypeEditModel);
                
        StateHasChanged();
    }

    /// <summary>
    /// Returns early if called before the offcanvas has rendered. The data is loaded before
    /// ShowAsync, so the panel opens already filled.
    /// </summary>
    public async Task AddEdit(string? id = null)
    {
        _saving = false;
            
        if (_addEditDocumentTypeModal is null) return;

        _additionalErrors.Clear();
            
        await LoadData(id);
        await _addEditDocumentTypeModal.ShowAsync();
    }

    /// <summary>
    /// Sets entersubmit when a key event reports the Enter key.
    /// </summary>
    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    /// <summary>
    /// Sets shouldsubmit to the inverse of entersubmit and then resets entersubmit, so one Enter
    /// press affects only the next check.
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
    
    private async Task Delete()
    {
        _additionalErrors.Clear();
        
        if (await MessageBox.ConfirmAsync("Delete Document Type",
            $"Are you sure you want to delete document type {DocumentTypeEditModel.Name}?"))
        {
            // The Delete button is rendered only when Id is not blank, so Id is set whenever this
            // runs from that button.
            var response = await DocumentTypeService.Delete(DocumentTypeEditModel.Id!);
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                // On a failed delete the panel stays open and shows the errors returned with the
                // response.
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }

    private async Task HandleCloseClick()
    {
        if (_addEditDocumentTypeModal is null) return;

        // Hides the panel first, then tells the parent, which can refresh its list.
        await _addEditDocumentTypeModal.HideAsync();
        await ModalClosed.InvokeAsync();
    }

    /// <summary>
    /// Sequence numbers are fixed literals shared with the helper render methods, so each number
    /// marks one position in the tree; keep them unique and stable when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxOffcanvas>(0);
        builder.AddComponentParameter(1, "Size", OffcanvasSize.Large);
        // Passes the parent's callback straight through, so a close started by the offcanvas
        // itself also notifies the parent.
        builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
        builder.AddComponentParameter(3, "ShowCloseButton", false);
        // With a static backdrop and no close button, clicking the backdrop does not close the
        // panel; the footer buttons close it.
        builder.AddComponentParameter(4, "Backdrop", OffcanvasBackdrop.Static);
        builder.AddAttribute(5, "HeaderTemplate", (RenderFragment)RenderHeader);
        builder.AddAttribute(9, "BodyTemplate", (RenderFragment)RenderBody);
        builder.AddAttribute(54, "FooterTemplate", (RenderFragment)RenderFooter);
        builder.AddComponentReferenceCapture(77, reference => _addEditDocumentTypeModal = (HxOffcanvas)reference);
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(6, "h5");
        builder.AddAttribute(7, "class", "mb-0");
        builder.AddContent(8, Title);
        builder.CloseElement();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        // The form is left out until the offcanvas reference exists.
        if (_addEditDocumentTypeModal is null) return;

        builder.OpenComponent<EditForm>(10);
        builder.AddComponentParameter(11, "Id", "DocumentTypeForm");
        builder.AddComponentParameter(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
        builder.AddComponentParameter(13, "EditContext", EditContext);
        // The context argument is ignored; the tabs bind through the EditContext field.
        builder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(context => RenderTabs));
        builder.CloseComponent();
    }

    private void RenderTabs(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxTabPanel>(15);
        builder.AddComponentParameter(16, "NavVariant", NavVariant.Underline);
        // Only the active tab's content is rendered, so inactive tabs add nothing to the tree.
        builder.AddComponentParameter(17, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
        builder.AddComponentParameter(18, "InitialActiveTabId", _persistentTabId);
        builder.AddComponentParameter(19, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, (string tabId) =>
        {
            _persistentTabId = tabId;
        }));
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenComponent<HxTab>(21);
            tabs.AddComponentParameter(22, "Title", "Details");
            tabs.AddComponentParameter(23, "Id", "details");
            tabs.AddAttribute(24, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<HxCard>(25);
                content.AddAttribute(26, "BodyTemplate", (RenderFragment)RenderDetails);
                content.CloseComponent();
            }));
            tabs.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderDetails(RenderTreeBuilder builder)
    {
        // Turns on data-annotation validation for the model's fields inside the EditForm.
        builder.OpenComponent<DataAnnotationsValidator>(27);
        builder.CloseComponent();

        if (_additionalErrors != null && _additionalErrors.Count > 0)
        {
            builder.OpenElement(28, "div");
            // The empty element carrying is-invalid lets Bootstrap's sibling rule show the
            // invalid-feedback block that follows it.
            builder.AddMarkupContent(29, "<div class=\"is-invalid\"></div>");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "invalid-feedback");
            // Each message gets its own div, so several server errors stack line by line.
            foreach (var error in _additionalErrors)
            {
                builder.OpenElement(32, "div");
                builder.AddContent(33, error);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "class", "row gy-2");

        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "col-12");
        builder.OpenComponent<HxInputText>(38);
        builder.AddComponentParameter(39, "Label", "Name");
        builder.AddComponentParameter(40, "LabelCssClass", "small text-muted");
        builder.AddComponentParameter(41, "ValidationMessageMode", ValidationMessageMode.Regular);
        builder.AddComponentParameter(42, "Value", DocumentTypeEditModel.Name);
        // Binding is done by hand: ValueChanged writes the model, and ValueExpression identifies
        // the field so its validation messages appear under this input.
        builder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) =>
        {
            DocumentTypeEditModel.Name = value;
        }));
        builder.AddComponentParameter(44, "ValueExpression", (Expression<Func<string>>)(() => DocumentTypeEditModel.Name));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "col-3");
        builder.OpenComponent<HxSwitch>(48);
        builder.AddComponentParameter(49, "Label", "Active");
        builder.AddComponentParameter(50, "LabelCssClass", "small text-muted");
        builder.AddComponentParameter(51, "Value", DocumentTypeEditModel.IsActive);
        builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
        {
            DocumentTypeEditModel.IsActive = value;
        }));
        builder.AddComponentParameter(53, "ValueExpression", (Expression<Func<bool>>)(() => DocumentTypeEditModel.IsActive));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void RenderFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(55, "div");
        builder.AddAttribute(56, "class", "w-100");

        // Delete appears only for a stored record.
        if (!string.IsNullOrWhiteSpace(DocumentTypeEditModel.Id))
        {
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "style", "float: left;");
            builder.OpenComponent<HxButton>(59);
            builder.AddComponentParameter(60, "Text", "Delete");
            builder.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Delete));
            builder.AddComponentParameter(62, "Color", ThemeColor.Danger);
            builder.AddComponentParameter(63, "Outline", true);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "style", "float: right;");

        builder.OpenComponent<HxButton>(66);
        builder.AddComponentParameter(67, "CssClass", "me-1");
        builder.AddComponentParameter(68, "Color", ThemeColor.Secondary);
        // A new record offers "Cancel" and an existing one "Close"; both run HandleCloseClick.
        builder.AddComponentParameter(69, "Text", IsNew ? "Cancel" : "Close");
        builder.AddComponentParameter(70, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
        builder.CloseComponent();

        builder.OpenComponent<HxButton>(72);
        builder.AddComponentParameter(73, "Color", ThemeColor.Primary);
        builder.AddComponentParameter(74, "Text", "Save");
        // Prevents a second save while one request is still running.
        builder.AddComponentParameter(75, "Enabled", !_saving);
        builder.AddComponentParameter(76, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Render-mode attribute used on this class to choose interactive WebAssembly with prerendering
    /// turned off.
    /// </summary>
    private sealed class WebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
