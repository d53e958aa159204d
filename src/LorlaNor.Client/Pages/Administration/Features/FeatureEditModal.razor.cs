/*
 * Renders an offcanvas panel, built directly with RenderTreeBuilder, where a feature is added or
 * edited. A parent calls AddEditAsync with an optional feature id; the model is loaded through
 * FeatureService and the panel is shown. When the user saves, IsNew (a null model Id) decides
 * between Add and Update. On success the panel is hidden; on failure the server errors are merged
 * into the EditContext and listed above the fields. Rendering reads the shared fields
 * FeatureEditModel, _additionalErrors, _saving and _persistentTabId, which the action methods
 * change between renders.
 */
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.Features;
using LorlaNor.Shared.Models.Features;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;

namespace LorlaNor.Client.Pages.Administration.Features
{
    [Authorize]
    public class FeatureEditModal : ComponentBase
    {
        [Inject]
        private FeatureService FeatureService { get; set; } = null!;

        [Parameter]
        public EventCallback OffCanvasClosed { get; set; }

        private bool _saving = false;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the first render
        /// despite the null! initializer; the action methods check it for that reason.
        /// </summary>
        private HxOffcanvas _addEditFeatureOffCanvas = null!;

        #region Form

        private FeatureEditModel FeatureEditModel { get; set; } = new FeatureEditModel();
        private List<string> _additionalErrors = new List<string>();

        #endregion Form

        private string Title => IsNew ? "Add Feature" : "Edit Feature";
        /// <summary>
        /// Both the header title and the Add-or-Update choice in OnValidSubmit depend on this.
        /// </summary>
        private bool IsNew => FeatureEditModel?.Id == null;
        /// <summary>
        /// Passed to the tab panel as its initial tab and updated when the user switches tabs, so a
        /// re-render keeps the chosen tab.
        /// </summary>
        private string _persistentTabId = "details";

        #region Load data

        /// <summary>
        /// A null id means add mode and gives a blank model; a null result from the service also
        /// gives a blank model, because rendering reads FeatureEditModel.Name without a null check.
        /// </summary>
        protected async Task LoadDataAsync(string? featureId = null)
        {
            if (featureId != null)
            {
                FeatureEditModel? featureEditModel = await FeatureService.GetById(featureId);
                this.FeatureEditModel = featureEditModel ?? new FeatureEditModel();
            }
            else
            {
                this.FeatureEditModel = new FeatureEditModel();
            }
            // Re-renders so the form is bound to the new model instance before the panel is shown.
            StateHasChanged();
        }
        #endregion Load data

        #region Form submit
        /// <summary>
        /// EditForm calls this only after the DataAnnotations validation on the form has passed.
        /// </summary>
        private async Task OnValidSubmit(EditContext editContext)
        {
            // Set before the awaits so that any render during the request shows the spinner on the
            // Save button.
            _saving = true;
            // Clears messages from an earlier failed save, so only this attempt's server errors
            // can be shown.
            _additionalErrors.Clear();

            Services.Api.ApiResponse<string> apiResponse;
            if (IsNew)
            {
                apiResponse = await FeatureService.Add(FeatureEditModel);
            }
            else
            {
                apiResponse = await FeatureService.Update(FeatureEditModel);
            }

            // Assumes the service always fills HttpResponseMessage.
            if (apiResponse.HttpResponseMessage!.IsSuccessStatusCode)
            {
                await _addEditFeatureOffCanvas.HideAsync();
            }
            else
            {
                // Replaces the list shown at the top of the form with the messages the helper
                // returns after it applies the server validation to the edit context.
                _additionalErrors = ApiResponseHelper.ProcessServerValidation(editContext, apiResponse);
            }
            _saving = false;
        }

        #endregion Form Submit

        #region Offcanvas actions

        /// <summary>
        /// Entry point for the parent, for example AddEditAsync("42") to edit or AddEditAsync() to
        /// add; it does nothing if the panel has not rendered yet.
        /// </summary>
        public async Task AddEditAsync(string? featureId = null)
        {
            if (_addEditFeatureOffCanvas is null)
            {
                return;
            }

            // Cleared before loading so errors from the previous session don't appear on the new
            // model.
            _additionalErrors.Clear();
            await LoadDataAsync(featureId);
            await _addEditFeatureOffCanvas.ShowAsync();
            // Resets the stored tab so that later renders use the Details tab as the initial tab.
            _persistentTabId = "details";
        }

        /// <summary>
        /// Hides the panel and then notifies the parent through the OffCanvasClosed callback.
        /// </summary>
        private async Task HandleCloseClick()
        {
            if (_addEditFeatureOffCanvas is null)
            {
                return;
            }

            await _addEditFeatureOffCanvas.HideAsync();
            await OffCanvasClosed.InvokeAsync();
        }

        #endregion Offcanvas actions

        #region Rendering

