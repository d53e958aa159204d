/*
 * Shows an add-or-edit form for a note category inside a large offcanvas panel with a static
 * backdrop, and builds its render tree by hand. A parent calls AddEdit with an id, or with none
 * for a new category; that loads the model, builds a fresh EditContext and opens the panel. Save
 * validates, sends Add or Update, then reloads from the returned id or maps the server's errors,
 * and closes only when no errors remain. Delete asks for confirmation first. Closing the panel
 * raises ModalClosed through the panel's OnClosed.
 */
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api;
using LorlaNor.Client.Services.Api.NoteCategories;
using LorlaNor.Shared.Models.Generic;
using LorlaNor.Shared.Models.NoteCategories;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace LorlaNor.Client.Pages.NoteCategories
{
    [Authorize]
    [Layout(typeof(MainLayout))]
    [NoteCategoryEditModal.WebAssemblyWithoutPrerender]
    public class NoteCategoryEditModal : ComponentBase
    {
        [Inject]
        NavigationManager NavigationManager { get; set; } = null!;

        [Inject]
        NoteCategoryService NoteCategoryService { get; set; } = null!;

        [Inject]
        protected IHxMessageBoxService MessageBox { get; set; } = null!;
        [Parameter]
        public EventCallback ModalClosed { get; set; }

        /// <summary>
        /// Replaced rather than mutated whenever another category is loaded, so EditContext must be
        /// rebuilt each time this changes.
        /// </summary>
        private NoteCategoryEditModel NoteCategoryEditModel { get; set; } = new NoteCategoryEditModel();

        private string DropdownPlaceholder = "Placeholder";

        private List<DropdownItem> PlaceholderDropdownItems { get; set; } = new List<DropdownItem>
        {
            new DropdownItem { Name = "Placeholder", Value = "Placeholder" }
        };

        /// <summary>
        /// Drives the Save button's Enabled flag; the render after the first await in a save shows
        /// Save disabled.
        /// </summary>
        private bool _saving = false;

        private string Title
        {
            get
            {
                return IsNew ? "Add Note Category" : "Edit Note Category";
            }
        }

        private bool IsNew
        {
            get
            {
                // A category counts as new only when Id is null; an empty-string Id is treated as
                // existing here, yet the footer hides Delete for it.
                return NoteCategoryEditModel?.Id == null;
            }
        }

        /// <summary>
        /// PreventSubmit and ShouldISubmit set these two flags; entersubmit notes an Enter press
        /// and shouldsubmit is the resulting decision.
        /// </summary>
        public bool shouldsubmit { get; set; } = false;

        public bool entersubmit { get; set; } = false;
        
        private EditContext EditContext { get; set; } = null!;

        protected override async Task OnInitializedAsync()
        {
            // Gives the first render a non-null EditContext, since the property starts as null!
            // and RenderBody passes it to EditForm.
            NoteCategoryEditModel = new NoteCategoryEditModel();
            EditContext = new EditContext(NoteCategoryEditModel);
        }

        HxOffcanvas _addEditNoteCategoryModal = null!;

        private async Task OnValidSubmit()
        {
            _saving = true;
            _additionalErrors.Clear();

            // IsNew picks the call: a null Id sends Add and any other Id sends Update, and both
            // return the id as Data.
            ApiResponse<string> response = IsNew ? await NoteCategoryService.Add(NoteCategoryEditModel) : await NoteCategoryService.Update(NoteCategoryEditModel);

            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                // On success the model is reloaded from the id the server returned, so a new
                // category becomes an edit of the saved record and gets a fresh EditContext with
                // no messages.
                await LoadData(response.Data);
            }
            else
            {
                // Server validation failures come back as a list of general errors, and field
                // errors are recorded against EditContext.
                _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
            }

            _saving = false;
        }

        private async Task SaveAndClose()
        {
            if (EditContext != null)
            {
                // Runs the rules of the DataAnnotationsValidator rendered in the card body; if it
                // fails, no request is sent and the panel stays open.
                if (EditContext.Validate())
                {
                    shouldsubmit = true;
                    await OnValidSubmit();
                    // A failed save leaves additional errors or field errors, which keep the
                    // panel open.
                    if ((_additionalErrors == null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
                    {
                        // After a successful save, LoadData has swapped in a new EditContext, so
                        // the message check above finds nothing and the panel closes.
                        await HandleCloseClick();
                    }
                }
            }
        }
        protected async Task LoadData(string? id = null)
        {
            // A null id gives a blank model, and so does an id that GetById returns null for, so
            // the form never binds to null.
            NoteCategoryEditModel = id != null ? await NoteCategoryService.GetById(id) ?? new NoteCategoryEditModel() : new NoteCategoryEditModel();
            // An EditContext tracks one model instance, so it must be rebuilt here or edits and
            // validation would apply to the old model.
            EditContext = new EditContext(NoteCategoryEditModel);
            // Re-renders before AddEdit shows the panel, so the body appears with the loaded
            // values.
            StateHasChanged();
        }

        public async Task AddEdit(string? id = null)
        {
            _saving = false;
            // The reference is captured during the first render, so a call made before that does
            // nothing and the panel does not open.
            if (_addEditNoteCategoryModal == null) return; // Probably not initialised.

            // Errors from a previous session would otherwise show on the newly opened form.
            _additionalErrors.Clear();
            await LoadData(id);

            await _addEditNoteCategoryModal.ShowAsync();
        }

        public void PreventSubmit(KeyboardEventArgs ev)
        {
            if (ev.Key == "Enter")
            {
                entersubmit = true;
            }
        }

        /// <summary>
        /// Example: after Enter, entersubmit is true, so this sets shouldsubmit false and resets
        /// entersubmit; the next call without Enter sets shouldsubmit true.
        /// </summary>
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

        async Task Delete()
        {
            _additionalErrors.Clear();
            bool result = await MessageBox.ConfirmAsync("Delete NoteCategory", $"Are you sure you want to delete notecategory {NoteCategoryEditModel.Name}?");
            if (result)
            {
                // The Delete button is only rendered when Id is not blank, so this runs only for a
                // saved category.
                var response = await NoteCategoryService.Delete(NoteCategoryEditModel.Id);
                if (response.HttpResponseMessage.IsSuccessStatusCode)
                {
                    await HandleCloseClick();
                }
                else
                {
                    // Delete errors are shown as they come back from the service, with nothing
                    // mapped onto EditContext fields.
                    _additionalErrors = response.AdditionalErrors;
                }
            }
        }


        private async Task HandleCloseClick()
        {
            if (_addEditNoteCategoryModal == null)
                return;

            // Hiding raises the panel's OnClosed, which invokes ModalClosed for the parent.
            await _addEditNoteCategoryModal.HideAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are distinct across all the helper render methods and must stay
            // fixed for each call site, so Blazor's diff can match frames between renders.
            builder.OpenComponent<HxOffcanvas>(0);
            builder.AddComponentParameter(1, "Size", OffcanvasSize.Large);
            builder.AddComponentParameter(2, "OnClosed", EventCallback.Factory.Create(this, ModalClosed));
            builder.AddComponentParameter(3, "ShowCloseButton", false);
            builder.AddComponentParameter(4, "Backdrop", OffcanvasBackdrop.Static);
            builder.AddAttribute(5, "HeaderTemplate", (RenderFragment)RenderHeader);
            builder.AddAttribute(9, "BodyTemplate", (RenderFragment)RenderBody);
            builder.AddAttribute(54, "FooterTemplate", (RenderFragment)RenderFooter);
            // Stores the panel instance that AddEdit, HandleCloseClick and RenderBody depend on.
            builder.AddComponentReferenceCapture(77, value => _addEditNoteCategoryModal = (HxOffcanvas)value);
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
            // On the first render the panel reference is not captured yet, so the body stays empty
            // until a later render such as the one LoadData triggers.
            if (_addEditNoteCategoryModal == null)
                return;

            builder.OpenComponent<EditForm>(10);
            builder.AddComponentParameter(11, "Id", "NoteCategoryForm");
            builder.AddComponentParameter(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            builder.AddComponentParameter(13, "EditContext", EditContext);
            // The fragment ignores its EditContext argument and reads the field, which is the same
            // instance passed to EditForm above.
            builder.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(context => RenderTabs));
            builder.CloseComponent();
        }

        private void RenderTabs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTabPanel>(15);
            builder.AddComponentParameter(16, "NavVariant", NavVariant.Underline);
            builder.AddComponentParameter(17, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
            builder.AddComponentParameter(18, "InitialActiveTabId", _persistentTabId);
            // Keeping the active tab id in a field means a re-render, for example after LoadData,
            // does not reset the tab selection.
            builder.AddComponentParameter(19, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, tabId => _persistentTabId = tabId));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)RenderDetailsTab);
            builder.CloseComponent();
        }

        private void RenderDetailsTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTab>(21);
            builder.AddComponentParameter(22, "Title", "Details");
            builder.AddComponentParameter(23, "Id", "details");
            builder.AddAttribute(24, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<HxCard>(25);
                content.AddAttribute(26, "BodyTemplate", (RenderFragment)RenderDetailsCardBody);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderDetailsCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(27);
            builder.CloseComponent();

            if (_additionalErrors != null && _additionalErrors.Count > 0)
            {
                builder.OpenElement(28, "div");
                // Bootstrap shows invalid-feedback only when a sibling before it has is-invalid,
                // so this empty div makes the error list below visible.
                builder.AddMarkupContent(29, "<div class=\"is-invalid\"></div> ");
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "invalid-feedback");
                foreach (string error in _additionalErrors)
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
            builder.AddComponentParameter(42, "Value", NoteCategoryEditModel.Name);
            builder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<string>(this, value => NoteCategoryEditModel.Name = value));
            // The expression tells the input which model field it binds, so validation messages
            // for Name are shown next to it.
            builder.AddComponentParameter(44, "ValueExpression", (Expression<Func<string>>)(() => NoteCategoryEditModel.Name));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(45, " ");

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "col-3");
            builder.OpenComponent<HxSwitch>(48);
            builder.AddComponentParameter(49, "Label", "Active");
            builder.AddComponentParameter(50, "LabelCssClass", "small text-muted");
            builder.AddComponentParameter(51, "Value", NoteCategoryEditModel.IsActive);
            builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => NoteCategoryEditModel.IsActive = value));
            builder.AddComponentParameter(53, "ValueExpression", (Expression<Func<bool>>)(() => NoteCategoryEditModel.IsActive));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "w-100");

            if (!string.IsNullOrWhiteSpace(NoteCategoryEditModel.Id))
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
            // A new category shows Cancel and an existing one shows Close; both only hide the
            // panel without saving.
            builder.AddComponentParameter(69, "Text", IsNew ? "Cancel" : "Close");
            builder.AddComponentParameter(70, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
            builder.CloseComponent();

            builder.AddMarkupContent(71, " ");

            builder.OpenComponent<HxButton>(72);
            builder.AddComponentParameter(73, "Color", ThemeColor.Primary);
            builder.AddComponentParameter(74, "Text", "Save");
            builder.AddComponentParameter(75, "Enabled", !_saving);
            builder.AddComponentParameter(76, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndClose));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Starts on the only tab rendered, whose Id is details.
        /// </summary>
        private string _persistentTabId = "details";

        private List<string> _additionalErrors = new List<string>();

        private sealed class WebAssemblyWithoutPrerenderAttribute : RenderModeAttribute
        {
            /// <summary>
            /// Interactive WebAssembly mode with prerender set to false means the component is
            /// rendered only in the browser.
            /// </summary>
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
        }
    }
}
