/*
 * Runs RTFGen.writeRTF end to end: Table builds a DataTable with predictable cell text, Write
 * sends it with fixed captions and titles to a temporary file and returns the RTF read back, and
 * each fact checks that text by pattern or by counting row ends.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace Callaro.RTF.Generation.Tests
{
    public class RTFGenTests
    {
        // Row r holds "r{r}a" and "r{r}b" in its first two columns.
        private static DataTable Table(int columns, int rows)
        {
            DataTable dt = new DataTable();
            for (int c = 0; c < columns; c++)
            {
                dt.Columns.Add();
            }
            for (int r = 0; r < rows; r++)
            {
                dt.Rows.Add("r" + r + "a", "r" + r + "b");
            }
            return dt;
        }

        private static string Write(DataTable dt, string columnWidths)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rtf");
            new RTFGen().writeRTF(dt, "Code|Description", columnWidths, path, "Offer", "Acme", "Supplier", "Type");
            string rtf = File.ReadAllText(path);
            File.Delete(path);
            return rtf;
        }

        [Fact]
        public void WritesTitleCaptionsAndRecords()
        {
            string rtf = Write(Table(2, 2), "30|80");
            // 1701 and 6236 are cumulative right cell edges in twips: 30 mm rounds to 1701, 80 mm
            // to 4535, and 1701 + 4535 = 6236.
            Assert.Matches(@"(?s)\{\\b Supplier: Acme  Type: Offer}.*\\cellx1701.*\\cellx6236.*\{\\b Code}.*\{\\b Description}.*r0a.*r0b.*r1a.*r1b", rtf);
            // Four pieces mean three row ends: the caption row plus two records.
            Assert.Equal(4, rtf.Split(@"\row").Length);
        }

        [Fact]
        public void EmptyTableKeepsCaptionRowAlone()
        {
            string rtf = Write(Table(2, 0), "30|80");
            Assert.Contains(@"{\b Description}", rtf);
            // Two pieces mean the caption row is the only row written.
            Assert.Equal(2, rtf.Split(@"\row").Length);
        }

        [Fact]
        public void WidthsOrColumnsTheTableCannotHoldThrow()
        {
            // Each width must parse, and there must be exactly as many widths as columns.
            Assert.Throws<FormatException>(() => Write(Table(2, 1), "30|x"));
            Assert.Throws<IndexOutOfRangeException>(() => Write(Table(2, 1), "30|80|20"));
            Assert.Throws<IndexOutOfRangeException>(() => Write(Table(3, 1), "30|80"));
        }
    }
}
