/*
 * Renders a profile-editing side panel inside an HxOffcanvas, building the whole tree in code. A
 * caller runs AddEditAsync, which loads the current profile from ProfileService into UserEditModel
 * and opens the panel. The form fields bind straight to that model, and the footer Save button
 * submits the form by its id, so OnValidSubmit sends the model back and then either hides the
 * panel or shows the server's error messages. A hidden TelerikUpload behind the profile image
 * uploads a picture; its callbacks track progress and write the returned file id and URL into the
 * model. _addEditUserOffCanvas and UploadRef are filled by reference capture during rendering, so
 * the methods that use them depend on a completed first render.
 */
using LorlaNor.Client.Components.Generic.Selectors;
using LorlaNor.Client.Extensions;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Users;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Text.Json;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace LorlaNor.Client.Pages.Profile
{
    [Authorize]
    public class ProfileEditModal : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;
        [Inject] protected IHxMessengerService MessengerService { get; set; } = null!;
        [Inject] private UserService UserService { get; set; } = default!;
        [Inject] private ImpersonationService ImpersonationService { get; set; } = default!;
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = default!;
        [Inject] private ProfileService ProfileService { get; set; } = default!;

        /// <summary>
        /// Passed to the offcanvas as its OnClosed callback, and also raised directly by
        /// HandleCloseClick after it hides the panel.
        /// </summary>
        [Parameter] public EventCallback OffCanvasClosed { get; set; }

        /// <summary>
        /// Starts as an empty model so the form has something to bind before any load;
        /// LoadDataAsync replaces the instance rather than editing it, and the EditForm picks up
        /// the new instance on the next render.
        /// </summary>
        private UserEditModel UserEditModel { get; set; } = new();

        private bool _isSysAdmin;
        /// <summary>
        /// These two flags drive the spinners on the footer's reset-email and Save buttons.
        /// </summary>
        private bool _resettingPassword;
        private bool _saving;

        /// <summary>
        /// Server-side messages returned after a failed save, shown as a list above the fields;
        /// cleared at the start of every submit and every open.
        /// </summary>
        private List<string> _additionalErrors = new();

        /// <summary>
        /// Null until the first render captures it, so AddEditAsync and HandleCloseClick return
        /// early before then and the profile-picture section is left out.
        /// </summary>
        private HxOffcanvas? _addEditUserOffCanvas;

        /// <summary>
        /// Fed to HxTabPanel as InitialActiveTabId and kept in step through ActiveTabIdChanged; the
        /// only tab rendered has the id "details".
        /// </summary>
        private string _persistentTabId = "details";

        private string Title => "Edit Profile";

        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            // True only when the user has an "AccountType" claim whose value is "System Admin".
            _isSysAdmin = authState.User.Claims.HasClaimAnyValue("AccountType", new[] { "System Admin" });
        }

        /// <summary>
        /// EditForm calls this only after the DataAnnotationsValidator checks pass, so only
        /// server-side rules can still reject the model here.
        /// </summary>
        private async Task OnValidSubmit(EditContext editContext)
        {
            _saving = true;
            _additionalErrors.Clear();

            var apiResponse = await ProfileService.Update(UserEditModel);

            if (apiResponse.HttpResponseMessage.IsSuccessStatusCode)
            {
                await _addEditUserOffCanvas!.HideAsync();
            }
            else
            {
                // The list returned here replaces the old one and is what RenderDetailsCardBody
                // prints in its invalid-feedback block.
                _additionalErrors = ApiResponseHelper.ProcessServerValidation(editContext, apiResponse);
            }

            _saving = false;
        }

        protected async Task LoadDataAsync()
        {
            var model = await ProfileService.Get();
            // A null result becomes a fresh empty model, so the form still renders with blank
            // fields.
            UserEditModel = model ?? new();
            // Requests a render so the new model is bound before the panel becomes visible.
            StateHasChanged();
        }

        /// <summary>
        /// Order matters: stale errors are cleared and fresh data loaded before ShowAsync, so the
        /// panel never opens showing the previous session's state.
        /// </summary>
        public async Task AddEditAsync()
        {
            if (_addEditUserOffCanvas == null) return;
            _additionalErrors.Clear();
            await LoadDataAsync();

            await _addEditUserOffCanvas.ShowAsync();
            // Brings the next render's initial tab back to "details" each time the panel is
            // opened.
            _persistentTabId = "details";
        }

        private async Task SendPasswordResetAsync()
        {
            _resettingPassword = true;
            // The delay forces an incomplete await, so Blazor re-renders with the spinner on
            // before the request starts.
            await Task.Delay(1);
            try
            {
                await ProfileService.ResetPassword();
            }
            finally
            {
                // Cleared also when ResetPassword throws, so the spinner stops.
                _resettingPassword = false;
            }

            // Reached only when ResetPassword returns normally; if it throws, the exception
            // propagates after the finally block and no toast is shown. The toast hides itself
            // after 3000 ms.
            MessengerService.AddMessage(new MessengerMessage
            {
                Title = "Sent",
                Text = "Password reset email was sent.",
                Icon = BootstrapIcon.CheckCircle,
                CssClass = "bg-success text-white",
                AutohideDelay = 3000,
            });
        }

        /// <summary>
        /// Captured from the hidden TelerikUpload in RenderProfilePicture, which renders only once
        /// the offcanvas reference exists, so this stays null until then.
        /// </summary>
        private TelerikUpload UploadRef { get; set; } = null!;

        private async Task HandleCloseClick()
        {
            if (_addEditUserOffCanvas == null) return;
            await _addEditUserOffCanvas.HideAsync();
            await OffCanvasClosed.InvokeAsync();
        }

        /// <summary>
        /// Wired to the profile image's onclick, so clicking the picture opens the hidden upload
        /// control's file dialog.
        /// </summary>
        public async Task OpenFileUpload()
        {
            UploadRef.OpenSelectFilesDialog();
        }

        public async void UploadOnSuccess(UploadSuccessEventArgs e)
        {
            // Only the Upload operation carries the saved file in its response; for any other
            // operation the model is left alone and only the progress state is reset.
            if (e.Operation == UploadOperationType.Upload)
            {
                var responseJson = e.Request.ResponseText;

                // Case-insensitive matching lets response keys such as "id" and "url" fill the Id
                // and Url properties read below.
                var uploadedFile = JsonSerializer.Deserialize<UploadedFile>(responseJson, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });

                // If the response deserializes to null, the model keeps its previous picture.
                if (uploadedFile != null)
                {
                    UserEditModel.ProfilePictureFileServiceId = uploadedFile.Id;
                    UserEditModel.ProfileImageUrl = uploadedFile.Url;
                }
            }

            // Resetting both fields removes the progress bar on the next render.
            _fileUploadProgressValue = 0;
            _isUploading = false;
        }

        private async Task UploadOnSelect(UploadSelectEventArgs e)
        {
        }

        public async Task UploadOnUpload(UploadEventArgs e)
        {
            // Raised when the upload begins; turns on the progress bar in RenderProfilePicture.
            _isUploading = true;
        }

        private int _fileUploadProgressValue;
        public async Task UploadOnProgress(UploadProgressEventArgs e)
        {
            // Progress is a percentage; for example 45 gives a bar value of 45 and the label
            // "45%".
            _fileUploadProgressValue = e.Progress;
        }

        private bool _isUploading;
        public async Task UploadOnError(UploadErrorEventArgs e)
        {
            // Same reset as on success, so a failed upload hides the bar and leaves the model's
            // picture unchanged.
            _fileUploadProgressValue = 0;
            _isUploading = false;
        }

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxOffcanvas>(0);
            builder.AddComponentParameter(1, "Size", OffcanvasSize.Large);
            builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, OffCanvasClosed));
            // A static backdrop keeps clicks outside the panel from closing it; with the close
            // button hidden, the footer Close button and a successful save are the ways out.
            builder.AddComponentParameter(3, "Backdrop", OffcanvasBackdrop.Static);
            builder.AddComponentParameter(4, "ShowCloseButton", false);
            builder.AddComponentParameter(5, "HeaderTemplate", (RenderFragment)RenderHeader);
            builder.AddComponentParameter(6, "BodyTemplate", (RenderFragment)RenderBody);
            builder.AddComponentParameter(7, "FooterTemplate", (RenderFragment)RenderFooter);
            // Stores the HxOffcanvas instance so ShowAsync and HideAsync can be called from code.
            builder.AddComponentReferenceCapture(8, value => _addEditUserOffCanvas = (HxOffcanvas)value);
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
            builder.OpenComponent<EditForm>(0);
            // The id is what lets the footer's HxSubmit (FormId "UserForm") submit this form,
            // because the footer sits outside the form element.
            builder.AddComponentParameter(1, "Id", "UserForm");
            builder.AddComponentParameter(2, "Model", UserEditModel);
            builder.AddComponentParameter(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            // The EditContext argument is ignored; the tabs read the model through fields of this
            // component.
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment<EditContext>)(context => RenderTabs));
            builder.CloseComponent();
        }

        private void RenderTabs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTabPanel>(0);
            builder.AddComponentParameter(1, "NavVariant", NavVariant.Underline);
            // Only the active tab's content is rendered.
            builder.AddComponentParameter(2, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
            builder.AddComponentParameter(3, "InitialActiveTabId", _persistentTabId);
            builder.AddComponentParameter(4, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, (string tabId) => _persistentTabId = tabId));
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)RenderDetailsTab);
            builder.CloseComponent();
        }

        private void RenderDetailsTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTab>(0);
            builder.AddComponentParameter(1, "Title", "Details");
            builder.AddComponentParameter(2, "Id", "details");
            builder.AddComponentParameter(3, "ContentCssClass", "sc-tab");
            builder.AddComponentParameter(4, "Content", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<HxCard>(0);
                cardBuilder.AddComponentParameter(1, "BodyTemplate", (RenderFragment)RenderDetailsCardBody);
                cardBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderDetailsCardBody(RenderTreeBuilder builder)
        {
            // Placed inside the form's content so data-annotation rules on UserEditModel run on
            // submit and show per-field messages.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            if (_addEditUserOffCanvas != null)
            {
                // The region gives the picture helper its own sequence space, so its literals
                // starting at 0 do not clash with the ones used here.
                builder.OpenRegion(1);
                RenderProfilePicture(builder);
                builder.CloseRegion();
            }

            if (_additionalErrors != null && _additionalErrors.Count > 0)
            {
                builder.OpenElement(2, "div");
                // Bootstrap shows an .invalid-feedback element only when a preceding sibling has
                // .is-invalid; this empty div exists to make the messages below visible.
                builder.AddMarkupContent(3, "<div class=\"is-invalid\"></div>");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "invalid-feedback");
                foreach (var error in _additionalErrors)
                {
                    // Reusing the same sequence numbers on each loop pass is allowed; Blazor tells
                    // the repeated frames apart by position.
                    builder.OpenElement(6, "div");
                    builder.AddContent(7, error);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row gy-2");

            RenderTextInputColumn(builder, 10, "col-12 col-sm-6 col-md-6 col-lg-6", "First Name",
                UserEditModel.FirstName, value => UserEditModel.FirstName = value, () => UserEditModel.FirstName);
            RenderTextInputColumn(builder, 11, "col-12 col-sm-6 col-md-6 col-lg-6", "Last Name",
                UserEditModel.LastName, value => UserEditModel.LastName = value, () => UserEditModel.LastName);
            // Email is rendered twice with opposite visibility classes: this copy shows below the
            // lg breakpoint, full width after the names, and the one at sequence 24 shows from lg
            // up, beside Birthday. Both bind to the same property.
            RenderTextInputColumn(builder, 12, "col-12 col-sm-12 col-md-12 d-lg-none", "Email",
                UserEditModel.Email, value => UserEditModel.Email = value, () => UserEditModel.Email);

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-12 col-sm-4 col-md-4 col-lg-4");
            builder.OpenComponent<HxInputDate<DateTime?>>(15);
            builder.AddComponentParameter(16, "Label", "Birthday");
            builder.AddComponentParameter(17, "LabelCssClass", "small text-muted");
            builder.AddComponentParameter(18, "MinDate", new DateTime(1900, 1, 1));
            // Today is read on every render, so the upper limit moves with the date.
            builder.AddComponentParameter(19, "MaxDate", DateTime.Today);
            builder.AddComponentParameter(20, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddComponentParameter(21, "Value", UserEditModel.DateBirthdayLocal);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => UserEditModel.DateBirthdayLocal = value));
            builder.AddComponentParameter(23, "ValueExpression", (Expression<Func<DateTime?>>)(() => UserEditModel.DateBirthdayLocal));
            builder.CloseComponent();
            builder.CloseElement();

            RenderTextInputColumn(builder, 24, "d-none d-lg-block col-12 col-sm-8", "Email",
                UserEditModel.Email, value => UserEditModel.Email = value, () => UserEditModel.Email);

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-12 col-sm-4");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "hx-form-group position-relative");
            builder.AddMarkupContent(29, "<label class=\"form-label small text-muted\">Phone Number</label>");
            builder.OpenComponent<TelerikMaskedTextBox>(30);
            // In a Telerik mask, 0 requires a digit and 9 allows a digit or a space.
            builder.AddComponentParameter(31, "Mask", "(999) 000-0000");
            builder.AddComponentParameter(32, "Class", "w-100");
            builder.AddComponentParameter(33, "Value", UserEditModel.PhoneNumber);
            builder.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => UserEditModel.PhoneNumber = value));
            builder.AddComponentParameter(35, "ValueExpression", (Expression<Func<string>>)(() => UserEditModel.PhoneNumber));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Empty spacer that fills the 8 columns left beside the 4-column phone field, so
            // Address starts on a new row from sm upward.
            builder.AddMarkupContent(36, "<div class=\"col-12 col-sm-8\"></div>");

            RenderTextInputColumn(builder, 37, "col-12 col-sm-12 col-md-12 col-lg-6 col-xl-6", "Address",
                UserEditModel.Address, value => UserEditModel.Address = value, () => UserEditModel.Address);
            RenderTextInputColumn(builder, 38, "col-12 col-sm-12 col-md-12 col-lg-6 col-xl-6", "Address 2",
                UserEditModel.Address2, value => UserEditModel.Address2 = value, () => UserEditModel.Address2);
            RenderTextInputColumn(builder, 39, "col-12 col-sm-5 col-md-5 col-lg-7 col-xl-7", "City",
                UserEditModel.City, value => UserEditModel.City = value, () => UserEditModel.City);

            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col-12 col-sm-3 col-md-3 col-lg-2 col-xl-2");
            builder.OpenComponent<StateSelector>(42);
            // An empty NullText gives the state selector a blank choice for "no state".
            builder.AddComponentParameter(43, "NullText", "");
            builder.AddComponentParameter(44, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddComponentParameter(45, "Value", UserEditModel.State);
            builder.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => UserEditModel.State = value));
            builder.AddComponentParameter(47, "ValueExpression", (Expression<Func<string>>)(() => UserEditModel.State));
            builder.CloseComponent();
            builder.CloseElement();

            RenderTextInputColumn(builder, 48, "col-12 col-sm-4 col-md-4 col-lg-3 col-xl-3", "Zip",
                UserEditModel.Zip, value => UserEditModel.Zip = value, () => UserEditModel.Zip);

            builder.CloseElement();
        }

        private void RenderProfilePicture(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            // The progress bar appears only between UploadOnUpload and the success or error
            // callback.
            if (_isUploading)
            {
                builder.OpenComponent<HxProgress>(1);
                builder.AddComponentParameter(2, "CssClass", "mb-2");
                builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(progressBuilder =>
                {
                    progressBuilder.OpenComponent<HxProgressBar>(0);
                    // The int percentage is cast to float for the bar; F0 formats the label with
                    // no decimals.
                    progressBuilder.AddComponentParameter(1, "Value", (float)_fileUploadProgressValue);
                    progressBuilder.AddComponentParameter(2, "Animated", true);
                    progressBuilder.AddComponentParameter(3, "Label", $"{_fileUploadProgressValue:F0}%");
                    progressBuilder.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "FlexStatic d-flex");
            builder.OpenElement(6, "img");
            // The null-conditional leaves src null when the model has no image URL.
            builder.AddAttribute(7, "src", UserEditModel.ProfileImageUrl?.ToFileServiceSize(FileServiceImageSizeExtensions.ImageSizes.ExtraSmall));
            builder.AddAttribute(8, "class", "rounded mx-auto d-block mb-4 cursor-pointer cover");
            builder.AddAttribute(9, "style", "width:200px;height:200px;");
            builder.AddAttribute(10, "onclick", new Func<Task>(OpenFileUpload));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            // The upload control is hidden but still rendered, so UploadRef is captured and the
            // image click can open its dialog.
            builder.AddAttribute(12, "style", "display: none;");
            builder.OpenComponent<TelerikUpload>(13);
            builder.AddComponentParameter(14, "SaveUrl", "/api/file/UploadPublicFile");
            builder.AddComponentParameter(15, "RemoveUrl", "/api/Offers/RemoveUpc");
            builder.AddComponentParameter(16, "SaveField", "file");
            builder.AddComponentParameter(17, "RemoveField", "fileToRemove");
            // Extensions are listed in both lower and upper case so files of either case are
            // accepted.
            builder.AddComponentParameter(18, "AllowedExtensions", new List<string> { ".jpg", ".JPG", ".png", ".PNG", ".jpeg", ".JPEG", ".heic", ".HEIC", ".heif", ".HEIF" });
            builder.AddComponentParameter(19, "MaxFileSize", 20480000L);
            // Only one file per selection, matching the single profile picture the success handler
            // stores.
            builder.AddComponentParameter(20, "Multiple", false);
            builder.AddComponentParameter(21, "OnSuccess", EventCallback.Factory.Create<UploadSuccessEventArgs>(this, UploadOnSuccess));
            builder.AddComponentParameter(22, "OnSelect", EventCallback.Factory.Create<UploadSelectEventArgs>(this, UploadOnSelect));
            builder.AddComponentParameter(23, "OnProgress", EventCallback.Factory.Create<UploadProgressEventArgs>(this, UploadOnProgress));
            builder.AddComponentParameter(24, "OnUpload", EventCallback.Factory.Create<UploadEventArgs>(this, UploadOnUpload));
            builder.AddComponentParameter(25, "OnError", EventCallback.Factory.Create<UploadErrorEventArgs>(this, UploadOnError));
            builder.AddComponentReferenceCapture(26, value => UploadRef = (TelerikUpload)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Shared builder for a labelled HxInputText column. The outer sequence must differ for
        /// each call; the region gives the inner literals 0 to 8 their own space. Value supplies
        /// the current text, valueChanged writes the edit back, and valueExpression identifies the
        /// model field so validation messages attach to the right input.
        /// </summary>
        private void RenderTextInputColumn(RenderTreeBuilder builder, int sequence, string columnCssClass, string label,
            string? value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnCssClass);
            builder.OpenComponent<HxInputText>(2);
            builder.AddComponentParameter(3, "Label", label);
            builder.AddComponentParameter(4, "LabelCssClass", "small text-muted");
            builder.AddComponentParameter(5, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddComponentParameter(6, "Value", value);
            // Creating the callback with this as receiver makes the component re-render after each
            // edit.
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddComponentParameter(8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "w-100");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "style", "float: left;");
            builder.OpenComponent<HxButton>(4);
            // A user who has logged in before gets "Send Password Reset Email", otherwise "Send
            // Activation Email"; both labels run SendPasswordResetAsync.
            builder.AddComponentParameter(5, "Text", UserEditModel.DateLastLoggedInUtc.HasValue ? "Send Password Reset Email" : "Send Activation Email");
            builder.AddComponentParameter(6, "Outline", true);
            builder.AddComponentParameter(7, "Color", ThemeColor.Primary);
            builder.AddComponentParameter(8, "Spinner", _resettingPassword);
            // Disabled while Email is empty or whitespace.
            builder.AddComponentParameter(9, "Enabled", !string.IsNullOrWhiteSpace(UserEditModel.Email));
            builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendPasswordResetAsync));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "float: right;");
            builder.OpenComponent<HxButton>(13);
            builder.AddComponentParameter(14, "Text", "Close");
            builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
            builder.AddComponentParameter(16, "Color", ThemeColor.Secondary);
            builder.CloseComponent();
            // A submit button linked to the form by FormId, so pressing it runs the form's
            // validation and then OnValidSubmit.
            builder.OpenComponent<HxSubmit>(17);
            builder.AddComponentParameter(18, "Text", "Save");
            builder.AddComponentParameter(19, "CssClass", "ms-auto");
            builder.AddComponentParameter(20, "Spinner", _saving);
            builder.AddComponentParameter(21, "FormId", "UserForm");
            builder.AddComponentParameter(22, "Color", ThemeColor.Primary);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
    }

}
