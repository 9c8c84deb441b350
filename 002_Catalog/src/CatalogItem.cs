namespace Catalog {
    /// <summary>
    /// One catalog record, as handed to a RowHandler.
    /// </summary>
    public class CatalogItem {
    }
}
