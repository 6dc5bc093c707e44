/*
 * Builds an RTF report from a DataTable and writes it to the file at pathFile. The report has a
 * bold centred title made from four caller strings, then a bordered table, then an empty
 * paragraph. The table's header row comes from pipe-separated captions, and each DataTable row
 * fills one body row. Column widths come from a parallel pipe-separated list of millimetre values.
 */
using System;
using ESCommon;
using ESCommon.Rtf;
using System.IO;
using System.Data;


namespace Callaro.RTF.Generation
{
    public class RTFGen
    {
        /// <summary>
        /// headerCaptions and columnWidths are both '|'-separated, for example "Name|Qty" and
        /// "60|20". The caption count sets the table's column count.
        /// </summary>
        public void writeRTF(DataTable dt, string headerCaptions,string columnWidths,string pathFile, string DocType,string PropName,string PropIAm,string DocTypeIAm)
        {
           
            ESCommon.Rtf.RtfDocument document = new ESCommon.Rtf.RtfDocument();


            document.FontTable.Add(new ESCommon.Rtf.RtfFont("Calibri"));
            document.FontTable.Add(new ESCommon.Rtf.RtfFont("Constantia"));
            ESCommon.Rtf.RtfParagraphFormatting formattingHead = new ESCommon.Rtf.RtfParagraphFormatting(12f,ESCommon.Rtf.RtfTextAlign.Left);
            ESCommon.Rtf.RtfParagraphFormatting formattingTable = new ESCommon.Rtf.RtfParagraphFormatting(10f, ESCommon.Rtf.RtfTextAlign.Left);
            ESCommon.Rtf.RtfParagraphFormatting formattingTableHeader = new ESCommon.Rtf.RtfParagraphFormatting(10f, ESCommon.Rtf.RtfTextAlign.Center);
            ESCommon.Rtf.RtfParagraphFormatting formattingEnd = new ESCommon.Rtf.RtfParagraphFormatting(12f, ESCommon.Rtf.RtfTextAlign.Center);

            //some content for the document
            ESCommon.Rtf.RtfFormattedParagraph paragraph = new ESCommon.Rtf.RtfFormattedParagraph(new ESCommon.Rtf.RtfParagraphFormatting(16f, ESCommon.Rtf.RtfTextAlign.Center));
            ESCommon.Rtf.RtfFormattedParagraph endParagraph = new ESCommon.Rtf.RtfFormattedParagraph(new ESCommon.Rtf.RtfParagraphFormatting(12f, ESCommon.Rtf.RtfTextAlign.Left));

            
            // Twelve points become 240 twips, at RTF's 20 twips per point, which leaves a gap
            // below the title.
            paragraph.Formatting.SpaceAfter = TwipConverter.ToTwip(12, MetricUnit.Point);

            // Produces "PropIAm: PropName  DocTypeIAm: DocType", with two spaces between the
            // pairs, all in bold.
            paragraph.AppendText(new ESCommon.Rtf.RtfFormattedText(PropIAm + ": " + PropName + "  " + DocTypeIAm + ": " + DocType, ESCommon.Rtf.RtfCharacterFormatting.Bold));


            
            //get header captions and columns widths from arrays parameters
            string[] headerCaps = headerCaptions.Split('|');
            // Row 0 is reserved for captions, so the table is created with rows+1 rows.
            int columns = headerCaps.Length;
            int rows = dt.Rows.Count;
            //create the table
            ESCommon.Rtf.RtfTable table = new ESCommon.Rtf.RtfTable(ESCommon.Rtf.RtfTableAlign.Left, columns, rows+1);

            string[] tableWidths = columnWidths.Split('|');


            // Each entry is taken as whole millimetres, so "60|20" sets column 0 to 60 mm and
            // column 1 to 20 mm. Convert.ToInt32 throws on a non-numeric entry, and indexing
            // requires no more widths than captions.
            for (int b = 0; b < tableWidths.Length; b++)
            {
                int width = Convert.ToInt32(tableWidths[b]);
                table.Columns[b].Width = TwipConverter.ToTwip(width, MetricUnit.Millimeter);
            }

            //write column captions uf table
            for (int t = 0; t < headerCaps.Length; t++)
            {
                string originalText = headerCaps[t];
                // The table indexer is [column, row], so this addresses header cell t in row 0.
                table[t, 0].Definition.Style = new ESCommon.Rtf.RtfTableCellStyle(ESCommon.Rtf.RtfBorderSetting.AllSet, formattingTableHeader, ESCommon.Rtf.RtfTableCellVerticalAlign.Center);
                table[t,0].AppendText(new ESCommon.Rtf.RtfFormattedText(originalText,ESCommon.Rtf.RtfCharacterFormatting.Bold));
                
            }

            //write table contents
            int tr = 1;
            // tr starts at 1 so data rows fill the body below the header row.
            foreach (DataRow row in dt.Rows)
            {
                // Cells are indexed by dt.Columns.Count, so the table needs at least that many
                // caption columns.
                for (int tc = 0; tc < dt.Columns.Count; tc++)
                {
                    string originalTextRow = row[tc].ToString();
                    table[tc,tr].Definition.Style=new ESCommon.Rtf.RtfTableCellStyle(ESCommon.Rtf.RtfBorderSetting.AllSet, formattingTable, ESCommon.Rtf.RtfTableCellVerticalAlign.Center);
                    table[tc,tr].AppendText(new ESCommon.Rtf.RtfFormattedText(originalTextRow));
                    
                }
                tr++;
            }

            

            // Contents order is output order: title, table, then the trailing paragraph.
            document.Contents.Add(paragraph);
            document.Contents.Add(table);

            document.Contents.Add(endParagraph);

            
            //write the rtf file
            using (TextWriter tw = new StreamWriter(pathFile))
            {
                // StreamWriter overwrites any existing file, and the using block flushes and
                // closes it after Write.
                RtfWriter rtfw = new RtfWriter();

                rtfw.Write(tw, document);
            }
            
        }
    }
}
