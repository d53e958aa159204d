/*
 * Shows a document batch's photos in a modal carousel, lets the user download the photo on screen
 * through a JavaScript function, and emails the batch from a second modal. A caller opens it with
 * Show(id), which loads the batch from DocumentBatchService, resets the carousel position and
 * stores the id in the email model before showing the modal. The carousel's slide event keeps
 * currentIndex in step with the visible photo, so the download works on that photo.
 */
namespace LorlaNor.Client.Pages.DocumentBatchs
{
    using LorlaNor.Client.Layouts;
    using LorlaNor.Client.Services.Api.DocumentBatchs;
    using LorlaNor.Shared.Models.DocumentBatchs;
    using LorlaNor.Shared.Models.Documents;
    using Havit.Blazor.Components.Web;
    using Havit.Blazor.Components.Web.Bootstrap;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;

    [Authorize]
    [Layout(typeof(MainLayout))]
    public partial class BatchPhotosModal : ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        private DocumentBatchService DocumentBatchService { get; set; } = default!;

        [Inject]
        protected IHxMessengerService MessengerService { get; set; } = default!;

        [Inject]
        public IJSRuntime JS { get; set; } = default!;

        private DocumentBatchEditModel DocumentBatchEditModel { get; set; } = new();

        [Parameter]
        public EventCallback ModalClosed { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState>? AuthState { get; set; }

        private string Title = $"Batch Photos";

        private HxModal _modal = default!;

        private HxModal _emailModal = default!;

        private AuthenticationState _authState = default!;

        protected override async Task OnInitializedAsync()
        {
            _authState = await AuthState!;
        }

        protected async Task LoadData(string id)
        {
            var model = await DocumentBatchService.GetById(id);
            // A missing batch yields an empty model, so the markup and DownloadCurrentImage see no
            // documents rather than a null model.
            DocumentBatchEditModel = model ?? new DocumentBatchEditModel();
            // Reset to the first slide, because the previous batch's index may exceed this batch's
            // document count.
            currentIndex = 0;

            // EmailBatch sends this model, so it must carry the id of the batch that was just
            // loaded.
            _emailModel.Id = id;

            StateHasChanged();
        }

        public async Task Show(string id)
        {
            // _modal stays null until it has been set, so Show does nothing before then.
            if (_modal == null)
            {
                return;
            }

            await LoadData(id);

            await _modal.ShowAsync();
        }

        private async Task HandleCloseClick()
        {
            if (_modal == null)
            {
                return;
            }

            await _modal.HideAsync();
        }

        int currentIndex = 0;

        DocumentBatchEmailModel _emailModel = new();

        private async Task DownloadCurrentImage()
        {
            // Guards an empty batch or a stale index; for example, with 3 documents an index of 3
            // returns without calling JavaScript.
            if (DocumentBatchEditModel?.Documents == null || currentIndex < 0 || currentIndex >= DocumentBatchEditModel.Documents.Count)
            {
                return;
            }

            // Passes the file name and URL of the document currently shown to the page's
            // DownloadFile script function.
            await JS.InvokeAsync<Object>("DownloadFile", 
                DocumentBatchEditModel.Documents[currentIndex].OriginalFileName ,
                DocumentBatchEditModel.Documents[currentIndex].Url);
        }

        private async Task EmailBatch()
        {
            var response = await DocumentBatchService.EmailBatch(_emailModel);

            // On success the email modal closes and an information message appears; on failure the
            // modal stays open with an error message.
            if(response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await _emailModal.HideAsync();
                MessengerService.AddInformation("Email Sent");
            }
            else
            {
                MessengerService.AddError("Error sending email");
            }     
        }

        private Task OnSlid(CarouselSlideEventArgs arg)
        {
            // arg.To is the index of the slide being moved to, and it becomes the document that
            // DownloadCurrentImage uses.
            currentIndex = arg.To;
            return Task.CompletedTask;
        }

        private async Task ShowEmailModal()
        {
            await _emailModal.ShowAsync();
        }

        private async Task HideEmailModal()
        {
            await _emailModal.HideAsync();
        }
    }
}
