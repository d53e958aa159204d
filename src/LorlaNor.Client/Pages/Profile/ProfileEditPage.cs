/*
 * Shows the signed-in user's profile read-only and opens an edit modal for changing it. On
 * initialization the page fetches the profile from ProfileService into UserEditModel, which every
 * render method reads. The pencil icon in the card header calls the modal through a captured
 * component reference. When the modal raises OffCanvasClosed, the page reloads the profile, so
 * edits show without navigating away. The page runs only as client-side WebAssembly with
 * prerendering turned off.
 */
using System.Threading.Tasks;
using LorlaNor.Client.Components.Generic.Environment;
using LorlaNor.Client.Components.Global;
using LorlaNor.Client.Extensions;
using LorlaNor.Client.Layouts;
using LorlaNor.Client.Services.Api.Users;
using LorlaNor.Shared.Models.Users;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace LorlaNor.Client.Pages.Profile
{
    [Authorize]
    [Layout(typeof(MainLayout))]
    [Route("/profile")]
    [ProfileEditPage.WebAssemblyWithoutPrerenderAttribute]
    public class ProfileEditPage : ComponentBase
    {
        /// <summary>
        /// Starts as an empty model because Blazor renders once while OnInitializedAsync is still
        /// awaiting the service, so the render methods must not meet a null model.
        /// </summary>
        private UserEditModel UserEditModel { get; set; } = new UserEditModel();

        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private ProfileService ProfileService { get; set; }
        /// <summary>
        /// Set by the reference capture in RenderPageContent after the modal renders, and null
        /// until then.
        /// </summary>
        private ProfileEditModal? ProfileEditModal { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await LoadAsync();
        }

        /// <summary>
        /// A null result from the service becomes an empty model, so the page shows blank fields
        /// instead of failing on member access. This also runs as the OffCanvasClosed callback.
        /// </summary>
        protected async Task LoadAsync()
        {
            var result = await ProfileService.Get();
            UserEditModel = result ?? new UserEditModel();
        }

        private async Task AddEditAsync()
        {
            // The click can arrive before the reference capture has assigned the modal; in that
            // case the click is ignored.
            if (this.ProfileEditModal == null)
            {
                return;
            }
            await ProfileEditModal.AddEditAsync();
        }

        /// <summary>
        /// Places the whole page inside TelerikLayout by passing RenderPageContent as its
        /// ChildContent fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikLayout>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)RenderPageContent);
            builder.CloseComponent();
        }

        private void RenderPageContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "profile-page");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "container");

            builder.OpenComponent<EnvironmentPageTitle>(4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(title =>
            {
                title.AddMarkupContent(0, "Profile - ");
                title.AddContent(1, "LorlaNor");
            }));
            builder.CloseComponent();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex align-items-end mb-2");
            builder.OpenComponent<PageHeader>(8);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(header => header.AddMarkupContent(0, "Profile")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "FlexStatic d-flex");
            builder.OpenElement(12, "img");
            // A null ProfileImageUrl short-circuits to a null src. Otherwise the URL is converted
            // to the ExtraSmall file-service size and then stretched to 200px by the inline style.
            builder.AddAttribute(13, "src", UserEditModel.ProfileImageUrl?.ToFileServiceSize(FileServiceImageSizeExtensions.ImageSizes.ExtraSmall));
            builder.AddAttribute(14, "class", "rounded mx-auto d-block mb-4 cover");
            builder.AddAttribute(15, "style", "width:200px;height:200px;");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<HxCard>(16);
            builder.AddAttribute(17, "HeaderTemplate", (RenderFragment)RenderCardHeader);
            builder.AddAttribute(18, "BodyTemplate", (RenderFragment)RenderProfileDetails);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<ProfileEditModal>(19);
            // Creating the callback with this as receiver makes the page re-render after LoadAsync
            // finishes, so the refreshed model is drawn.
            builder.AddComponentParameter(20, "OffCanvasClosed", EventCallback.Factory.Create(this, LoadAsync));
            builder.AddComponentReferenceCapture(21, value => ProfileEditModal = (ProfileEditModal)value);
            builder.CloseComponent();
        }

        private void RenderCardHeader(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxIcon>(0);
            builder.AddComponentParameter(1, "id", "editprofile");
            builder.AddComponentParameter(2, "style", "cursor: pointer;");
            builder.AddComponentParameter(3, "CssClass", "mb-2");
            builder.AddComponentParameter(4, "Icon", BootstrapIcon.PencilFill);
            // The click handler is bound to this page, so AddEditAsync runs in the page's context
            // and the page re-renders afterward.
            builder.AddComponentParameter(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddEditAsync));
            builder.CloseComponent();
        }

        private void RenderProfileDetails(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row gy-2");

            // Each field gets its own fixed outer sequence number (2 to 5). RenderField restarts
            // its inner numbering at 0 inside a region, so the calls do not collide during
            // diffing.
            RenderField(builder, 2, "col-12 col-sm-6 col-md-6 col-lg-5 col-xl-5", "First Name", "First Name", UserEditModel.FirstName);
            RenderField(builder, 3, "col-12 col-sm-6 col-md-6 col-lg-5 col-xl-5", "Last Name", "Last Name", UserEditModel.LastName);
            // With the format "MM/dd/yyyy", the slash is the current culture's date separator.
            // Under invariant culture, 3 July 1990 gives "07/03/1990"; a null birthday renders
            // nothing.
            RenderField(builder, 4, "col-12 col-sm-4 col-md-4 col-lg-2 col-xl-2", "Birthday", "Birthday", UserEditModel.DateBirthdayLocal?.ToString("MM/dd/yyyy"));
            RenderField(builder, 5, "col-12 col-sm-6 col-md-6 col-lg-5 col-xl-5", "Email", "Email", UserEditModel.Email);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-12 col-sm-6 col-md-6 col-lg-4 col-xl-3");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "hx-form-group position-relative");
            builder.AddMarkupContent(10, "<div class=\"fw-bold\">Phone Number</div>");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "aria-label", "Phone Number");
            builder.AddContent(13, UserEditModel.PhoneNumber);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-12 col-sm-12 col-md-12 col-lg-6 col-xl-6");
            builder.AddMarkupContent(16, "<div class=\"fw-bold\">Address:</div>");
            // Null parts concatenate as empty strings, so an all-null address gives "" and shows
            // "No Address". If only City is "Oslo", the text is non-blank and the else branch
            // runs.
            if (string.IsNullOrWhiteSpace((UserEditModel.Address + UserEditModel.Address2 + UserEditModel.City + UserEditModel.State + UserEditModel.Zip).Trim()))
            {
                builder.AddMarkupContent(17, "<div aria-label=\"Address\" class=\"col-12 text-muted\">No Address</div>");
            }
            else
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "aria-label", "Address");
                RenderAddressLine(builder, 20, "Address1", UserEditModel.Address);
                RenderAddressLine(builder, 21, "Address2", UserEditModel.Address2);
                // Missing parts still leave their punctuation. With City "Oslo" and null State and
                // Zip, this line renders "Oslo,  " (a comma and two spaces).
                RenderAddressLine(builder, 22, "CityStateZip", $"{UserEditModel.City}, {UserEditModel.State} {UserEditModel.Zip}");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The label is inserted as raw markup and not encoded, whereas the value goes through
        /// AddContent and is rendered as encoded text. A null value produces an empty div.
        /// </summary>
        private static void RenderField(RenderTreeBuilder builder, int sequence, string columnClass, string label, string ariaLabel, string? value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.AddMarkupContent(2, $"<div class=\"fw-bold\">{label}</div>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "aria-label", ariaLabel);
            builder.AddContent(5, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shares RenderField's region scheme. An empty Address2 still emits an empty div.
        /// </summary>
        private static void RenderAddressLine(RenderTreeBuilder builder, int sequence, string ariaLabel, string? value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "aria-label", ariaLabel);
            builder.AddAttribute(2, "class", "col-12");
            builder.AddContent(3, value);
            builder.CloseElement();
            builder.CloseRegion();
        }

        private sealed class WebAssemblyWithoutPrerenderAttribute : RenderModeAttribute
        {
            /// <summary>
            /// Returns a new InteractiveWebAssemblyRenderMode with prerender off. The page then
            /// renders only in the browser, so OnInitializedAsync and its service call do not also
            /// run during a server prerender pass.
            /// </summary>
            public override IComponentRenderMode Mode => new InteractiveWebAssemblyRenderMode(prerender: false);
        }
    }
}
