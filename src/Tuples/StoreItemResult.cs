/*
 * Holds either one store item or an error.
 */
using NationalInstruments.Skyline.Repository.Model;
using NationalInstruments.Skyline.Repository.RepositoryMessages;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    /// <summary>
    /// Tuple
    /// </summary>
    public class StoreItemResult : RepositoryTuple
    {
        /// <summary>
        /// Unlike most results here, the setter is public, so the item can be replaced after
        /// construction.
        /// </summary>
        public StoreItem StoreItem { get; set; }

        public StoreItemResult(StoreItem storeItem)
        {
            StoreItem = storeItem;
        }

        public StoreItemResult(ErrorModel errorMessage) : base(errorMessage)
        {
        }
    }
}
