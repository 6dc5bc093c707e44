#:project ../src/RTFGen.csproj

// Writes a small price list to the RTF file named by the first argument.
System.Data.DataTable dt = new System.Data.DataTable();
dt.Columns.Add("Code");
dt.Columns.Add("Description");
dt.Rows.Add("A-10", "Caffè espresso {200 g}");
dt.Rows.Add("B-20", "Tè verde");
new Callaro.RTF.Generation.RTFGen().writeRTF(dt, "Code|Description", "30|80", args[0], "Price list", "Rossi S.p.A.", "Supplier", "Document");
