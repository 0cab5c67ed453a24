/*
 * Supplies the native-pointer entry points that datasource factories, datasets, cursors, columns
 * and index helpers call, and most of them return fixed capability answers without reading the
 * object they are handed. Memory goes through @new and delete, which wrap NativeMemory, so a block
 * from @new must be released with delete. ImageCreateSearchLayer is the one path that allocates:
 * it takes a block, fills it through ConstructRasterSearchLayer and hands it back through an out
 * pointer. Every close call ends in CloseAccessor, which sets the Closed flag that the IsOpen
 * queries read back, and DSCursorClose also clears the cursor's dataset. Errors are reported by
 * PostError as one line on standard error.
 */
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1 {
	/// <summary>
	/// Implemented below with NativeMemory.Free; that implementation does not read the size
	/// argument.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void delete(void* memory, ulong size);

	/// <summary>
	/// Implemented below with NativeMemory.Alloc, which returns uninitialized memory, so every
	/// field read later must be set by the caller.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void* @new(ulong size);

	/// <summary>
	/// Binds the C runtime's 64-bit time function; passing null for timer makes it only return the
	/// current time in seconds since the Unix epoch, without storing it anywhere.
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "_time64", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe long _time64(long* timer);

	/// <summary>
	/// Partial declaration; the implementation below writes the level, group, code and any non-null
	/// arguments to standard error.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static unsafe partial void PostError(Ellis.eErrorLevel level, int group, int code, char* arg1, char* arg2);

	/// <summary>
	/// U1 marshalling makes the returned bool one byte wide when marshalled; the managed
	/// implementation below decides by inspecting the expression text.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe partial bool IsExprSimpleMIKey(Ellis.ExprPacket* expr);

	/// <summary>
	/// Flat file, memory, raster, WMS and tile server factories report true, and the extensible
	/// factory below reports false; none of these checks reads the factory pointer.
	/// </summary>
	internal static unsafe bool FlatFileFactorySupported(FlatFileDatasourceFactory* factory) {
		return true;
	}

	internal static unsafe bool MemFactorySupported(MemDatasourceFactory* factory) {
		return true;
	}

	internal static unsafe bool RasterFactorySupported(RasterDatasourceFactory* factory) {
		return true;
	}

	internal static unsafe bool WmsFactorySupported(WMSDatasourceFactory* factory) {
		return true;
	}

	internal static unsafe bool TileServerFactorySupported(TileServerDatasourceFactory* factory) {
		return true;
	}

	internal static unsafe bool ExtensibleFactorySupported(ExtensibleDatasourceFactory* factory) {
		return false;
	}

	internal static unsafe bool RasterDatasourceSupported(RasterDatasource* datasource) {
		return true;
	}

	/// <summary>
	/// The image dataset answers as a single-column, read-only, mappable raster with no rows and no
	/// field list; the int-returning flags use 1 for yes and 0 for no.
	/// </summary>
	internal static unsafe uint ImageColumnCount(ImageDataset* dataset) {
		return 1u;
	}

	internal static unsafe bool ImageIsReadOnly(ImageDataset* dataset) {
		return true;
	}

	/// <summary>
	/// Returns the current time rather than a stored timestamp, so two calls made a second or more
	/// apart return different values.
	/// </summary>
	internal static unsafe long ImageModifiedTime(ImageDataset* dataset) {
		return _time64(null);
	}

	internal static unsafe int ImageIsMappable(ImageDataset* dataset) {
		return 1;
	}

	internal static unsafe int ImageIsSeamless(ImageDataset* dataset) {
		return 0;
	}

	internal static unsafe int ImageIsTemporary(ImageDataset* dataset) {
		return 0;
	}

	internal static unsafe int ImageIsRaster(ImageDataset* dataset) {
		return 1;
	}

	internal static unsafe int ImageIsView(ImageDataset* dataset) {
		return 0;
	}

	internal static unsafe Ellis.flist* ImageFieldList(ImageDataset* dataset) {
		return null;
	}

	internal static unsafe ulong ImageRowCount(ImageDataset* dataset) {
		return 0ul;
	}

	internal static unsafe ulong ImageDeletedRowCount(ImageDataset* dataset) {
		return 0ul;
	}

	internal static unsafe bool ImageIsModified(ImageDataset* dataset) {
		return false;
	}

	/// <summary>
	/// Modification is refused before it starts: CanModify and BeginModify return false and leave
	/// the modify out pointer unwritten, so EndModify has nothing to finish.
	/// </summary>
	internal static unsafe bool ImageCanModify(ImageDataset* dataset, int modifyMask, NativeBlock24Kappa* ordinalList) {
		return false;
	}

	internal static unsafe bool ImageBeginModify(ImageDataset* dataset, Ellis.MITableModify** modify, int modifyMask, std.AllTypeVector* values, NativeBlock24Kappa* ordinalList) {
		return false;
	}

	internal static unsafe void ImageEndModify(ImageDataset* dataset, Ellis.MITableModify* modify) {
	}

	/// <summary>
	/// Packing and locking are refused; ImageGetLock does not write to locked, so that value stays
	/// whatever the caller put there.
	/// </summary>
	internal static unsafe bool ImageCanPack(ImageDataset* dataset, Ellis.ETablePackType packType) {
		return false;
	}

	internal static unsafe bool ImagePack(ImageDataset* dataset, Ellis.ETablePackType packType, void** state) {
		return false;
	}

	internal static unsafe bool ImageGetLock(ImageDataset* dataset, void* owner, bool* locked) {
		return false;
	}

	internal static unsafe bool ImageSetLock(ImageDataset* dataset, void* owner, bool locked) {
		return false;
	}

	/// <summary>
	/// One raster, no WMS information and no styles are reported regardless of the dataset.
	/// </summary>
	internal static unsafe uint ImageRasterCount(ImageDataset* dataset) {
		return 1u;
	}

	internal static unsafe Ellis.WMSImageInfo* ImageWmsInfo(ImageDataset* dataset) {
		return null;
	}

	internal static unsafe uint ImageStyleCount(ImageDataset* dataset) {
		return 0u;
	}

	/// <summary>
	/// Write posts an error and fails, Read succeeds, and any other access type fails without
	/// posting anything; for example Write gives false plus an error line, while Read gives true.
	/// </summary>
	internal static unsafe bool ImageBeginAccess(ImageDataset* dataset, Ellis.BeginAccessType type) {
		if (type == Ellis.BeginAccessType.Write) {
			PostError(Ellis.eErrorLevel.Error, 16, 90, null, null);
			return false;
		}
		return type == Ellis.BeginAccessType.Read;
	}

	/// <summary>
	/// Returns false without allocating when searchLayer is null; otherwise it allocates,
	/// constructs the layer in place, stores it through searchLayer and returns true only if a
	/// layer was produced.
	/// </summary>
	internal static unsafe bool ImageCreateSearchLayer(ImageDataset* dataset, DSSearchLayer** searchLayer, Ellis.DAMBRSearch* mbrSearch, Ellis.GeoObject* geoObject) {
		if (searchLayer == null) {
			return false;
		}
		// This size must match the one passed to delete in the finally block below.
		RasterSearchLayer* memory = (RasterSearchLayer*)@new(40ul);
		RasterSearchLayer* layer = null;
		// constructed stays false only if construction throws, so the finally block frees the
		// block on an exception and otherwise leaves it to the returned layer.
		bool constructed = false;
		try {
			if (memory != null) {
				// The layer keeps the caller's dataset, search and geometry pointers as given; it
				// does not copy what they point to.
				layer = ConstructRasterSearchLayer(memory, (Ellis.MIDataset*)dataset, mbrSearch, geoObject);
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete(memory, 40ul);
			}
		}
		*searchLayer = (DSSearchLayer*)layer;
		// If @new gave null, layer is still null here, so null is stored through searchLayer and
		// false is returned.
		return layer != null;
	}

	/// <summary>
	/// The ADO.NET factory reports unsupported while the ADO.NET datasource below reports
	/// supported.
	/// </summary>
	internal static unsafe bool AdoNetFactorySupported(AdoNetDatasourceFactory* factory) {
		return false;
	}

	internal static unsafe bool AdoNetDatasourceSupported(AdoNetDatasource* datasource) {
		return true;
	}

	/// <summary>
	/// The ADO.NET dataset answers as empty, read-only, non-mappable and unindexed, with no field
	/// list, coordinate system or bounds.
	/// </summary>
	internal static unsafe uint AdoNetIndexCount(AdoNetDataset* dataset) {
		return 0u;
	}

	internal static unsafe ulong AdoNetRowCount(AdoNetDataset* dataset) {
		return 0ul;
	}

	internal static unsafe ulong AdoNetDeletedRowCount(AdoNetDataset* dataset) {
		return 0ul;
	}

	internal static unsafe bool AdoNetIsReadOnly(AdoNetDataset* dataset) {
		return true;
	}

	internal static unsafe bool AdoNetGetOrdinals(AdoNetDataset* dataset, NativeBlock24Gamma** ordinals) {
		return false;
	}

	internal static unsafe Ellis.flist* AdoNetFieldList(AdoNetDataset* dataset) {
		return null;
	}

	/// <summary>
	/// Writes null through coordSys before failing, so coordSys must point to writable storage even
	/// though the call never succeeds.
	/// </summary>
	internal static unsafe bool AdoNetTryGetCoordSys(AdoNetDataset* dataset, Ellis.CSYS** coordSys) {
		*coordSys = null;
		return false;
	}

	internal static unsafe Ellis.CSYS* AdoNetCoordSys(AdoNetDataset* dataset) {
		return null;
	}

	/// <summary>
	/// Both bounds queries fail and leave mbr unwritten.
	/// </summary>
	internal static unsafe bool AdoNetGetMbr(AdoNetDataset* dataset, Ellis.LRECT* mbr, Ellis.eMBRType mbrType) {
		return false;
	}

	internal static unsafe bool AdoNetGetDataMbr(AdoNetDataset* dataset, Ellis.LRECT* mbr, Ellis.eMBRType mbrType) {
		return false;
	}

	internal static unsafe int AdoNetIsMappable(AdoNetDataset* dataset) {
		return 0;
	}

	internal static unsafe int AdoNetIsSeamless(AdoNetDataset* dataset) {
		return 0;
	}

	internal static unsafe int AdoNetIsTemporary(AdoNetDataset* dataset) {
		return 0;
	}

	internal static unsafe int AdoNetIsRaster(AdoNetDataset* dataset) {
		return 0;
	}

	internal static unsafe int AdoNetIsView(AdoNetDataset* dataset) {
		return 0;
	}

	/// <summary>
	/// Keys are not persistent, and key comparison and range queries return false without writing
	/// min, max or fullRange.
	/// </summary>
	internal static unsafe bool AdoNetKeyIsPersistent(AdoNetKey* key) {
		return false;
	}

	internal static unsafe bool AdoNetKeyListCompare(AdoNetKeyList* list, Ellis.MIDataKey* item1, Ellis.MIDataKey* item2) {
		return false;
	}

	internal static unsafe bool AdoNetKeyListGetRange(AdoNetKeyList* list, Ellis.MIDataKey* min, Ellis.MIDataKey* max, bool* fullRange) {
		return false;
	}

	internal static unsafe bool AdoNetCommandKeyListCompare(AdoNetCommandKeyList* list, Ellis.MIDataKey* item1, Ellis.MIDataKey* item2) {
		return false;
	}

	internal static unsafe bool AdoNetCommandKeyListGetRange(AdoNetCommandKeyList* list, Ellis.MIDataKey* min, Ellis.MIDataKey* max, bool* fullRange) {
		return false;
	}

	/// <summary>
	/// Each ADO.NET close casts to DPAccessor and calls CloseAccessor, which needs these types to
	/// begin with DPAccessor's layout so that the Closed flag lands in the same place.
	/// </summary>
	internal static unsafe void AdoNetRecordSetClose(AdoNetSequentialRecordSet* recordSet) {
		CloseAccessor((DPAccessor*)recordSet);
	}

	/// <summary>
	/// Reports open until the matching close has run; after that it stays closed, because nothing
	/// shown clears the flag again.
	/// </summary>
	internal static unsafe bool AdoNetRecordSetIsOpen(AdoNetSequentialRecordSet* recordSet) {
		return IsAccessorOpen((DPAccessor*)recordSet);
	}

	internal static unsafe void AdoNetCommandCursorClose(AdoNetCommandSequentialCursor* cursor) {
		CloseAccessor((DPAccessor*)cursor);
	}

	internal static unsafe bool AdoNetCommandCursorIsOpen(AdoNetCommandSequentialCursor* cursor) {
		return IsAccessorOpen((DPAccessor*)cursor);
	}

	internal static unsafe void AdoNetDataTableCursorClose(AdoNetDataTableCursor* cursor) {
		CloseAccessor((DPAccessor*)cursor);
	}

	internal static unsafe bool AdoNetDataTableCursorIsOpen(AdoNetDataTableCursor* cursor) {
		return IsAccessorOpen((DPAccessor*)cursor);
	}

	internal static unsafe void AdoNetRecordSelectorClose(AdoNetRecordSelector* selector) {
		CloseAccessor((DPAccessor*)selector);
	}

	internal static unsafe void AdoNetCommandKeyCursorClose(AdoNetCommandKeyCursor* cursor) {
		CloseAccessor((DPAccessor*)cursor);
	}

	internal static unsafe void AdoNetDataTableKeyCursorClose(AdoNetDataTableKeyCursor* cursor) {
		CloseAccessor((DPAccessor*)cursor);
	}

	/// <summary>
	/// A null key fails without touching anything; otherwise the row id is stored in the key and
	/// true is returned. The cursor is not read.
	/// </summary>
	internal static unsafe bool AdoNetCursorSetKey(AdoNetCommonCursor* cursor, Ellis.MIDataKey* key, int rowId) {
		return key != null && SetKeyRow((AdoNetKey*)key, rowId);
	}

	/// <summary>
	/// A null key short-circuits before the reader is touched; otherwise the reader's current row
	/// is copied into the key.
	/// </summary>
	internal static unsafe bool AdoCommandCursorSetKey(ADOCommandCommonCursor* cursor, Ellis.MIDataKey* key, MIAdoDotNetIDataReader* reader) {
		return key != null && SetKeyFromReader((ADONetCommandKey*)key, reader);
	}

	/// <summary>
	/// The generic dataset refuses packing, views and cursors, ignores column assignments, and
	/// returns null for its column and language support.
	/// </summary>
	internal static unsafe bool DatasetPack(MIDatasetImpl* dataset, Ellis.ETablePackType packType) {
		return false;
	}

	internal static unsafe void DatasetSetColumns(MIDatasetImpl* dataset, NativeBlock24Kappa* columns) {
	}

	internal static unsafe bool DatasetCreateView(MIDatasetImpl* dataset, Ellis.MITable** table, char* alias, std.ColumnVector* columnList) {
		return false;
	}

	/// <summary>
	/// Always reports the Dataset object type, whatever the instance.
	/// </summary>
	internal static unsafe Ellis.EMIObjectType DatasetObjectType(MIDatasetImpl* dataset) {
		return Ellis.EMIObjectType.Dataset;
	}

	internal static unsafe DSColumn* DatasetGetColumn(MIDatasetImpl* dataset) {
		return null;
	}

	internal static unsafe void DatasetSetColumn(MIDatasetImpl* dataset, DSColumn* column) {
	}

	internal static unsafe Ellis.MILanguageElementSupport* DatasetLanguageSupport(MIDatasetImpl* dataset) {
		return null;
	}

	/// <summary>
	/// Cursor creation fails without writing to cursor, so the out pointer keeps whatever the
	/// caller put there.
	/// </summary>
	internal static unsafe bool DatasetCreateCursor(MIDatasetImpl* dataset, Ellis.MISequentialCursor** cursor, std.AllTypeVector* allTypes, NativeBlock24Alpha* columnList, Ellis.ExprPacket* rowExpr, Ellis.MIOrderBy* orderBy, uint* groupBy) {
		return false;
	}

	internal static unsafe bool DatasetSupportsExpression(MIDatasetImpl* dataset, Ellis.ExprPacket* expr) {
		return false;
	}

	/// <summary>
	/// Every index key and index info factory overload returns null, so callers get no index object
	/// back.
	/// </summary>
	internal static unsafe DAIndexKey* DPCreateIndexKey(DPDataset* dataset, Ellis.ALLTYPE_TYPE type, ulong width) {
		return null;
	}

	internal static unsafe DAIndexKey* DPCreateIndexKey(DPDataset* dataset, NativeBlock24Epsilon* types, NativeBlock24Theta* widths, NativeBlock32Alpha* inverted) {
		return null;
	}

	internal static unsafe DAIInfo* DPCreateIndexInfo(DPDataset* dataset, DAIndex* index, Ellis.ALLTYPE_TYPE type, ulong width, bool unique) {
		return null;
	}

	internal static unsafe DAIInfo* DPCreateIndexInfo(DPDataset* dataset, DAIndex* index, NativeBlock24Epsilon* types, NativeBlock24Theta* widths, NativeBlock32Alpha* inverted, bool unique) {
		return null;
	}

	internal static unsafe DAIInfo* DPCreateNamedIndexInfo(DPDataset* dataset, DAIndex* index, char* name, Ellis.ALLTYPE_TYPE type, ulong width, bool unique) {
		return null;
	}

	/// <summary>
	/// Column info and column expression lookups fail by ordinal and by name alike, and leave their
	/// outputs unwritten.
	/// </summary>
	internal static unsafe bool DPGetColumnInfo(DPDataset* dataset, uint ordinal, Ellis.MIColumnInfo** columnInfo) {
		return false;
	}

	internal static unsafe bool DPGetColumnInfo(DPDataset* dataset, char* columnName, Ellis.MIColumnInfo* columnInfo) {
		return false;
	}

	internal static unsafe bool DPGetColumnExpr(DPDataset* dataset, uint ordinal, Ellis.ExprPacket** exprPacket) {
		return false;
	}

	internal static unsafe bool DPGetColumnExpr(DPDataset* dataset, char* columnName, Ellis.ExprPacket** exprPacket) {
		return false;
	}

	internal static unsafe bool DPIsModified(DPDataset* dataset) {
		return false;
	}

	/// <summary>
	/// Transactions and indexes are reported as supported, while commit, rollback and the index
	/// operations below return false.
	/// </summary>
	internal static unsafe bool DPSupportsTransactions(DPDataset* dataset) {
		return true;
	}

	internal static unsafe bool DPSupportsIndexes(DPDataset* dataset) {
		return true;
	}

	/// <summary>
	/// Echoes the requested setting, so true in gives true out and false in gives false out;
	/// nothing is stored on the dataset.
	/// </summary>
	internal static unsafe bool DPSetAutoCommit(DPDataset* dataset, bool autoCommitOn) {
		return autoCommitOn;
	}

	internal static unsafe bool DPCommit(DPDataset* dataset) {
		return false;
	}

	internal static unsafe bool DPRollback(DPDataset* dataset) {
		return false;
	}

	internal static unsafe bool DPCreateIndexInfo(DPDataset* dataset, uint ordinal, bool unique) {
		return false;
	}

	internal static unsafe bool DPDropIndex(DPDataset* dataset, uint ordinal) {
		return false;
	}

	internal static unsafe bool DPGetIndexInfo(DPDataset* dataset, DAIInfo** indexInfo, uint ordinal, bool unique) {
		return false;
	}

	internal static unsafe bool DPGetLayer(DPDataset* dataset, Ellis.DBLayer** layer, Ellis.ExprPacket* indexExpr) {
		return false;
	}

	/// <summary>
	/// Setters discard their value and getters return zero or null, so a width set to 10 still
	/// reads back as 0.
	/// </summary>
	internal static unsafe void ColumnSetWidth(DSColumn* column, int value) {
	}

	internal static unsafe int ColumnGetWidth(DSColumn* column) {
		return 0;
	}

	internal static unsafe void ColumnSetDecimals(DSColumn* column, int value) {
	}

	internal static unsafe int ColumnGetDecimals(DSColumn* column) {
		return 0;
	}

	internal static unsafe int ColumnGetOffset(DSColumn* column) {
		return 0;
	}

	internal static unsafe void ColumnSetOffset(DSColumn* column, int value) {
	}

	internal static unsafe int ColumnGetFlags(DSColumn* column) {
		return 0;
	}

	internal static unsafe void ColumnSetFlags(DSColumn* column, int value) {
	}

	internal static unsafe int ColumnGetIndexOrdinal(DSColumn* column) {
		return 0;
	}

	internal static unsafe void ColumnSetIndexOrdinal(DSColumn* column, int value) {
	}

	internal static unsafe int ColumnGetPrecision(DSColumn* column) {
		return 0;
	}

	internal static unsafe void ColumnSetKeyCursor(DSColumn* column, Ellis.MIKeyCursor* cursor) {
	}

	internal static unsafe Ellis.MIKeyCursor* ColumnGetKeyCursor(DSColumn* column) {
		return null;
	}

	internal static unsafe void ColumnSetCachedValue(DSColumn* column, int index, Ellis.AllType* value) {
	}

	internal static unsafe Ellis.AllType* ColumnGetCachedValue(DSColumn* column, int index) {
		return null;
	}

	internal static unsafe void ColumnReset(DSColumn* column) {
	}

	/// <summary>
	/// Change lookup, value writes and key deletion fail; ColumnReadRaw leaves buffer, length and
	/// isNull unwritten.
	/// </summary>
	internal static unsafe bool ColumnGetChange(DSColumn* column, Ellis.MIDataKey* key, uint* ordinal, Ellis.eTransactionType* transactionType) {
		return false;
	}

	internal static unsafe bool ColumnSetValue(DSColumn* column, Ellis.MIDataKey* key, Ellis.AllType* value, int flags) {
		return false;
	}

	internal static unsafe bool ColumnWriteRaw(DSColumn* column, Ellis.MIDataKey* key, int length, sbyte* buffer) {
		return false;
	}

	internal static unsafe void ColumnReadRaw(DSColumn* column, sbyte* buffer, uint* length, byte* isNull) {
	}

	internal static unsafe bool ColumnDeleteKey(DSColumn* column, Ellis.MIDataKey* key) {
		return false;
	}

	/// <summary>
	/// Transaction column setters forward to the flat-file setters through a cast, which needs
	/// TransactionFlatFileColumn to begin with FlatFileColumn's layout.
	/// </summary>
	internal static unsafe bool TransactionColumnSetType(TransactionFlatFileColumn* column, Ellis.ALLTYPE_TYPE type) {
		return FlatFileColumnSetType((FlatFileColumn*)column, type);
	}

	internal static unsafe bool TransactionColumnSetWidth(TransactionFlatFileColumn* column, ulong width) {
		return FlatFileColumnSetWidth((FlatFileColumn*)column, width);
	}

	internal static unsafe bool TransactionColumnSetIndexName(TransactionFlatFileColumn* column, std.wstring* indexName) {
		return FlatFileColumnSetIndexName((FlatFileColumn*)column, indexName);
	}

	/// <summary>
	/// Only the low two bits of accessMode are used: 2 maps to ReadWrite and 0, 1 or 3 to Read. For
	/// example 6 masks to 2 and opens ReadWrite, while 7 masks to 3 and opens Read.
	/// </summary>
	internal static unsafe Ellis.eOpenMode ToOpenMode(DSDataset* dataset, Ellis.EMIAccessMode accessMode) {
		int mode = (int)accessMode & 3;
		if (mode == 2) {
			return Ellis.eOpenMode.ReadWrite;
		}
		return Ellis.eOpenMode.Read;
	}

	/// <summary>
	/// Row and deleted-row counts are always zero.
	/// </summary>
	internal static unsafe ulong DSRowCount(DSDataset* dataset) {
		return 0ul;
	}

	internal static unsafe ulong DSDeletedRowCount(DSDataset* dataset) {
		return 0ul;
	}

	/// <summary>
	/// ISAM closes go through DSCursorClose, so they both mark the accessor closed and clear its
	/// dataset.
	/// </summary>
	internal static unsafe void IsamRecordSetClose(DSISAMSequentialRecordSet* recordSet) {
		DSCursorClose((DSCursor*)recordSet);
	}

	internal static unsafe void IsamRecordSelectorClose(DSISAMRecordSelector* selector) {
		DSCursorClose((DSCursor*)selector);
	}

	/// <summary>
	/// The ISAM index cursor reports forward, unique and non-aggregating, refuses filters, and
	/// gives no columns or values.
	/// </summary>
	internal static unsafe bool IsamIndexIsForward(DSISAMDefaultIndexCursor* cursor) {
		return true;
	}

	internal static unsafe bool IsamIndexSetFilter(DSISAMDefaultIndexCursor* cursor, DAIndexFilter* filter) {
		return false;
	}

	internal static unsafe bool IsamIndexIsUnique(DSISAMDefaultIndexCursor* cursor) {
		return true;
	}

	internal static unsafe bool IsamIndexIsAggregating(DSISAMDefaultIndexCursor* cursor) {
		return false;
	}

	internal static unsafe std.ColumnVector* IsamIndexColumns(DSISAMDefaultIndexCursor* cursor) {
		return null;
	}

	internal static unsafe Ellis.AllType* IsamIndexGetValue(DSISAMDefaultIndexCursor* cursor, uint ordinal) {
		return null;
	}

	internal static unsafe bool IsamIndexGetValueInto(DSISAMDefaultIndexCursor* cursor, uint ordinal, Ellis.AllType* value) {
		return false;
	}

	/// <summary>
	/// Maps one hexadecimal character to its value 0 to 15 in either letter case; for example 'b'
	/// gives 'b' - 'a' + 10 = 11. Any other character, such as 'g', also yields 0, the same result
	/// as '0'. The serializer is not read.
	/// </summary>
	internal static unsafe byte HexDigitValue(Ellis.DADatasetSerializer* serializer, char digit) {
		if (digit >= '0' && digit <= '9') {
			return (byte)(digit - '0');
		}
		if (digit >= 'A' && digit <= 'F') {
			return (byte)(digit - 'A' + 10);
		}
		if (digit >= 'a' && digit <= 'f') {
			return (byte)(digit - 'a' + 10);
		}
		return 0;
	}

	/// <summary>
	/// The DP index cursor answers like the ISAM one: no filter, unique, non-aggregating, and no
	/// columns or values.
	/// </summary>
	internal static unsafe bool DPIndexSetFilter(DPDefaultIndexCursor* cursor, DAIndexFilter* filter) {
		return false;
	}

	internal static unsafe bool DPIndexIsUnique(DPDefaultIndexCursor* cursor) {
		return true;
	}

	internal static unsafe bool DPIndexIsAggregating(DPDefaultIndexCursor* cursor) {
		return false;
	}

	internal static unsafe std.ColumnVector* DPIndexColumns(DPDefaultIndexCursor* cursor) {
		return null;
	}

	internal static unsafe Ellis.AllType* DPIndexGetValue(DPDefaultIndexCursor* cursor, uint ordinal) {
		return null;
	}

	internal static unsafe bool DPIndexGetValueInto(DPDefaultIndexCursor* cursor, uint ordinal, Ellis.AllType* value) {
		return false;
	}

	/// <summary>
	/// Accessor metadata and value queries fail or return null, and leave their out arguments
	/// unwritten.
	/// </summary>
	internal static unsafe bool AccessorGetColumnInfo(DPAccessor* accessor, uint ordinal, Ellis.MIColumnInfo** columnInfo) {
		return false;
	}

	internal static unsafe bool AccessorGetValue(DPAccessor* accessor, uint ordinal, Ellis.AllType* value) {
		return false;
	}

	internal static unsafe Ellis.MITable* AccessorTable(DPAccessor* accessor) {
		return null;
	}

	internal static unsafe Ellis.MIOrderBy* AccessorOrderBy(DPAccessor* accessor) {
		return null;
	}

	internal static unsafe uint* AccessorGroupBy(DPAccessor* accessor) {
		return null;
	}

	/// <summary>
	/// Both key-filling overloads fail and leave destinationKey unwritten.
	/// </summary>
	internal static unsafe bool IndexManagerFillKey(DADatasetIndexManager* manager, Ellis.MIDataKey* destinationKey, DAIndexResource* indexResource, DAIndexKey* indexKey) {
		return false;
	}

	internal static unsafe bool IndexManagerFillKey(DADatasetIndexManager* manager, Ellis.MIDataKey* destinationKey, Ellis.DBLSearch* layerSearch, uint id) {
		return false;
	}

	/// <summary>
	/// The manager is not read; the answer depends only on the expression text.
	/// </summary>
	internal static unsafe bool IndexManagerIsSimpleKey(DADatasetIndexManager* manager, Ellis.ExprPacket* expr) {
		return IsExprSimpleMIKey(expr);
	}

	/// <summary>
	/// Does nothing, so ownership of orderBy stays with the caller.
	/// </summary>
	internal static unsafe void OrderByRelease(Ellis.MIOrderBy* orderBy) {
	}

	internal static unsafe Ellis.MITable* CommonCursorTable(DADatasetCommonCursor* cursor) {
		return null;
	}

	internal static unsafe bool CommonCursorGetValue(DADatasetCommonCursor* cursor, uint ordinal, Ellis.AllType* value) {
		return false;
	}

	/// <summary>
	/// DSCursor metadata, value and table queries fail or return null.
	/// </summary>
	internal static unsafe bool DSCursorGetColumnInfo(DSCursor* cursor, uint ordinal, Ellis.MIColumnInfo** columnInfo) {
		return false;
	}

	internal static unsafe bool DSCursorGetValue(DSCursor* cursor, uint ordinal, Ellis.AllType* value) {
		return false;
	}

	internal static unsafe Ellis.MITable* DSCursorTable(DSCursor* cursor) {
		return null;
	}

	/// <summary>
	/// Marks the accessor closed and then clears the cursor's dataset; both steps act on the same
	/// block, because the DSCursor is cast to DPAccessor.
	/// </summary>
	internal static unsafe void DSCursorClose(DSCursor* cursor) {
		CloseAccessor((DPAccessor*)cursor);
		DSCursorRelease(cursor);
	}

	/// <summary>
	/// Always passes and never writes through time.
	/// </summary>
	internal static unsafe bool PermanentIndexGeneratorCheck(DPDatasetPermanentIndexGenerator* generator, long* time) {
		return true;
	}

	/// <summary>
	/// SP datasets answer like DP datasets: transactions and indexes are reported, commit and
	/// rollback fail, and autocommit echoes its argument.
	/// </summary>
	internal static unsafe bool SPSupportsTransactions(SPDataset* dataset) {
		return true;
	}

	internal static unsafe bool SPSupportsIndexes(SPDataset* dataset) {
		return true;
	}

	internal static unsafe bool SPSetAutoCommit(SPDataset* dataset, bool autoCommitOn) {
		return autoCommitOn;
	}

	internal static unsafe bool SPCommit(SPDataset* dataset) {
		return false;
	}

	internal static unsafe bool SPRollback(SPDataset* dataset) {
		return false;
	}

	/// <summary>
	/// Both cursor factories fail without writing to cursor.
	/// </summary>
	internal static unsafe bool SPCreateCursor(SPDataset* dataset, Ellis.MISequentialCursor** cursor, std.AllTypeVector* allTypes, std.ColumnVector* columnList, Ellis.ExprPacket* rowExpr, MIDatasetImpl* repositoryDataset) {
		return false;
	}

	internal static unsafe bool SPCreateKeyCursor(SPDataset* dataset, Ellis.MIKeyCursor** cursor, std.AllTypeVector* allTypes, std.ColumnVector* columnList, MIDatasetImpl* repositoryDataset) {
		return false;
	}

	/// <summary>
	/// No column is ever returned, and SPSetColumn discards what it is given.
	/// </summary>
	internal static unsafe DSColumn* SPGetColumn(SPDataset* dataset) {
		return null;
	}

	internal static unsafe void SPSetColumn(SPDataset* dataset, DSColumn* column) {
	}

	internal static unsafe partial void delete(void* memory, ulong size) {
		NativeMemory.Free(memory);
	}

	/// <summary>
	/// The ulong size is cast to nuint before allocating.
	/// </summary>
	internal static unsafe partial void* @new(ulong size) {
		return NativeMemory.Alloc((nuint)size);
	}

	/// <summary>
	/// The line is the level name, a space, then group and code joined by a colon, as in "Error
	/// 16:90", followed by each non-null argument after a space. Each argument must be
	/// null-terminated, because new string(char*) reads up to the first null character.
	/// </summary>
	internal static unsafe partial void PostError(Ellis.eErrorLevel level, int group, int code, char* arg1, char* arg2) {
		string line = level + " " + group + ":" + code;
		if (arg1 != null) {
			line += " " + new string(arg1);
		}
		if (arg2 != null) {
			line += " " + new string(arg2);
		}
		Console.Error.WriteLine(line);
	}

	/// <summary>
	/// True only for a non-null expression whose trimmed text equals MI_Key ignoring case: " mi_key
	/// " matches, while "MI_Key + 1" or a null Text does not.
	/// </summary>
	internal static unsafe partial bool IsExprSimpleMIKey(Ellis.ExprPacket* expr) {
		return expr != null && expr->Text != null && new string(expr->Text).Trim().Equals("MI_Key", StringComparison.OrdinalIgnoreCase);
	}

	internal static unsafe RasterSearchLayer* ConstructRasterSearchLayer(RasterSearchLayer* layer, Ellis.MIDataset* dataset, Ellis.DAMBRSearch* mbrSearch, Ellis.GeoObject* geoObject) {
		layer->Dataset = dataset;
		layer->MbrSearch = mbrSearch;
		layer->GeoObject = geoObject;
		return layer;
	}

	/// <summary>
	/// Only sets the flag, so closing twice has the same effect as closing once.
	/// </summary>
	internal static unsafe void CloseAccessor(DPAccessor* accessor) {
		accessor->Closed = true;
	}

	internal static unsafe bool IsAccessorOpen(DPAccessor* accessor) {
		return !accessor->Closed;
	}

	/// <summary>
	/// Drops the dataset pointer without releasing what it points to.
	/// </summary>
	internal static unsafe void DSCursorRelease(DSCursor* cursor) {
		cursor->Dataset = null;
	}

	/// <summary>
	/// Stores the row id and always reports success.
	/// </summary>
	internal static unsafe bool SetKeyRow(AdoNetKey* key, int rowId) {
		key->RowId = rowId;
		return true;
	}

	/// <summary>
	/// Takes the managed reader from the GCHandle, copies its current row into a new array, and
	/// keeps that array reachable through a normal GCHandle stored in the key.
	/// </summary>
	internal static unsafe bool SetKeyFromReader(ADONetCommandKey* key, MIAdoDotNetIDataReader* reader) {
		System.Data.IDataReader source = (System.Data.IDataReader)reader->Reader.Target;
		object[] values = new object[source.FieldCount];
		source.GetValues(values);
		// An earlier handle is freed first so that repeated calls do not leave old arrays
		// reachable; the new handle then belongs to the key.
		if (key->Values.IsAllocated) {
			key->Values.Free();
		}
		key->Values = GCHandle.Alloc(values);
		return true;
	}

	/// <summary>
	/// The flat-file setters store their argument and always return true; IndexName keeps the given
	/// pointer rather than a copy of the string.
	/// </summary>
	internal static unsafe bool FlatFileColumnSetType(FlatFileColumn* column, Ellis.ALLTYPE_TYPE type) {
		column->Type = type;
		return true;
	}

	internal static unsafe bool FlatFileColumnSetWidth(FlatFileColumn* column, ulong width) {
		column->Width = width;
		return true;
	}

	internal static unsafe bool FlatFileColumnSetIndexName(FlatFileColumn* column, std.wstring* indexName) {
		column->IndexName = indexName;
		return true;
	}
}
