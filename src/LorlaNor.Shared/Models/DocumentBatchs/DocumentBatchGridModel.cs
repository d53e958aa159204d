/*
 * One document batch row for a grid, with its load number, document count, creator name and three
 * status flags.
 */
using System;

namespace LorlaNor.Shared.Models.DocumentBatchs
{
    public class DocumentBatchGridModel
    {
        public string Id { get; set; }
        public string LoadNumber { get; set; }
        public int DocumentCount { get; set; }
        public string CreatedByName { get; set; }

        /// <summary>
        /// Each status flag pairs with a nullable UTC timestamp.
        /// </summary>
        public bool Queued { get; set; }
        public DateTime? QueuedDateTimeUtc { get; set; }
        public bool Processed { get; set; }
        public DateTime? ProcessedDateTimeUtc { get; set; }
        public bool Downloaded { get; set; }
        public DateTime? DownloadedDateTimeUtc { get; set; }
    }
}
