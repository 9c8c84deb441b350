/*
 * Declares a data-reader contract with a row check, a per-item callback type, and a three-value
 * level.
 */
using System;
using System.Collections;

namespace Catalog {
    public interface IRecordReader: System.Data.IDataReader, System.Data.IDataRecord, IDisposable, IEnumerable {
        [System.Runtime.CompilerServices.SpecialName] bool HasMoreRows();
    }
    public delegate void RowHandler(CatalogItem item);
    /// <summary>
    /// Explicit values 0 to 2 keep Low &lt; Medium &lt; High when compared numerically.
    /// </summary>
    public enum Level {
        Low = 0,
        Medium = 1,
        High = 2,
    }
}
