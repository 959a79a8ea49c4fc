/*
 * Fills rows of the active Excel sheet when the user closes this form with a count entered. Each
 * source row's values are written into the rows below it. Then "Reference Interne" and "Totale
 * Pages" labels and SUM formulas for columns B to E go into that block, and the loop jumps past
 * it. The count field changes while a block is built and is restored at its end, and the OK button
 * is enabled only while the text box holds text.
 */
using System;
using System.Windows.Forms;
using ZALLELOR.MOFDll;
using Telerik.WinControls.UI;
using Excel = Microsoft.Office.Interop.Excel;

namespace BrideVio.Ribbon_ReplicateRows {
    public partial class Ribbon_ReplicateRows : RibbonForm {
        /// <summary>
        /// Starts at 1 so the first close passes the nonzero check; after parsing it holds the odd
        /// replication count.
        /// </summary>
        private int numberOfRowsReplicate = 1;
        private Excel.Application xlApp = null;
        private Excel.Workbook xlWorkBook = null;

        public Ribbon_ReplicateRows() {
            InitializeComponent();
        }

        private void Ribbon_ReplicateRows_Load(object sender, EventArgs e) {
            this.ActiveControl = ntxtReplicate;
        }
        private void Ribbon_ReplicateRows_FormClosing(object sender, FormClosingEventArgs e) {
            // Other close reasons, such as Windows shutdown, leave the sheet as it is.
            if (numberOfRowsReplicate != 0 && e.CloseReason == CloseReason.UserClosing) {
                xlApp = Globals.ThisAddIn.Application;
                xlWorkBook = (Excel.Workbook)xlApp.ActiveWorkbook;
                Excel.Worksheet ExcelWorkSheet;
                ExcelWorkSheet = xlWorkBook.ActiveSheet;
                if (ExcelWorkSheet != null) {
                    int va = ExcelWorkSheet.UsedRange.Rows.Count;
                    // Empty or non-numeric text leaves the sheet untouched.
                    int con;
                    if (!int.TryParse(ntxtReplicate.Text, out con)) {
                        xlApp = null;
                        return;
                    }
                    // Even counts drop to the odd number below: 4 gives 3, and 3 stays 3.
                    if(con % 2 == 0) {
                        numberOfRowsReplicate = con - 1;
                    }
                    else {
                        numberOfRowsReplicate = con;
                    }

                    for (int i = 1; i <= va; i++) {
                        // Saves the count, since the Totale Pages check and the skip count change
                        // it, and it is put back after each block.
                        int kj = numberOfRowsReplicate;
                        foreach (Excel.Range range in ExcelWorkSheet.Cells.Rows[i]) {
                            range.Copy();
                            // Runs once per cell of the row, so the count falls again on each pass
                            // while column A of the source row reads Totale Pages.
                            if((ExcelWorkSheet.Cells[i, 1].Value as string) == "Totale Pages")
                                numberOfRowsReplicate = numberOfRowsReplicate - 1;
                            
                            for (int j = i + 1; j <= i + numberOfRowsReplicate; j++) {
                                // Labeled rows keep their contents but still use up a place in the
                                // span.
                                if ((ExcelWorkSheet.Cells[j, 1].Value as string) == "Reference Interne" || (ExcelWorkSheet.Cells[j, 1].Value as string) == "Totale Pages")
                                    continue;
                                else {
                                    ExcelWorkSheet.Cells[j, range.Column] = ExcelWorkSheet.Cells[i, range.Column].Value;
                                }
                            }
                        }
                        // cona is the end row of the sums counted from the row above the source
                        // row. For example, 3 copies with no decrement give cona 6 and a skip count of 8.
                        int cona = numberOfRowsReplicate + 2;
                        if((numberOfRowsReplicate - kj) == 0){
                            cona = cona + 1;
                        }
                        numberOfRowsReplicate = kj + cona - 1;
                        ExcelWorkSheet.Cells[i + 1, 1] = "Reference Interne";
                        ExcelWorkSheet.Cells[i + 2, 1] = "Totale Pages";
                        // With i at 1 and no decrement, the sums cover rows 4 to 6.
                        ExcelWorkSheet.Cells[i + 2, 2] = "=SUM(B" + (i + 3) + ":B" + (i - 1 + cona) + ")";
                        ExcelWorkSheet.Cells[i + 2, 3] = "=SUM(C" + (i + 3) + ":C" + (i - 1 + cona) + ")";
                        ExcelWorkSheet.Cells[i + 2, 4] = "=SUM(D" + (i + 3) + ":D" + (i - 1 + cona) + ")";
                        ExcelWorkSheet.Cells[i + 2, 5] = "=SUM(E" + (i + 3) + ":E" + (i - 1 + cona) + ")";
                        // The loop's own i++ adds one more, so from i at 1 with a skip count of 8
                        // the next source row is 12.
                        i = i + numberOfRowsReplicate + 2;
                        numberOfRowsReplicate = kj;

                        // Re-read because the writes can grow the used range.
                        va = ExcelWorkSheet.UsedRange.Rows.Count;
                    }
                }
            }
            xlApp = null;
        }

        private void ntxtReplicate_TextChanging(object sender, Telerik.WinControls.TextChangingEventArgs e) {
            // TextChanging is raised before the box takes the new text, so the new text is read
            // from the event.
            if (e.NewValue.Length >= 1) {
                btnOk.Enabled = true;
            }
            else {
                btnOk.Enabled = false;
            }
        }
    }
}
