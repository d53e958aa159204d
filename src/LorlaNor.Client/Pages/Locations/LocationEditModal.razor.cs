/*
 * Shows an offcanvas panel for adding, editing and deleting a location, built in code through
 * BuildRenderTree. A parent calls AddEdit after the first render; it loads the record through
 * LocationService, or starts a blank model, builds a fresh EditContext and opens the panel. Save
 * runs SaveAndClose: client validation first, then OnValidSubmit calls Add or Update, reloads the
 * saved record by the returned id, or collects server errors. The panel hides only when no errors
 * remain. Changing the country swaps State between remembered US and Canadian values, and the
 * selector shown depends on Country.
 */
using System.Linq.Expressions;
using LorlaNor.Client.Components.Generic.Selectors;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Shared.Constants.Generic;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Locations;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Locations;

[Authorize]
[Layout(typeof(MainLayout))]
[LocationEditModal.NoPrerenderWebAssemblyRenderMode]
public class LocationEditModal : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    [Inject] private LocationService LocationService { get; set; }

    [Inject] protected IHxMessageBoxService MessageBox { get; set; }

    /// <summary>
    /// Gives EditContext a model from the start; RenderBody still renders nothing until the
    /// offcanvas reference exists.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        LocationEditModel = new LocationEditModel();
        EditContext = new EditContext(LocationEditModel);
    }

    /// <summary>
    /// Disables the Save button while OnValidSubmit is running.
    /// </summary>
    bool _saving;
    /// <summary>
    /// Errors not tied to a single field, listed above the fields; cleared when the panel opens and
    /// at each save or delete, then replaced by the list from the server.
    /// </summary>
    List<string> _additionalErrors = new();

    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it is null until the first render;
    /// AddEdit and HandleCloseClick do nothing while it is null.
    /// </summary>
    HxOffcanvas _addEditLocationModal;

    /// <summary>
    /// Passed to the offcanvas OnClosed, so the parent is notified whenever the panel hides,
    /// including after a save or a delete.
    /// </summary>
    [Parameter] public EventCallback ModalClosed { get; set; }

    private string Title => IsNew ? "Add Location" : "Edit Location";
    /// <summary>
    /// A null Id means add: it picks the title, the Cancel or Close label, and Add or Update on
    /// save.
    /// </summary>
    private bool IsNew => LocationEditModel?.Id == null;

    #region From Module Componenet

    /// <summary>
    /// Set by ShouldISubmit and SaveAndClose; entersubmit is set by PreventSubmit when Enter is
    /// pressed.
    /// </summary>
    public bool shouldsubmit { get; set; }
    public bool entersubmit { get; set; }

    /// <summary>
    /// Runs one save request and then updates the model and the error list to match the result.
    /// </summary>
    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();

        // A blank model from AddEdit() has a null Id and goes to Add; a model loaded with
        // AddEdit("x") has an Id and goes to Update.
        ApiResponse<string> apiResponse = IsNew
            ? await LocationService.Add(LocationEditModel)
            : await LocationService.Update(LocationEditModel);

        if (apiResponse.HttpResponseMessage.IsSuccessStatusCode)
        {
            // The pending change id is read from the current model before LoadData replaces it, so
            // it carries over to the reloaded record.
            await LoadData(apiResponse.Data, LocationEditModel.PendingChangeId);
        }
        else
        {
            // The helper receives the EditContext and the response, and its returned list becomes
            // the general errors shown above the fields.
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, apiResponse);
        }

        _saving = false;
    }

    /// <summary>
    /// Handler for the Save button: validate, submit, and close only on full success.
    /// </summary>
    private async Task SaveAndClose()
    {
        if (EditContext == null)
        {
            return;
        }

        // Data-annotation rules must pass before any request is sent.
        if (EditContext.Validate())
        {
            shouldsubmit = true;
            await OnValidSubmit();
            // By this point the EditContext may be the new one built by LoadData. The panel closes
            // only when the general error list is null or empty and that context holds no
            // messages.
            if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    /// <summary>
    /// Replaces the model and the EditContext together. A null id yields a blank model for adding.
    /// </summary>
    protected async Task LoadData(string? id = null, string? pendingChangeId = null)
    {
        // If GetById returns null, a blank model is used, so the panel falls back to add mode.
        LocationEditModel = id != null
            ? await LocationService.GetById(id, pendingChangeId) ?? new LocationEditModel()
            : new LocationEditModel();

        // Set even on a blank model, so the next save carries the pending change id.
        LocationEditModel.PendingChangeId = pendingChangeId;
        // An EditContext is tied to one model instance; without a new one, validation and bindings
        // would still track the replaced model.
        EditContext = new EditContext(LocationEditModel);

        // Re-renders so the form and title reflect the newly loaded model.
        StateHasChanged();
    }

    #endregion

    /// <summary>
    /// Public entry point: a null id opens an empty form for adding, otherwise that record is
    /// loaded for editing.
    /// </summary>
    public async Task AddEdit(string? id = null, string? pendingChangeId = null)
    {
        _saving = false;
        if (_addEditLocationModal is null)
        {
            return;
        }

        _additionalErrors.Clear();
        await LoadData(id, pendingChangeId);
        // Shown only after the data has loaded, so the panel opens with its fields already filled.
        await _addEditLocationModal.ShowAsync();
    }

    /// <summary>
    /// Remembers the active tab across re-renders. ActiveTabIdChanged updates it and it is passed
    /// back as InitialActiveTabId.
    /// </summary>
    private string _persistentTabId = "details";

    /// <summary>
    /// Records only the Enter key; other keys leave entersubmit as it was.
    /// </summary>
    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    /// <summary>
    /// If Enter was pressed since the last call, shouldsubmit becomes false, otherwise true.
    /// entersubmit is then reset, so one Enter press affects only one call.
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
    /// Asks for confirmation first. A declined prompt sends no request and leaves the panel open.
    /// </summary>
    private async Task Delete()
    {
        _additionalErrors.Clear();

        if (await MessageBox.ConfirmAsync("Delete Location", "Are you sure you want to delete this location?"))
        {
            var response = await LocationService.Delete(LocationEditModel.Id);

            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                // On failure the panel stays open and shows the errors returned with the response.
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }

    /// <summary>
    /// Hiding the offcanvas leads to its OnClosed, which is wired to ModalClosed in
    /// BuildRenderTree.
    /// </summary>
    private async Task HandleCloseClick()
    {
        if (_addEditLocationModal is null)
        {
            return;
        }

        await _addEditLocationModal.HideAsync();
    }

    private LocationEditModel LocationEditModel { get; set; } = new();
    private EditContext EditContext { get; set; }
    /// <summary>
    /// A separate instance from the one rendered for Canada, used only for its Data list to test
    /// whether State holds a province value.
    /// </summary>
    private ProvinceSelector ProvinceSelector { get; set; } = new ProvinceSelector();

    /// <summary>
    /// Sets Country, then swaps State. Example: State holds province P and the user picks US, so
    /// OldProvinceName becomes P and State takes OldStateName (null the first time). Picking CA
    /// again while State holds a US value S stores S in OldStateName and restores P. For any other
    /// country, State is left unchanged.
    /// </summary>
    private async Task UpdateCountry(Country? country)
    {
        LocationEditModel.Country = country;

        // A null State also takes this branch, so null is stored as the remembered province.
        if ((ProvinceSelector.Data.Any(m => m.Value == LocationEditModel.State) || LocationEditModel.State is null)
            && LocationEditModel.Country is Country.US)
        {
            OldProvinceName = LocationEditModel.State;
            LocationEditModel.State = OldStateName;
        }
        else if ((!ProvinceSelector.Data.Any(m => m.Value == LocationEditModel.State) || LocationEditModel.State is null)
                 && LocationEditModel.Country is Country.CA)
        {
            OldStateName = LocationEditModel.State;
            LocationEditModel.State = OldProvinceName;
        }

        StateHasChanged();
    }

    /// <summary>
    /// The last US value and the last Canadian value of State; both start null.
    /// </summary>
    private string OldStateName { get; set; }
    private string OldProvinceName { get; set; }

    /// <summary>
    /// Static backdrop and no close button leave the footer buttons, a successful save and a
    /// successful delete as the ways this code hides the panel.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxOffcanvas>(0);
        builder.AddComponentParameter(1, "Size", OffcanvasSize.Large);
        builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
        builder.AddComponentParameter(3, "ShowCloseButton", false);
        builder.AddComponentParameter(4, "Backdrop", OffcanvasBackdrop.Static);
        builder.AddAttribute(5, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenElement(0, "h5");
            header.AddAttribute(1, "class", "mb-0");
            header.AddContent(2, Title);
            header.CloseElement();
        }));
        builder.AddAttribute(6, "BodyTemplate", new RenderFragment(RenderBody));
        builder.AddAttribute(7, "FooterTemplate", new RenderFragment(RenderFooter));
        // Stores the rendered offcanvas so AddEdit and HandleCloseClick can call ShowAsync and
        // HideAsync on it.
        builder.AddComponentReferenceCapture(8, component => _addEditLocationModal = (HxOffcanvas)component);
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder builder)
    {
        if (_addEditLocationModal is null)
        {
            return;
        }

        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "Id", "ItemForm");
        builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
        builder.AddComponentParameter(3, "EditContext", EditContext);
        // The context argument is ignored; RenderTabs uses the EditContext field, which is the
        // same one passed to the form.
        builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => RenderTabs));
        builder.CloseComponent();
    }

    private void RenderTabs(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxTabPanel>(0);
        builder.AddComponentParameter(1, "NavVariant", NavVariant.Underline);
        // Only the active tab's content is rendered; the Details tab is the only tab.
        builder.AddComponentParameter(2, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
        builder.AddComponentParameter(3, "InitialActiveTabId", _persistentTabId);
        builder.AddComponentParameter(4, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, tabId => _persistentTabId = tabId));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenComponent<HxTab>(0);
            tabs.AddComponentParameter(1, "Title", "Details");
            tabs.AddComponentParameter(2, "Id", "details");
            tabs.AddAttribute(3, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<HxCard>(0);
                content.AddAttribute(1, "BodyTemplate", new RenderFragment(RenderDetails));
                content.CloseComponent();
            }));
            tabs.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the validator, the general error list and the address fields in a Bootstrap row
    /// grid.
    /// </summary>
    private void RenderDetails(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        if (_additionalErrors != null && _additionalErrors.Count > 0)
        {
            builder.OpenElement(1, "div");
            // Bootstrap keeps invalid-feedback hidden unless a preceding sibling has is-invalid,
            // so this empty element makes the error list visible.
            builder.AddMarkupContent(2, "<div class=\"is-invalid\"></div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "invalid-feedback");
            foreach (var error in _additionalErrors)
            {
                builder.OpenElement(5, "div");
                builder.AddContent(6, error);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row gy-2");

        // RenderTextInput wraps each field in its own region, so its inner sequence numbers 0 to 8
        // never collide with those here.
        RenderTextInput(builder, 9, "col-12", "Name", LocationEditModel.Name,
            value => LocationEditModel.Name = value, () => LocationEditModel.Name);

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "col-12 col-sm-4");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "hx-form-group position-relative");
        builder.AddMarkupContent(14, "<label class=\"form-label small text-muted\">Phone Number</label>");
        builder.OpenComponent<TelerikMaskedTextBox>(15);
        builder.AddComponentParameter(16, "Mask", "(999) 000-0000");
        builder.AddComponentParameter(17, "Class", "w-100");
        builder.AddComponentParameter(18, "Value", LocationEditModel.Phone);
        builder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LocationEditModel.Phone = value));
        builder.AddComponentParameter(20, "ValueExpression", (Expression<Func<string>>)(() => LocationEditModel.Phone));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        // Empty column that pushes the next fields onto a new line beside the short phone field.
        builder.AddMarkupContent(21, "<div class=\"col-sm-8\"></div>");

        RenderTextInput(builder, 22, "col-lg-6", "Address", LocationEditModel.Address,
            value => LocationEditModel.Address = value, () => LocationEditModel.Address);
        RenderTextInput(builder, 23, "col-lg-6", "Address Line 2", LocationEditModel.Address2,
            value => LocationEditModel.Address2 = value, () => LocationEditModel.Address2);

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "col-lg-6");
        builder.OpenComponent<HxSelect<Country?, DropdownItem<Country>>>(26);
        builder.AddComponentParameter(27, "Label", "Country");
        builder.AddComponentParameter(28, "LabelCssClass", "small text-muted");
        builder.AddComponentParameter(29, "Data", Countries.CountriesList);
        builder.AddComponentParameter(30, "TextSelector", (Func<DropdownItem<Country>, string>)(p => p.Name));
        builder.AddComponentParameter(31, "ValueSelector", (Func<DropdownItem<Country>, Country?>)(p => p.Value));
        builder.AddComponentParameter(32, "AutoSort", false);
        builder.AddComponentParameter(33, "ValidationMessageMode", ValidationMessageMode.Regular);
        builder.AddComponentParameter(34, "Value", LocationEditModel.Country);
        builder.AddComponentParameter(35, "ValueExpression", (Expression<Func<Country?>>)(() => LocationEditModel.Country));
        // Country changes go through UpdateCountry so State can be swapped, rather than being set
        // directly.
        builder.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<Country?>(this, UpdateCountry));
        // Allows an empty country; NullDataText appears while the list data is null.
        builder.AddComponentParameter(37, "Nullable", true);
        builder.AddComponentParameter(38, "NullDataText", "Loading...");
        builder.CloseComponent();
        builder.CloseElement();

        RenderTextInput(builder, 39, "col-lg-6", "City", LocationEditModel.City,
            value => LocationEditModel.City = value, () => LocationEditModel.City);

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "col-lg-6");
        // Only Canada gets the province selector; every other country, including none, gets the
        // state selector. Both bind to the same State property.
        if (LocationEditModel.Country is Country.CA)
        {
            builder.OpenComponent<ProvinceSelector>(42);
            builder.AddComponentParameter(43, "CurrentlySelectedProvince", LocationEditModel.State);
            builder.AddComponentParameter(44, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddComponentParameter(45, "Value", LocationEditModel.State);
            builder.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LocationEditModel.State = value));
            builder.AddComponentParameter(47, "ValueExpression", (Expression<Func<string>>)(() => LocationEditModel.State));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<StateSelector>(48);
            builder.AddComponentParameter(49, "CurrentlySelectedState", LocationEditModel.State);
            builder.AddComponentParameter(50, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddComponentParameter(51, "Value", LocationEditModel.State);
            builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LocationEditModel.State = value));
            builder.AddComponentParameter(53, "ValueExpression", (Expression<Func<string>>)(() => LocationEditModel.State));
            builder.CloseComponent();
        }
        builder.CloseElement();

        RenderTextInput(builder, 54, "col-lg-3", "Zip", LocationEditModel.Zip,
            value => LocationEditModel.Zip = value, () => LocationEditModel.Zip);
        // Filler column that completes the row next to Zip.
        builder.AddMarkupContent(55, "<div class=\"col-lg-3\"></div>");

        builder.CloseElement();
    }

    /// <summary>
    /// Renders one labelled HxInputText bound through the given setter and expression, which also
    /// ties its validation messages to that property.
    /// </summary>
    private void RenderTextInput(RenderTreeBuilder builder, int sequence, string cssClass, string label, string value,
        Action<string> setValue, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", cssClass);
        builder.OpenComponent<HxInputText>(2);
        builder.AddComponentParameter(3, "Label", label);
        builder.AddComponentParameter(4, "LabelCssClass", "small text-muted");
        builder.AddComponentParameter(5, "ValidationMessageMode", ValidationMessageMode.Regular);
        builder.AddComponentParameter(6, "Value", value);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddComponentParameter(8, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Save is disabled while _saving is true. The secondary button reads Cancel for a new record
    /// and Close for an existing one.
    /// </summary>
    private void RenderFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-100");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "float: right;");

        builder.OpenComponent<HxButton>(4);
        builder.AddComponentParameter(5, "CssClass", "me-1");
        builder.AddComponentParameter(6, "Color", ThemeColor.Secondary);
        builder.AddComponentParameter(7, "Text", IsNew ? "Cancel" : "Close");
        builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
        builder.CloseComponent();

        builder.OpenComponent<HxButton>(9);
        builder.AddComponentParameter(10, "Color", ThemeColor.Primary);
        builder.AddComponentParameter(11, "Text", "Save");
        builder.AddComponentParameter(12, "Enabled", !_saving);
        builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    private sealed class NoPrerenderWebAssemblyRenderModeAttribute : RenderModeAttribute
    {
        /// <summary>
        /// Runs the component in the browser through WebAssembly, with no server-side prerender
        /// pass.
        /// </summary>
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
