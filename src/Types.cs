/*
 * Declares the value types that Module1 works on, laid out so that pointers to them can be passed
 * around and reinterpreted. Enums and structs with no members give each type a distinct name. Enum
 * values come from integer casts, and these structs are only handled by address or passed as null.
 * The cursor and record-set structs keep their accessor state as the first field. Because of that,
 * callers can cast a cursor's address to DPAccessor* and reach the open flag directly.
 */
using System.Runtime.InteropServices;

namespace Ellis {
	internal enum eErrorLevel { Error }
	internal enum BeginAccessType { Read, Write }
	internal enum EMIObjectType { Dataset }
	internal enum eOpenMode { Read, ReadWrite }
	internal enum EMIAccessMode { }
	internal enum ETablePackType { }
	internal enum eMBRType { }
	internal enum ALLTYPE_TYPE { }
	internal enum eTransactionType { }

	internal unsafe struct ExprPacket {
		/// <summary>
		/// Points at the expression text. The tests pin a managed string with fixed for as long as
		/// the packet is in use.
		/// </summary>
		internal char* Text;
	}

	internal struct AllType { }
	internal struct CSYS { }
	internal struct DADatasetSerializer { }
	internal struct DAMBRSearch { }
	internal struct DBLSearch { }
	internal struct DBLayer { }
	internal struct GeoObject { }
	internal struct LRECT { }
	internal struct MIColumnInfo { }
	internal struct MIDataKey { }
	internal struct MIDataset { }
	internal struct MIKeyCursor { }
	internal struct MILanguageElementSupport { }
	internal struct MIOrderBy { }
	internal struct MISequentialCursor { }
	internal struct MITable { }
	internal struct MITableModify { }
	internal struct WMSImageInfo { }
	internal struct flist { }
}

namespace std {
	internal struct wstring { }
	internal struct AllTypeVector { }
	internal struct ColumnVector { }
}

/// <summary>
/// Size fixes each block at the stated byte count, even though the struct declares no fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct NativeBlock24Alpha { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct NativeBlock24Epsilon { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct NativeBlock24Gamma { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct NativeBlock24Kappa { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct NativeBlock24Theta { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct NativeBlock32Alpha { }

internal struct FlatFileDatasourceFactory { }
internal struct MemDatasourceFactory { }
internal struct RasterDatasourceFactory { }
internal struct WMSDatasourceFactory { }
internal struct TileServerDatasourceFactory { }
internal struct ExtensibleDatasourceFactory { }
internal struct AdoNetDatasourceFactory { }
internal struct RasterDatasource { }
internal struct AdoNetDatasource { }

internal struct ImageDataset { }
internal struct AdoNetDataset { }
internal struct MIDatasetImpl { }
internal struct DPDataset { }
internal struct DSDataset { }
internal struct SPDataset { }

internal struct DSSearchLayer { }

/// <summary>
/// Search-layer creation fills these with the dataset and the two search objects passed to it. The
/// tests read them back by casting a DSSearchLayer* to this type.
/// </summary>
internal unsafe struct RasterSearchLayer {
	internal Ellis.MIDataset* Dataset;
	internal Ellis.DAMBRSearch* MbrSearch;
	internal Ellis.GeoObject* GeoObject;
}

internal struct DPAccessor {
	/// <summary>
	/// False in a default value, so a zero-initialized cursor reports open until a close call sets
	/// it.
	/// </summary>
	internal bool Closed;
}

internal unsafe struct DSCursor {
	/// <summary>
	/// This must stay the first field. The tests reach it by casting the cursor's address to
	/// DPAccessor*, which depends on it sitting at offset zero.
	/// </summary>
	internal DPAccessor Accessor;
	/// <summary>
	/// Closing an ISAM record set or selector sets this back to null.
	/// </summary>
	internal DSDataset* Dataset;
}

internal struct AdoNetSequentialRecordSet {
	/// <summary>
	/// Kept first for the same DPAccessor* cast used on every cursor type below.
	/// </summary>
	internal DPAccessor Accessor;
}

internal struct AdoNetCommandSequentialCursor {
	internal DPAccessor Accessor;
}

internal struct AdoNetDataTableCursor {
	internal DPAccessor Accessor;
}

internal struct AdoNetRecordSelector {
	internal DPAccessor Accessor;
}

internal struct AdoNetCommandKeyCursor {
	internal DPAccessor Accessor;
}

internal struct AdoNetDataTableKeyCursor {
	internal DPAccessor Accessor;
}

internal struct AdoNetCommonCursor { }
internal struct ADOCommandCommonCursor { }

internal struct DSISAMSequentialRecordSet {
	/// <summary>
	/// The nesting keeps the accessor at offset zero, reached through Cursor.Accessor.
	/// </summary>
	internal DSCursor Cursor;
}

internal struct DSISAMRecordSelector {
	internal DSCursor Cursor;
}

internal struct DSISAMDefaultIndexCursor { }
internal struct DPDefaultIndexCursor { }
internal struct DADatasetCommonCursor { }

internal struct AdoNetKey {
	/// <summary>
	/// Set to the row number passed in when a plain ADO.NET cursor sets a key, for example 7 in the
	/// tests.
	/// </summary>
	internal int RowId;
}

// Values holds the values of the reader's row that the key was set from, as an object[].
internal struct ADONetCommandKey {
	/// <summary>
	/// The handle is allocated when the key is set, and the caller must release it with Free.
	/// </summary>
	internal GCHandle Values;
}

internal struct AdoNetKeyList { }
internal struct AdoNetCommandKeyList { }

// Reader holds the System.Data.IDataReader, as C++/CLI's gcroot does.
internal struct MIAdoDotNetIDataReader {
	/// <summary>
	/// The caller allocates and frees this handle. The reader must already be on a row before a key
	/// is taken from it.
	/// </summary>
	internal GCHandle Reader;
}

internal struct DSColumn { }

internal unsafe struct FlatFileColumn {
	internal Ellis.ALLTYPE_TYPE Type;
	internal ulong Width;
	/// <summary>
	/// Holds the address it was given, not a copy, so the string must outlive the column.
	/// </summary>
	internal std.wstring* IndexName;
}

internal struct TransactionFlatFileColumn {
	internal FlatFileColumn Column;
}

internal struct DAIndexKey { }
internal struct DAIInfo { }
internal struct DAIndex { }
internal struct DAIndexFilter { }
internal struct DAIndexResource { }
internal struct DADatasetIndexManager { }
internal struct DPDatasetPermanentIndexGenerator { }
