/*
 * Side panel for adding or editing one location file. It loads a record into a form, lets the user
 * upload a replacement file and write a rich-text note, and then saves, deletes or closes through
 * LocationPhotoService. A parent opens it with AddEdit, which fetches by id and optionally a
 * pending change id, or with EditPendingChange, which takes a model the caller already holds. Both
 * need the panel reference that the first render captures. LocationPhotoEditModel and its
 * EditContext are shared state and are replaced together each time a new model is assigned, so
 * validation tracks the model on screen. Save validates, calls the service, reloads the saved
 * record, and closes only when no errors remain; upload callbacks update the model's file fields
 * and the progress state while a file goes up.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.LocationPhotos;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.LocationPhotos;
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
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;

namespace LorlaNor.Client.Pages.Locations
{
    /// <summary>
    /// Access needs an authenticated user, and the nested attribute below makes the component run
    /// interactively in the browser.
    /// </summary>
    [Authorize]
    [Layout(typeof(Layouts.MainLayout))]
    [LocationPhotoEditModal.WebAssemblyRenderMode]
    public class LocationPhotoEditModal : ComponentBase
    {
        /// <summary>
        /// True while OnValidSubmit waits on the service; the footer greys out Save from it while a
        /// save is in flight.
        /// </summary>
        private bool _saving;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree after the first render. While it is
        /// null, BuildBody renders nothing and AddEdit, EditPendingChange and HandleCloseClick
        /// return early.
        /// </summary>
        private HxOffcanvas _addEditLocationPhotoModal;
        /// <summary>
        /// Location of the record being edited, kept from AddEdit or EditPendingChange so the
        /// reload after a successful save can build a blank model for that location if the fetch
        /// returns null.
        /// </summary>
        private string _locationId;
        private AuthenticationState _authState;

        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private LocationPhotoService LocationPhotoService { get; set; }
        [Inject] protected IHxMessageBoxService MessageBox { get; set; }

        [Inject] public IJSRuntime JS { get; set; }

        private List<DropdownItem> PlaceholderDropdownItems { get; set; } = new List<DropdownItem>()
        {
            new DropdownItem
            {
                Name = "Placeholder",
                Value = "Placeholder"
            }
        };

        /// <summary>
        /// Forwarded through the panel's OnClosed parameter, so the parent is told after each
        /// close, whether it comes from Cancel, Close, a successful save or a delete.
        /// </summary>
        [Parameter] public EventCallback ModalClosed { get; set; }

        /// <summary>
        /// Must come from a cascading authentication provider higher in the tree;
        /// OnInitializedAsync awaits it before anything else.
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState> AuthState { get; set; }

        private LocationPhotoEditModel LocationPhotoEditModel { get; set; } = new LocationPhotoEditModel();

        /// <summary>
        /// With Id null the header reads "Add Location File", otherwise "Edit Location File".
        /// </summary>
        private string Title => (IsNew ? "Add" : "Edit") + " Location File";

        /// <summary>
        /// A record counts as new only when Id is null, so a pending change that has no Id still
        /// goes through Add on save.
        /// </summary>
        private bool IsNew => LocationPhotoEditModel?.Id == null;
        /// <summary>
        /// Works as a pair with entersubmit: PreventSubmit records an Enter key, and ShouldISubmit
        /// turns that into shouldsubmit = false for that one round.
        /// </summary>
        public bool shouldsubmit { get; set; }
        public bool entersubmit { get; set; }

        /// <summary>
        /// Toolbar handed to the note editor; built once during initialization.
        /// </summary>
        private List<IEditorTool> _editorTools;

        protected override async Task OnInitializedAsync()
        {
            // Awaited first, so the cascaded authentication task has completed before the form
            // model exists.
            _authState = await AuthState;

            BuildEditorMenu();

            // An empty model and a matching EditContext exist from the start because EditForm
            // needs a non-null EditContext before AddEdit has loaded anything.
            LocationPhotoEditModel = new LocationPhotoEditModel();
            EditContext = new EditContext(LocationPhotoEditModel);
        }

        private void BuildEditorMenu()
        {
            _editorTools = new List<IEditorTool>();
            var editorButtonGroup = new EditorButtonGroup(
                 new Bold(), new Italic(), new Underline()
            );

            // The single group holds bold, italic and underline; inserting at 0 into the empty
            // list gives the same result as Add.
            _editorTools.Insert(0, editorButtonGroup);


        }

        private EditContext EditContext { get; set; }
        private string DropdownPlaceholder = "Placeholder";


        /// <summary>
        /// Calls Add when the model has no Id and Update otherwise. On success it reloads the
        /// record using the id returned in response.Data and the same pending change id, which also
        /// replaces the EditContext.
        /// </summary>
        private async Task OnValidSubmit()
        {

            _saving = true;
            // Cleared before the call so only the current attempt's server errors are shown.
            _additionalErrors.Clear();

            var response = IsNew ? await LocationPhotoService.Add(LocationPhotoEditModel) : await LocationPhotoService.Update(LocationPhotoEditModel);

            if(response.HttpResponseMessage.IsSuccessStatusCode)
            {
                // LoadData builds a fresh EditContext, so SaveAndClose finds no validation
                // messages after a successful save.
                await LoadData(_locationId, response.Data, LocationPhotoEditModel.PendingChangeId);
            }
            else
            {
                // The server's field errors go into the EditContext, and the rest come back as a
                // list that the form shows above the fields. SaveAndClose reads both to
                // decide whether to close.
                _additionalErrors = Helpers.ApiResponseHelper.ProcessServerValidation(EditContext, response);
            }

            _saving = false;
        }

        /// <summary>
        /// Handler for the footer Save button. It validates through EditContext.Validate, which the
        /// form's DataAnnotationsValidator answers, and only then calls OnValidSubmit directly
        /// instead of going through the EditForm submit.
        /// </summary>
        private async Task SaveAndClose()
        {
            if (EditContext == null)
                return;

            if (EditContext.Validate()) // Check if the form is valid
            {
                shouldsubmit = true;
                await OnValidSubmit(); // Perform your save operation

                // A non-empty error list, or a field error, keeps the panel open so the user can
                // see what failed. Both are cleared before the save, so errors from an earlier
                // attempt never block closing.
                if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
                {
                    await HandleCloseClick();
                }
            }
        }

        /// <summary>
        /// With an id it fetches the record, passing the pending change id, and falls back to a
        /// blank model for the location when the service returns null. Without an id it starts a
        /// blank record for the location. It then sets the pending change id, builds a new
        /// EditContext and requests a render.
        /// </summary>
        protected async Task LoadData(string locationId, string id = null, string pendingChangeId = null)
        {
            if (id != null)
                LocationPhotoEditModel = await LocationPhotoService.GetById(id, pendingChangeId) ?? new LocationPhotoEditModel { LocationId = locationId };
            else
                LocationPhotoEditModel = new LocationPhotoEditModel { LocationId = locationId };

            // Assigned even when null, overwriting whatever the fetched model carried in this
            // field.
            LocationPhotoEditModel.PendingChangeId = pendingChangeId;

            // A new EditContext is needed because the old one still tracks the previous model
            // instance and its messages.
            EditContext = new EditContext(LocationPhotoEditModel);

            StateHasChanged();
        }

        private string _persistentTabId = "details";

        private List<string> _additionalErrors = new List<string>();


        /// <summary>
        /// Opens the panel for a new file at locationId, or for an existing one by id. _locationId
        /// and _saving are set before the reference check, so they are kept even when the panel
        /// hasn't rendered yet, though nothing is loaded or shown in that case.
        /// </summary>
        public async Task AddEdit(string locationId, string id = null, string pendingChangeId = null)
        {
            _locationId = locationId;

            _saving = false;

            if (_addEditLocationPhotoModal == null)
                return;

            _additionalErrors.Clear();

            await LoadData(locationId, id, pendingChangeId);

            await _addEditLocationPhotoModal.ShowAsync();
        }

        /// <summary>
        /// Works like AddEdit but shows a model the caller already holds instead of fetching one.
        /// The caller's instance becomes the form model, so edits write into that same object.
        /// </summary>
        public async Task EditPendingChange(string locationId, LocationPhotoEditModel item)
        {
            _locationId = locationId;

            _saving = false;

            if (_addEditLocationPhotoModal == null)
                return;

            _additionalErrors.Clear();

            LocationPhotoEditModel = item;

            EditContext = new EditContext(LocationPhotoEditModel);

            // Queues a render so the body picks up the new EditContext before the panel appears.
            StateHasChanged();

            await _addEditLocationPhotoModal.ShowAsync();
        }

        public void PreventSubmit(KeyboardEventArgs ev)
        {
            // Only Enter is recorded; other keys leave entersubmit unchanged.
            if (ev.Key == "Enter")
            {
                entersubmit = true;
            }
        }

        /// <summary>
        /// Example: after an Enter press a call here gives shouldsubmit = false, and the next call
        /// without another Enter gives true, because entersubmit is reset on every call.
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
        /// Declining the confirmation leaves everything as it was. A pending change is deleted by
        /// its PendingChangeId with the flag true; otherwise the record's Id is sent with the flag
        /// false. Success closes the panel, and failure shows the response's extra errors above the
        /// form.
        /// </summary>
        private async Task Delete()
        {
            _additionalErrors.Clear();

            if (await MessageBox.ConfirmAsync("Delete File", $"Are you sure you want to delete file?"))
            {
                var response = await LocationPhotoService.Delete(LocationPhotoEditModel.PendingChangeId ?? LocationPhotoEditModel.Id, !string.IsNullOrWhiteSpace(LocationPhotoEditModel.PendingChangeId));

                if (response.HttpResponseMessage.IsSuccessStatusCode)
                    await HandleCloseClick();
                else
                    _additionalErrors = response.AdditionalErrors;
            }
        }

        /// <summary>
        /// Hides the panel; the OnClosed wiring then raises ModalClosed for the parent.
        /// </summary>
        private async Task HandleCloseClick()
        {
            if (_addEditLocationPhotoModal == null)
                return;

            await _addEditLocationPhotoModal.HideAsync();
        }

        /// <summary>
        /// Calls a JavaScript function named DownloadFile, passing the model's original file name
        /// and its URL.
        /// </summary>
        private async Task DownloadFile(string fileId)
        {
            await JS.InvokeAsync<object>(
                "DownloadFile",
                LocationPhotoEditModel.OriginalFileName,
                LocationPhotoEditModel.Url
            );
        }

        /// <summary>
        /// Captured in BuildForm, so it is set only after the panel body has rendered;
        /// OpenFileUpload reaches it only after that.
        /// </summary>
        private TelerikUpload UploadRef { get; set; }

        public async Task OpenFileUpload()
        {
            UploadRef.OpenSelectFilesDialog();
        }

        /// <summary>
        /// Runs when the upload endpoint answers. The response text is read as JSON with
        /// case-insensitive property names into an UploadedFile, and a null result leaves the model
        /// untouched. Progress and the uploading flag are reset for every operation type, including
        /// removals.
        /// </summary>
        public async void UploadOnSuccess(UploadSuccessEventArgs e)
        {
            if (e.Operation == UploadOperationType.Upload)
            {
                // Get the ID of the uploaded file
                var uploadedFile = System.Text.Json.JsonSerializer.Deserialize<Shared.Entities.UploadedFile>(
                e.Request.ResponseText, new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
                if (uploadedFile != null)
                {
                    // Only the new file's id and URL are set for a first file, so the preview below
                    // stays hidden until it is saved. A file that replaces an earlier one also takes
                    // over its name, size and date, so the preview and download describe it.
                    LocationPhotoEditModel.UploadedFileId = uploadedFile.Id;
                    LocationPhotoEditModel.Url = uploadedFile.Url;
                    if (LocationPhotoEditModel.OriginalFileName != null)
                    {
                        LocationPhotoEditModel.OriginalFileName = uploadedFile.OriginalFileName;
                        LocationPhotoEditModel.FileSize = uploadedFile.FileSizeInBytes;
                        LocationPhotoEditModel.DateCreatedUtc = uploadedFile.DateCreatedUtc;
                    }
                }
            }

            _fileUploadProgressValue = 0;
            _isUploading = false;
        }

        /// <summary>
        /// Last progress value reported by the upload component; set back to 0 on success or error.
        /// </summary>
        private int _fileUploadProgressValue = 0;
        /// <summary>
        /// True from the start of an upload until its success or error callback runs.
        /// </summary>
        private bool _isUploading = false;

        private async Task UploadOnSelect(UploadSelectEventArgs e)
        {
        }

        public async Task UploadOnUpload(UploadEventArgs e)
        {

            // Set when the component starts sending the file.
            _isUploading = true;
        }

        public async Task UploadOnProgress(UploadProgressEventArgs e)
        {
            _fileUploadProgressValue = e.Progress;
        }

        /// <summary>
        /// A failed upload leaves the model's file fields as they were and only resets the progress
        /// state.
        /// </summary>
        public async Task UploadOnError(UploadErrorEventArgs e)
        {
            _fileUploadProgressValue = 0;
            _isUploading = false;
        }

        /// <summary>
        /// Sequence numbers are fixed for each source position and unique across this method and
        /// the builders it hands off to (body 11-94, footer 96-117), so Blazor's diffing can match
        /// frames between renders. New markup needs numbers that are not already used.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The inline style hides the upload component's drop-zone hint and stretches its
            // button to full width.
            builder.AddMarkupContent(0, "<style>\n    .k-dropzone-hint {\n        display: none !important\n    }\n\n    .k-upload-button-wrap {\n        width: 100%;\n    }\n\n    .k-upload-button {\n        width: 100%;\n    }\n</style>\n\n");

            builder.OpenComponent<HxOffcanvas>(1);
            builder.AddComponentParameter(2, "Size", OffcanvasSize.Large);
            builder.AddComponentParameter(3, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
            // With no close button and a static backdrop, clicking outside does not dismiss the
            // panel, so the footer buttons carry the close paths.
            builder.AddComponentParameter(4, "ShowCloseButton", false);
            builder.AddComponentParameter(5, "Backdrop", OffcanvasBackdrop.Static);
            builder.AddComponentParameter(6, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenElement(7, "h5");
                header.AddAttribute(8, "class", "mb-0");
                header.AddContent(9, Title);
                header.CloseElement();
            }));
            builder.AddComponentParameter(10, "BodyTemplate", (RenderFragment)BuildBody);
            builder.AddComponentParameter(95, "FooterTemplate", (RenderFragment)BuildFooter);
            // The reference exists only after this first render completes, which is why BuildBody
            // checks for it.
            builder.AddComponentReferenceCapture(118, value => _addEditLocationPhotoModal = (HxOffcanvas)value);
            builder.CloseComponent();
        }

        private void BuildBody(RenderTreeBuilder body)
        {
            // The form appears from the next render on, for example the one LoadData or
            // EditPendingChange requests before showing the panel.
            if (_addEditLocationPhotoModal == null)
                return;

            body.OpenComponent<EditForm>(11);
            body.AddComponentParameter(12, "Id", "LocationPhotoForm");
            // A submit of the form itself also saves through EditForm's validation, but unlike the
            // Save button it does not close the panel afterwards.
            body.AddComponentParameter(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            body.AddComponentParameter(14, "EditContext", EditContext);
            // BuildForm is converted to a RenderFragment and returned for each context; it reads
            // the component's model directly rather than the context it is given.
            body.AddComponentParameter(15, "ChildContent", (RenderFragment<EditContext>)(context => BuildForm));
            body.CloseComponent();
        }

        private void BuildForm(RenderTreeBuilder form)
        {
            // Runs the model's data-annotation rules whenever EditContext.Validate is called,
            // which SaveAndClose relies on.
            form.OpenComponent<DataAnnotationsValidator>(16);
            form.CloseComponent();

            // Bootstrap shows .invalid-feedback only after a sibling marked .is-invalid, so the
            // empty div comes first to make the error list visible.
            if (_additionalErrors != null && _additionalErrors.Count > 0)
            {
                form.OpenElement(17, "div");
                form.AddMarkupContent(18, "<div class=\"is-invalid\"></div>\n");
                form.OpenElement(19, "div");
                form.AddAttribute(20, "class", "invalid-feedback");
                foreach (var error in _additionalErrors)
                {
                    form.OpenElement(21, "div");
                    form.AddContent(22, error);
                    form.CloseElement();
                }
                form.CloseElement();
                form.CloseElement();
            }

            form.OpenElement(23, "div");
            form.AddAttribute(24, "class", "row gy-2");

            form.OpenElement(25, "div");
            form.AddAttribute(26, "class", "col-12");
            form.OpenElement(27, "div");
            form.OpenComponent<TelerikUpload>(28);
            // Each file is posted to this endpoint under the form field "file", removals use
            // "fileToRemove", MaxFileSize is in bytes, and only one file can be picked at a time.
            form.AddComponentParameter(29, "SaveUrl", "/api/file/UploadSecureFile");
            form.AddComponentParameter(30, "SaveField", "file");
            form.AddComponentParameter(31, "RemoveField", "fileToRemove");
            form.AddComponentParameter(32, "MaxFileSize", 20480000L);
            form.AddComponentParameter(33, "Multiple", false);
            form.AddComponentParameter(34, "OnSuccess", EventCallback.Factory.Create<UploadSuccessEventArgs>(this, UploadOnSuccess));
            form.AddComponentParameter(35, "OnSelect", EventCallback.Factory.Create<UploadSelectEventArgs>(this, UploadOnSelect));
            form.AddComponentParameter(36, "OnProgress", EventCallback.Factory.Create<UploadProgressEventArgs>(this, UploadOnProgress));
            form.AddComponentParameter(37, "OnUpload", EventCallback.Factory.Create<UploadEventArgs>(this, UploadOnUpload));
            form.AddComponentParameter(38, "OnError", EventCallback.Factory.Create<UploadErrorEventArgs>(this, UploadOnError));
            form.AddComponentParameter(39, "SelectFilesButtonTemplate", (RenderFragment)(button => button.AddMarkupContent(40, "Select File")));
            form.AddComponentReferenceCapture(41, value => UploadRef = (TelerikUpload)value);
            form.CloseComponent();
            form.CloseElement();
            form.CloseElement();

            form.OpenElement(43, "div");
            form.AddAttribute(44, "class", "col-12");
            if (!string.IsNullOrWhiteSpace(LocationPhotoEditModel.Url) && !string.IsNullOrWhiteSpace(LocationPhotoEditModel.OriginalFileName))
            {
                // FileHelper.IsImage decides from the original file name whether to show an inline
                // image or the file table.
                if (FileHelper.IsImage(LocationPhotoEditModel.OriginalFileName))
                {
                    form.OpenElement(45, "img");
                    form.AddAttribute(46, "class", "w-100 object-fit-cover");
                    form.AddAttribute(47, "src", LocationPhotoEditModel.Url);
                    form.CloseElement();
                }
                else
                {
                    BuildFileTable(form);
                }
            }
            form.CloseElement();

            form.OpenElement(78, "div");
            form.AddAttribute(79, "class", "col-12");
            form.AddMarkupContent(80, "<label style=\"margin-bottom: 8px;\" class=\"small text-muted\">Note</label>\n");
            form.OpenComponent<TelerikEditor>(81);
            form.AddComponentParameter(82, "EditMode", EditorEditMode.Div);
            form.AddComponentParameter(83, "Tools", _editorTools);
            form.AddComponentParameter(84, "Height", "400px;");
            // Value, ValueChanged and ValueExpression form a two-way binding to Note; the
            // expression lets the editor identify that field within the form's EditContext.
            form.AddComponentParameter(85, "Value", LocationPhotoEditModel.Note);
            form.AddComponentParameter(86, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LocationPhotoEditModel.Note = value));
            form.AddComponentParameter(87, "ValueExpression", (Expression<Func<string>>)(() => LocationPhotoEditModel.Note));
            // Pasted content has its Word-style lists converted and its Microsoft classes,
            // Microsoft styles, HTML comments and all attributes removed before it reaches the
            // note.
            form.AddComponentParameter(88, "EditorSettings", (RenderFragment)(settings =>
            {
                settings.OpenComponent<EditorPasteSettings>(89);
                settings.AddComponentParameter(90, "ConvertMsLists", true);
                settings.AddComponentParameter(91, "RemoveMsClasses", true);
                settings.AddComponentParameter(92, "RemoveMsStyles", true);
                settings.AddComponentParameter(93, "RemoveHtmlComments", true);
                settings.AddComponentParameter(94, "RemoveAllAttributes", true);
                settings.CloseComponent();
            }));
            form.CloseComponent();
            form.CloseElement();

            form.CloseElement();
        }

        /// <summary>
        /// Non-image files get a one-row table with three cells: the creation time in local short
        /// format above a link that opens the URL in a new tab, the formatted size when one is
        /// known, and a download icon. A null DateCreatedUtc leaves the date line empty.
        /// </summary>
        private void BuildFileTable(RenderTreeBuilder table)
        {
            table.OpenElement(48, "table");
            table.AddAttribute(49, "class", "table table-sm table-striped");
            table.AddMarkupContent(50, "<tr><th class=\"small\">Name</th>\n<th class=\"small\" style=\"text-align: right;\">Size</th>\n<th class=\"small\" style=\"text-align: right;\"></th></tr>\n");

            table.OpenElement(51, "tr");
            table.AddAttribute(52, "class", "small");

            table.OpenElement(53, "td");
            table.AddAttribute(54, "style", "overflow: hidden;text-overflow: ellipsis;white-space: nowrap; max-width: 300px");
            table.OpenElement(55, "div");
            table.AddAttribute(56, "class", "small text-muted mt-1 pb-0");
            table.AddContent(57, LocationPhotoEditModel.DateCreatedUtc?.ToLocalTime().ToString("g"));
            table.CloseElement();
            table.OpenElement(59, "a");
            table.AddAttribute(60, "href", LocationPhotoEditModel.Url);
            table.AddAttribute(61, "target", "_blank");
            table.AddContent(62, LocationPhotoEditModel.OriginalFileName);
            table.CloseElement();
            table.CloseElement();

            table.OpenElement(64, "td");
            table.AddAttribute(65, "style", "text-align: right;");
            if (LocationPhotoEditModel.FileSize.HasValue)
            {
                table.AddContent(66, FileHelper.FormatFileSize(LocationPhotoEditModel.FileSize.Value));
            }
            table.CloseElement();

            table.OpenElement(68, "td");
            table.AddAttribute(69, "style", "text-align: right;");
            table.OpenComponent<HxTooltip>(70);
            table.AddComponentParameter(71, "Text", "Download / View File");
            table.AddComponentParameter(72, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<HxIcon>(73);
                tooltip.AddComponentParameter(74, "style", "margin-left: 4px; cursor: pointer;");
                // The icon's click goes through DownloadFile, which hands the file name and URL to
                // script.
                tooltip.AddComponentParameter(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DownloadFile(LocationPhotoEditModel.Id)));
                tooltip.AddComponentParameter(76, "Icon", BootstrapIcon.CloudDownload);
                tooltip.CloseComponent();
            }));
            table.CloseComponent();
            table.CloseElement();

            table.CloseElement();
            table.CloseElement();
        }

        /// <summary>
        /// Delete appears only when the record has an Id or a pending change id, the two values
        /// Delete can send to the service. The secondary button reads Cancel for a new record and
        /// Close otherwise, and either one only hides the panel.
        /// </summary>
        private void BuildFooter(RenderTreeBuilder footer)
        {
            footer.OpenElement(96, "div");
            footer.AddAttribute(97, "class", "w-100");

            if (!string.IsNullOrWhiteSpace(LocationPhotoEditModel.Id) || !string.IsNullOrWhiteSpace(LocationPhotoEditModel.PendingChangeId))
            {
                footer.OpenElement(98, "div");
                footer.AddAttribute(99, "style", "float: left;");
                footer.OpenComponent<HxButton>(100);
                footer.AddComponentParameter(101, "Text", "Delete");
                footer.AddComponentParameter(102, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Delete));
                footer.AddComponentParameter(103, "Color", ThemeColor.Danger);
                footer.AddComponentParameter(104, "Outline", true);
                footer.CloseComponent();
                footer.CloseElement();
            }

            footer.OpenElement(105, "div");
            footer.AddAttribute(106, "style", "float: right;");
            footer.OpenComponent<HxButton>(107);
            footer.AddComponentParameter(108, "CssClass", "me-1");
            footer.AddComponentParameter(109, "Color", ThemeColor.Secondary);
            footer.AddComponentParameter(110, "Text", IsNew ? "Cancel" : "Close");
            footer.AddComponentParameter(111, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
            footer.CloseComponent();
            footer.AddMarkupContent(112, "\n");
            footer.OpenComponent<HxButton>(113);
            footer.AddComponentParameter(114, "Color", ThemeColor.Primary);
            footer.AddComponentParameter(115, "Text", "Save");
            // Disabled while _saving is true, which is from the start to the end of OnValidSubmit.
            footer.AddComponentParameter(116, "Enabled", !_saving);
            footer.AddComponentParameter(117, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
            footer.CloseComponent();
            footer.CloseElement();

            footer.CloseElement();
        }

        /// <summary>
        /// Renders the component interactively in the browser through WebAssembly; the false
        /// argument turns prerendering off, so it is never rendered on the server first.
        /// </summary>
        private sealed class WebAssemblyRenderModeAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
        }
    }
}
