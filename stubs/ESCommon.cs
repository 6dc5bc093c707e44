// A stand-in for the ESCommon RTF library, which no package registry serves: the members that
// src/RTFGen.cs calls, writing its document model as RTF 1.
using System;
using System.Collections.Generic;
using System.IO;

namespace ESCommon
{
    public enum MetricUnit { Point, Millimeter }

    public static class TwipConverter
    {
        public static int ToTwip(float value, MetricUnit unit)
        {
            return (int)Math.Round(value * (unit == MetricUnit.Point ? 20.0 : 1440.0 / 25.4));
        }
    }
}

namespace ESCommon.Rtf
{
    public enum RtfTextAlign { Left, Center }
    public enum RtfTableAlign { Left }
    public enum RtfCharacterFormatting { None, Bold }
    public enum RtfBorderSetting { None, AllSet }
    public enum RtfTableCellVerticalAlign { Top, Center }

    public class RtfFont(string name)
    {
        public string Name = name;
    }

    public class RtfDocument
    {
        public List<RtfFont> FontTable = new List<RtfFont>();
        public List<object> Contents = new List<object>();
    }

    public class RtfParagraphFormatting(float fontSize, RtfTextAlign align)
    {
        public float FontSize = fontSize;
        public RtfTextAlign Align = align;
        public int SpaceAfter;
    }

    public class RtfFormattedText(string text, RtfCharacterFormatting formatting = RtfCharacterFormatting.None)
    {
        public string Text = text;
        public RtfCharacterFormatting Formatting = formatting;
    }

    public class RtfFormattedParagraph(RtfParagraphFormatting formatting)
    {
        public RtfParagraphFormatting Formatting = formatting;
        public List<RtfFormattedText> Texts = new List<RtfFormattedText>();

        public void AppendText(RtfFormattedText text)
        {
            Texts.Add(text);
        }
    }

    public class RtfTableCellStyle(RtfBorderSetting border, RtfParagraphFormatting formatting, RtfTableCellVerticalAlign verticalAlign)
    {
        public RtfBorderSetting Border = border;
        public RtfParagraphFormatting Formatting = formatting;
        public RtfTableCellVerticalAlign VerticalAlign = verticalAlign;
    }

    public class RtfTableCellDefinition
    {
        public RtfTableCellStyle Style;
    }

    // A cell is written with the formatting of its style.
    public class RtfTableCell() : RtfFormattedParagraph(null)
    {
        public RtfTableCellDefinition Definition = new RtfTableCellDefinition();
    }

    public class RtfTableColumn
    {
        public int Width = 1440;
    }

    public class RtfTable
    {
        public RtfTableColumn[] Columns;
        public RtfTableCell[,] Cells;

        public RtfTable(RtfTableAlign align, int columns, int rows)
        {
            Columns = new RtfTableColumn[columns];
            Cells = new RtfTableCell[columns, rows];
            for (int c = 0; c < columns; c++)
            {
                Columns[c] = new RtfTableColumn();
                for (int r = 0; r < rows; r++)
                {
                    Cells[c, r] = new RtfTableCell();
                }
            }
        }

        public RtfTableCell this[int column, int row] => Cells[column, row];
    }

    public class RtfWriter
    {
        public void Write(TextWriter writer, RtfDocument document)
        {
            writer.Write("{\\rtf1\\ansi\\deff0{\\fonttbl");
            for (int f = 0; f < document.FontTable.Count; f++)
            {
                writer.Write("{\\f" + f + " " + document.FontTable[f].Name + ";}");
            }
            writer.Write("}");
            foreach (object item in document.Contents)
            {
                if (item is RtfFormattedParagraph paragraph)
                {
                    WriteParagraph(writer, "\\pard", paragraph.Formatting, paragraph);
                    writer.Write("\\par");
                    continue;
                }
                RtfTable table = (RtfTable)item;
                for (int r = 0; r < table.Cells.GetLength(1); r++)
                {
                    writer.Write("\\trowd\\trql");
                    int right = 0;
                    for (int c = 0; c < table.Columns.Length; c++)
                    {
                        RtfTableCellStyle style = table[c, r].Definition.Style;
                        right += table.Columns[c].Width;
                        writer.Write((style?.Border == RtfBorderSetting.AllSet ? "\\clbrdrt\\brdrs\\clbrdrl\\brdrs\\clbrdrb\\brdrs\\clbrdrr\\brdrs" : "")
                            + (style?.VerticalAlign == RtfTableCellVerticalAlign.Center ? "\\clvertalc" : "") + "\\cellx" + right);
                    }
                    for (int c = 0; c < table.Columns.Length; c++)
                    {
                        WriteParagraph(writer, "\\pard\\intbl", table[c, r].Definition.Style?.Formatting, table[c, r]);
                        writer.Write("\\cell");
                    }
                    writer.Write("\\row");
                }
            }
            writer.Write("}");
        }

        private static void WriteParagraph(TextWriter writer, string start, RtfParagraphFormatting formatting, RtfFormattedParagraph paragraph)
        {
            writer.Write(start);
            if (formatting != null)
            {
                writer.Write((formatting.Align == RtfTextAlign.Center ? "\\qc" : "\\ql") + "\\sa" + formatting.SpaceAfter + "\\fs" + (int)(formatting.FontSize * 2));
            }
            writer.Write(" ");
            foreach (RtfFormattedText text in paragraph.Texts)
            {
                writer.Write(text.Formatting == RtfCharacterFormatting.Bold ? "{\\b " : "{");
                foreach (char c in text.Text)
                {
                    writer.Write(c > 127 ? "\\u" + (short)c + "?" : "\\{}".Contains(c) ? "\\" + c : c.ToString());
                }
                writer.Write("}");
            }
        }
    }
}
