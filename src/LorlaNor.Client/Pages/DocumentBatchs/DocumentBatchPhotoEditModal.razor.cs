/*
 * Shows a photo-capture offcanvas that drives a script-side document scanner and cropping tool and
 * uploads the result. TakePhoto resets state and shows the offcanvas, and its OnShown event starts
 * the scanner. When the script reports a detected document, OnDocumentDetected switches to the
 * cropping tool. Crop & Save makes the script hand a base64 image back to ImageUpdated, which
 * posts it as multipart form data and closes with the server's UploadedFile. The _showScanbot and
 * _showCropTool flags pick the visible container, and every script call that expects a callback
 * shares one lazily created DotNetObjectReference.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.DocumentBatchs;
using LorlaNor.Client.Services.Api.DocumentTypes;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Models.DocumentBatchs;
using LorlaNor.Shared.Models.Documents;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Net.Http.Headers;
using System.Net.Http.Json;

namespace LorlaNor.Client.Pages.DocumentBatchs
{
    /// <summary>
    /// Uses a render mode with prerendering turned off, so the component runs interactively in
    /// WebAssembly, where these script calls need a browser.
    /// </summary>
    [Authorize]
    [Layout(typeof(Layouts.MainLayout))]
    [DocumentBatchPhotoEditModal.WebAssemblyNoPrerenderAttribute]
    public class DocumentBatchPhotoEditModal : ComponentBase, IAsyncDisposable
    {
        #region Parameter(s)
        /// <summary>
        /// Receives the uploaded file after a successful save, or null when Cancel Photo is
        /// clicked.
        /// </summary>
        [Parameter]
        public EventCallback<UploadedFile> ModalClosed { get; set; }
        #endregion

        #region Prop(s)
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it stays null until the first
        /// render; HandleCloseClick returns early in that case.
        /// </summary>
        HxOffcanvas _addEditDocumentPhotoBatchModal;
        string Title => "Document Capture";
        [CascadingParameter] private Task<AuthenticationState> AuthState { get; set; }

        [Inject]
        NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        DocumentBatchService DocumentBatchService { get; set; } = default!;

        [Inject]
        DocumentTypeService DocumentTypeService { get; set; } = default!;

        [Inject]
        protected IHxMessageBoxService MessageBox { get; set; } = default!;

        [Inject]
        public IJSRuntime JS { get; set; } = default!;

        [Inject]
        HttpClient http { get; set; } = default!;

        /// <summary>
        /// Offcanvas that TakePhoto received, reopened after this one closes; when it is null,
        /// nothing is reopened.
        /// </summary>
        HxOffcanvas _sourceOffcanvas;
        DocumentEditModel _currentUploadedDocument;
        /// <summary>
        /// Each flag removes d-none from one container; the crop flag also renders the Retake,
        /// Rotate and Crop &amp; Save buttons.
        /// </summary>
        protected bool _showCropTool = false;
        protected bool _showScanbot = false;
        // One reference for every script call, released when the component is disposed.
        DotNetObjectReference<DocumentBatchPhotoEditModal> _selfReference;
        /// <summary>
        /// The first access creates the reference and later accesses reuse it, so DisposeAsync
        /// disposes it only if some script call asked for it.
        /// </summary>
        DotNetObjectReference<DocumentBatchPhotoEditModal> SelfReference => _selfReference ??= DotNetObjectReference.Create(this);
        #endregion

        #region Method(s)
        /// <summary>
        /// Only clears state and shows the offcanvas; the scanner starts later, in ModalShown, once
        /// the offcanvas reports it is shown.
        /// </summary>
        public async Task TakePhoto(HxOffcanvas sourceOffcanvas = null)
        {
            _sourceOffcanvas = sourceOffcanvas;
            _currentUploadedDocument = null;
            _showCropTool = false;
            _showScanbot = false;

            await _addEditDocumentPhotoBatchModal.ShowAsync();
        }

        async Task ModalShown() => await CreateDocumentScanner();

        /// <summary>
        /// Order on close: hide, notify the parent, clear both flags, dispose both script tools,
        /// then reopen the source offcanvas.
        /// </summary>
        async Task HandleCloseClick(UploadedFile uploadedFile = null)
        {
            if (_addEditDocumentPhotoBatchModal == null)
                return;

            await _addEditDocumentPhotoBatchModal.HideAsync();
            await ModalClosed.InvokeAsync(uploadedFile);

            _showCropTool = false;
            _showScanbot = false;
            await DisposeDocumentScanner();
            await DisposeCroppingTool();

            if (_sourceOffcanvas != null)
                await _sourceOffcanvas.ShowAsync();
        }

        /// <summary>
        /// Also serves as the Retake handler, so it can switch back from crop mode to scanning.
        /// </summary>
        public async Task CreateDocumentScanner()
        {
            _showScanbot = true;
            _showCropTool = false;
            // Re-renders first so scanbotContainer loses d-none before the script builds the
            // scanner; InvokeAsync keeps this safe when the call comes from a script callback.
            await InvokeAsync(StateHasChanged);

            await DisposeCroppingTool();
            // The script calls back OnDocumentDetected by that name on the component's reference.
            await JS.InvokeVoidAsync("createDocumentScanner", "OnDocumentDetected", SelfReference);
        }

        /// <summary>
        /// Mirror of CreateDocumentScanner: shows the crop container, re-renders, disposes the
        /// scanner, then opens the cropper.
        /// </summary>
        public async Task OpenCroppingTool()
        {
            _showScanbot = false;
            _showCropTool = true;
            await InvokeAsync(StateHasChanged);

            await DisposeDocumentScanner();
            await JS.InvokeVoidAsync("openCroppingTool");
        }

        /// <summary>
        /// CropImage and ApplyFilter name ImageUpdated as the callback for the resulting image;
        /// RotateImage passes no callback, so nothing comes back from a rotation.
        /// </summary>
        async Task CropImage() => await JS.InvokeVoidAsync("cropImage", "ImageUpdated", SelfReference);
        async Task RotateImage() => await JS.InvokeVoidAsync("rotateImage");
        async Task ApplyFilter() => await JS.InvokeVoidAsync("applyFilter", "ImageUpdated", SelfReference);

        /// <summary>
        /// Ignores the image it receives and only switches modes; because it returns void, the Task
        /// from InvokeAsync is not awaited, and the script call returns before the cropper opens.
        /// </summary>
        [JSInvokable]
        public void OnDocumentDetected(string base64Image) => InvokeAsync(OpenCroppingTool);

        [JSInvokable]
        public async Task ImageUpdated(string base64Image)
        {
            // If the status is not a success, or the body deserializes to null, nothing is closed
            // and the offcanvas stays in crop mode; conversion exceptions go back to the calling
            // script.
            var formData = ConvertBase64ToMultipartFormData(base64Image, "image.jpeg");
            var response = await http.PostAsync("/api/file/UploadSecureFile", formData);
            if (response.IsSuccessStatusCode)
            {
                var document = await response.Content.ReadFromJsonAsync<UploadedFile>();
                if (document != null)
                    await HandleCloseClick(document);
            }
        }

        /// <summary>
        /// Both dispose helpers are called even when the tool was never created, on close, on mode
        /// switch and on disposal.
        /// </summary>
        public async Task DisposeDocumentScanner() => await JS.InvokeVoidAsync("disposeDocumentScanner");
        public async Task DisposeCroppingTool() => await JS.InvokeVoidAsync("disposeCroppingTool");

        /// <summary>
        /// The scanner, the crop tool and the component's script reference are released on disposal.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Disposes both script tools before the reference, while the script can still use it.
            await DisposeDocumentScanner();
            await DisposeCroppingTool();
            _selfReference?.Dispose();
        }

        /// <summary>
        /// Accepts a data URL or bare base64. For example, "data:image/png;base64,XXXX" splits on
        /// the comma into two parts, and "XXXX" is decoded. Input without the "data:image/" prefix
        /// is decoded as-is. A prefixed string with more than one comma throws ArgumentException,
        /// and invalid base64 throws FormatException from Convert.
        /// </summary>
        public MultipartFormDataContent ConvertBase64ToMultipartFormData(string base64ImageData, string fileName)
        {
            // Check and strip the "data:image/*;base64," prefix if it exists
            string base64Prefix = "data:image/";
            string imageData = base64ImageData;

            if (base64ImageData.StartsWith(base64Prefix))
            {
                // Extract the Base64 content after the comma
                var base64Parts = base64ImageData.Split(',');
                if (base64Parts.Length == 2)
                {
                    imageData = base64Parts[1];
                }
                else
                {
                    throw new ArgumentException("Invalid Base64 image data.");
                }
            }

            // Convert Base64 string to a byte array
            var imageBytes = Convert.FromBase64String(imageData);

            // Create the MultipartFormDataContent
            var formDataContent = new MultipartFormDataContent();

            // Create the ByteArrayContent for the file part
            var byteArrayContent = new ByteArrayContent(imageBytes);
            // The MIME type comes from fileName, not from the data-URL prefix; with "image.jpeg"
            // it is always image/jpeg.
            byteArrayContent.Headers.ContentType = new MediaTypeHeaderValue(GetContentType(fileName));

            // Add the ByteArrayContent to the MultipartFormDataContent
            formDataContent.Add(byteArrayContent, "file", fileName);

            return formDataContent;
        }

        /// <summary>
        /// Lower-casing makes the match case-insensitive: "scan.JPG" gives ".jpg" and so
        /// image/jpeg, and a name with no extension gives "" and so application/octet-stream.
        /// </summary>
        private string GetContentType(string fileName)
        {
            // Determine the MIME type based on the file extension
            var extension = Path.GetExtension(fileName).ToLowerInvariant();
            return extension switch
            {
                ".jpg" or ".jpeg" => "image/jpeg",
                ".png" => "image/png",
                ".gif" => "image/gif",
                ".bmp" => "image/bmp",
                _ => "application/octet-stream", // Default fallback
            };
        }
        #endregion

        #region Render
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The styles hide overflow in both script containers, move the scanner's hint text
            // near the top and trim the offcanvas body padding.
            builder.AddMarkupContent(0,
                "<style>\r\n" +
                "    #scanbotContainer {\r\n" +
                "        overflow: hidden;\r\n" +
                "    }\r\n\r\n" +
                "    #scanbotCropContainer {\r\n" +
                "        overflow: hidden;\r\n" +
                "    }\r\n\r\n" +
                "    .scanbot-document-hint-text {\r\n" +
                "        top: 5% !important;\r\n" +
                "    }\r\n\r\n" +
                "    .photocanvas .offcanvas-body {\r\n" +
                "        padding: 5px !important;\r\n" +
                "    }\r\n" +
                "</style>\r\n\r\n");

            // A static backdrop keeps outside clicks from closing the offcanvas, and with the
            // header close button hidden, Cancel Photo is the close action on screen.
            builder.OpenComponent<HxOffcanvas>(1);
            builder.AddComponentParameter(2, "CssClass", "photocanvas");
            builder.AddComponentParameter(3, "Size", OffcanvasSize.Large);
            // The scanner is recreated each time the offcanvas finishes showing.
            builder.AddComponentParameter(4, "OnShown", EventCallback.Factory.Create(this, ModalShown));
            builder.AddComponentParameter(5, "ShowCloseButton", false);
            builder.AddComponentParameter(6, "Backdrop", OffcanvasBackdrop.Static);

            builder.AddAttribute(7, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenElement(8, "h5");
                header.AddAttribute(9, "class", "mb-0");
                header.AddContent(10, Title);
                header.CloseElement();
            }));

            builder.AddAttribute(11, "BodyTemplate", (RenderFragment)(body =>
            {
                body.OpenElement(12, "div");
                body.AddAttribute(13, "class", "h-100 d-flex flex-column");

                // Both containers stay in the DOM in both modes and are only hidden with d-none,
                // so the script can find them by id at any time.
                body.OpenElement(14, "div");
                body.AddAttribute(15, "class", "flex-grow-1 " + (!_showCropTool ? "d-none" : ""));
                body.AddAttribute(16, "id", "scanbotCropContainer");
                body.CloseElement();

                body.OpenElement(18, "div");
                body.AddAttribute(19, "class", "flex-grow-1 " + (!_showScanbot ? "d-none" : ""));
                body.AddAttribute(20, "id", "scanbotContainer");
                body.CloseElement();

                // Crop controls exist only in crop mode; Retake returns to the scanner and Crop &
                // Save starts the upload path through ImageUpdated.
                if (_showCropTool)
                {
                    body.OpenElement(21, "div");
                    body.OpenElement(22, "div");
                    body.AddAttribute(23, "class", "mt-2 d-flex justify-content-center");

                    body.OpenComponent<HxButton>(24);
                    body.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateDocumentScanner));
                    body.AddComponentParameter(26, "CssClass", "me-1 w-100");
                    body.AddComponentParameter(27, "Color", ThemeColor.Secondary);
                    body.AddComponentParameter(28, "Text", "Retake");
                    body.AddComponentParameter(29, "Icon", BootstrapIcon.Camera);
                    body.CloseComponent();

                    body.OpenComponent<HxButton>(31);
                    body.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RotateImage));
                    body.AddComponentParameter(33, "CssClass", "me-1 w-100");
                    body.AddComponentParameter(34, "Color", ThemeColor.Secondary);
                    body.AddComponentParameter(35, "Text", "Rotate");
                    body.AddComponentParameter(36, "Icon", BootstrapIcon.ArrowClockwise);
                    body.CloseComponent();

                    body.OpenComponent<HxButton>(38);
                    body.AddComponentParameter(39, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CropImage));
                    body.AddComponentParameter(40, "CssClass", "me-1 w-100");
                    body.AddComponentParameter(41, "Color", ThemeColor.Primary);
                    body.AddComponentParameter(42, "Text", "Crop & Save");
                    body.AddComponentParameter(43, "Icon", BootstrapIcon.Crop);
                    body.CloseComponent();

                    body.CloseElement();
                    body.CloseElement();
                }

                body.CloseElement();
            }));

            builder.AddAttribute(44, "FooterTemplate", (RenderFragment)(footer =>
            {
                footer.OpenElement(45, "div");
                footer.AddAttribute(46, "class", "w-100");
                footer.OpenElement(47, "div");
                footer.AddAttribute(48, "style", "float: right;");

                footer.OpenComponent<HxButton>(49);
                footer.AddComponentParameter(50, "CssClass", "me-1");
                footer.AddComponentParameter(51, "Color", ThemeColor.Secondary);
                footer.AddComponentParameter(52, "Text", "Cancel Photo");
                // Passes null so ModalClosed tells the parent that no file was captured.
                footer.AddComponentParameter(53, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs _) => HandleCloseClick(null)));
                footer.CloseComponent();

                footer.CloseElement();
                footer.CloseElement();
            }));

            // Captures the offcanvas instance for ShowAsync and HideAsync.
            builder.AddComponentReferenceCapture(54, value => _addEditDocumentPhotoBatchModal = (HxOffcanvas)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Render-mode attribute applied to this component, choosing interactive WebAssembly
        /// without a prerender pass.
        /// </summary>
        private sealed class WebAssemblyNoPrerenderAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
        }
        #endregion
    }
}
