/*
 * Drives an offcanvas panel that adds, edits and deletes a contact tied to a location, with the
 * whole UI built in code as a hand-written render tree. A parent calls AddEdit or
 * EditPendingChange through a component reference; each resets state, loads or accepts a
 * ContactEditModel, wraps it in a fresh EditContext and shows the panel. Save runs client
 * validation, sends Add or Update through ContactService and reloads the saved record. It hides
 * the panel only when no server errors or field messages remain. Delete confirms through a message
 * box, removes either the contact or its pending change, and closes on success.
 */
using LorlaNor.Client.Services.Api.Contacts;
using LorlaNor.Client.Services.Api.Locations;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Entities;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.Contacts;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.Locations;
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
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;
using Agilx.Extensions;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Helpers;
namespace LorlaNor.Client.Pages.Locations
{
    /// <summary>
    /// Requires an authenticated user and renders inside MainLayout. The nested attribute at the
    /// end of the class makes it run as interactive WebAssembly without prerendering.
    /// </summary>
    [Authorize]
    [Layout(typeof(Layouts.MainLayout))]
    [LocationContactEditModal.InteractiveWebAssemblyNoPrerenderAttribute]
    public class LocationContactEditModal : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;
        [Inject] private ContactService ContactService { get; set; } = null!;
        /// <summary>
        /// Used only by Delete, to ask for confirmation before anything is sent.
        /// </summary>
        [Inject] protected IHxMessageBoxService MessageBox { set; get; } = null!;
        /// <summary>
        /// Passed on to the offcanvas OnClosed parameter, so the parent hears about every close:
        /// after a save, after a delete, or from the Cancel/Close button.
        /// </summary>
        [Parameter] public EventCallback ModalClosed { get; set; }
        /// <summary>
        /// Awaited once in OnInitializedAsync; the user's claims from it decide whether the Active
        /// switch is drawn.
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState> AuthState { get; set; } = null!;

        /// <summary>
        /// Shown in the header. IsNew only checks for a missing Id, so a pending change for a
        /// contact that was never saved still reads "Add Contact".
        /// </summary>
        private string Title
        {
            get
            {
                if (IsNew)
                {
                    return "Add Contact";
                }
                else
                {
                    return "Edit Contact";
                }
            }
        }

        /// <summary>
        /// Set around the service call in OnValidSubmit and bound to the Save button's Enabled
        /// parameter, so Save is disabled while a request is in flight. AddEdit and
        /// EditPendingChange reset it on every open.
        /// </summary>
        private bool _saving = false;

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree once the offcanvas has rendered.
        /// Until then AddEdit, EditPendingChange, HandleCloseClick and RenderBody all return
        /// without doing anything.
        /// </summary>
        private HxOffcanvas _addEditContactModal = null!;
        /// <summary>
        /// Replaced rather than mutated on each load, and every replacement gets a new EditContext,
        /// because an EditContext stays bound to the model instance it was created with.
        /// </summary>
        private ContactEditModel ContactEditModel { get; set; } = new ContactEditModel();
        private string DropdownPlaceholder = "Placeholder";

        private List<DropdownItem> PlaceholderDropdownItems { get; set; } = new()
        {
            new DropdownItem()
            {
                Name = "Placeholder",
                Value = "Placeholder"
            }
        };
        /// <summary>
        /// Kept from the last open so the reload after a successful save can build a fallback model
        /// for the same location.
        /// </summary>
        private string _locationId;

        /// <summary>
        /// Chooses Add versus Update in OnValidSubmit, the header title and the Cancel/Close
        /// caption. A null model also counts as new.
        /// </summary>
        private bool IsNew => ContactEditModel?.Id == null;
        /// <summary>
        /// Starts on the only tab and follows ActiveTabIdChanged afterwards.
        /// </summary>
        private string _persistentTabId = "details";
        /// <summary>
        /// Server messages that are not tied to a field. They are drawn above the inputs, and
        /// SaveAndClose checks them to decide whether to close. The list is cleared before each
        /// save, each delete and each open.
        /// </summary>
        private List<string> _additionalErrors = new();
        private AuthenticationState _authState = null!;
        private List<IEditorTool> _editorTools = null!;

