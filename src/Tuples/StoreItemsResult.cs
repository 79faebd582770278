/*
 * Holds one page of store items with its paging figures, or an error.
 */
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using System.Collections.Generic;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class StoreItemsResult : RepositoryTuple
    {
        public List<StoreItem> StoreItems { get; set; }

        /// <summary>
        /// The paging values are fixed at construction. On the error path they stay 0 and
        /// StoreItems stays null.
        /// </summary>
        public int PageSize { get; }

        public int TotalPages { get; }

        public int TotalItems { get; }

        public int PageNumber { get; }

        /// <summary>
        /// Values are stored exactly as passed; no check ties TotalPages to TotalItems and
        /// PageSize.
        /// </summary>
        public StoreItemsResult(List<StoreItem> storeItems, int pageSize, int totalPages, int totalItems, int pageNumber)
        {
            StoreItems = storeItems;
            PageSize = pageSize;
            TotalPages = totalPages;
            TotalItems = totalItems;
            PageNumber = pageNumber;
        }

        public StoreItemsResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
