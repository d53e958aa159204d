/*
 * Shows an add/edit form for a location direction inside a large side panel, and saves or deletes
 * the direction through the location service. A parent calls AddEdit or EditPendingChange to load
 * the model and open the panel. Save validates the form, submits it, reloads the saved record from
 * the server, and closes the panel only when no errors remain. Delete asks for confirmation and
 * then removes either the direction or its pending change. The markup is built by hand in
 * BuildRenderTree, which reads the shared model, the EditContext and the error list on every
 * render.
 */
using System.Linq.Expressions;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Shared.Models.Locations;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api;

namespace LorlaNor.Client.Pages.Locations
{
    [Authorize]
    [Layout(typeof(MainLayout))]
    [InteractiveWebAssemblyWithoutPrerendering]
    public class LocationDirectionEditModal : ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        [Inject]
        private LocationService LocationService { get; set; } = null!;

        [Inject]
        protected IHxMessageBoxService MessageBox { get; set; } = default!;

        [Parameter]
        public EventCallback ModalClosed { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> AuthState { get; set; } = null!;

        /// <summary>
        /// The object bound to the form; every load replaces it, and the EditContext is rebuilt to
        /// match each time.
        /// </summary>
        private LocationDirectionEditModel LocationDirectionEditModel { get; set; } = new();

        private EditContext? EditContext { get; set; }

        private string Title => IsNew ? "Add Direction" : "Edit Direction";
        private AuthenticationState _authState = null!;

        private string _persistentTabId = "details";
        /// <summary>
        /// Errors that are not tied to a field, shown as one block at the top of the form; they are
        /// cleared before each save, open or delete.
        /// </summary>
        private List<string> _additionalErrors = new();

        /// <summary>
        /// Set by AddEdit and EditPendingChange and copied into blank models, so that a new
        /// direction is attached to that location.
        /// </summary>
        private string _locationId = string.Empty;
        private bool _saving = false;
        /// <summary>
        /// Filled by the reference capture at the end of BuildRenderTree, so it stays null until
        /// the first render has finished.
        /// </summary>
        private HxOffcanvas _addEditLocationDirectionModal = null!;

        private List<IEditorTool> _editorTools = null!;

        /// <summary>
        /// A model with no Id counts as new, which sets the header text and the Cancel/Close label.
        /// </summary>
        private bool IsNew => LocationDirectionEditModel?.Id == null;

        /// <summary>
        /// Builds a blank model and context before the first render, so the form never receives a
        /// null EditContext.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _authState = await AuthState;
            BuildEditorMenu();
            LocationDirectionEditModel = new();
            EditContext = new(LocationDirectionEditModel);
        }

        /// <summary>
        /// Produces a single toolbar group of bold, italic and underline; inserting at index 0 into
        /// the empty list works the same as adding.
        /// </summary>
        private void BuildEditorMenu()
        {
            _editorTools = new();

            var editorButtonGroup = new EditorButtonGroup(
                new Bold(),
                new Italic(),
                new Underline()
            );

            _editorTools.Insert(0, editorButtonGroup);
        }

