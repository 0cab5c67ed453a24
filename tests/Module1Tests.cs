/*
 * Pins down Module1's observable behaviour with xUnit facts, one per area: datasource support,
 * image and ADO.NET dataset descriptions, cursor open state and keys, dataset defaults, columns,
 * open modes, index cursors, hex digits and the index manager. Each fact builds its inputs on the
 * stack and passes them by address, and many pass null where only a fixed answer is expected.
 * Assertions often combine several calls with ||, && or a sum, so one line checks a whole group of
 * results. GCHandles allocated for ADO.NET keys and readers are freed at the end of the fact that
 * uses them.
 */
using System.Data;
using System.Runtime.InteropServices;
using Xunit;
using static Module1;

public unsafe class Module1Tests {
	[Fact]
	public void DatasourceSupport() {
		Assert.True(FlatFileFactorySupported(null));
		Assert.True(MemFactorySupported(null));
		Assert.True(RasterFactorySupported(null));
		Assert.True(WmsFactorySupported(null));
		Assert.True(TileServerFactorySupported(null));
		Assert.False(ExtensibleFactorySupported(null));
		Assert.False(AdoNetFactorySupported(null));
		Assert.True(RasterDatasourceSupported(null));
		Assert.True(AdoNetDatasourceSupported(null));
	}

	[Fact]
	public void ImageDatasetDescription() {
		ImageDataset dataset;
		ImageDataset* image = &dataset;
		// An image dataset describes itself as one raster column: read-only, mappable and raster,
		// with no rows, styles, field list or WMS info.
		Assert.Equal(1u, ImageColumnCount(image));
		Assert.Equal(1u, ImageRasterCount(image));
		Assert.True(ImageIsReadOnly(image));
		Assert.Equal(1, ImageIsMappable(image));
		Assert.Equal(1, ImageIsRaster(image));
		Assert.Equal(0, ImageIsSeamless(image) + ImageIsTemporary(image) + ImageIsView(image));
		Assert.Equal(0ul, ImageRowCount(image) + ImageDeletedRowCount(image));
		Assert.True(ImageFieldList(image) == null && ImageWmsInfo(image) == null);
		Assert.Equal(0u, ImageStyleCount(image));
		// The modified time follows the clock, so a five-second window on either side of now
		// absorbs the delay between the calls.
		Assert.InRange(ImageModifiedTime(image), DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 5);
		Ellis.MITableModify* modify = null;
		// Joining the calls with || makes the assertion fail if any one of them returns true.
		Assert.False(ImageIsModified(image) || ImageCanModify(image, 1, null) || ImageBeginModify(image, &modify, 1, null, null));
		Assert.False(ImageCanPack(image, default) || ImagePack(image, default, null));
		bool locked = false;
		Assert.False(ImageGetLock(image, null, &locked) || ImageSetLock(image, null, true));
	}

	[Fact]
	public void ImageAccessGrantsReadAndRefusesWrite() {
		// Standard error is swapped for a StringWriter to capture what image access posts. It is
		// restored in finally, even when an assertion throws, so later output still goes to the
		// real stream.
		TextWriter error = Console.Error;
		StringWriter posted = new StringWriter();
		Console.SetError(posted);
		try {
			Assert.True(ImageBeginAccess(null, Ellis.BeginAccessType.Read));
			// Read access posts nothing.
			Assert.Equal("", posted.ToString());
			Assert.False(ImageBeginAccess(null, Ellis.BeginAccessType.Write));
			// Trim drops the line ending, so only the message text is compared.
			Assert.Equal("Error 16:90", posted.ToString().Trim());
			// A value outside the enum is refused too; the captured text is not checked again.
			Assert.False(ImageBeginAccess(null, (Ellis.BeginAccessType)2));
		} finally {
			Console.SetError(error);
		}
	}

	[Fact]
	public void ImageCreatesSearchLayer() {
		ImageDataset dataset;
		Ellis.DAMBRSearch mbrSearch;
		Ellis.GeoObject geoObject;
		DSSearchLayer* searchLayer = null;
		Assert.True(ImageCreateSearchLayer(&dataset, &searchLayer, &mbrSearch, &geoObject));
		// The returned layer is a RasterSearchLayer holding exactly the addresses that were passed
		// in.
		RasterSearchLayer* layer = (RasterSearchLayer*)searchLayer;
		Assert.True(layer->Dataset == (Ellis.MIDataset*)&dataset && layer->MbrSearch == &mbrSearch && layer->GeoObject == &geoObject);
		// Frees the layer before the second call. That call passes no out-pointer and must return
		// false.
		delete(layer, 40ul);
		Assert.False(ImageCreateSearchLayer(&dataset, null, &mbrSearch, &geoObject));
	}

