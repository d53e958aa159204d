/*
 * Kinds of control an email template field can use: Text or TextArea.
 */
namespace LorlaNor.Shared.Models.Emails;

public enum TemplateControlType
{
    Text,
    TextArea,
}