        public bool shouldsubmit { get; set; }
        public bool entersubmit { get; set; }
        private EditContext EditContext { get; set; } = null!;

        /// <summary>
        /// Gives the form an empty model and EditContext before any AddEdit call. BuildEditorMenu
        /// runs only here, so one tool list serves every open of the panel.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _authState = await AuthState;
            BuildEditorMenu();
            ContactEditModel = new();
            EditContext = new EditContext(ContactEditModel);
        }

        private void BuildEditorMenu()
        {
            _editorTools = new List<IEditorTool>();

            var editorButtonGroup = new EditorButtonGroup(
                new Bold(),
                new Italic(),
                new Underline()
                );

            // Inserting at index 0 of a fresh list acts like Add. The Note editor gets a single
            // group of bold, italic and underline buttons.
            _editorTools.Insert(0, editorButtonGroup);
        }

        #region CRUD
        /// <summary>
        /// Called by SaveAndClose after client validation, and also wired as the EditForm's
        /// OnValidSubmit. On success the record is reloaded by the id the service returns in Data,
        /// so after an Add the model gains its Id and IsNew turns false. The PendingChangeId of the
        /// model that was sent is carried into that reload.
        /// </summary>
        private async Task OnValidSubmit()
        {
            _saving = true;

            // Old server errors are cleared first.
            _additionalErrors.Clear();
            var response = IsNew
                ? await ContactService.Add(ContactEditModel)
                : await ContactService.Update(ContactEditModel);

            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await LoadData(_locationId, response.Data, ContactEditModel.PendingChangeId);
            }
            else
            {
                // Server validation failures are mapped onto the EditContext where possible. Any
                // messages left over come back as a list shown above the fields. Either keeps
                // SaveAndClose from hiding the panel.
                _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
            }

            _saving = false;
        }

        /// <summary>
        /// Bound to the Save button. If Validate fails, nothing is sent and the field messages
        /// show. After a successful save, EditContext is the fresh one from LoadData, so it holds
        /// no messages and the panel hides. After a failed save, it keeps whatever the server
        /// mapping added, or _additionalErrors is non-empty, so the panel stays open.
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
                if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
                {
                    await HandleCloseClick();
                }
            }
        }

        /// <summary>
        /// Examples: id null gives a new model carrying only locationId. Id "42" gives the fetched
        /// contact, or a new model for the location when GetById returns null.
        /// </summary>
        protected async Task LoadData(string locationId, string id = null, string pendingChangeId = null)
        {
            ContactEditModel = id is not null
                ? (await ContactService.GetById(id, pendingChangeId)) ?? new ContactEditModel() { LocationId = locationId }
                : new ContactEditModel() { LocationId = locationId };
            // Overwrites any PendingChangeId on the fetched model with the argument, so passing
            // null clears it.
            ContactEditModel.PendingChangeId = pendingChangeId;
            // A new EditContext drops old validation messages. The render requested next hands it
            // to the EditForm in RenderBody.
            EditContext = new EditContext(ContactEditModel);
            StateHasChanged();
        }
        #endregion

        /// <summary>
        /// Add a contact to a specific location
        /// </summary>
        /// <param name="locationId"></param>
        /// <param name="id">When this is null a new contact will be added.</param>
        /// <param name="pendingChangeId">When this is not null a pending change will be edited.</param>
        /// <returns></returns>
        public async Task AddEdit(string locationId, string id = null, string pendingChangeId = null)
        {
            // _locationId and _saving are set before the null check, so they change even when the
            // panel has not rendered yet and nothing else happens.
            _locationId = locationId;
            _saving = false;
            if (_addEditContactModal is null)
                return;
            _additionalErrors.Clear();
            await LoadData(locationId, id, pendingChangeId);
            await _addEditContactModal.ShowAsync();
        }

        /// <summary>
        /// Opens the panel on a model the caller already holds, without fetching it. That model's
        /// own Id and PendingChangeId then decide Add versus Update, the title, and whether Delete
        /// is shown.
        /// </summary>
        public async Task EditPendingChange(string locationId, ContactEditModel item)
        {
            _locationId = locationId;
            _saving = false;
            if (_addEditContactModal is null)
                return;
            _additionalErrors.Clear();
            ContactEditModel = item;
            EditContext = new EditContext(ContactEditModel);
            StateHasChanged();
            await _addEditContactModal.ShowAsync();
        }
        public void PreventSubmit(KeyboardEventArgs ev)
        {
            if (ev.Key == "Enter")
            {
                entersubmit = true;
            }
        }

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
        /// Runs from the Delete button, which the footer draws only when the model has an Id or a
        /// PendingChangeId.
        /// </summary>
        private async Task Delete()
        {
            _additionalErrors.Clear();
            var confirmed = await MessageBox.ConfirmAsync("Delete Contact", $"Are you sure you want to delete contact {ContactEditModel.FirstName} {ContactEditModel.LastName}?");
            if (confirmed)
            {
                // Example: PendingChangeId "p1" and Id "c9" delete "p1" with the pending flag
                // true. PendingChangeId null deletes "c9" with the flag false.
                var id = ContactEditModel.PendingChangeId ?? ContactEditModel.Id;
                var response = await ContactService.Delete(id, !string.IsNullOrWhiteSpace(ContactEditModel.PendingChangeId));
                if (response.HttpResponseMessage.IsSuccessStatusCode)
                {
                    await HandleCloseClick();
                }
                else
                {
                    // Unlike a failed save, no mapping onto fields is tried here. The response's
                    // AdditionalErrors replace the list and the panel stays open.
                    _additionalErrors = response.AdditionalErrors;
                }
            }
        }

        /// <summary>
        /// Used by the Cancel/Close button and after a successful save or delete. Hiding the
        /// offcanvas triggers its OnClosed, which is wired to ModalClosed.
        /// </summary>
        private async Task HandleCloseClick()
        {
            if (_addEditContactModal is null)
                return;
            await _addEditContactModal.HideAsync();
        }

        #region Rendering
        /// <summary>
        /// The whole UI is one large HxOffcanvas whose header, body and footer are the render
        /// methods below. A static backdrop keeps clicks outside from closing it, and no header
        /// close button is drawn.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxOffcanvas>(0);
            builder.AddComponentParameter(1, "Size", OffcanvasSize.Large);
            builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
            builder.AddComponentParameter(3, "ShowCloseButton", false);
            builder.AddComponentParameter(4, "Backdrop", OffcanvasBackdrop.Static);
            builder.AddComponentParameter(5, "HeaderTemplate", (RenderFragment)RenderHeader);
            builder.AddComponentParameter(6, "BodyTemplate", (RenderFragment)RenderBody);
            builder.AddComponentParameter(7, "FooterTemplate", (RenderFragment)RenderFooter);
            // Runs after the offcanvas renders; it supplies the reference the public open methods
            // and RenderBody wait for.
            builder.AddComponentReferenceCapture(8, value => _addEditContactModal = (HxOffcanvas)value);
            builder.CloseComponent();
        }

        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h5");
            builder.AddAttribute(1, "class", "mb-0");
            builder.AddContent(2, Title);
            builder.CloseElement();
        }

        /// <summary>
        /// Skipped until the offcanvas reference exists, so the form stays out of the first render
        /// pass.
        /// </summary>
        private void RenderBody(RenderTreeBuilder builder)
        {
            if (_addEditContactModal is null)
                return;

            builder.OpenComponent<EditForm>(0);
            builder.AddComponentParameter(1, "Id", "ContactForm");
            builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            builder.AddComponentParameter(3, "EditContext", EditContext);
            // The EditForm's own context argument is ignored. RenderTabs reads the component's
            // EditContext and model directly.
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment<EditContext>)(context => RenderTabs));
            builder.CloseComponent();
        }

        private void RenderTabs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTabPanel>(0);
            builder.AddComponentParameter(1, "NavVariant", NavVariant.Underline);
            builder.AddComponentParameter(2, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
            builder.AddComponentParameter(3, "InitialActiveTabId", _persistentTabId);
            // Records the chosen tab, so the value passed as InitialActiveTabId follows the user's
            // last choice when the tab panel is created again.
            builder.AddComponentParameter(4, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, tabId => { _persistentTabId = tabId; }));
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(tabBuilder =>
            {
                tabBuilder.OpenComponent<HxTab>(6);
                tabBuilder.AddComponentParameter(7, "Title", "Details");
                tabBuilder.AddComponentParameter(8, "Id", "details");
                tabBuilder.AddComponentParameter(9, "Content", (RenderFragment)(cardBuilder =>
                {
                    cardBuilder.OpenComponent<HxCard>(10);
                    cardBuilder.AddComponentParameter(11, "BodyTemplate", (RenderFragment)RenderDetails);
                    cardBuilder.CloseComponent();
                }));
                tabBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderDetails(RenderTreeBuilder builder)
        {
            // Applies the data-annotation rules of ContactEditModel when EditContext.Validate runs
            // in SaveAndClose, and feeds their messages to the inputs.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            if (_additionalErrors != null && _additionalErrors.Count > 0)
            {
                builder.OpenElement(1, "div");
                // Bootstrap shows .invalid-feedback only when it follows a sibling marked
                // is-invalid, so this empty marker makes the server messages visible.
                builder.AddMarkupContent(2, "<div class=\"is-invalid\"></div>");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "invalid-feedback");
                // Each message reuses sequence numbers 5 and 6; repeated numbers inside a loop are
                // acceptable to Blazor's diff.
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

            // First and last name sit side by side from the medium breakpoint up. Email and
            // position each take a full row.
            RenderTextInput(builder, 9, "col-12 col-md-6", "First Name", ContactEditModel.FirstName,
                value => { ContactEditModel.FirstName = value; }, () => ContactEditModel.FirstName);
            RenderTextInput(builder, 10, "col-12 col-md-6", "Last Name", ContactEditModel.LastName,
                value => { ContactEditModel.LastName = value; }, () => ContactEditModel.LastName);
            RenderTextInput(builder, 11, "col-12", "Email", ContactEditModel.Email,
                value => { ContactEditModel.Email = value; }, () => ContactEditModel.Email);
            RenderTextInput(builder, 12, "col-12", "Position", ContactEditModel.Position,
                value => { ContactEditModel.Position = value; }, () => ContactEditModel.Position);

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-6");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "hx-form-group position-relative");
            // A plain label is used because TelerikMaskedTextBox is placed without the Hx
            // form-group wrapper the text inputs provide.
            builder.AddMarkupContent(17, "<label class=\"form-label small text-muted\">Phone Number</label>");
            builder.OpenComponent<TelerikMaskedTextBox>(18);
            builder.AddComponentParameter(19, "Mask", "(999) 000-0000");
            builder.AddComponentParameter(20, "Class", "w-100");
            builder.AddComponentParameter(21, "Value", ContactEditModel.Phone);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ContactEditModel.Phone = value; }));
            builder.AddComponentParameter(23, "ValueExpression", (Expression<Func<string>>)(() => ContactEditModel.Phone));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            // An empty half-column fills the rest of the row beside the phone field.
            builder.AddMarkupContent(24, "<div class=\"col-6\"></div>");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-12");
            builder.AddMarkupContent(27, "<label style=\"margin-bottom: 8px;\" class=\"small text-muted\">Note</label>");
            builder.OpenComponent<TelerikEditor>(28);
            builder.AddComponentParameter(29, "EditMode", Telerik.Blazor.EditorEditMode.Div);
            // Built once in OnInitializedAsync, so only the bold, italic and underline group
            // appears.
            builder.AddComponentParameter(30, "Tools", _editorTools);
            builder.AddComponentParameter(31, "Height", "400px;");
            builder.AddComponentParameter(32, "Value", ContactEditModel.Note);
            builder.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ContactEditModel.Note = value; }));
            builder.AddComponentParameter(34, "ValueExpression", (Expression<Func<string>>)(() => ContactEditModel.Note));
            // Pasted content has MS list markup converted and MS classes, MS styles, HTML comments
            // and all attributes stripped before it reaches Note.
            builder.AddComponentParameter(35, "EditorSettings", (RenderFragment)(settingsBuilder =>
            {
                settingsBuilder.OpenComponent<EditorPasteSettings>(36);
                settingsBuilder.AddComponentParameter(37, "ConvertMsLists", true);
                settingsBuilder.AddComponentParameter(38, "RemoveMsClasses", true);
                settingsBuilder.AddComponentParameter(39, "RemoveMsStyles", true);
                settingsBuilder.AddComponentParameter(40, "RemoveHtmlComments", true);
                settingsBuilder.AddComponentParameter(41, "RemoveAllAttributes", true);
                settingsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Only users whose AccountType claim passes HasClaimAnyValue for "Tenant Admin" or
            // "Dispatcher" see the switch. For everyone else IsActive keeps whatever value was
            // loaded.
            if (_authState.User.Claims.HasClaimAnyValue("AccountType", new[] { "Tenant Admin", "Dispatcher" }))
            {
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "col-3");
                builder.OpenComponent<HxSwitch>(44);
                builder.AddComponentParameter(45, "Label", "Active");
                builder.AddComponentParameter(46, "LabelCssClass", "small text-muted");
                builder.AddComponentParameter(47, "Value", ContactEditModel.IsActive);
                builder.AddComponentParameter(48, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { ContactEditModel.IsActive = value; }));
                builder.AddComponentParameter(49, "ValueExpression", (Expression<Func<bool>>)(() => ContactEditModel.IsActive));
                builder.CloseComponent();
                builder.CloseElement();
                // Fills the rest of the row beside the col-3 switch.
                builder.AddMarkupContent(50, "<div class=\"col-9\"></div>");
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Draws one labelled text input bound to a model property through the given setter and
        /// expression. The expression lets the validator attach messages to that field.
        /// </summary>
        private void RenderTextInput(RenderTreeBuilder builder, int sequence, string columnClass, string label, string value,
            Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            // The region is keyed by the caller's single sequence number, so the fixed inner
            // numbers 0 to 8 can repeat for each of the four inputs without clashing.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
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
        /// Delete floats left when shown; Close/Cancel and Save float right.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "w-100");

            // Delete needs either a saved contact or a pending change to target. A brand-new,
            // unsaved model has neither, so the button is left out.
            if (!string.IsNullOrWhiteSpace(ContactEditModel.Id) || !string.IsNullOrWhiteSpace(ContactEditModel.PendingChangeId))
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "style", "float: left;");
                builder.OpenComponent<HxButton>(4);
                builder.AddComponentParameter(5, "Text", "Delete");
                builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Delete));
                builder.AddComponentParameter(7, "Color", ThemeColor.Danger);
                builder.AddComponentParameter(8, "Outline", true);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "float: right;");
            builder.OpenComponent<HxButton>(11);
            builder.AddComponentParameter(12, "CssClass", "me-1");
            builder.AddComponentParameter(13, "Color", ThemeColor.Secondary);
            // "Cancel" while the model has no Id, "Close" once it has one, including right after
            // an Add reloads it.
            builder.AddComponentParameter(14, "Text", IsNew ? "Cancel" : "Close");
            builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
            builder.CloseComponent();
            builder.OpenComponent<HxButton>(16);
            builder.AddComponentParameter(17, "Color", ThemeColor.Primary);
            builder.AddComponentParameter(18, "Text", "Save");
            // Turned off by _saving while OnValidSubmit waits for the service.
            builder.AddComponentParameter(19, "Enabled", !_saving);
            builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
        #endregion

        /// <summary>
        /// Applied to this class at its declaration. With prerender off, nothing is rendered on the
        /// server, and the component first renders once it is running in the browser on
        /// WebAssembly.
        /// </summary>
        private sealed class InteractiveWebAssemblyNoPrerenderAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
        }
    }
}