	[Fact]
	public void AdoNetDatasetDescription() {
		AdoNetDataset dataset;
		AdoNetDataset* ado = &dataset;
		Assert.Equal(0u, AdoNetIndexCount(ado));
		// An ADO.NET dataset is read-only and has no indexes or rows. It reports none of the
		// mappable, seamless, temporary, raster or view traits.
		Assert.Equal(0ul, AdoNetRowCount(ado) + AdoNetDeletedRowCount(ado));
		Assert.True(AdoNetIsReadOnly(ado));
		Assert.Equal(0, AdoNetIsMappable(ado) + AdoNetIsSeamless(ado) + AdoNetIsTemporary(ado) + AdoNetIsRaster(ado) + AdoNetIsView(ado));
		Assert.False(AdoNetGetOrdinals(ado, null) || AdoNetGetMbr(ado, null, default) || AdoNetGetDataMbr(ado, null, default));
		Ellis.CSYS coordSys;
		// found starts non-null, so the assertion below can show that the failed lookup clears it.
		Ellis.CSYS* found = &coordSys;
		Assert.False(AdoNetTryGetCoordSys(ado, &found));
		Assert.True(found == null && AdoNetCoordSys(ado) == null && AdoNetFieldList(ado) == null);
		Assert.False(AdoNetKeyIsPersistent(null));
		Assert.False(AdoNetKeyListCompare(null, null, null) || AdoNetKeyListGetRange(null, null, null, null));
		Assert.False(AdoNetCommandKeyListCompare(null, null, null) || AdoNetCommandKeyListGetRange(null, null, null, null));
	}

	[Fact]
	public void AdoNetCursorsAreOpenUntilClosed() {
		AdoNetSequentialRecordSet recordSet = default;
		AdoNetCommandSequentialCursor commandCursor = default;
		AdoNetDataTableCursor tableCursor = default;
		// Default-initialized cursors are open because the Closed flag in their accessor starts
		// false.
		Assert.True(AdoNetRecordSetIsOpen(&recordSet) && AdoNetCommandCursorIsOpen(&commandCursor) && AdoNetDataTableCursorIsOpen(&tableCursor));
		AdoNetRecordSetClose(&recordSet);
		AdoNetCommandCursorClose(&commandCursor);
		AdoNetDataTableCursorClose(&tableCursor);
		Assert.False(AdoNetRecordSetIsOpen(&recordSet) || AdoNetCommandCursorIsOpen(&commandCursor) || AdoNetDataTableCursorIsOpen(&tableCursor));
		AdoNetRecordSelector selector = default;
		AdoNetCommandKeyCursor commandKeyCursor = default;
		AdoNetDataTableKeyCursor tableKeyCursor = default;
		AdoNetRecordSelectorClose(&selector);
		AdoNetCommandKeyCursorClose(&commandKeyCursor);
		AdoNetDataTableKeyCursorClose(&tableKeyCursor);
		// Casts each cursor to DPAccessor*, relying on the accessor being its first field.
		Assert.False(IsAccessorOpen((DPAccessor*)&selector) || IsAccessorOpen((DPAccessor*)&commandKeyCursor) || IsAccessorOpen((DPAccessor*)&tableKeyCursor));
	}

	[Fact]
	public void AdoNetCursorsSetKeys() {
		AdoNetKey key = default;
		// The row number passed in is copied into the key, and a null key makes the call return
		// false.
		Assert.True(AdoNetCursorSetKey(null, (Ellis.MIDataKey*)&key, 7));
		Assert.Equal(7, key.RowId);
		Assert.False(AdoNetCursorSetKey(null, null, 7));

		DataTable table = new DataTable();
		table.Columns.Add("Id", typeof(int));
		table.Columns.Add("Name", typeof(string));
		table.Rows.Add(1, "first");
		table.Rows.Add(2, "second");
		IDataReader source = table.CreateDataReader();
		MIAdoDotNetIDataReader reader = new MIAdoDotNetIDataReader { Reader = GCHandle.Alloc(source) };
		ADONetCommandKey commandKey = default;
		// Two reads leave the reader on the second row, so the key holds 2 and second.
		source.Read();
		source.Read();
		Assert.True(AdoCommandCursorSetKey(null, (Ellis.MIDataKey*)&commandKey, &reader));
		Assert.Equal(new object[] { 2, "second" }, (object[])commandKey.Values.Target!);
		Assert.False(AdoCommandCursorSetKey(null, null, &reader));
		// A GCHandle is released only by Free, so both handles are freed here.
		commandKey.Values.Free();
		reader.Reader.Free();
	}

