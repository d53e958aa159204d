/*
 * Shows a modal dialog that lets a signed-in user upload one CSV file of locations to the server's
 * import endpoint and reports the outcome. BuildRenderTree builds the dialog by hand: an HxModal
 * whose body holds any error messages, the column instructions and a TelerikUpload, with a Close
 * button in the footer. The upload's events drive the component state. Starting an upload clears
 * old errors, progress updates are stored, success closes the dialog, and failure shows the
 * server's response text. A parent opens the dialog through Show and learns it closed through
 * ModalClosed, which HxModal's OnClosed forwards.
 */
using Agilx.Extensions;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.LocationPhotos;
using LorlaNor.Shared.Models.Generic;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Locations;

[Authorize]
[Layout(typeof(MainLayout))]
[LocationImportModal.InteractiveWebAssemblyWithoutPrerendering]
public class LocationImportModal : ComponentBase
{
    private bool _saving = false;
    /// <summary>
    /// Assigned only by the reference capture at the end of BuildRenderTree, so it is null until
    /// the first render; Show and HandleCloseClick check for that.
    /// </summary>
    private HxModal _locationImportModal = null!;

    private List<DropdownItem> PlaceholderDropdownItems { get; set; } = new List<DropdownItem>()
    {
        new DropdownItem() { Name = "Placeholder", Value = "Placeholder" }
    };

    private string DropdownPlaceholder = "Placeholder";
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private LocationPhotoService LocationPhotoService { get; set; } = null!;

    private string? _persistentTabId = "details";
    [Inject] protected IHxMessageBoxService MessageBox { get; set; } = null!;
    [Inject] public IJSRuntime JS { get; set; } = null!;

    [Parameter] public EventCallback ModalClosed { get; set; }

    private string? _locationId;

    /// <summary>
    /// Requires an AuthenticationState cascaded from above; if none is supplied, the null-forgiving
    /// await in OnInitializedAsync throws.
    /// </summary>
    [CascadingParameter] private Task<AuthenticationState>? AuthState { get; set; }
    private AuthenticationState? _authState;

    private string Title => "Import Location";

    /// <summary>
    /// Holds the percentage last reported by OnProgress; it is reset to 0 when an upload succeeds
    /// or fails.
    /// </summary>
    private int _fileUploadProgressValue;

    private bool _isUploading;
    public bool shouldsubmit { get; set; }
    public bool entersubmit { get; set; }
    /// <summary>
    /// Rendered at the top of the body. Handlers replace the list rather than mutate it, so
    /// starting an upload empties it and an error leaves exactly one message.
    /// </summary>
    private List<string> _additionalErrors = new();
    private EditContext EditContext { get; set; }= null!;

    /// <summary>
    /// Inserted as raw markup, so it must stay valid HTML. It tells users to send thirteen
    /// comma-separated columns in a fixed order with no header row.
    /// </summary>
    private const string ImportInstructionsMarkup =
        "<div class=\"col-12\"><div class=\"small text-muted\"><div>\r\n" +
        "                        Uploaded comma-delimited file with the following fields.  No header rows.\r\n" +
        "                    </div>\r\n" +
        "                    Column 1: ID Number <br>\r\n" +
        "                    Column 2: Name <br>\r\n" +
        "                    Column 3: Address <br>\r\n" +
        "                    Column 4: City <br>\r\n" +
        "                    Column 5: State <br>\r\n" +
        "                    Column 6: Zip <br>\r\n" +
        "                    Column 7: Primary Phone <br>\r\n" +
        "                    Column 8: Type <br>\r\n" +
        "                    Column 9: Alt ID Number <br>\r\n" +
        "                    Column 10: Contact <br>\r\n" +
        "                    Column 11: Country <br>\r\n" +
        "                    Column 12: Notes <br>\r\n" +
        "                    Column 13: Directions\r\n" +
        "                </div>\r\n" +
        "                \r\n" +
        "                <a href=\"https://files.example/public/ImportLocationsExample.csv\" target=\"_blank\">Download Example File</a></div>\r\n" +
        "\r\n" +
        "            ";

    protected override async Task OnInitializedAsync()
    {
        _authState = await AuthState!;
    }

    /// <summary>
    /// Does nothing if called before the first render has captured the modal reference.
    /// </summary>
    public async Task Show()
    {
        if (_locationImportModal == null)
        {
            return;
        }

        await _locationImportModal.ShowAsync();
    }

    /// <summary>
    /// Used both by the footer Close button and by UploadOnSuccess; hiding the modal leads HxModal
    /// to raise OnClosed, which reaches ModalClosed.
    /// </summary>
    private async Task HandleCloseClick()
    {

        if (_locationImportModal == null)
        {
            return;
        }

        await _locationImportModal.HideAsync();
    }


    private TelerikUpload UploadRef { get; set; } = null!;

    /// <summary>
    /// UploadRef is assigned only by the reference capture inside the body template, so the upload
    /// component must already have rendered before this is called.
    /// </summary>
    public async Task OpenFileUpload()
    {
        UploadRef.OpenSelectFilesDialog();
    }

    /// <summary>
    /// Matched to the callback as a void handler, so the callback does not wait for
    /// HandleCloseClick. Only an Upload operation closes the dialog; other operation types leave it
    /// open, but every success resets progress and the uploading flag.
    /// </summary>
    public async void UploadOnSuccess(UploadSuccessEventArgs e)
    {
        // successful operation - update state and the UI
        if (e.Operation == UploadOperationType.Upload)
        {
            await HandleCloseClick();
           
        }

        _fileUploadProgressValue = 0;
        _isUploading = false;
    }


    private async Task UploadOnSelect(UploadSelectEventArgs e)
    {
    }

