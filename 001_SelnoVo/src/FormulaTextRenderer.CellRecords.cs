/*
 * Gathers what a formula refers to: single cells, rectangular areas, 3D references over a span of
 * sheets, defined names, and areas that cover entire rows or columns. Each task comes in two
 * forms. One walks a ChildList of parsed records, and the other decodes records with Record2.bdyg
 * straight from a byte array whose first two bytes hold the token length. Both forms share the
 * same case logic and differ only in how the next record is obtained. The byte forms use
 * GetFormulaEnd for the token end and AdvanceOffset to step forward, and they read MemArea extra
 * data from the bytes after that end by recursing into CollectCellsFromBytes.
 */
using System;

internal partial class FormulaTextRenderer {
	/// <summary>
	/// Fills four out collections in one pass: names with defined-name indexes, cells with
	/// referenced cells, and rows and columns with whole rows or columns referenced by areas that
	/// span a full axis. Plain and 3D areas are first gathered into lists through AddUnique and
	/// only expanded to cells after every record has been seen. Only records whose byxw is Operand
	/// or Reference are considered; every other record is skipped.
	/// </summary>
	public static void ParseCellRecords(ChildList records, Workbook workbook, Worksheet sheet, out CellCollection cells, out IndexSet names, out SortableList rows, out DasList columns) {
		cells = new CellCollection();
		names = new IndexSet();
		rows = new SortableList();
		columns = new DasList();
		DcwList areas = new DcwList();
		DcxList areas3D = new DcxList();
		for(int index = 0; index < records.Count; index++) {
			Record2 record = records[index];
			if((record.byxw != RecordId.Operand) && (record.byxw != RecordId.Reference)) {
				continue;
			}
			// Each kind comes in three RecordType2 variants (plain, V and A), and all three are
			// handled alike in every case below.
			switch(record.bdyf) {
				case RecordType2.Name: 
				case RecordType2.NameV: 
				case RecordType2.NameA: {
						ushort nameIndex = ((CellRefRecord)(record)).byzt;
						// A name index is kept only if it is below bwlr.bwvy, the bwlr entry has a
						// non-null bvzy, and names.axvd returns a negative value for it.
						// Out-of-range or empty entries are dropped, and an index that axvd
						// already finds is not added again.
						if(((nameIndex < workbook.bwlr.bwvy) && (workbook.bwlr[((int)(nameIndex))].bvzy != null)) && (names.axvd(nameIndex) < 0)) {
							names.Add(nameIndex);
						}
						break;
					}
				case RecordType2.Ref: 
				case RecordType2.RefV: 
				case RecordType2.RefA: {
						CellPosRecord cellPos = ((CellPosRecord)(record));
						int row = ((int)(cellPos.byyf));
						int column = ((int)(cellPos.byyg));
						// Negative or out-of-range coordinates are dropped before the sheet
						// indexer sees them. The limits are the counts of the sheet's bwmy.avmj
						// and bwmz.ausb lists.
						if((((row < 0) || (column < 0)) || (row >= sheet.bwmy.avmj.Count)) || (column >= sheet.bwmz.ausb.Count)) {
							break;
						}
						cells.axrj(sheet[row, column]);
						break;
					}
				case RecordType2.Area: 
				case RecordType2.AreaV: 
				case RecordType2.AreaA: {
						AreaRecord area = ((AreaRecord)(record));
						// An area whose rows run from 0 to 65535 is treated as a set of whole
						// columns: each column byxz..byya is added to columns instead of expanding
						// the area to cells. For example, rows 0..65535 with columns 2..4 add
						// three column objects.
						if(area.byxx == 0 && area.byxy == 65535) {
							for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
								columns.AddUnique(sheet.bwmz[column]);
							}
						}
						// Likewise, an area whose columns run from 0 to 256 is recorded as whole
						// rows byxx..byxy. An area that meets both tests lands in both rows and
						// columns.
						if(area.byxz == 0 && area.byya == 256) {
							for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
								rows.AddIfAbsent(sheet.bwmy[row]);
							}
						}
						// Whole-row or whole-column areas stop here, so they are never expanded
						// cell by cell. All other areas are queued in areas and expanded after the
						// loop.
						if(((area.byxx == 0) && (area.byxy == 65535)) || ((area.byxz == 0) && (area.byya == 256))) {
							break;
						}
						areas.AddUnique(new CellArea(((int)(area.byxx)), ((int)(area.byxy)), ((int)(area.byxz)), ((int)(area.byya))));
						break;
					}
				case RecordType2.NameX: 
				case RecordType2.NameXV: 
				case RecordType2.NameXA: {
						// NameX references are followed only when the awci entry reached through
						// awcj.bbfa for byzu is Internal; names in any other kind of entry are
						// ignored. The same index rules as in the Name case then apply to byzv.
						if((workbook.awci[workbook.awcj.bbfa(((ExternSheetRecord2)(record)).byzu)].bylj != ExternalKind.Internal) ) {
							break;
						}
						ushort nameIndex = ((ExternSheetRecord2)(record)).byzv;
						if(((nameIndex < workbook.bwlr.bwvy) && (workbook.bwlr[((int)(nameIndex))].bvzy != null)) && (names.axvd(nameIndex) < 0)) {
							names.Add(nameIndex);
						}
						break;
					}
				case RecordType2.Ref3D: 
				case RecordType2.Ref3DV: 
				case RecordType2.Ref3DA: {
						Ref3DRecord reference = ((Ref3DRecord)(record));
						int row = ((int)(reference.byyf));
						int column = ((int)(reference.byyg));
						// The reference is resolved through the sheet's awiv: bbfa maps bzah to an
						// awci entry, which must be Internal, and bbfb..bbfd give the inclusive
						// range of sheet indexes the reference spans.
						int externIndex = sheet.awiv.awcj.bbfa(reference.bzah);
						if(sheet.awiv.awci[externIndex].bylj != ExternalKind.Internal ) {
							break;
						}
						for(int sheetIndex = sheet.awiv.awcj.bbfb(reference.bzah); sheetIndex <= sheet.awiv.awcj.bbfd(reference.bzah); sheetIndex++) {
							// The same row and column is taken on each sheet in the span, and
							// bounds are checked one sheet at a time. For a span of sheets 1..3
							// where index 3 is not below bwkw.bwnv, the reference still yields
							// cells from sheets 1 and 2.
							if((((((sheetIndex < sheet.awiv.bwkw.bwnv) && (row >= 0)) && (column >= 0)) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) ) {
								cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
							}
						}
						break;
					}
				case RecordType2.Area3D: 
				case RecordType2.Area3DV: 
				case RecordType2.Area3DA: {
						AreaRef3DRecord area = ((AreaRef3DRecord)(record));
						int externIndex = workbook.awcj.bbfa(area.byys);
						if(workbook.awci[externIndex].bylj != ExternalKind.Internal ) {
							break;
						}
						// For whole-column 3D areas, the columns of every sheet in bbfb..bbfd are
						// collected. The sheetIndex check sits inside the column loop, so a sheet
						// beyond bwnv contributes nothing but does not end the loop.
						if(area.byxx == 0 && area.byxy == 65535) {
							for(int sheetIndex = workbook.awcj.bbfb(area.byys); sheetIndex <= workbook.awcj.bbfd(area.byys); sheetIndex++) {
								for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
									if(sheetIndex < workbook.bwkw.bwnv) {
										columns.AddUnique(workbook.bwkw[sheetIndex].bwmz[column]);
									}
								}
							}
						}
						if(area.byxz == 0 && area.byya == 256) {
							for(int sheetIndex = workbook.awcj.bbfb(area.byys); sheetIndex <= workbook.awcj.bbfd(area.byys); sheetIndex++) {
								for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
									if(sheetIndex < workbook.bwkw.bwnv) {
										rows.AddIfAbsent(workbook.bwkw[sheetIndex].bwmy[row]);
									}
								}
							}
						}
						// Only areas that are neither whole-column nor whole-row are queued as
						// CellArea3D, carrying the first and last sheet index along with the row
						// and column bounds.
						if(((area.byxx != 0) || (area.byxy != 65535)) && ((area.byxz != 0) || (area.byya != 256))) {
							areas3D.AddUnique(new CellArea3D(workbook.awcj.bbfb(area.byys), workbook.awcj.bbfd(area.byys), ((int)(area.byxx)), ((int)(area.byxy)), ((int)(area.byxz)), ((int)(area.byya))));
						}
						break;
					}
			}
		}
		// Deferred expansion of plain areas tries every row in bwoe..bwof and every column in
		// bwog..bwoh and skips cells beyond the sheet's row or column count. An area of rows 0..9
		// on a sheet with 5 rows yields only rows 0..4.
		for(int areaIndex = 0; areaIndex < areas.Count; areaIndex++) {
			for(int row = areas[areaIndex].bwoe; row <= areas[areaIndex].bwof; row++) {
				for(int column = areas[areaIndex].bwog; column <= areas[areaIndex].bwoh; column++) {
					if((row < sheet.bwmy.avmj.Count) && (column < sheet.bwmz.ausb.Count)) {
						cells.axrj(sheet[row, column]);
					}
				}
			}
		}
		// Deferred expansion of 3D areas walks sheet, then row, then column, and checks each
		// sheet's own bounds, since the sheets in a span can differ in size.
		for(int areaIndex = 0; areaIndex < areas3D.Count; areaIndex++) {
			for(int sheetIndex = areas3D[areaIndex].awpt; sheetIndex <= areas3D[areaIndex].awpu; sheetIndex++) {
				for(int row = areas3D[areaIndex].awpv.bwoe; row <= areas3D[areaIndex].awpv.bwof; row++) {
					for(int column = areas3D[areaIndex].awpv.bwog; column <= areas3D[areaIndex].awpv.bwoh; column++) {
						if(((sheetIndex < sheet.awiv.bwkw.bwnv) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) {
							cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Produces the same outputs as ParseCellRecords, but decodes records from data starting at
	/// offset 2, after the two-byte length. It also follows MemArea tokens: their extra bytes are
	/// read from the region after end and scanned recursively for cells.
	/// </summary>
	public static void ParseCellRecordsFromBytes(byte[] data, Workbook workbook, Worksheet sheet, out CellCollection cells, out IndexSet names, out SortableList rows, out DasList columns) {
		cells = new CellCollection();
		names = new IndexSet();
		rows = new SortableList();
		columns = new DasList();
		ushort offset = ((ushort)(2));
		ushort end = FormulaTextRenderer.GetFormulaEnd(data, offset);
		// extraOffset starts at the end of the token stream and moves forward by each MemArea's
		// length. MemArea tokens must therefore be met in the same order as their blocks are
		// stored.
		ushort extraOffset = end;
		DcwList areas = new DcwList();
		DcxList areas3D = new DcxList();
		while(offset < end) {
			Record2 record = Record2.bdyg(data, offset);
			if((record.byxw == RecordId.Operand) || (record.byxw == RecordId.Reference)) {
				switch(record.bdyf) {
					case RecordType2.Name: 
					case RecordType2.NameV: 
					case RecordType2.NameA: {
							ushort nameIndex = ((CellRefRecord)(record)).byzt;
							if(((nameIndex < workbook.bwlr.bwvy) && (workbook.bwlr[((int)(nameIndex))].bvzy != null)) && (names.axvd(nameIndex) < 0)) {
								names.Add(nameIndex);
							}
							break;
						}
					case RecordType2.Ref: 
					case RecordType2.RefV: 
					case RecordType2.RefA: {
							CellPosRecord cellPos = ((CellPosRecord)(record));
							int row = ((int)(cellPos.byyf));
							int column = ((int)(cellPos.byyg));
							if((((row < 0) || (column < 0)) || (row >= sheet.bwmy.avmj.Count)) || (column >= sheet.bwmz.ausb.Count)) {
								break;
							}
							cells.axrj(sheet[row, column]);
							break;
						}
					case RecordType2.Area: 
					case RecordType2.AreaV: 
					case RecordType2.AreaA: {
							AreaRecord area = ((AreaRecord)(record));
							if(area.byxx == 0 && area.byxy == 65535) {
								for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
									columns.AddUnique(sheet.bwmz[column]);
								}
							}
							if(area.byxz == 0 && area.byya == 256) {
								for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
									rows.AddIfAbsent(sheet.bwmy[row]);
								}
							}
							if(((area.byxx == 0) && (area.byxy == 65535)) || ((area.byxz == 0) && (area.byya == 256))) {
								break;
							}
							areas.AddUnique(new CellArea(((int)(area.byxx)), ((int)(area.byxy)), ((int)(area.byxz)), ((int)(area.byya))));
							break;
						}
					case RecordType2.MemArea: 
					case RecordType2.MemAreaV: 
					case RecordType2.MemAreaA: {
							OffsetTextToken memArea = ((OffsetTextToken)(record));
							// The token gets the start of its extra block before the bounds test,
							// so byzo is set even when the block is then rejected.
							memArea.byzo = extraOffset;
							ushort length = memArea.byzp;
							// A block that would run past the data, or past 65535, is skipped.
							// Example: with 40 bytes of data, end 30 and a length of 8, bytes
							// 30..37 are copied and extraOffset moves to 38; a following length of
							// 4 would reach 42 and be skipped.
							if(extraOffset + length > Math.Min(data.Length, ushort.MaxValue)) {
								break;
							}
							byte[] extra = new byte[((int)(length))];
							Array.Copy(data, ((int)(extraOffset)), extra, 0, ((int)(length)));
							extraOffset += length;
							// The copied block is parsed as a formula of its own, so its first two
							// bytes are read as its length. Only cells come back from it; names,
							// rows and columns inside it are not collected.
							cells.axrl(FormulaTextRenderer.CollectCellsFromBytes(extra, sheet));
							break;
						}
					case RecordType2.NameX: 
					case RecordType2.NameXV: 
					case RecordType2.NameXA: {
							if((workbook.awci[workbook.awcj.bbfa(((ExternSheetRecord2)(record)).byzu)].bylj != ExternalKind.Internal) ) {
								break;
							}
							ushort nameIndex = ((ExternSheetRecord2)(record)).byzv;
							if(((nameIndex < workbook.bwlr.bwvy) && (workbook.bwlr[((int)(nameIndex))].bvzy != null)) && (names.axvd(nameIndex) < 0)) {
								names.Add(nameIndex);
							}
							break;
						}
					case RecordType2.Ref3D: 
					case RecordType2.Ref3DV: 
					case RecordType2.Ref3DA: {
							Ref3DRecord reference = ((Ref3DRecord)(record));
							int row = ((int)(reference.byyf));
							int column = ((int)(reference.byyg));
							int externIndex = sheet.awiv.awcj.bbfa(reference.bzah);
							if(sheet.awiv.awci[externIndex].bylj != ExternalKind.Internal ) {
								break;
							}
							for(int sheetIndex = sheet.awiv.awcj.bbfb(reference.bzah); sheetIndex <= sheet.awiv.awcj.bbfd(reference.bzah); sheetIndex++) {
								if((((((sheetIndex < sheet.awiv.bwkw.bwnv) && (row >= 0)) && (column >= 0)) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) ) {
									cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
								}
							}
							break;
						}
					case RecordType2.Area3D: 
					case RecordType2.Area3DV: 
					case RecordType2.Area3DA: {
							AreaRef3DRecord area = ((AreaRef3DRecord)(record));
							int externIndex = workbook.awcj.bbfa(area.byys);
							if(workbook.awci[externIndex].bylj != ExternalKind.Internal ) {
								break;
							}
							if(area.byxx == 0 && area.byxy == 65535) {
								for(int sheetIndex = workbook.awcj.bbfb(area.byys); sheetIndex <= workbook.awcj.bbfd(area.byys); sheetIndex++) {
									for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
										if(sheetIndex < workbook.bwkw.bwnv) {
											columns.AddUnique(workbook.bwkw[sheetIndex].bwmz[column]);
										}
									}
								}
							}
							if(area.byxz == 0 && area.byya == 256) {
								for(int sheetIndex = workbook.awcj.bbfb(area.byys); sheetIndex <= workbook.awcj.bbfd(area.byys); sheetIndex++) {
									for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
										if(sheetIndex < workbook.bwkw.bwnv) {
											rows.AddIfAbsent(workbook.bwkw[sheetIndex].bwmy[row]);
										}
									}
								}
							}
							if(((area.byxx != 0) || (area.byxy != 65535)) && ((area.byxz != 0) || (area.byya != 256))) {
								areas3D.AddUnique(new CellArea3D(workbook.awcj.bbfb(area.byys), workbook.awcj.bbfd(area.byys), ((int)(area.byxx)), ((int)(area.byxy)), ((int)(area.byxz)), ((int)(area.byya))));
							}
							break;
						}
				}
			}
			// Stepping stops when the record's byxu size would not move the offset forward or
			// would pass end. This ends the loop on a zero size or a truncated stream instead of
			// repeating a record or reading beyond the tokens.
			if(!FormulaTextRenderer.AdvanceOffset(ref offset, record.byxu, end)) {
				break;
			}
		}
		// Queued areas are expanded exactly as in ParseCellRecords, once the whole stream has been
		// read.
		for(int areaIndex = 0; areaIndex < areas.Count; areaIndex++) {
			for(int row = areas[areaIndex].bwoe; row <= areas[areaIndex].bwof; row++) {
				for(int column = areas[areaIndex].bwog; column <= areas[areaIndex].bwoh; column++) {
					if((row < sheet.bwmy.avmj.Count) && (column < sheet.bwmz.ausb.Count)) {
						cells.axrj(sheet[row, column]);
					}
				}
			}
		}
		for(int areaIndex = 0; areaIndex < areas3D.Count; areaIndex++) {
			for(int sheetIndex = areas3D[areaIndex].awpt; sheetIndex <= areas3D[areaIndex].awpu; sheetIndex++) {
				for(int row = areas3D[areaIndex].awpv.bwoe; row <= areas3D[areaIndex].awpv.bwof; row++) {
					for(int column = areas3D[areaIndex].awpv.bwog; column <= areas3D[areaIndex].awpv.bwoh; column++) {
						if(((sheetIndex < sheet.awiv.bwkw.bwnv) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) {
							cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns only the cells a record list points at, without names, rows or columns. Areas are
	/// expanded as each record is seen rather than queued. Any area spanning rows 0..65535 or
	/// columns 0..256 is ignored entirely instead of being recorded as whole rows or columns.
	/// </summary>
	public static CellCollection CollectCellsInRanges(ChildList records, Worksheet sheet) {
		CellCollection cells = new CellCollection();
		for(int index = 0; index < records.Count; index++) {
			Record2 record = records[index];
			if((record.byxw != RecordId.Operand) && (record.byxw != RecordId.Reference)) {
				continue;
			}
			switch(record.bdyf) {
				case RecordType2.Ref: 
				case RecordType2.RefV: 
				case RecordType2.RefA: {
						CellPosRecord cellPos = ((CellPosRecord)(record));
						int row = ((int)(cellPos.byyf));
						int column = ((int)(cellPos.byyg));
						if((((row < 0) || (column < 0)) || (row >= sheet.bwmy.avmj.Count)) || (column >= sheet.bwmz.ausb.Count)) {
							break;
						}
						cells.axrj(sheet[row, column]);
						break;
					}
				case RecordType2.Area: 
				case RecordType2.AreaV: 
				case RecordType2.AreaA: {
						AreaRecord area = ((AreaRecord)(record));
						if(((area.byxx == 0) && (area.byxy == 65535)) || ((area.byxz == 0) && (area.byya == 256))) {
							break;
						}
						for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
							for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
								if((row < sheet.bwmy.avmj.Count) && (column < sheet.bwmz.ausb.Count)) {
									cells.axrj(sheet[row, column]);
								}
							}
						}
						break;
					}
				case RecordType2.Ref3D: 
				case RecordType2.Ref3DV: 
				case RecordType2.Ref3DA: {
						Ref3DRecord reference = ((Ref3DRecord)(record));
						int row = ((int)(reference.byyf));
						int column = ((int)(reference.byyg));
						int externIndex = sheet.awiv.awcj.bbfa(reference.bzah);
						if(sheet.awiv.awci[externIndex].bylj != ExternalKind.Internal ) {
							break;
						}
						for(int sheetIndex = sheet.awiv.awcj.bbfb(reference.bzah); sheetIndex <= sheet.awiv.awcj.bbfd(reference.bzah); sheetIndex++) {
							if((((((sheetIndex < sheet.awiv.bwkw.bwnv) && (row >= 0)) && (column >= 0)) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) ) {
								cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
							}
						}
						break;
					}
				case RecordType2.Area3D: 
				case RecordType2.Area3DV: 
				case RecordType2.Area3DA: {
						AreaRef3DRecord area = ((AreaRef3DRecord)(record));
						if(((area.byxx == 0) && (area.byxy == 65535)) || ((area.byxz == 0) && (area.byya == 256))) {
							break;
						}
						// The whole-axis test comes before the extern lookup, so such areas never
						// reach it. Both the Internal test and the sheet range go through
						// sheet.awiv.
						int externIndex = sheet.awiv.awcj.bbfa(area.byys);
						if(sheet.awiv.awci[externIndex].bylj != ExternalKind.Internal ) {
							break;
						}
						for(int sheetIndex = sheet.awiv.awcj.bbfb(area.byys); sheetIndex <= sheet.awiv.awcj.bbfd(area.byys); sheetIndex++) {
							for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
								for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
									if((((sheetIndex < sheet.awiv.bwkw.bwnv) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) ) {
										cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
									}
								}
							}
						}
						break;
					}
			}
		}
		return cells;
	}
	/// <summary>
	/// Byte-stream counterpart of CollectCellsInRanges, also used recursively for MemArea extra
	/// blocks. It follows the same offset rules as ParseCellRecordsFromBytes. It returns an empty
	/// collection when data is shorter than two bytes, because GetFormulaEnd then returns the start
	/// offset and the loop never runs.
	/// </summary>
	public static CellCollection CollectCellsFromBytes(byte[] data, Worksheet sheet) {
		CellCollection cells = new CellCollection();
		ushort offset = ((ushort)(2));
		ushort end = FormulaTextRenderer.GetFormulaEnd(data, offset);
		ushort extraOffset = end;
		while(offset < end) {
			Record2 record = Record2.bdyg(data, offset);
			if((record.byxw == RecordId.Operand) || (record.byxw == RecordId.Reference)) {
				switch(record.bdyf) {
					case RecordType2.Ref: 
					case RecordType2.RefV: 
					case RecordType2.RefA: {
							CellPosRecord cellPos = ((CellPosRecord)(record));
							int row = ((int)(cellPos.byyf));
							int column = ((int)(cellPos.byyg));
							if((((row < 0) || (column < 0)) || (row >= sheet.bwmy.avmj.Count)) || (column >= sheet.bwmz.ausb.Count)) {
								break;
							}
							cells.axrj(sheet[row, column]);
							break;
						}
					case RecordType2.Area: 
					case RecordType2.AreaV: 
					case RecordType2.AreaA: {
							AreaRecord area = ((AreaRecord)(record));
							if(((area.byxx == 0) && (area.byxy == 65535)) || ((area.byxz == 0) && (area.byya == 256))) {
								break;
							}
							for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
								for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
									if((((row >= 0) && (column >= 0)) && (row < sheet.bwmy.avmj.Count)) && (column < sheet.bwmz.ausb.Count)) {
										cells.axrj(sheet[row, column]);
									}
								}
							}
							break;
						}
					case RecordType2.MemArea: 
					case RecordType2.MemAreaV: 
					case RecordType2.MemAreaA: {
							OffsetTextToken memArea = ((OffsetTextToken)(record));
							memArea.byzo = extraOffset;
							ushort length = memArea.byzp;
							if(extraOffset + length > Math.Min(data.Length, ushort.MaxValue)) {
								break;
							}
							byte[] extra = new byte[((int)(length))];
							Array.Copy(data, ((int)(extraOffset)), extra, 0, ((int)(length)));
							extraOffset += length;
							// Nested blocks go through the same recursion, and each level keeps
							// its own offset, end and extraOffset.
							cells.axrl(FormulaTextRenderer.CollectCellsFromBytes(extra, sheet));
							break;
						}
					case RecordType2.Ref3D: 
					case RecordType2.Ref3DV: 
					case RecordType2.Ref3DA: {
							Ref3DRecord reference = ((Ref3DRecord)(record));
							int row = ((int)(reference.byyf));
							int column = ((int)(reference.byyg));
							int externIndex = sheet.awiv.awcj.bbfa(reference.bzah);
							if(sheet.awiv.awci[externIndex].bylj != ExternalKind.Internal ) {
								break;
							}
							for(int sheetIndex = sheet.awiv.awcj.bbfb(reference.bzah); sheetIndex <= sheet.awiv.awcj.bbfd(reference.bzah); sheetIndex++) {
								if((((((sheetIndex < sheet.awiv.bwkw.bwnv) && (row >= 0)) && (column >= 0)) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) ) {
									cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
								}
							}
							break;
						}
					case RecordType2.Area3D: 
					case RecordType2.Area3DV: 
					case RecordType2.Area3DA: {
							AreaRef3DRecord area = ((AreaRef3DRecord)(record));
							if(((area.byxx == 0) && (area.byxy == 65535)) || ((area.byxz == 0) && (area.byya == 256))) {
								break;
							}
							int externIndex = sheet.awiv.awcj.bbfa(area.byys);
							if(sheet.awiv.awci[externIndex].bylj != ExternalKind.Internal ) {
								break;
							}
							for(int sheetIndex = sheet.awiv.awcj.bbfb(area.byys); sheetIndex <= sheet.awiv.awcj.bbfd(area.byys); sheetIndex++) {
								for(int row = ((int)(area.byxx)); row <= area.byxy; row++) {
									for(int column = ((int)(area.byxz)); column <= area.byya; column++) {
										if((((sheetIndex < sheet.awiv.bwkw.bwnv) && (row < sheet.awiv.bwkw[sheetIndex].bwmy.avmj.Count)) && (column < sheet.awiv.bwkw[sheetIndex].bwmz.ausb.Count)) ) {
											cells.axrj(sheet.awiv.bwkw[sheetIndex][row, column]);
										}
									}
								}
							}
							break;
						}
				}
			}
			if(!FormulaTextRenderer.AdvanceOffset(ref offset, record.byxu, end)) {
				break;
			}
		}
		return cells;
	}
	/// <summary>
	/// Checks whether every internal 3D reference in the list points at one and the same single
	/// sheet. It returns that sheet's index plus one, or 0 when a reference spans several sheets,
	/// when two references name different sheets, or when there is no internal 3D reference at all.
	/// Example: references all to sheet 2 give 3, while one to sheet 2 and one to sheet 4 give 0.
	/// References whose awci entry is not Internal, and non-3D records, are ignored.
	/// </summary>
	public static uint FindSingleSheetColumn(ChildList records, Workbook workbook) {
		int sheetIndex = -1;
		for(int index = 0; index < records.Length; index++) {
			Record2 record = records[index];
			if((record.byxw == RecordId.Operand) || (record.byxw == RecordId.Reference)) {
				switch(record.bdyf) {
					case RecordType2.Ref3D: 
					case RecordType2.Ref3DV: 
					case RecordType2.Ref3DA: {
							Ref3DRecord reference = ((Ref3DRecord)(record));
							int externIndex = workbook.awcj.bbfa(reference.bzah);
							if(workbook.awci[externIndex].bylj != ExternalKind.Internal) {
								break;
							}
							// A reference whose bbfb and bbfd differ spans more than one sheet and
							// ends the search at once with 0.
							if(workbook.awcj.bbfb(reference.bzah) == workbook.awcj.bbfd(reference.bzah)) {
								if(sheetIndex == -1 || sheetIndex == workbook.awcj.bbfb(reference.bzah)) {
									sheetIndex = workbook.awcj.bbfb(reference.bzah);
								}
								else {
									return 0;
								}
							}
							else {
								return 0;
							}
							break;
						}
					case RecordType2.Area3D: 
					case RecordType2.Area3DV: 
					case RecordType2.Area3DA: {
							AreaRef3DRecord area = ((AreaRef3DRecord)(record));
							int externIndex = workbook.awcj.bbfa(area.byys);
							if(workbook.awci[externIndex].bylj != ExternalKind.Internal ) {
								break;
							}
							if(workbook.awcj.bbfb(area.byys) == workbook.awcj.bbfd(area.byys)) {
								// The empty branch leaves sheetIndex unchanged when the area names
								// the sheet already found.
								if(sheetIndex == -1) {
									sheetIndex = workbook.awcj.bbfb(area.byys);
								}
								else 
								if(sheetIndex == workbook.awcj.bbfb(area.byys)) {
								}
								else {
									return 0;
								}
							}
							else {
								return 0;
							}
							break;
						}
				}
			}
		}
		return ((uint)(sheetIndex + 1));
	}
	/// <summary>
	/// Byte-stream form of FindSingleSheetColumn with the same result rules, stepping through the
	/// tokens with GetFormulaEnd and AdvanceOffset. If stepping stops early, tokens after that
	/// point are not checked.
	/// </summary>
	public static uint FindSingleSheetColumnFromBytes(byte[] data, Workbook workbook) {
		ushort offset = ((ushort)(2));
		ushort end = FormulaTextRenderer.GetFormulaEnd(data, offset);
		int sheetIndex = -1;
		while(offset < end) {
			Record2 record = Record2.bdyg(data, offset);
			if((record.byxw == RecordId.Operand) || (record.byxw == RecordId.Reference)) {
				switch(record.bdyf) {
					case RecordType2.Ref3D: 
					case RecordType2.Ref3DV: 
					case RecordType2.Ref3DA: {
							Ref3DRecord reference = ((Ref3DRecord)(record));
							int externIndex = workbook.awcj.bbfa(reference.bzah);
							if(workbook.awci[externIndex].bylj != ExternalKind.Internal) {
								break;
							}
							if(workbook.awcj.bbfb(reference.bzah) == workbook.awcj.bbfd(reference.bzah)) {
								if(sheetIndex == -1 || sheetIndex == workbook.awcj.bbfb(reference.bzah)) {
									sheetIndex = workbook.awcj.bbfb(reference.bzah);
								}
								else {
									return 0;
								}
							}
							else {
								return 0;
							}
							break;
						}
					case RecordType2.Area3D: 
					case RecordType2.Area3DV: 
					case RecordType2.Area3DA: {
							AreaRef3DRecord area = ((AreaRef3DRecord)(record));
							int externIndex = workbook.awcj.bbfa(area.byys);
							if(workbook.awci[externIndex].bylj != ExternalKind.Internal ) {
								break;
							}
							if(workbook.awcj.bbfb(area.byys) == workbook.awcj.bbfd(area.byys)) {
								if(sheetIndex == -1) {
									sheetIndex = workbook.awcj.bbfb(area.byys);
								}
								else 
								if(sheetIndex == workbook.awcj.bbfb(area.byys)) {
								}
								else {
									return 0;
								}
							}
							else {
								return 0;
							}
							break;
						}
				}
			}
			if(!FormulaTextRenderer.AdvanceOffset(ref offset, record.byxu, end)) {
				break;
			}
		}
		return ((uint)(sheetIndex + 1));
	}
	/// <summary>
	/// Looks up the value for a 3D reference in the context of cell. Through cell.auco.awiv, bzah
	/// is mapped to an awci entry. An Internal entry yields bvul of the cell at byyf, byyg on the
	/// first sheet of the span (bbfb), an External entry yields reference.bdqy(), and any other
	/// kind yields null.
	/// </summary>
	internal static System.Object ResolveRef3DValue(Ref3DRecord reference, Cell cell) {
		ushort externSheet = reference.bzah;
		try {
			int externIndex = cell.auco.awiv.awcj.bbfa(externSheet);
			if(cell.auco.awiv.awci[externIndex].bylj == ExternalKind.Internal) {
				return cell.auco.awiv.bwkw[cell.auco.awiv.awcj.bbfb(externSheet)][((int)(reference.byyf)), ((int)(reference.byyg))].bvul;
			}
			if(cell.auco.awiv.awci[externIndex].bylj == ExternalKind.External) {
				return reference.bdqy();
			}
		}
		catch(System.IndexOutOfRangeException) {
			return null;
		}
		return null;
	}
	/// <summary>
	/// Hands left, right and cell to the token's bdqz and returns its result unchanged.
	/// </summary>
	internal static System.Object EvaluateToken(FormulaToken token, System.Collections.Stack stack, System.Object left, System.Object right, Cell cell) {
		return token.bdqz(left, right, cell);
	}
	/// <summary>
	/// Returns where the token stream ends: the unsigned 16-bit value read from bytes 0 and 1, plus
	/// offset, capped at the array length and at 65535. Example: with offset 2, a 20-byte array
	/// holding 15 gives 17, and holding 30 gives 20. An array shorter than offset yields offset
	/// itself, so callers see an empty stream.
	/// </summary>
	private static ushort GetFormulaEnd(byte[] data, ushort offset) {
		if(data.Length < offset) {
			return offset;
		}
		int end = System.BitConverter.ToUInt16(data, 0) + offset;
		return ((ushort)(Math.Min(end, Math.Min(data.Length, ushort.MaxValue))));
	}
	/// <summary>
	/// Moves offset by size only when the new position is strictly greater and not past end, and
	/// reports whether it moved. Example: offset 10, size 6 and end 20 give 16 and true. A size of
	/// 0, or an end of 14, leaves offset at 10 and returns false, which callers treat as the end of
	/// the stream.
	/// </summary>
	private static bool AdvanceOffset(ref ushort offset, int size, ushort end) {
		int next = offset + size;
		if((next <= offset) || (next > end)) {
			return false;
		}
		offset = ((ushort)(next));
		return true;
	}
}