        /// <summary>
        /// Each RenderFragment gets its own builder, so every render method below numbers its
        /// sequence values from 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EnvironmentPageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(2, "Manage Features - LorlaNor");
            }));
            builder.CloseComponent();

            builder.OpenComponent<HxOffcanvas>(3);
            builder.AddComponentParameter(4, "Size", OffcanvasSize.Large);
            // With a static backdrop, a click outside the panel doesn't close it.
            builder.AddComponentParameter(5, "Backdrop", OffcanvasBackdrop.Static);
            // Forwards the panel's own closed event to the parent's callback.
            builder.AddComponentParameter(6, "OnClosed", EventCallback.Factory.Create(this, OffCanvasClosed));
            // With no header close button, the footer Close button and a successful save are the
            // ways to close the panel in this code.
            builder.AddComponentParameter(7, "ShowCloseButton", false);
            builder.AddAttribute(8, "HeaderTemplate", (RenderFragment)RenderHeader);
            builder.AddAttribute(9, "BodyTemplate", (RenderFragment)RenderBody);
            builder.AddAttribute(10, "FooterTemplate", (RenderFragment)RenderFooter);
            builder.AddComponentReferenceCapture(11, value => _addEditFeatureOffCanvas = (HxOffcanvas)value);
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
            builder.AddComponentParameter(1, "Id", "FeatureForm");
            // Passing a new model instance after LoadDataAsync makes EditForm create a fresh
            // EditContext, which drops the old validation state.
            builder.AddComponentParameter(2, "Model", FeatureEditModel);
            builder.AddComponentParameter(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            // The EditContext argument is ignored; the tabs are rendered as plain content inside
            // the form.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => RenderTabs));
            builder.CloseComponent();
        }

        private void RenderTabs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTabPanel>(0);
            builder.AddComponentParameter(1, "NavVariant", NavVariant.Underline);
            // Only the active tab's content is rendered.
            builder.AddComponentParameter(2, "RenderMode", TabPanelRenderMode.ActiveTabOnly);
            builder.AddComponentParameter(3, "InitialActiveTabId", _persistentTabId);
            builder.AddComponentParameter(4, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, tabId => { _persistentTabId = tabId; }));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(tabsBuilder =>
            {
                tabsBuilder.OpenComponent<HxTab>(6);
                tabsBuilder.AddComponentParameter(7, "Title", "Details");
                tabsBuilder.AddComponentParameter(8, "Id", "details");
                tabsBuilder.AddComponentParameter(9, "ContentCssClass", "sc-tab");
                tabsBuilder.AddAttribute(10, "Content", (RenderFragment)RenderDetailsTab);
                tabsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderDetailsTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxCard>(0);
            builder.AddAttribute(1, "BodyTemplate", (RenderFragment)RenderDetailsForm);
            builder.CloseComponent();
        }

        private void RenderDetailsForm(RenderTreeBuilder builder)
        {
            // Applies the data annotation attributes of the model to the form's EditContext.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            // The empty is-invalid div sits just before the invalid-feedback div so that
            // Bootstrap's sibling rule makes the feedback visible.
            if (_additionalErrors is not null && _additionalErrors.Count > 0)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "top-row gy-4");
                builder.AddMarkupContent(3, "<div class=\"is-invalid\"></div>");
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "invalid-feedback");
                foreach (string error in _additionalErrors)
                {
                    // Reusing sequence 6 inside the loop is valid, because each iteration adds the
                    // same kind of frame.
                    builder.OpenElement(6, "div");
                    builder.AddContent(7, error);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row gy-2");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-12");
            builder.OpenComponent<HxInputText>(12);
            // The name is displayed but disabled, so in this form it can't be changed by typing.
            builder.AddComponentParameter(13, "Enabled", false);
            builder.AddComponentParameter(14, "Label", "Feature Name");
            builder.AddComponentParameter(15, "LabelCssClass", "small text-muted");
            builder.AddComponentParameter(16, "Placeholder", "Feature Name");
            builder.AddComponentParameter(17, "CssClass", "mt-0");
            builder.AddComponentParameter(18, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddComponentParameter(19, "Value", FeatureEditModel.Name);
            builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { FeatureEditModel.Name = value; }));
            // ValueExpression identifies the Name field, so validation messages for Name appear
            // under this input.
            builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<string>>)(() => FeatureEditModel.Name));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-12");
            builder.OpenComponent<HxSwitch>(24);
            builder.AddComponentParameter(25, "Text", "Enabled");
            // An empty label keeps the switch aligned with the labelled input above it while the
            // Text shows beside it.
            builder.AddComponentParameter(26, "Label", "");
            builder.AddComponentParameter(27, "TextCssClass", "small text-muted");
            builder.AddComponentParameter(28, "ValidationMessageMode", ValidationMessageMode.Regular);
            builder.AddComponentParameter(29, "Value", FeatureEditModel.IsEnabled);
            builder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { FeatureEditModel.IsEnabled = value; }));
            // Identifies IsEnabled as the bound field for validation messages.
            builder.AddComponentParameter(31, "ValueExpression", (Expression<Func<bool>>)(() => FeatureEditModel.IsEnabled));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "w-100");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "style", "float: right;");

            builder.OpenComponent<HxButton>(4);
            builder.AddComponentParameter(5, "Text", "Close");
            // Close hides the panel without saving; any unsaved changes stay in the model until
            // the next AddEditAsync replaces it.
            builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCloseClick));
            builder.AddComponentParameter(7, "Color", ThemeColor.Secondary);
            builder.CloseComponent();

            // The footer lies outside the EditForm element, so this button submits the form
            // through a FormId that matches the form Id "FeatureForm".
            builder.OpenComponent<HxSubmit>(8);
            builder.AddComponentParameter(9, "Text", "Save");
            builder.AddComponentParameter(10, "CssClass", "ms-auto");
            // Shows a spinner while _saving is true during an Add or Update request.
            builder.AddComponentParameter(11, "Spinner", _saving);
            builder.AddComponentParameter(12, "FormId", "FeatureForm");
            builder.AddComponentParameter(13, "Color", ThemeColor.Primary);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        #endregion Rendering
    }
}