    /// <summary>
    /// Clears errors from any earlier attempt before the new upload proceeds, so stale messages
    /// disappear on retry.
    /// </summary>
    public async Task UploadOnUpload(UploadEventArgs e)
    {
        _isUploading = true;
        _additionalErrors = new List<string>();
    }

    public async Task UploadOnProgress(UploadProgressEventArgs e)
    {
        _fileUploadProgressValue = e.Progress;
    }

    /// <summary>
    /// The server's response body becomes the single message shown above the instructions.
    /// </summary>
    public async Task UploadOnError(UploadErrorEventArgs e)
    {
        _fileUploadProgressValue = 0;
        _isUploading = false;
        _additionalErrors = new List<string>() { e.Request.ResponseText };
    }

    /// <summary>
    /// Sequence numbers are fixed literals, one per source position, so Blazor's diffing can match
    /// frames between renders; they must not be computed at runtime.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxModal>(0);
        builder.AddComponentParameter(1, "Size", ModalSize.Regular);
        // Wraps the parent's callback with this component as receiver, so closing the modal
        // notifies the parent whichever way the modal is hidden.
        builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
        builder.AddComponentParameter(3, "ShowCloseButton", false);
        // With a static backdrop and no header close button, clicking outside the dialog does not
        // dismiss it.
        builder.AddComponentParameter(4, "Backdrop", ModalBackdrop.Static);
        builder.AddAttribute(5, "HeaderTemplate", (RenderFragment)(header =>
        {
            header.OpenElement(6, "h5");
            header.AddAttribute(7, "class", "mb-0");
            header.AddContent(8, Title);
            header.CloseElement();
        }));
        builder.AddAttribute(9, "BodyTemplate", (RenderFragment)(body =>
        {
            if (_additionalErrors != null && _additionalErrors.Count > 0)
            {
                body.OpenElement(10, "div");
                // Bootstrap shows .invalid-feedback only after a sibling marked is-invalid, so
                // this empty element makes the error list visible.
                body.AddMarkupContent(11, "<div class=\"is-invalid\"></div>\r\n                ");
                body.OpenElement(12, "div");
                body.AddAttribute(13, "class", "invalid-feedback");
                foreach (string error in _additionalErrors)
                {
                    body.OpenElement(14, "div");
                    body.AddContent(15, error);
                    body.CloseElement();
                }
                body.CloseElement();
                body.CloseElement();
            }

            body.OpenElement(16, "div");
            body.AddAttribute(17, "class", "row gy-2");
            body.AddMarkupContent(18, ImportInstructionsMarkup);
            body.OpenElement(19, "div");
            body.AddAttribute(20, "class", "col-12");
            body.OpenElement(21, "div");
            body.AddAttribute(22, "class", "mt-2");
            body.OpenComponent<TelerikUpload>(23);
            // Posts the file as the form field "file". The limit of 20,480,000 bytes is about 19.5
            // MiB, and Multiple false allows one file per upload.
            body.AddComponentParameter(24, "SaveUrl", "/api/locations/ImportCsv");
            body.AddComponentParameter(25, "SaveField", "file");
            body.AddComponentParameter(26, "Accept", ".csv");
            body.AddComponentParameter(27, "RemoveField", "fileToRemove");
            body.AddComponentParameter(28, "MaxFileSize", 20480000L);
            body.AddComponentParameter(29, "Multiple", false);
            // Each handler is bound with this component as receiver, so the component re-renders
            // after the handler runs and shows the new progress, errors or flags.
            body.AddComponentParameter(30, "OnSuccess", EventCallback.Factory.Create<UploadSuccessEventArgs>(this, UploadOnSuccess));
            body.AddComponentParameter(31, "OnSelect", EventCallback.Factory.Create<UploadSelectEventArgs>(this, UploadOnSelect));
            body.AddComponentParameter(32, "OnProgress", EventCallback.Factory.Create<UploadProgressEventArgs>(this, UploadOnProgress));
            body.AddComponentParameter(33, "OnUpload", EventCallback.Factory.Create<UploadEventArgs>(this, UploadOnUpload));
            body.AddComponentParameter(34, "OnError", EventCallback.Factory.Create<UploadErrorEventArgs>(this, UploadOnError));
            body.AddAttribute(35, "SelectFilesButtonTemplate", (RenderFragment)(button =>
            {
                button.AddMarkupContent(36, "\r\n                            Select File\r\n                        ");
            }));
            // Captures the upload instance for OpenFileUpload; it is reassigned on each render of
            // the body.
            body.AddComponentReferenceCapture(37, upload => UploadRef = (TelerikUpload)upload);
            body.CloseComponent();
            body.CloseElement();
            body.CloseElement();
            body.CloseElement();
        }));
        builder.AddAttribute(38, "FooterTemplate", (RenderFragment)(footer =>
        {
            footer.OpenElement(39, "div");
            footer.AddAttribute(40, "class", "w-100");
            footer.OpenElement(41, "div");
            footer.AddAttribute(42, "style", "float: right;");
            footer.OpenComponent<HxButton>(43);
            footer.AddComponentParameter(44, "CssClass", "me-1");
            footer.AddComponentParameter(45, "Color", ThemeColor.Secondary);
            footer.AddComponentParameter(46, "Text", "Close");
            footer.AddComponentParameter(47, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
            footer.CloseComponent();
            footer.CloseElement();
            footer.CloseElement();
        }));
        // Must follow the parameters and precede CloseComponent, since reference captures belong
        // to the component frame being built.
        builder.AddComponentReferenceCapture(48, modal => _locationImportModal = (HxModal)modal);
        builder.CloseComponent();
    }

    private sealed class InteractiveWebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
    {
        /// <summary>
        /// Passing false turns off prerendering, so the component is first rendered only in the
        /// browser.
        /// </summary>
        public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
    }
}
