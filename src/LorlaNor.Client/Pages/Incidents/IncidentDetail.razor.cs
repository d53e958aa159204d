/*
 * Renders an incident report page as a hand-built render tree and drives its load, save, delete
 * and photo upload steps. When route parameters arrive, OnParametersSetAsync loads the incident
 * through IncidentService or starts an empty model, rebuilds the EditContext around it, and for a
 * new report pre-fills the driver name and birth date from the user's profile. Form inputs are
 * bound through InputField or DateTimePickerField to properties of IncidentEditModel and are
 * enabled only while the model has no Id, so a saved incident is shown read-only. Saving goes
 * through OnValidSubmit, which posts an add or update and then reloads the model by the id the
 * server returns; server validation failures land in the EditContext and _additionalErrors. The
 * upload component posts photos to a fixed endpoint itself, and each successful reply is appended
 * to the model's photo list.
 */
using Agilx.Extensions;
using LorlaNor.Client.Components.Generic;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Services.Api.Incidents;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Incidents;
using LorlaNor.Shared.Models.Users;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Incidents;

/// <summary>
/// Requires an authenticated user and answers both with an id (an existing incident) and without
/// one (a new report). The nested attribute at the end makes the page render interactively in
/// WebAssembly with prerendering off, so the lifecycle methods and their HTTP calls run in the
/// browser.
/// </summary>
[Authorize]
[Layout(typeof(MainLayout))]
[Route("/incident/edit/{Id}")]
[Route("/incident/edit")]
[IncidentDetail.WebAssemblyRenderMode]
public class IncidentDetail : ComponentBase
{
    /// <summary>
    /// Set while OnValidSubmit awaits the server; the Save button binds Enabled to its negation, so
    /// it cannot be clicked again while a request is in flight.
    /// </summary>
    bool _saving;
    /// <summary>
    /// Filled only when the loaded model has no Id, so it stays null while an existing incident is
    /// shown.
    /// </summary>
    UserEditModel? _userProfile;

    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] IncidentService IncidentService { get; set; }
    [Inject] ProfileService ProfileService { get; set; }
    [Inject] protected IHxMessageBoxService MessageBox { get; set; }
    [Inject] IHxMessengerService MessengerService { get; set; }
    /// <summary>
    /// Route segment from /incident/edit/{Id}; it is null on the bare /incident/edit route, which
    /// makes LoadData start a fresh model.
    /// </summary>
    [Parameter] public string Id { get; set; }

    /// <summary>
    /// The one instance that every binding lambda reads and writes. LoadData replaces it, which is
    /// why each assignment is followed by a new EditContext; otherwise validation would keep
    /// tracking the old object.
    /// </summary>
    IncidentEditModel IncidentEditModel { get; set; } = new IncidentEditModel();

    string Title => IsNew ? "Add Incident" : "Edit Incident";

    /// <summary>
    /// A model counts as new until it carries a server Id. This single flag picks the title, the
    /// button set and whether inputs are enabled, so a successful add that reloads a model with its
    /// Id turns the page into the read-only view of the saved record.
    /// </summary>
    bool IsNew
    {
        get
        {
            return IncidentEditModel?.Id == null;
        }
    }

    string DropdownPlaceholder = "Placeholder";

    /// <summary>
    /// Set to true by SaveAndClose and written by ShouldISubmit, together with entersubmit, as a
    /// small Enter-key handshake.
    /// </summary>
    public bool shouldsubmit { get; set; }

    public bool entersubmit { get; set; }

    /// <summary>
    /// Passed to the EditForm and to server-validation processing. It must wrap the current
    /// IncidentEditModel instance, so every place that assigns the model creates a new context
    /// right after.
    /// </summary>
    private Microsoft.AspNetCore.Components.Forms.EditContext EditContext { get; set; }

    /// <summary>
    /// Initial tab for the tab panel; it matches the Id "details" of the only tab rendered.
    /// </summary>
    string _persistentTabId = "details";

    /// <summary>
    /// Messages not tied to one field, from server validation or a failed delete. They are rendered
    /// above the form when non-empty and cleared at the start of each parameter load, save and
    /// delete.
    /// </summary>
    List<string> _additionalErrors = new();

    /// <summary>
    /// Built once per component from the enum's display names. Value is m.Value run through
    /// ToString, which is the string the radio list writes into MedicalProvidedServiceValue, and
    /// the list is ordered by that string rather than by Name.
    /// </summary>
    List<DropdownItem> _medicalOptions = Agilx.Extensions.Enum<MedicalProvidedService>.ToFriendlyListUsingDisplay
        .Select(m => new DropdownItem()
        {
            Value = m.Value.ToString(),
            Name = m.Name
        })
        .OrderBy(m => m.Value)
        .ToList();

    /// <summary>
    /// Gives the EditForm a model and context before anything else runs, because EditForm needs one
    /// of them on its first render, which can happen while OnParametersSetAsync is still awaiting
    /// its load.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        IncidentEditModel = new IncidentEditModel();
        EditContext = new EditContext(IncidentEditModel);
    }

    /// <summary>
    /// Runs on first load and whenever the router supplies parameters again, such as moving from an
    /// edit link to the bare add link. Order matters: errors are cleared, the model is loaded, a
    /// context is built around it, and only then are profile defaults written into that same model;
    /// writing them before the reload would be lost when LoadData replaces the object.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _additionalErrors.Clear();
        await LoadData(Id);
        EditContext = new EditContext(IncidentEditModel);

        if (IncidentEditModel.Id == null)
        {
            _userProfile = await ProfileService.Get();
            // String concatenation treats null as empty, so a missing profile or two null names
            // gives " ", which Trim turns into an empty string; a first name with a null last name
            // yields just the first name, with no trailing space.
            IncidentEditModel.DriverName = (_userProfile?.FirstName + " " + _userProfile?.LastName).Trim();
            // The birth date is copied only when the profile has one; otherwise the model keeps
            // its own value.
            if (_userProfile?.DateBirthdayLocal != null)
            {
                IncidentEditModel.DriverDateOfBirth = _userProfile.DateBirthdayLocal;
            }
        }
    }

    /// <summary>
    /// Called by the EditForm after its validators pass, and directly by SaveAndClose after that
    /// method has validated. Add or Update is chosen by IsNew at call time. On success the model is
    /// reloaded by the id in the response Data, which replaces both model and context and drops any
    /// unsaved local state; on failure ApiResponseHelper applies the server's validation to the
    /// EditContext, and its returned list becomes _additionalErrors.
    /// </summary>
    private async Task OnValidSubmit()
    {
        _saving = true;
        _additionalErrors.Clear();
        ApiResponse<string> apiResponse;
        if (IsNew)
        {
            apiResponse = await IncidentService.Add(IncidentEditModel);
        }
        else
        {
            apiResponse = await IncidentService.Update(IncidentEditModel);
        }

        if (apiResponse.HttpResponseMessage.IsSuccessStatusCode)
        {
            // IsNew is still read from the model as it was before the reload, so an add reports
            // "created" even though the reloaded model will carry an Id.
            MessengerService.AddInformation(IsNew ? "Incident created successfully." : "Incident updated successfully.");
            await LoadData(apiResponse.Data);
        }
        else
        {
        _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, apiResponse);
        }
        // Cleared after both branches, so the Save button becomes clickable again whether the save
        // succeeded or not.
        _saving = false;
    }

    /// <summary>
    /// Bound to the Save button. It runs EditContext.Validate itself and calls OnValidSubmit
    /// directly, then leaves for the list only if the save left no extra errors and no field
    /// messages, so a failed save keeps the user on the page with the errors shown. The null check
    /// covers a click before any context exists.
    /// </summary>
    private async Task SaveAndClose()
    {
        if (EditContext == null)
        {
            return;
        }

        if (EditContext.Validate())
        {
            shouldsubmit = true;
            await OnValidSubmit();
            // Reads EditContext after OnValidSubmit returns: after a success it is the fresh
            // context built by LoadData, which holds no messages; after a failure it is the same
            // context now holding the server's messages.
            if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    /// <summary>
    /// Hands the file name and URL to a JavaScript function named DownloadFile, which must exist on
    /// the page for InvokeAsync to succeed; a null entry is ignored.
    /// </summary>
    async Task DownloadFile(IncidentPhotoEditModel file)
    {
        if (file == null)
        {
            return;
        }

        await JS.InvokeAsync<object>("DownloadFile", file.OriginalFileName, file.Url);
    }

    /// <summary>
    /// A null id, or an id for which GetById returns null, both give an empty model, so a missing
    /// record appears as a blank new report rather than an error. StateHasChanged is called so the
    /// form re-renders against the replaced model and its new context.
    /// </summary>
    protected async Task LoadData(string? id = null)
    {
        IncidentEditModel = id != null ? await IncidentService.GetById(id) ?? new IncidentEditModel() : new IncidentEditModel();
        EditContext = new EditContext(IncidentEditModel);
        StateHasChanged();
    }

    /// <summary>
    /// Records an Enter key press so that the next ShouldISubmit call can treat it differently from
    /// a button click; other keys change nothing.
    /// </summary>
    public void PreventSubmit(KeyboardEventArgs ev)
    {
        if (ev.Key == "Enter")
        {
            entersubmit = true;
        }
    }

    /// <summary>
    /// Turns the flag from PreventSubmit into a decision: after Enter it sets shouldsubmit to
    /// false, otherwise to true, and it always clears entersubmit so one key press affects only one
    /// call.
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
    /// Browser bridge used by DownloadFile.
    /// </summary>
    [Inject] public IJSRuntime JS { get; set; }

    /// <summary>
    /// Asks for confirmation first; declining changes nothing. On success it navigates to the list,
    /// and on failure the response's AdditionalErrors replace the error list. The Delete button is
    /// rendered only when the model has a non-blank Id, so from the UI this always runs with an Id
    /// set.
    /// </summary>
    private async Task Delete()
    {
        _additionalErrors.Clear();
        if (await MessageBox.ConfirmAsync("Delete Incident", "Are you sure you want to delete this incident?"))
        {
            var apiResponse = await IncidentService.Delete(IncidentEditModel.Id);
            if (apiResponse.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                _additionalErrors = apiResponse.AdditionalErrors;
            }
        }
    }

    /// <summary>
    /// Navigates to the incident list with forceLoad false, so it stays inside the client app;
    /// unsaved edits on the page are dropped.
    /// </summary>
    private async Task HandleCloseClick()
    {
        NavigationManager.NavigateTo("/incidents", false);
    }

    /// <summary>
    /// Assigned by the reference capture in RenderInjuryBody, which runs only when the upload
    /// component is rendered, and that happens only for a new report.
    /// </summary>
    Telerik.Blazor.Components.TelerikUpload UploadRef { get; set; }

    /// <summary>
    /// Opens the file picker through the captured component, so it relies on a render that included
    /// the upload control having already assigned UploadRef.
    /// </summary>
    public async Task OpenFileUpload()
    {
        UploadRef.OpenSelectFilesDialog();
    }

    /// <summary>
    /// The upload component posts the file itself; this handler reads the server's JSON reply,
    /// matching property names case-insensitively, and appends a photo entry to the model, which
    /// reaches the server as part of the model on the next add or update. Results of other
    /// operations, such as a remove, skip the list and only reset the progress state.
    /// </summary>
    public async void UploadOnSuccess(UploadSuccessEventArgs e)
    {
        if (e.Operation == Telerik.Blazor.UploadOperationType.Upload)
        {
            var responseJson = e.Request.ResponseText;
            var response = JsonSerializer.Deserialize<UploadedFile>(responseJson, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            });
            if (response != null)
            {
                IncidentEditModel.IncidentPhotos.Add(new IncidentPhotoEditModel
                {
                    OriginalFileName = response.OriginalFileName,
                    FileSize = response.FileSizeInBytes,
                    UploadedFileId = response.Id,
                    Url = response.Url
                });
            }
        }

        // Progress and the uploading flag return to idle for upload and remove results alike.
        _fileUploadProgressValue = 0;
        _isUploading = false;
    }

    private async Task UploadOnSelect(UploadSelectEventArgs e)
    {
    }

    /// <summary>
    /// Upload progress state driven by the events: UploadOnUpload sets _isUploading,
    /// UploadOnProgress stores the reported percentage, and a success or an error resets both to
    /// idle.
    /// </summary>
    int _fileUploadProgressValue;
    bool _isUploading;

    public async Task UploadOnUpload(UploadEventArgs e)
    {
        _isUploading = true;
    }

    public async Task UploadOnProgress(UploadProgressEventArgs e)
    {
        _fileUploadProgressValue = e.Progress;
    }

    public async Task UploadOnError(UploadErrorEventArgs e)
    {
        _fileUploadProgressValue = 0;
        _isUploading = false;
    }

    /// <summary>
    /// Builds the page by hand: a style block that hides the drop-zone hint and stretches the
    /// upload button to full width, then a layout whose content is an AuthorizeView on the "Any
    /// User" policy. Authorized users get RenderAuthorized and everyone else is redirected to the
    /// root. Sequence numbers restart at 0 inside each nested fragment because every RenderFragment
    /// has its own sequence space.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<style>\n    .k-dropzone-hint {\n        display: none !important\n    }\n\n    .k-upload-button-wrap {\n        width: 100%;\n    }\n\n    .k-upload-button {\n        width: 100%;\n    }\n</style>\n\n");
        builder.OpenComponent<TelerikLayout>(1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(layout =>
        {
            layout.OpenComponent<AuthorizeView>(0);
            layout.AddAttribute(1, "Policy", "Any User");
            layout.AddAttribute(2, "Authorized", (RenderFragment<AuthenticationState>)(authContext => RenderAuthorized));
            layout.AddAttribute(3, "NotAuthorized", (RenderFragment<AuthenticationState>)(authContext => RenderNotAuthorized));
            layout.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderNotAuthorized(RenderTreeBuilder builder)
    {
        builder.OpenComponent<RedirectTo>(0);
        builder.AddAttribute(1, "Url", "/");
        builder.CloseComponent();
    }

    /// <summary>
    /// Two rows: the breadcrumb trail, then a tab panel that renders only the active tab, the
    /// single "details" tab that holds the form.
    /// </summary>
    private void RenderAuthorized(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-md");
        builder.OpenComponent<HxBreadcrumb>(4);
        builder.AddAttribute(5, "Divider", ">");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderBreadcrumbItems);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "col-md");
        builder.OpenComponent<HxTabPanel>(11);
        builder.AddAttribute(12, "NavVariant", NavVariant.Underline);
        builder.AddAttribute(13, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
        builder.AddAttribute(14, "InitialActiveTabId", _persistentTabId);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(tabs =>
        {
            tabs.OpenComponent<HxTab>(0);
            tabs.AddAttribute(1, "Title", "Details");
            tabs.AddAttribute(2, "Id", "details");
            tabs.AddAttribute(3, "ContentCssClass", "mt-3");
            tabs.AddAttribute(4, "Content", (RenderFragment)RenderDetailsTab);
            tabs.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Three crumbs: Home, the incident list, and the current incident marked as active.
    /// </summary>
    private void RenderBreadcrumbItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxBreadcrumbItem>(0);
        builder.AddAttribute(1, "Href", "/");
        builder.AddAttribute(2, "Text", "Home");
        builder.CloseComponent();

        builder.OpenComponent<HxBreadcrumbItem>(3);
        builder.AddAttribute(4, "Href", "/incidents");
        builder.AddAttribute(5, "Text", "Incidents");
        builder.CloseComponent();

        builder.OpenComponent<HxBreadcrumbItem>(6);
        // Builds the link from the current model id. For a new report the id is null, so the link
        // ends in "/incident/edit/".
        builder.AddAttribute(7, "Href", "/incident/edit/" + IncidentEditModel.Id);
        builder.AddAttribute(8, "Text", "Incident");
        builder.AddAttribute(9, "Active", true);
        builder.CloseComponent();
    }

    /// <summary>
    /// Gives the EditForm the page's EditContext rather than a Model, so server messages added to
    /// that context show beside their fields. The form's own context argument is not used; the
    /// content reads the page's fields directly.
    /// </summary>
    private void RenderDetailsTab(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container");
        builder.OpenComponent<EditForm>(2);
        builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
        builder.AddAttribute(4, "EditContext", EditContext);
        builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out the data-annotations validator, the non-field error list, the two cards and the
    /// button row. The buttons depend on state: Delete appears only with an Id, the close button
    /// reads Cancel for a new report and Close otherwise, and Save appears only for a new report.
    /// </summary>
    private void RenderFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        if (_additionalErrors != null && _additionalErrors.Count > 0)
        {
            // The empty div with is-invalid comes before the invalid-feedback div because
            // Bootstrap shows invalid-feedback only after an invalid sibling; without it the
            // messages would stay hidden.
            builder.OpenElement(1, "div");
            builder.AddMarkupContent(2, "<div class=\"is-invalid\"></div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "invalid-feedback");
            // Every message reuses sequences 5 and 6 inside the loop; Blazor allows this for
            // repeated siblings and matches them in order.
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
        builder.AddAttribute(8, "class", "row");
        // AddColumn wraps each card in its own region, so the card's internal numbering cannot
        // clash with the numbers used in this method.
        AddColumn(builder, 9, "col-12", Card("General", RenderGeneralBody));
        AddColumn(builder, 10, "col-12", Card("Injury", RenderInjuryBody));
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "row mb-4");
        builder.AddAttribute(13, "style", "margin-top: 8px;");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "col-md");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "style", "text-align: right;");

        // IsNew tests only for null, but this test also treats an empty or whitespace Id as
        // unsaved, so with an Id of "" there is neither a Delete nor a Save button.
        if (!string.IsNullOrWhiteSpace(IncidentEditModel?.Id))
        {
            builder.OpenComponent<HxButton>(18);
            builder.AddAttribute(19, "Text", "Delete");
            builder.AddAttribute(20, "Style", "margin-right: 25px;");
            builder.AddAttribute(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async _ => await Delete()));
            builder.AddAttribute(22, "Color", ThemeColor.Danger);
            builder.AddAttribute(23, "Outline", true);
            builder.CloseComponent();
        }

        builder.OpenComponent<HxButton>(24);
        builder.AddAttribute(25, "Text", IsNew ? "Cancel" : "Close");
        builder.AddAttribute(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
        builder.AddAttribute(27, "Color", ThemeColor.Secondary);
        builder.CloseComponent();

        if (IsNew)
        {
            builder.OpenComponent<HxButton>(28);
            builder.AddAttribute(29, "CssClass", "ms-2");
            builder.AddAttribute(30, "Color", ThemeColor.Primary);
            builder.AddAttribute(31, "Text", "Save");
            builder.AddAttribute(32, "Enabled", !_saving);
            // Runs SaveAndClose rather than submitting the form, so validation, saving and
            // navigation all happen in that one method.
            builder.AddAttribute(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// General card: vehicle numbers, driver name and birth date, years of service, occurrence
    /// date, supervisor report date and location. Empty markup divs pad rows so the next field
    /// starts on a new line of the 12-column grid. The number passed to AddColumn is the region's
    /// sequence, and numbering inside each region starts again at 0.
    /// </summary>
    private void RenderGeneralBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row gy-2");

        AddColumn(builder, 2, "col-md-6", InputField<HxInputText, string>("Tractor #", "small text-muted",
            IncidentEditModel.TruckNumber, value => IncidentEditModel.TruckNumber = value, () => IncidentEditModel.TruckNumber));
        AddColumn(builder, 3, "col-md-6", InputField<HxInputText, string>("Trailer #", "small text-muted",
            IncidentEditModel.TrailerNumber, value => IncidentEditModel.TrailerNumber = value, () => IncidentEditModel.TrailerNumber));
        AddColumn(builder, 4, "col-md-6", InputField<HxInputText, string>("Name", "small text-muted",
            IncidentEditModel.DriverName, value => IncidentEditModel.DriverName = value, () => IncidentEditModel.DriverName));
        // Name (6 columns) plus this empty 6 fill a row of 12, pushing Date of Birth onto a new
        // row.
        builder.AddMarkupContent(5, "<div class=\"col-md-6\"></div>");

        AddColumn(builder, 6, "col-md-6", InputField<HxInputDate<DateTime?>, DateTime?>("Date of Birth", "text-muted small",
            IncidentEditModel.DriverDateOfBirth, value => IncidentEditModel.DriverDateOfBirth = value, () => IncidentEditModel.DriverDateOfBirth));
        // Date of Birth (6) plus Years of Service (3) plus the empty 3 that follows make 12, so
        // Date of Occurrence starts a new row.
        AddColumn(builder, 7, "col-md-3", InputField<HxInputNumber<int?>, int?>("Years of Service", "small text-muted",
            IncidentEditModel.YearsOfService, value => IncidentEditModel.YearsOfService = value, () => IncidentEditModel.YearsOfService));
        builder.AddMarkupContent(8, "<div class=\"col-md-3\"></div>");

        AddColumn(builder, 9, "col-md-6", InputField<HxInputDate<DateTime?>, DateTime?>("Date of Occurrence", "text-muted small",
            IncidentEditModel.IncidentDate, value => IncidentEditModel.IncidentDate = value, () => IncidentEditModel.IncidentDate));
        // Built by hand because it uses the date-and-time picker instead of a labelled input, so
        // its label and a validation message for the same property are added separately.
        AddColumn(builder, 10, "col-md-6", column =>
        {
            column.AddMarkupContent(0, "<label class=\"form-label small text-muted\">Date Reported to Supervisor</label>");
            column.AddContent(1, DateTimePickerField("SupervisorReportedDate-selected-date",
                IncidentEditModel.SupervisorReportedDate, value => IncidentEditModel.SupervisorReportedDate = value, () => IncidentEditModel.SupervisorReportedDate));
            // Shows any messages the EditContext holds for SupervisorReportedDate, including ones
            // applied from the server's reply.
            column.OpenComponent<TelerikValidationMessage<DateTime?>>(2);
            column.AddAttribute(3, "For", (Expression<Func<DateTime?>>)(() => IncidentEditModel.SupervisorReportedDate));
            column.CloseComponent();
        });

        AddColumn(builder, 11, "col-md-12", InputField<HxInputTextArea, string>("Exact location of incident", "text-muted small",
            IncidentEditModel.LocationOfIncident, value => IncidentEditModel.LocationOfIncident = value, () => IncidentEditModel.LocationOfIncident));

        builder.CloseElement();
    }

    /// <summary>
    /// Injury card. Several answers reveal follow-up fields: medical attention shows the provider
    /// choice, ceasing work shows its date, an established procedure asks whether it was followed,
    /// and a past incident asks how many and when. Hiding a field only affects rendering, so values
    /// already entered stay in the model.
    /// </summary>
    private void RenderInjuryBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row gy-2");

        AddColumn(builder, 2, "col-md-6", InputField<HxInputText, string>("Part of the body injured", "small text-muted",
            IncidentEditModel.PartOfBodyInjured, value => IncidentEditModel.PartOfBodyInjured = value, () => IncidentEditModel.PartOfBodyInjured));
        AddColumn(builder, 3, "col-md-6", InputField<HxInputText, string>("Type of injury", "small text-muted",
            IncidentEditModel.TypeOfInjury, value => IncidentEditModel.TypeOfInjury = value, () => IncidentEditModel.TypeOfInjury));

        AddColumn(builder, 4, "col-md-6", InputField<HxSwitch, bool>("Did you require medical attention?", "small text-muted",
            IncidentEditModel.MedicalAttentionRequired, value => IncidentEditModel.MedicalAttentionRequired = value, () => IncidentEditModel.MedicalAttentionRequired));
        AddColumn(builder, 5, "col-md-6", column =>
        {
            // The provider choice is a radio list over _medicalOptions, bound to the string
            // MedicalProvidedServiceValue, and like the other inputs it is enabled only for a new
            // report.
            if (IncidentEditModel.MedicalAttentionRequired)
            {
                column.AddMarkupContent(0, "<label class=\"small text-muted\">Who provided the service?</label>");
                column.OpenComponent<HxRadioButtonList<string, DropdownItem>>(1);
                column.AddAttribute(2, "Label", "");
                column.AddAttribute(3, "Data", _medicalOptions);
                column.AddAttribute(4, "Inline", true);
                column.AddAttribute(5, "Enabled", IsNew);
                column.AddAttribute(6, "ItemTextSelector", (Func<DropdownItem, string>)(m => m.Name));
                column.AddAttribute(7, "ItemValueSelector", (Func<DropdownItem, string>)(m => m.Value));
                column.AddAttribute(8, "Value", IncidentEditModel.MedicalProvidedServiceValue);
                column.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => IncidentEditModel.MedicalProvidedServiceValue = value));
                column.AddAttribute(10, "ValueExpression", (Expression<Func<string>>)(() => IncidentEditModel.MedicalProvidedServiceValue));
                column.CloseComponent();
            }
        });

        AddColumn(builder, 6, "col-md-6", InputField<HxSwitch, bool>("Did you cease work?", "small text-muted",
            IncidentEditModel.WorkCeased, value => IncidentEditModel.WorkCeased = value, () => IncidentEditModel.WorkCeased));
        AddColumn(builder, 7, "col-md-6", column =>
        {
            if (IncidentEditModel.WorkCeased)
            {
                column.AddMarkupContent(0, "<label class=\"form-label small text-muted\">Date Ceased Work</label>");
                column.AddContent(1, DateTimePickerField("WorkCeasedDate-selected-date",
                    IncidentEditModel.WorkCeasedDate, value => IncidentEditModel.WorkCeasedDate = value, () => IncidentEditModel.WorkCeasedDate));
            }
        });

        AddColumn(builder, 8, "col-md-12", InputField<HxInputTextArea, string>("Description of Incident / Accident", "text-muted small",
            IncidentEditModel.DescriptionOfIncident, value => IncidentEditModel.DescriptionOfIncident = value, () => IncidentEditModel.DescriptionOfIncident));

        AddColumn(builder, 9, "col-md-6", InputField<HxSwitch, bool>("Is there any established procedure for this task?", "small text-muted",
            IncidentEditModel.EstablishedProcedure, value => IncidentEditModel.EstablishedProcedure = value, () => IncidentEditModel.EstablishedProcedure));
        AddColumn(builder, 10, "col-md-6", column =>
        {
            if (IncidentEditModel.EstablishedProcedure)
            {
                column.AddContent(0, InputField<HxSwitch, bool>("Was the procedure being followed?", "small text-muted",
                    IncidentEditModel.EstablishedProcedureFollowed, value => IncidentEditModel.EstablishedProcedureFollowed = value, () => IncidentEditModel.EstablishedProcedureFollowed));
            }
        });

        AddColumn(builder, 11, "col-md-6", InputField<HxSwitch, bool>("Was appropriate equipment provided?", "small text-muted",
            IncidentEditModel.AppropriateEquipmentProvided, value => IncidentEditModel.AppropriateEquipmentProvided = value, () => IncidentEditModel.AppropriateEquipmentProvided));
        builder.AddMarkupContent(12, "<div class=\"col-md-6\"></div>");

        AddColumn(builder, 13, "col-md-6", InputField<HxSwitch, bool>("Was appropriate equipment used correctly?", "small text-muted",
            IncidentEditModel.AppropriateEquipmentUsedCorrectly, value => IncidentEditModel.AppropriateEquipmentUsedCorrectly = value, () => IncidentEditModel.AppropriateEquipmentUsedCorrectly));
        builder.AddMarkupContent(14, "<div class=\"col-md-6\"></div>");

        // && binds tighter than ||, so the explanation box appears when a procedure exists and was
        // not followed, or when equipment was not provided, or when it was not used correctly.
        // With no established procedure and both equipment answers true it is hidden; either
        // equipment answer false shows it whatever the procedure answers are.
        if (IncidentEditModel.EstablishedProcedure && !IncidentEditModel.EstablishedProcedureFollowed
            || !IncidentEditModel.AppropriateEquipmentProvided || !IncidentEditModel.AppropriateEquipmentUsedCorrectly)
        {
            AddColumn(builder, 15, "col-md-12", InputField<HxInputTextArea, string>("Why was the procedure not followed?", "text-muted small",
                IncidentEditModel.EstablishedProcedureFollowedDescription, value => IncidentEditModel.EstablishedProcedureFollowedDescription = value, () => IncidentEditModel.EstablishedProcedureFollowedDescription));
        }

        AddColumn(builder, 16, "col-md-12", InputField<HxInputTextArea, string>("What action could have prevented this occurrence?", "text-muted small",
            IncidentEditModel.ActionThatCouldHavePreventedThisOccurrence, value => IncidentEditModel.ActionThatCouldHavePreventedThisOccurrence = value, () => IncidentEditModel.ActionThatCouldHavePreventedThisOccurrence));

        AddColumn(builder, 17, "col-md-12", InputField<HxSwitch, bool>("Was training provided for this task?", "small text-muted",
            IncidentEditModel.TrainingProvidedForTask, value => IncidentEditModel.TrainingProvidedForTask = value, () => IncidentEditModel.TrainingProvidedForTask));

        AddColumn(builder, 18, "col-md-12", InputField<HxSwitch, bool>("To your knowledge, has there been any other incident / accident of this type before?", "small text-muted",
            IncidentEditModel.IncidentHappenedBefore, value => IncidentEditModel.IncidentHappenedBefore = value, () => IncidentEditModel.IncidentHappenedBefore));

        if (IncidentEditModel.IncidentHappenedBefore)
        {
            AddColumn(builder, 19, "col-md-12", InputField<HxInputTextArea, string>("How many and when?", "text-muted small",
                IncidentEditModel.IncidentHappenedBeforeDescription, value => IncidentEditModel.IncidentHappenedBeforeDescription = value, () => IncidentEditModel.IncidentHappenedBeforeDescription));
        }

        // The upload control appears only for a new report. It posts one file at a time under the
        // form field "file" with a cap of 20,480,000 bytes (about 19.5 MiB), and every success
        // runs UploadOnSuccess, which adds the returned file to the model.
        AddColumn(builder, 20, "col-md-6", column =>
        {
            column.AddMarkupContent(0, "<label class=\"form-label small text-muted\">Picture(s)</label>");
            if (IsNew)
            {
                column.OpenComponent<TelerikUpload>(1);
                column.AddAttribute(2, "SaveUrl", "/api/file/UploadSecureFile");
                column.AddAttribute(3, "SaveField", "file");
                column.AddAttribute(4, "RemoveField", "fileToRemove");
                column.AddAttribute(5, "MaxFileSize", 20480000L);
                column.AddAttribute(6, "Multiple", false);
                column.AddAttribute(7, "OnSuccess", EventCallback.Factory.Create<UploadSuccessEventArgs>(this, UploadOnSuccess));
                column.AddAttribute(8, "OnSelect", EventCallback.Factory.Create<UploadSelectEventArgs>(this, UploadOnSelect));
                column.AddAttribute(9, "OnProgress", EventCallback.Factory.Create<UploadProgressEventArgs>(this, UploadOnProgress));
                column.AddAttribute(10, "OnUpload", EventCallback.Factory.Create<UploadEventArgs>(this, UploadOnUpload));
                column.AddAttribute(11, "OnError", EventCallback.Factory.Create<UploadErrorEventArgs>(this, UploadOnError));
                column.AddAttribute(12, "SelectFilesButtonTemplate", (RenderFragment)(button => button.AddContent(0, "Select File")));
                // Captures the component so OpenFileUpload can open its file dialog.
                column.AddComponentReferenceCapture(13, reference => UploadRef = (TelerikUpload)reference);
                column.CloseComponent();
            }
        });
        // Pads the upload column to a full row so the photo table or the signature starts on a new
        // line.
        builder.AddMarkupContent(21, "<div class=\"col-md-6\"></div>");

        // The photo table is rendered only when the list has entries; a null list is treated here
        // the same as an empty one.
        var photos = IncidentEditModel.IncidentPhotos;
        if (photos != null && photos.Count > 0)
        {
            AddColumn(builder, 22, "col-md-6", column =>
            {
                column.OpenComponent<HxCard>(0);
                column.AddAttribute(1, "CssClass", "");
                column.AddAttribute(2, "BodyTemplate", (RenderFragment)RenderPhotoTable);
                column.CloseComponent();
            });
            builder.AddMarkupContent(23, "<div class=\"col-md-6\"></div>");
        }

        AddColumn(builder, 24, "col-md-6", InputField<HxInputText, string>("Employee Signature", "small text-muted",
            IncidentEditModel.EmployeeSignature, value => IncidentEditModel.EmployeeSignature = value, () => IncidentEditModel.EmployeeSignature));

        builder.CloseElement();
    }

    /// <summary>
    /// Lists each photo with a link that opens its URL in a new tab, its formatted size when one is
    /// known, and icons to download or remove it. The scrolling wrapper caps the table at 170px
    /// high.
    /// </summary>
    private void RenderPhotoTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-md");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "style", "max-height: 170px; overflow-y: auto; overflow-x: hidden;");
        builder.OpenElement(6, "table");
        builder.AddAttribute(7, "class", "table table-sm table-striped");
        builder.AddMarkupContent(8, "<tr><th class=\"small\">Name</th><th class=\"small\" style=\"text-align: right;\">Size</th><th class=\"small\" style=\"text-align: right;\"></th></tr>");

        foreach (var file in IncidentEditModel.IncidentPhotos)
        {
            builder.OpenElement(9, "tr");
            builder.AddAttribute(10, "class", "small");

            builder.OpenElement(11, "td");
            builder.AddAttribute(12, "style", "overflow: hidden;text-overflow: ellipsis;white-space: nowrap; max-width: 300px");
            builder.OpenElement(13, "a");
            builder.AddAttribute(14, "href", file.Url);
            builder.AddAttribute(15, "target", "_blank");
            builder.AddContent(16, file.OriginalFileName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(17, "td");
            builder.AddAttribute(18, "style", "text-align: right;");
            if (file.FileSize.HasValue)
            {
                builder.AddContent(19, FileHelper.FormatFileSize(file.FileSize.Value));
            }
            builder.CloseElement();

            builder.OpenElement(20, "td");
            builder.AddAttribute(21, "style", "text-align: right;");

            builder.OpenComponent<HxTooltip>(22);
            builder.AddAttribute(23, "Text", "Download / View File");
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<HxIcon>(0);
                tooltip.AddAttribute(1, "style", "margin-left: 4px; cursor: pointer;");
                // A foreach variable is a fresh variable on each pass in C#, so each row's icon
                // captures and acts on its own file.
                tooltip.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DownloadFile(file)));
                tooltip.AddAttribute(3, "Icon", BootstrapIcon.CloudDownload);
                tooltip.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<HxTooltip>(25);
            builder.AddAttribute(26, "Text", "Delete File");
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<HxIcon>(0);
                tooltip.AddAttribute(1, "style", "margin-left: 4px; cursor: pointer;");
                tooltip.AddAttribute(2, "Icon", BootstrapIcon.Trash);
                // Removal only changes the in-memory photo list; the table re-renders after the
                // click handler runs, and the change reaches the server only through a later add
                // or update of the model.
                tooltip.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IncidentEditModel.IncidentPhotos.Remove(file); }));
                tooltip.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Static helper returning a fragment that puts the header text in the card header and the
    /// given fragment in the card body.
    /// </summary>
    private static RenderFragment Card(string header, RenderFragment body) => builder =>
    {
        builder.OpenComponent<HxCard>(0);
        builder.AddAttribute(1, "HeaderTemplate", (RenderFragment)(headerBuilder => headerBuilder.AddContent(0, header)));
        builder.AddAttribute(2, "BodyTemplate", body);
        builder.CloseComponent();
    };

    /// <summary>
    /// Wraps one column in a region, so a single sequence number from the caller covers the whole
    /// column and numbering inside restarts at 0; this lets the helper be called many times from
    /// one method without sequence clashes.
    /// </summary>
    private static void AddColumn(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", cssClass);
        builder.AddContent(2, content);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Generic binding for any input component: it passes the label, label CSS, current value, a
    /// ValueChanged callback built from the setter, and the ValueExpression that ties validation
    /// messages to the model property. Enabled follows IsNew, so every field built here is
    /// read-only once the incident has an Id. The value is captured when the fragment is made,
    /// which stays current because each render method calls InputField again.
    /// </summary>
    private RenderFragment InputField<TComponent, TValue>(string label, string labelCssClass, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        where TComponent : notnull, IComponent => builder =>
    {
        builder.OpenComponent<TComponent>(0);
        builder.AddAttribute(1, "Label", label);
        builder.AddAttribute(2, "LabelCssClass", labelCssClass);
        builder.AddAttribute(3, "Enabled", IsNew);
        builder.AddAttribute(4, "ValidationMessageMode", ValidationMessageMode.Regular);
        builder.AddAttribute(5, "Value", value);
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
        builder.AddAttribute(7, "ValueExpression", valueExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// Same binding pattern for the date-and-time picker, shown as month/day/year with a 12-hour
    /// clock and AM/PM marker. The id argument gives each picker its own DOM id, and Enabled again
    /// follows IsNew.
    /// </summary>
    private RenderFragment DateTimePickerField(string id, DateTime? value, Action<DateTime?> setValue, Expression<Func<DateTime?>> valueExpression) => builder =>
    {
        builder.OpenComponent<TelerikDateTimePicker<DateTime?>>(0);
        builder.AddAttribute(1, "Format", "MM/dd/yyyy hh:mm tt");
        builder.AddAttribute(2, "Enabled", IsNew);
        builder.AddAttribute(3, "Placeholder", "Date and Time");
        builder.AddAttribute(4, "ShowClearButton", true);
        builder.AddAttribute(5, "AdaptiveMode", Telerik.Blazor.AdaptiveMode.None);
        builder.AddAttribute(6, "Id", id);
        builder.AddAttribute(7, "Value", value);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, setValue));
        builder.AddAttribute(9, "ValueExpression", valueExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// Applied to the page so it runs interactively in WebAssembly with prerendering turned off;
    /// each read of Mode returns a new mode instance.
    /// </summary>
    private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
    {
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
    }
}