        /// <summary>
        /// Runs both from SaveAndClose and from the form's valid-submit event; _saving disables the
        /// Save button while the request is in flight.
        /// </summary>
        private async Task OnValidSubmit()
        {
            _saving = true;
            _additionalErrors.Clear();

            ApiResponse<string> response;
            if (IsNew)
            {
                response = await LocationService.AddDirection(LocationDirectionEditModel);
            }
            else
            {
                response = await LocationService.UpdateDirection(LocationDirectionEditModel);
            }

            // On success the string returned by the service is used as the id to reload, so the
            // form then shows the stored record together with the same pending change id.
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await LoadData(response.Data, LocationDirectionEditModel.PendingChangeId);
            }
            else
            {
                // The server's validation result is applied to the current EditContext, and
                // whatever the helper returns becomes the error block at the top of the form.
                _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext!, response);
            }

            _saving = false;
        }

        //saves and closes the modal
        private async Task SaveAndClose()
        {
            if (EditContext == null)
            {
                return;
            }

            // Runs the data-annotation validators first, so an invalid form never reaches the
            // service.
            if (EditContext.Validate())
            {
                shouldsubmit = true;
                await OnValidSubmit();
                // The panel closes only when both the top-level errors and the field messages are
                // empty, so a failed save stays open with its errors shown.
                if ((_additionalErrors is null or { Count: 0 }) && !EditContext.GetValidationMessages().Any())
                {
                    await HandleCloseClick();
                }
            }
        }

        //loads data into the modal
        protected async Task LoadData(string id = null!, string pendingChangeId = null!)
        {
            // A null id gives a blank model for _locationId. If the service returns null for an
            // id, the form falls back to the same kind of blank model rather than failing.
            LocationDirectionEditModel = id is null
                ? new LocationDirectionEditModel { LocationId = _locationId }
                : await LocationService.GetDirectionById(id, pendingChangeId) ?? new LocationDirectionEditModel { LocationId = _locationId };

            // The pending change id passed in replaces any value that came back from the service.
            LocationDirectionEditModel.PendingChangeId = pendingChangeId;
            // A new context is needed because the EditContext is bound to the model instance that
            // was just replaced.
            EditContext = new(LocationDirectionEditModel);
            StateHasChanged();

        }

        //open the modal to add/edit
        public async Task AddEdit(string locationId, string id = null!, string pendingChangeId = null!)
        {
            // The location id and the saving flag are reset before the null check, so they change
            // even when the panel is not ready and nothing opens.
            _locationId = locationId;

            _saving = false;

            // Before the first render has captured the panel there is nothing to show, so the call
            // does nothing else.
            if (_addEditLocationDirectionModal == null)
            {
                return;
            }

            _additionalErrors.Clear();

            await LoadData(id, pendingChangeId);
            await _addEditLocationDirectionModal.ShowAsync();
        }

        /// <summary>
        /// Opens the panel on an item the caller already holds, with no fetch. The form edits that
        /// same instance, so the caller sees changes before any save.
        /// </summary>
        public async Task EditPendingChange(string locationId, LocationDirectionEditModel item)
        {
            _locationId = locationId;

            _saving = false;

            if (_addEditLocationDirectionModal == null)
            {
                return;
            }

            _additionalErrors.Clear();

            LocationDirectionEditModel = item;
            EditContext = new(LocationDirectionEditModel);

            StateHasChanged();

            await _addEditLocationDirectionModal.ShowAsync();
        }

        public bool shouldsubmit { get; set; } = false;

        public bool entersubmit { get; set; } = false;

        //prevent submission from entering in on modal forms
        public void PreventSubmit(KeyboardEventArgs ev)
        {
            // Only the Enter key sets the flag; other keys leave it unchanged.
            if (ev.Key == "Enter")
            {
                entersubmit = true;
            }
        }
        //prevent submission from entering in on modal forms
        public void ShouldISubmit()
        {


            if (entersubmit == true)
            {
                shouldsubmit = false;
            }
            else
            {
                shouldsubmit = true;
            }
            entersubmit = false;
        }

        //delete from the modal
        private async Task Delete()
        {
            _additionalErrors.Clear();

            if (await MessageBox.ConfirmAsync("Delete Direction",
                "Are you sure you want to delete this direction?"))
            {
                // The pending change id is used when it is not null, and otherwise the direction's
                // own id. The second argument is true only when the pending change id has
                // non-blank text.
                var response = await LocationService.DeleteDirection(LocationDirectionEditModel.PendingChangeId ?? LocationDirectionEditModel.Id, !string.IsNullOrWhiteSpace(LocationDirectionEditModel.PendingChangeId));

                if (response.HttpResponseMessage.IsSuccessStatusCode)
                {
                    await HandleCloseClick();
                }
                else
                {
                    // On failure the service's own error list is shown directly, with no
                    // field-level processing.
                    _additionalErrors = response.AdditionalErrors!;
                }
            }
        }

        //closes the modal
        private async Task HandleCloseClick()
        {
            if (_addEditLocationDirectionModal == null)
            {
                return;
            }

            await _addEditLocationDirectionModal.HideAsync();
        }

        /// <summary>
        /// The sequence numbers are fixed per source position so the renderer can match frames
        /// between renders. Frames added later need their own unused numbers, and the numbers 20
        /// and 21 inside the loop repeat for each error.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxOffcanvas>(0);
            builder.AddComponentParameter(1, "Size", OffcanvasSize.Large);
            // Forwards the panel's closed event to the parent, whether the panel was closed after
            // a save, a delete or a click on Cancel/Close.
            builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
            // With no close button and a static backdrop, the panel closes only through the footer
            // buttons or from code.
            builder.AddComponentParameter(3, "ShowCloseButton", false);
            builder.AddComponentParameter(4, "Backdrop", OffcanvasBackdrop.Static);

            builder.AddAttribute(5, "HeaderTemplate", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenElement(6, "h5");
                headerBuilder.AddAttribute(7, "class", "mb-0");
                headerBuilder.AddContent(8, Title);
                headerBuilder.CloseElement();
            }));

            builder.AddAttribute(9, "BodyTemplate", (RenderFragment)(bodyBuilder =>
            {
                // On the first render the panel reference is not yet captured, so the form body is
                // left empty until a later render.
                if (_addEditLocationDirectionModal == null)
                {
                    return;
                }

                bodyBuilder.OpenComponent<EditForm>(10);
                bodyBuilder.AddComponentParameter(11, "Id", "ItemForm");
                bodyBuilder.AddComponentParameter(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
                bodyBuilder.AddComponentParameter(13, "EditContext", EditContext);
                bodyBuilder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    formBuilder.OpenComponent<DataAnnotationsValidator>(15);
                    formBuilder.CloseComponent();

                    if (_additionalErrors != null && _additionalErrors.Count > 0)
                    {
                        formBuilder.OpenElement(16, "div");
                        // The empty is-invalid sibling is there because Bootstrap displays an
                        // invalid-feedback element only when a preceding sibling carries
                        // is-invalid.
                        formBuilder.AddMarkupContent(17, "<div class=\"is-invalid\"></div>\r\n                        ");
                        formBuilder.OpenElement(18, "div");
                        formBuilder.AddAttribute(19, "class", "invalid-feedback");
                        foreach (var error in _additionalErrors)
                        {
                            formBuilder.OpenElement(20, "div");
                            formBuilder.AddContent(21, error);
                            formBuilder.CloseElement();
                        }
                        formBuilder.CloseElement();
                        formBuilder.CloseElement();
                    }

                    formBuilder.OpenElement(22, "div");
                    formBuilder.AddAttribute(23, "class", "row gy-2");

                    formBuilder.OpenElement(24, "div");
                    formBuilder.AddAttribute(25, "class", "col-12");
                    formBuilder.OpenComponent<HxInputText>(26);
                    formBuilder.AddComponentParameter(27, "Label", "Title");
                    formBuilder.AddComponentParameter(28, "LabelCssClass", "small text-muted");
                    formBuilder.AddComponentParameter(29, "ValidationMessageMode", ValidationMessageMode.Regular);
                    formBuilder.AddComponentParameter(30, "Value", LocationDirectionEditModel.Title);
                    formBuilder.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LocationDirectionEditModel.Title = value));
                    // The value expression tells the input which model field it edits, so
                    // validation messages for Title appear beside it.
                    formBuilder.AddComponentParameter(32, "ValueExpression", (Expression<Func<string>>)(() => LocationDirectionEditModel.Title));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.AddMarkupContent(33, "\r\n\r\n                    ");

                    formBuilder.OpenElement(34, "div");
                    formBuilder.AddAttribute(35, "class", "col-12");
                    formBuilder.AddMarkupContent(36, "<label style=\"margin-bottom: 8px;\" class=\"small text-muted\">Direction</label>\r\n                        ");
                    formBuilder.OpenComponent<TelerikEditor>(37);
                    formBuilder.AddComponentParameter(38, "EditMode", EditorEditMode.Div);
                    formBuilder.AddComponentParameter(39, "Tools", _editorTools);
                    formBuilder.AddComponentParameter(40, "Height", "400px;");
                    formBuilder.AddComponentParameter(41, "Value", LocationDirectionEditModel.Direction);
                    formBuilder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<string>(this, value => LocationDirectionEditModel.Direction = value));
                    formBuilder.AddComponentParameter(43, "ValueExpression", (Expression<Func<string>>)(() => LocationDirectionEditModel.Direction));
                    // These paste settings strip Word list markup, classes, styles, comments and
                    // all attributes from pasted content before it enters Direction.
                    formBuilder.AddAttribute(44, "EditorSettings", (RenderFragment)(settingsBuilder =>
                    {
                        settingsBuilder.OpenComponent<EditorPasteSettings>(45);
                        settingsBuilder.AddComponentParameter(46, "ConvertMsLists", true);
                        settingsBuilder.AddComponentParameter(47, "RemoveMsClasses", true);
                        settingsBuilder.AddComponentParameter(48, "RemoveMsStyles", true);
                        settingsBuilder.AddComponentParameter(49, "RemoveHtmlComments", true);
                        settingsBuilder.AddComponentParameter(50, "RemoveAllAttributes", true);
                        settingsBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();
                }));
                bodyBuilder.CloseComponent();
            }));

            builder.AddAttribute(51, "FooterTemplate", (RenderFragment)(footerBuilder =>
            {
                footerBuilder.OpenElement(52, "div");
                footerBuilder.AddAttribute(53, "class", "w-100");

                // Delete is offered once either id is set, which covers both saved directions and
                // pending changes that have not yet been applied.
                if (!string.IsNullOrWhiteSpace(LocationDirectionEditModel.Id) || !string.IsNullOrWhiteSpace(LocationDirectionEditModel.PendingChangeId))
                {
                    footerBuilder.OpenElement(54, "div");
                    footerBuilder.AddAttribute(55, "style", "float: left;");
                    footerBuilder.OpenComponent<HxButton>(56);
                    footerBuilder.AddComponentParameter(57, "Text", "Delete");
                    footerBuilder.AddComponentParameter(58, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Delete));
                    footerBuilder.AddComponentParameter(59, "Color", ThemeColor.Danger);
                    footerBuilder.AddComponentParameter(60, "Outline", true);
                    footerBuilder.CloseComponent();
                    footerBuilder.CloseElement();
                }

                footerBuilder.OpenElement(61, "div");
                footerBuilder.AddAttribute(62, "style", "float: right;");
                footerBuilder.OpenComponent<HxButton>(63);
                footerBuilder.AddComponentParameter(64, "CssClass", "me-1");
                footerBuilder.AddComponentParameter(65, "Color", ThemeColor.Secondary);
                footerBuilder.AddComponentParameter(66, "Text", IsNew ? "Cancel" : "Close");
                footerBuilder.AddComponentParameter(67, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
                footerBuilder.CloseComponent();
                footerBuilder.AddMarkupContent(68, "\r\n                ");
                footerBuilder.OpenComponent<HxButton>(69);
                footerBuilder.AddComponentParameter(70, "Color", ThemeColor.Primary);
                footerBuilder.AddComponentParameter(71, "Text", "Save");
                footerBuilder.AddComponentParameter(72, "Enabled", !_saving);
                // Save goes through SaveAndClose instead of submitting the form, so validation,
                // submit and close run in that order.
                footerBuilder.AddComponentParameter(73, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
                footerBuilder.CloseComponent();
                footerBuilder.CloseElement();

                footerBuilder.CloseElement();
            }));

            // Captures the panel instance after each render, which enables the null-guarded
            // methods AddEdit, EditPendingChange and HandleCloseClick.
            builder.AddComponentReferenceCapture(74, value => _addEditLocationDirectionModal = (HxOffcanvas)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Applied to the component through the attribute on the class. It selects interactive
        /// WebAssembly rendering with prerendering turned off, so the component runs only in the
        /// browser.
        /// </summary>
        private sealed class InteractiveWebAssemblyWithoutPrerenderingAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(false);
        }
    }
}
