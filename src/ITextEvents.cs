/*
 * Draws page headers and footers for an iText PDF from two DataTables and reserves room for them
 * in each page's margins. OnOpenDocument counts the rows flagged to repeat in each table and
 * creates the page-total template. OnStartPage turns those counts into margins. OnEndPage draws
 * the page number and both tables. OnCloseDocument writes the total into the template that every
 * page already shows.
 */
using System;
using System.Data;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows.Forms;

namespace gensalary2019
{
    /// <summary>
    /// Itext事件
    /// </summary>
    public class ITextEvents : PdfPageEventHelper
    {

        /// <summary>
        /// 文件打开时创建模板
        /// </summary>
        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            // With no header table, one first-page-only header row is assumed. With no footer
            // table, one repeating footer row is assumed, so every page still reserves bottom
            // space.
            hunreprow = 1;
            hreprow = 0;
            if (h_txt_tab != null)
            {
                hunreprow = 0;
                hreprow = 0;
                foreach (DataRow rw in h_txt_tab.Rows)
                {
                    // A row repeats only when its repate column reads exactly "1"; any other
                    // value, including empty, makes it first-page only.
                    if (Convert.ToString(rw["repate"]) == "1") hreprow++;
                    else hunreprow++;
                }
            }
            funreprow = 0;
            freprow = 1;
            if (f_txt_tab != null)
            {
                funreprow = 0;
                freprow = 0;
                foreach (DataRow rw in f_txt_tab.Rows)
                {
                    if (Convert.ToString(rw["repate"]) == "1") freprow++;
                    else funreprow++;
                }
            }

            // cb is kept so OnEndPage can draw the page number on the same direct content.
            cb = writer.DirectContent;
            headerTemplate = cb.CreateTemplate(100, 40);   //共页数的矩形块大小
            // This template stays empty until OnCloseDocument, when the page count is known.
            footerTemplate = cb.CreateTemplate(100, 50);   //共页数的矩形块大小
        }

        /// <summary>
        /// Both overloads build the same font from bf and differ only in argument order.
        /// </summary>
        public Font GetFont(BaseColor fontColor, int sty, float fsize)
        {
            Font font = new Font(bf, fsize, sty, fontColor);
            return font;
        }

        public Font GetFont(float fsize, BaseColor fontColor, int sty)
        {
            Font font = new Font(bf, fsize, sty, fontColor);
            return font;
        }

        public override void OnStartPage(PdfWriter writer, Document document)
        {
            // Later pages reserve room only for repeating rows, at 15 points per header row and 25
            // per footer row. For example, 2 repeating and 3 other header rows give a top margin
            // of 25+5*15=100 on page one and 25+2*15=55 after.
            if (writer.PageNumber > 1) document.SetMargins(40, 40, 25 + hreprow * 15, 30 + freprow * 25);
            else document.SetMargins(40, 40, 25 + (hunreprow + hreprow) * 15, 30 + (funreprow + freprow) * 25);
        }

        /// <summary>
        /// 关闭每页时加页脚，页眉
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            #region  页脚

            string foot1 = writer.PageNumber + " / ";
            cb.BeginText();
            cb.SetFontAndSize(bf, 12f);
            // The text's width is subtracted so "N / " ends exactly at the page centre, where the
            // total template starts.
            float len = bf.GetWidthPoint(foot1, 12f);
            cb.SetTextMatrix(document.PageSize.Width / 2 - len, document.PageSize.GetBottom(20));
            cb.ShowText(foot1);
            cb.EndText();
            // The template's text sits at y=10 inside it, so placing it at bottom+10 lines the
            // total up with the page number at bottom+20.
            cb.AddTemplate(footerTemplate, document.PageSize.Width / 2, document.PageSize.GetBottom(10));//共页数所要加入的页脚的坐标

