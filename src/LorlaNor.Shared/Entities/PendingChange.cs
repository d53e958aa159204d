/*
 * Names the record a pending change targets and whether that change updates, adds or deletes it.
 */
namespace LorlaNor.Shared.Entities;

public enum PendingChangeEntity
{
    Location,
    LocationPhoto,
    LocationPpe,
    LocationNote,
    LocationDirection,
    Contact,
}

public enum PendingChangeType
{
    Update,
    Add,
    Delete,
}
