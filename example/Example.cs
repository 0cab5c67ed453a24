/*
 * Runs one pass through several Module1 calls (image access, search-layer creation, ADO.NET keys
 * and record sets, a flat-file column, hex digits and open modes) and prints each result. Every
 * value is built on the stack and passed by address.
 */
using System.Data;
using System.Runtime.InteropServices;

// Drives Module1 as the rest of the engine would, on a small input of its own, and prints what comes back.
internal static class Example {
	internal static unsafe void Main() {
		ImageDataset image;
		Ellis.DAMBRSearch mbrSearch;
		Ellis.GeoObject geoObject;
		DSSearchLayer* searchLayer = null;
		// The modified time is in Unix seconds, and the tests expect it to be within five seconds
		// of the current clock.
		Console.WriteLine("image modified: " + DateTimeOffset.FromUnixTimeSeconds(Module1.ImageModifiedTime(&image)));
		Console.WriteLine("image read access: " + Module1.ImageBeginAccess(&image, Ellis.BeginAccessType.Read));
		// Write access is refused, and the tests show that the refusal also posts an error message
		// to standard error.
		Console.WriteLine("image write access: " + Module1.ImageBeginAccess(&image, Ellis.BeginAccessType.Write));
		Console.WriteLine("search layer created: " + Module1.ImageCreateSearchLayer(&image, &searchLayer, &mbrSearch, &geoObject));
		// Frees the layer that the creation call above allocated.
		Module1.delete(searchLayer, 40ul);

		DataTable table = new DataTable();
		table.Columns.Add("Id", typeof(int));
		table.Columns.Add("City", typeof(string));
		table.Rows.Add(1, "Paris");
		table.Rows.Add(2, "Lyon");
		IDataReader source = table.CreateDataReader();
		MIAdoDotNetIDataReader reader = new MIAdoDotNetIDataReader { Reader = GCHandle.Alloc(source) };
		ADONetCommandKey key = default;
		// Each Read advances the reader, and the key is taken from the current row, so the loop
		// prints 1, Paris and then 2, Lyon.
		while (source.Read()) {
			bool set = Module1.AdoCommandCursorSetKey(null, (Ellis.MIDataKey*)&key, &reader);
			Console.WriteLine("command cursor key set: " + set + ", to " + string.Join(", ", (object[])key.Values.Target!));
		}
		key.Values.Free();
		reader.Reader.Free();
		AdoNetSequentialRecordSet recordSet = default;
		// A default record set has Closed false, so this prints True here and False after the
		// close.
		Console.WriteLine("record set open: " + Module1.AdoNetRecordSetIsOpen(&recordSet));
		Module1.AdoNetRecordSetClose(&recordSet);
		Console.WriteLine("record set open after close: " + Module1.AdoNetRecordSetIsOpen(&recordSet));

		TransactionFlatFileColumn column = default;
		std.wstring indexName;
		// The && chain stops at the first false, which leaves the later fields unset.
		bool columnSet = Module1.TransactionColumnSetType(&column, (Ellis.ALLTYPE_TYPE)1) && Module1.TransactionColumnSetWidth(&column, 32ul) && Module1.TransactionColumnSetIndexName(&column, &indexName);
		Console.WriteLine("flat-file column set: " + columnSet + ", type " + (int)column.Column.Type + ", width " + column.Column.Width + ", index name kept " + (column.Column.IndexName == &indexName));

		// A non-hex character gives 0, so this prints 7, 15, 12, 0.
		Console.WriteLine("hex 7, F, c, x: " + string.Join(", ", "7Fcx".Select(digit => Module1.HexDigitValue(null, digit))));
		Console.WriteLine("open mode for access 2: " + Module1.ToOpenMode(null, (Ellis.EMIAccessMode)2) + ", for access 1: " + Module1.ToOpenMode(null, (Ellis.EMIAccessMode)1));
	}
}