	[Fact]
	public void DatasetDefaults() {
		MIDatasetImpl dataset;
		MIDatasetImpl* impl = &dataset;
		Assert.Equal(Ellis.EMIObjectType.Dataset, DatasetObjectType(impl));
		// The base dataset reports its type as Dataset and refuses packing, views, cursors and
		// expressions.
		Assert.False(DatasetPack(impl, default) || DatasetCreateView(impl, null, null, null) || DatasetCreateCursor(impl, null, null, null, null, null, null) || DatasetSupportsExpression(impl, null));
		Assert.True(DatasetGetColumn(impl) == null && DatasetLanguageSupport(impl) == null);
	}

	[Fact]
	public void DPAndSPDatasets() {
		DPDataset dp;
		DPDataset* dataset = &dp;
		Assert.True(DPSupportsTransactions(dataset) && DPSupportsIndexes(dataset));
		// Auto-commit can be switched on but not off. Commit, rollback and the modified check all
		// answer false.
		Assert.True(DPSetAutoCommit(dataset, true));
		Assert.False(DPSetAutoCommit(dataset, false) || DPCommit(dataset) || DPRollback(dataset) || DPIsModified(dataset));
		// Each overload of the index-key and index-info creators returns null.
		Assert.True(DPCreateIndexKey(dataset, default, 4ul) == null && DPCreateIndexKey(dataset, null, null, null) == null);
		Assert.True(DPCreateIndexInfo(dataset, null, default, 4ul, true) == null && DPCreateIndexInfo(dataset, null, null, null, null, true) == null && DPCreateNamedIndexInfo(dataset, null, null, default, 4ul, true) == null);
		Assert.False(DPCreateIndexInfo(dataset, 0u, true) || DPDropIndex(dataset, 0u) || DPGetIndexInfo(dataset, null, 0u, true));
		Assert.False(DPGetColumnInfo(dataset, 0u, null) || DPGetColumnInfo(dataset, null, null) || DPGetColumnExpr(dataset, 0u, null) || DPGetColumnExpr(dataset, (char*)null, null));
		Assert.False(DPGetLayer(dataset, null, null));
		SPDataset sp;
		Assert.True(SPSupportsTransactions(&sp) && SPSupportsIndexes(&sp) && SPSetAutoCommit(&sp, true));
		Assert.False(SPSetAutoCommit(&sp, false) || SPCommit(&sp) || SPRollback(&sp));
		Assert.False(SPCreateCursor(&sp, null, null, null, null, null) || SPCreateKeyCursor(&sp, null, null, null, null));
		Assert.True(SPGetColumn(&sp) == null);
	}

	[Fact]
	public void Columns() {
		DSColumn dsColumn;
		DSColumn* column = &dsColumn;
		// Setting width 9 has no visible effect: the getters, width included, still sum to 0.
		ColumnSetWidth(column, 9);
		Assert.Equal(0, ColumnGetWidth(column) + ColumnGetDecimals(column) + ColumnGetOffset(column) + ColumnGetFlags(column) + ColumnGetIndexOrdinal(column) + ColumnGetPrecision(column));
		Assert.True(ColumnGetKeyCursor(column) == null && ColumnGetCachedValue(column, 0) == null);
		Assert.False(ColumnGetChange(column, null, null, null) || ColumnSetValue(column, null, null, 0) || ColumnWriteRaw(column, null, 0, null) || ColumnDeleteKey(column, null));

		TransactionFlatFileColumn transaction = default;
		std.wstring indexName;
		// The transaction column records the type, the width and the index-name address, and each
		// setter reports success.
		Assert.True(TransactionColumnSetType(&transaction, (Ellis.ALLTYPE_TYPE)3));
		Assert.True(TransactionColumnSetWidth(&transaction, 12ul));
		Assert.True(TransactionColumnSetIndexName(&transaction, &indexName));
		Assert.Equal((Ellis.ALLTYPE_TYPE)3, transaction.Column.Type);
		Assert.Equal(12ul, transaction.Column.Width);
		Assert.True(transaction.Column.IndexName == &indexName);
	}

