/*
 * Drives an offcanvas editor for a document batch. AddEdit resets the photo-capture state, loads
 * the batch by id (or a blank one) into a fresh EditContext and shows the panel. Saving adds or
 * updates through the batch service depending on whether the model has an Id, then reloads from
 * the returned id; server validation failures are mapped onto the EditContext. Photos are taken
 * through a child photo modal, and _editingCurrentDocument holds the document being captured while
 * CameraClose copies the uploaded file's details into it.
 */
using System.Text.RegularExpressions;
using LorlaNor.Client.Helpers;
using LorlaNor.Client.Services.Api.DocumentBatchs;
using LorlaNor.Client.Services.Api.DocumentTypes;
using LorlaNor.Shared.Extensions;
using LorlaNor.Shared.Models.DocumentBatchs;
using LorlaNor.Shared.Models.Documents;
using LorlaNor.Shared.Models.Generic;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace LorlaNor.Client.Pages.DocumentBatchs;

[Authorize]
[Layout(typeof(Layouts.MainLayout))]
public partial class DocumentBatchEditModal : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] private DocumentBatchService DocumentBatchService { get; set; } = default!;
    [Inject] private DocumentTypeService DocumentTypeService { get; set; } = default!;
    [Inject] protected IHxMessageBoxService MessageBox { get; set; }

    [CascadingParameter] private Task<AuthenticationState> AuthState { get; set; }

    [Parameter] public EventCallback ModalClosed { get; set; }

    private bool _saving = false;

    private DocumentBatchEditModel DocumentBatchEditModel { get; set; } = new();
    string _persistentTabId = "details";
    private string Title => $"Document Capture";

    HxOffcanvas _addEditDocumentBatchModal;

    /// <summary>
    /// A null Id marks an unsaved batch, which makes OnValidSubmit call Add rather than Update.
    /// </summary>
    private bool IsNew => DocumentBatchEditModel?.Id == null;
    private AuthenticationState _authState;

    private List<string> _additionalErrors = new List<string>();

    /// <summary>
    /// The document currently being photographed or reviewed, or null when no capture is in
    /// progress. CameraClose dereferences it when the camera returns no file, so a capture method
    /// must have set it first.
    /// </summary>
    private DocumentEditModel? _editingCurrentDocument;
    private bool _showSaveMenu = false;

    protected override async Task OnInitializedAsync()
    {
        _authState = await AuthState;
        DocumentBatchEditModel = new DocumentBatchEditModel();
        
        // The document type dropdown items are fetched once, when the component initialises, not
        // on each AddEdit.
        _documentTypes = await DocumentTypeService.GetSelector();
        // create Microsoft.AspNetCore.Components.Forms EditContext
        EditContext = new EditContext(DocumentBatchEditModel);
    }

    #region Save

    public bool shouldsubmit { get; set; }

    public bool entersubmit { get; set; }

    private EditContext? EditContext { get; set; }

    private async Task OnValidSubmit()
    {
        _saving = true;
        // clear any previous additional errors
        _additionalErrors.Clear();

        // After a successful Add, the reload below gives the model its stored Id, so later saves
        // in the same session become updates.
        var response = IsNew
            ? await DocumentBatchService.Add(DocumentBatchEditModel)
            : await DocumentBatchService.Update(DocumentBatchEditModel);

        if (response.HttpResponseMessage.IsSuccessStatusCode)
        {
            // response.Data is passed as the batch id, so the form rebinds to the batch as stored
            // rather than the local copy.
            await LoadData(response.Data);
        }
        else
        {
            // The helper's result replaces the list, so errors from an earlier failed save do not
            // accumulate.
            _additionalErrors = ApiResponseHelper.ProcessServerValidation(EditContext, response);
        }

        _saving = false;
    }

    private async Task SaveAndClose()
    {
        if (EditContext is null) return;

        if (EditContext.Validate())
        {
            shouldsubmit = true;
            await OnValidSubmit();

            // After a successful save LoadData has already swapped in a new EditContext, so its
            // message list is empty. The panel stays open only when the save failed.
            if ((_additionalErrors is null || _additionalErrors.Count == 0) && !EditContext.GetValidationMessages().Any())
            {
                await HandleCloseClick();
            }
        }
    }

    #endregion

    protected async Task LoadData(string? id = null)
    {
        // A lookup that returns null falls back to a blank model, which IsNew then treats as a new
        // batch.
        DocumentBatchEditModel = id is not null
            ? await DocumentBatchService.GetById(id) ?? new DocumentBatchEditModel()
            : new DocumentBatchEditModel();

        // create Microsoft.AspNetCore.Components.Forms EditContext
        EditContext = new EditContext(DocumentBatchEditModel);

        // Forces a re-render so the form binds to the replaced model and EditContext.
        StateHasChanged();
    }

    public async Task AddEdit(string? id = null)
    {
        // Each opening starts with no capture in progress and the save menu hidden.
        _editingCurrentDocument = null;
        _showSaveMenu = false;
        _saving = false;
        
        // Without the rendered offcanvas reference nothing is loaded or shown.
        if (_addEditDocumentBatchModal is null) return;
        _additionalErrors.Clear();
        await LoadData(id);
        await _addEditDocumentBatchModal.ShowAsync();
    }

    private async Task Delete()
    {
        _additionalErrors.Clear();

        // The batch is deleted only after confirmation; on failure the errors are shown and the
        // panel stays open.
        if (await MessageBox.ConfirmAsync("Delete Batch", $"Are you sure you want to delete batch {DocumentBatchEditModel.LoadNumber}?"))
        {
            var response = await DocumentBatchService.Delete(DocumentBatchEditModel.Id);
            if (response.HttpResponseMessage.IsSuccessStatusCode)
            {
                await HandleCloseClick();
            }
            else
            {
                _additionalErrors = response.AdditionalErrors;
            }
        }
    }
    
    private async Task AskToClose()
    {
        // Confirming closes without saving, so unsaved edits are discarded.
        if (await MessageBox.ConfirmAsync("Exit Batch", $"Are you sure you want to exit?  You will lose any changes."))
        {
            await HandleCloseClick();
        }
    }
    
    private async Task HandleCloseClick()
    {
        if (_addEditDocumentBatchModal is null) return;
        await _addEditDocumentBatchModal.HideAsync();
    }
    
    private void CameraClose(LorlaNor.Shared.Entities.UploadedFile uploadedFile)
    {
        // The camera closed without a file while the current document has none yet, so that new
        // document is abandoned. A retaken document keeps its earlier file.
        if (uploadedFile is null && _editingCurrentDocument!.UploadedFileId is null)
        {
            _editingCurrentDocument = null;
        }
        
        if (uploadedFile is null) return;

        if (_editingCurrentDocument is null) return;
        
        // When the document came from RetakePhoto, this is the same object that was passed in, so
        // it is updated in place.
        _editingCurrentDocument.UploadedFileId = uploadedFile.Id;
        _editingCurrentDocument.OriginalFileName = uploadedFile.OriginalFileName;
        _editingCurrentDocument.FileSize = uploadedFile.FileSizeInBytes;
        _editingCurrentDocument.DateCreatedUtc = uploadedFile.DateCreatedUtc;
        _editingCurrentDocument.Url = uploadedFile.Url;
    }
    
    DocumentBatchPhotoEditModal? _documentBatchPhotoEditModal { get; set; }

    private async Task AddPhoto()
    {
        if (_documentBatchPhotoEditModal is null) return;
        await _documentBatchPhotoEditModal.TakePhoto(_addEditDocumentBatchModal);
        // Each new document gets a client-generated Guid id, which AddDocumentToList relies on to
        // detect duplicates.
        _editingCurrentDocument = new DocumentEditModel{Id = Guid.NewGuid().ToString()};
    }
    
    private async Task RetakePhoto(DocumentEditModel document, bool launchCamera = true)
    {
        if (_documentBatchPhotoEditModal is null) return;
        // With launchCamera false the document is only selected for editing and no photo is taken.
        if (launchCamera)
        {
            await _documentBatchPhotoEditModal.TakePhoto(_addEditDocumentBatchModal);
        }

        _editingCurrentDocument = document;
    }
    
    private async Task TakeAnotherPhoto(DocumentEditModel document)
    {
        if (_documentBatchPhotoEditModal is null) return;
        _showSaveMenu = false;
        await _documentBatchPhotoEditModal.TakePhoto(_addEditDocumentBatchModal);
        // The finished document joins the batch before a fresh one takes its place.
        AddDocumentToList(document);
        _editingCurrentDocument = new DocumentEditModel{Id = Guid.NewGuid().ToString()};
    }
    
    private void ReviewAndSubmit(DocumentEditModel document)
    {
        _showSaveMenu = false;
        AddDocumentToList(document);
        // Clearing the current document ends the capture and returns to the review view.
        _editingCurrentDocument = null;
    }

    private void AddDocumentToList(DocumentEditModel document)
    {
        // Matching by id keeps a document from being added twice, for example after a retake of
        // one already in the list.
        if (DocumentBatchEditModel.Documents.All(m => m.Id != document.Id))
        {
            DocumentBatchEditModel.Documents.Add(document);
        }
    }
    
    private IEnumerable<DropdownItem> _documentTypes { get; set; }
}
