/*
 * Supported countries by two-letter code; US is 0 and CA is 1.
 */
namespace LorlaNor.Shared.Constants.Generic;

public enum Country
{
    US,
    CA
}