            //载入头
            if (h_txt_tab != null && h_txt_tab.Columns.Count > 0)
            {
                // Columns are label/value pairs plus a last flag column. With 7 columns there are
                // 3 cells per row, for k = 0, 2 and 4, and column 6 is the flag.
                PdfPTable h_tableLayout = new PdfPTable(h_txt_tab.Columns.Count / 2);
                h_tableLayout.RunDirection = PdfWriter.RUN_DIRECTION_RTL;
                h_tableLayout.TotalWidth = document.PageSize.Width - 80f;
                h_tableLayout.WidthPercentage = 100f;

                foreach (DataRow rw in h_txt_tab.Rows)
                {
                    for (int k = 0; k < (rw.ItemArray.Length - 1); k = k + 2)
                    {
                        Phrase ph = new Phrase();
                        // On later pages only flagged rows are drawn, matching the top margin
                        // reserved in OnStartPage.
                        if ((writer.PageNumber == 1) || Convert.ToString(rw.ItemArray[6]) == "1")
                        {
                            // A cell is added for every pair even when it shows nothing, which
                            // keeps the table's rows full. A value without a label gives an empty
                            // cell.
                            if (Convert.ToString(rw.ItemArray[k + 1]) != "")
                            {
                                if (Convert.ToString(rw.ItemArray[k]) != "")
                                {
                                    ph.Add(new Chunk(Convert.ToString(rw.ItemArray[k]), GetFont(16, BaseColor.Red, 16)));
                                    ph.Add(new Chunk("  " + Convert.ToString(rw.ItemArray[k + 1]), GetFont(16, BaseColor.Black, 16)));
                                }
                            }
                            else ph.Add(new Chunk("", GetFont(12, BaseColor.Black, 16)));
                            PdfPCell h_hCell = new PdfPCell(ph);
                            if (k == 0) h_hCell.HorizontalAlignment = Element.ALIGN_LEFT;
                            else if (k == 2) h_hCell.HorizontalAlignment = Element.ALIGN_LEFT;
                            else h_hCell.HorizontalAlignment = Element.ALIGN_RIGHT;
                            h_hCell.Border = 0;
                            h_tableLayout.AddCell(h_hCell);
                        }
                    }
                }
                // An x of 40 and a width of the page minus 80 match the 40-point side margins.
                h_tableLayout.WriteSelectedRows(0, -1, 40f, document.PageSize.GetTop(10), writer.DirectContent);
            }

            //载入重复脚
            if (f_txt_tab != null && f_txt_tab.Columns.Count > 0)
            {
                PdfPTable cc_tableLayout = new PdfPTable(f_txt_tab.Columns.Count / 2);
                cc_tableLayout.RunDirection = PdfWriter.RUN_DIRECTION_RTL;
                cc_tableLayout.TotalWidth = document.PageSize.Width - 80f;
                cc_tableLayout.WidthPercentage = 100f;

                foreach (DataRow rw in f_txt_tab.Rows)
                {
                    for (int k = 0; k < (rw.ItemArray.Length - 1); k = k + 2)
                    {
                        // The footer flag is read from column 4, so a five-column table gives two
                        // pairs per row.
                        if ((writer.PageNumber == 1) || Convert.ToString(rw.ItemArray[4]) == "1")
                        {
                            Phrase ph = new Phrase();
                            // Here the label decides, and an empty label drops the value as well.
                            if (Convert.ToString(rw.ItemArray[k]) != "")
                            {
                                ph.Add(new Chunk(Convert.ToString(rw.ItemArray[k]) + " : ", GetFont(12, BaseColor.Red, 16)));
                                ph.Add(new Chunk(Convert.ToString(rw.ItemArray[k + 1]), GetFont(12, BaseColor.Black, 16)));
                            }
                            else ph.Add(new Chunk("", GetFont(12, BaseColor.Black, 16)));
                            PdfPCell cc_hCell = new PdfPCell(ph);
                            cc_hCell.HorizontalAlignment = Element.ALIGN_LEFT;
                            cc_hCell.Border = 0;
                            cc_tableLayout.AddCell(cc_hCell);
                        }
                    }
                }
                // The footer's top edge counts all footer rows at 15 points each, so it sits at
                // the same height on every page.
                cc_tableLayout.WriteSelectedRows(0, -1, 40f, document.PageSize.GetBottom(35 + (funreprow + freprow) * 15), writer.DirectContent);
            }
            #endregion
        }

        /// <summary>
        /// 关闭文档时，替换模板（完成整个页眉页脚组件）
        /// </summary>
        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            base.OnCloseDocument(writer, document);

            footerTemplate.BeginText();
            footerTemplate.SetFontAndSize(bf, 12f);
            footerTemplate.SetTextMatrix(0, 10);
            // All pages reference this one template, so this single write sets the total on every
            // page.
            footerTemplate.ShowText((writer.PageNumber - 1).ToString()); //总页数
            footerTemplate.EndText();
        }

        #region 字段&公共方法
        /// <summary>
        /// Times is loaded from the Windows fonts folder with Identity-H encoding and embedded. It
        /// is used for all chunks and page numbers.
        /// </summary>
        BaseFont bf = BaseFont.CreateFont(@"c:\windows\fonts\times.ttf", BaseFont.IDENTITY_H, true);
        #endregion

        PdfContentByte cb;
        int hreprow;
        int hunreprow;
        int freprow;
        int funreprow;

        PdfTemplate headerTemplate, footerTemplate;
        /// <summary>
        /// Assign both tables before the document opens, because the row counts are taken only
        /// then.
        /// </summary>
        public DataTable h_txt_tab;
        public DataTable f_txt_tab;
    }
}
