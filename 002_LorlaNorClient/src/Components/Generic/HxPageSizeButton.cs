namespace LorlaNor.Client.Components.Generic;

/// <summary>
/// A grid's page-size picker: only its name is imported (DocumentTypesPage), nothing of it is used.
/// </summary>
public class HxPageSizeButton
{
}