	[Fact]
	public void DSDatasetsAndIsamCursors() {
		// Access modes 2 and 6 map to ReadWrite; 3 and 1 map to Read.
		Assert.Equal(Ellis.eOpenMode.ReadWrite, ToOpenMode(null, (Ellis.EMIAccessMode)2));
		Assert.Equal(Ellis.eOpenMode.ReadWrite, ToOpenMode(null, (Ellis.EMIAccessMode)6));
		Assert.Equal(Ellis.eOpenMode.Read, ToOpenMode(null, (Ellis.EMIAccessMode)3));
		Assert.Equal(Ellis.eOpenMode.Read, ToOpenMode(null, (Ellis.EMIAccessMode)1));
		Assert.Equal(0ul, DSRowCount(null) + DSDeletedRowCount(null));

		DSDataset dataset;
		DSISAMSequentialRecordSet recordSet = default;
		DSISAMRecordSelector selector = default;
		// The datasets are attached first, so the test can see the close calls clear them back to
		// null as well as mark the accessors closed.
		recordSet.Cursor.Dataset = &dataset;
		selector.Cursor.Dataset = &dataset;
		IsamRecordSetClose(&recordSet);
		IsamRecordSelectorClose(&selector);
		Assert.False(IsAccessorOpen((DPAccessor*)&recordSet) || IsAccessorOpen((DPAccessor*)&selector));
		Assert.True(recordSet.Cursor.Dataset == null && selector.Cursor.Dataset == null);
	}

	[Fact]
	public void IndexCursorsAndAccessors() {
		// With null inputs the ISAM index reports unique and forward, and the DP index reports
		// unique. The remaining queries below return false or null.
		Assert.True(IsamIndexIsUnique(null) && IsamIndexIsForward(null) && DPIndexIsUnique(null));
		Assert.False(IsamIndexIsAggregating(null) || IsamIndexSetFilter(null, null) || IsamIndexGetValueInto(null, 0u, null));
		Assert.False(DPIndexIsAggregating(null) || DPIndexSetFilter(null, null) || DPIndexGetValueInto(null, 0u, null));
		Assert.True(IsamIndexColumns(null) == null && IsamIndexGetValue(null, 0u) == null && DPIndexColumns(null) == null && DPIndexGetValue(null, 0u) == null);
		Assert.False(AccessorGetColumnInfo(null, 0u, null) || AccessorGetValue(null, 0u, null) || CommonCursorGetValue(null, 0u, null));
		Assert.False(DSCursorGetColumnInfo(null, 0u, null) || DSCursorGetValue(null, 0u, null));
		Assert.True(AccessorTable(null) == null && AccessorOrderBy(null) == null && AccessorGroupBy(null) == null);
		Assert.True(CommonCursorTable(null) == null && DSCursorTable(null) == null);
	}

	[Fact]
	public void HexDigitValues() {
		// Digits and both letter cases map to their values: 0, 9, 10, 15, 10, 15.
		Assert.Equal(new byte[] { 0, 9, 10, 15, 10, 15 }, "09AFaf".Select(digit => HexDigitValue(null, digit)));
		// The characters just outside each range (G, /, g and :) all give 0.
		Assert.Equal(new byte[] { 0, 0, 0, 0 }, "G/g:".Select(digit => HexDigitValue(null, digit)));
	}

	[Fact]
	public void IndexManager() {
		// fixed pins both strings, so the char pointers stored in the packets stay valid during
		// the calls.
		fixed (char* key = " mi_key ", other = "MI_Key + 1") {
			Ellis.ExprPacket simple = new Ellis.ExprPacket { Text = key };
			Ellis.ExprPacket complex = new Ellis.ExprPacket { Text = other };
			// A lone key name padded with spaces counts as simple, but an expression with an
			// operator does not.
			Assert.True(IndexManagerIsSimpleKey(null, &simple));
			Assert.False(IndexManagerIsSimpleKey(null, &complex));
		}
		// Both FillKey overloads return false for null arguments, while the permanent index check
		// passes.
		Assert.False(IndexManagerFillKey(null, null, (DAIndexResource*)null, null) || IndexManagerFillKey(null, null, (Ellis.DBLSearch*)null, 0u));
		Assert.True(PermanentIndexGeneratorCheck(null, null));
	}
}
