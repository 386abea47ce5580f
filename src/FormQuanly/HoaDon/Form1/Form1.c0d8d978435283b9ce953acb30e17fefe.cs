using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;
using Resources;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;

namespace Quanlybanhang
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        private void HandleOrderAction(object sender, EventArgs e)
        {
            if (!bool_ManHinh_BanHang_XoaDonHang)
            {

                ShowMessageDialog("Bạn không có quyền in hóa đơn", "", "", "", "", "", c.icon_Warning, 450, 147, false);
                return;
            }


            deletePrompted = false;
            bool connected = dataAccess.OpenConnection();

            logPrefix = SalesDetailGrid.CurrentRow.Cells[14].Value.ToString();
            actionType = SalesDetailGrid.CurrentRow.Cells[15].Value.ToString();

            resultTable = dataAccess.QueryTable(b.cf_0a388b05f0f54d070ad93889b9f7b0020 + logPrefix + b.cf_9d7986011c37bfd5f49cf4eccde046d6a);

            dateText = string.Format(b.cf_1d6dd545baa354c0bfffdd1f459257c9f, Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
            orderKey = resultTable.Rows[0][0].ToString();
            customerInfo = resultTable.Rows[0][2].ToString();
            customerName = FormatAmount(resultTable.Rows[0][3].ToString());
            contactName = FormatAmount(resultTable.Rows[0][4].ToString());

            noteText = resultTable.Rows[0][5].ToString();

            resultTable = dataAccess.QueryTable(b.cf_a4fb3093e7d5d7de13558271cf6d62768 + orderKey);
            documentNo = resultTable.Rows[0][0].ToString();

            receiptBody = logPrefix + b.cf_a43a41fbd489f9040f51ea2aead41bf26 + documentNo + b.cf_a43a41fbd489f9040f51ea2aead41bf26 + dateText + b.cf_a43a41fbd489f9040f51ea2aead41bf26 + actionType + b.cf_a43a41fbd489f9040f51ea2aead41bf26 + customerName + b.cf_a43a41fbd489f9040f51ea2aead41bf26 + contactName + b.cf_a43a41fbd489f9040f51ea2aead41bf26 + noteText.Replace(b.cf_49b21643ca31167d1a79f1855000962e, b.cf_a43a41fbd489f9040f51ea2aead41bf26);

            if (ShowMessageDialog(b.cf_da36a8bfa7a47ed0f156c5b315fe6782, b.cf_7d74c8e2d6f2fa45054f192a57315c1f, b.cf_9496d540a56af43ff9b1b7c5e7ad9485 + dateText, b.cf_8adf242ab9e8370337389b17eed44a879 + documentNo, b.cf_32d5b56d230c1a1a010a99fb8c7b3a162 + logPrefix, b.cf_9fdc1352e5f58a03b3aa4ac3fc291bb67, b.cf_9fdc1352e5f58a03b3aa4ac3fc291bb67, 500, 200, true))
            {
                //QUAY XỬ LÝ
                if (actionType == "ql" || actionType == "hn_ql_xl" || actionType == "ls_ql_xl" || actionType == "sg_ql_xl" || actionType == "mb_ql_xl")
                {
                    try
                    {
                        itemTable = new DataTable();
                        itemTable.Columns.Add(b.cf_11b57b3eb608b753abac83ecb4636b7e6);
                        DataColumn col2_1 = itemTable.Columns.Add(b.cf_57fed147759e6563055577f0ea66bd559);
                        DataColumn col3_1 = itemTable.Columns.Add(b.cf_3ec1e916fcb29cae0b4b3593ffdcfcbd0);
                        entryParts = customerInfo.Split(new string[] { b.cf_4c9d9134b33e2d9f2186b36dec30f8a47 }, StringSplitOptions.None);

                        for (int i1 = 0; i1 < entryParts.Length; i1 += 7)
                        {
                            itemName = entryParts[i1 + 1].ToString();
                            itemsSummary = itemsSummary + StringPool.ReadString(1964) + itemName;

                            itemUnit = entryParts[i1 + 2].ToString();

                            currentValue = entryParts[i1 + 3].ToString().Replace(b.cf_c27c50a7a248ed73be50447854b1f6185, "");

                            runningTotal = 0;

                            existingAmountText = entryParts[i1 + 0].ToString().Replace(b.cf_c27c50a7a248ed73be50447854b1f6185, "");

                            runningTotal = Convert.ToDouble(currentValue);

                            try
                            {
                                runningTotal = runningTotal + Convert.ToDouble(existingAmountText);
                            }
                            catch { }

                            DataRow _row = itemTable.Rows.Add(itemName, runningTotal.ToString(), itemUnit);

                        }

                        rowIndex = 0;
                        while (rowIndex < itemTable.Rows.Count)
                        {
                            enteredValue = Convert.ToDouble(itemTable.Rows[rowIndex][1].ToString().Replace(b.cf_c27c50a7a248ed73be50447854b1f6185, ""));
                            if (actionType == "ls_ql_xl")
                            {
                                sqlQuery = b.cf_d86ea612dec96096c5e0fcc8dd042c993 + enteredValue + b.cf_746d81f5e24ec3084a689b25ccbec28b3 + itemTable.Rows[rowIndex][0].ToString() + b.cf_1fd08cbbc38fe71b47ffdbd08b41af030;

                            }
                            else
                            {
                                sqlQuery = b.cf_992f2e8bc180b86d47e9ec9617ead1523 + enteredValue + b.cf_746d81f5e24ec3084a689b25ccbec28b3 + itemTable.Rows[rowIndex][0].ToString() + b.cf_1fd08cbbc38fe71b47ffdbd08b41af030;

                            }
                            if (!deletePrompted)
                            {
                                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                {
                                    dataAccess.CloseConnection();

                                    bool shown = ShowMessageDialog(b.cf_1950e4c4a6377ac4f260cb547709ac0c1, "", "", "", "", "", c.icon_Warning, 400, 147, false);
                                    return;
                                }
                                deletePrompted = true;
                            }
                            else
                            {
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }

                            if (actionType == "hn_ql_xl")
                            {
                                sqlQuery = b.cf_352c4040dcd28cc80d64bee68984b0ce2 + enteredValue + b.cf_746d81f5e24ec3084a689b25ccbec28b3 + itemTable.Rows[rowIndex][0].ToString() + b.cf_1fd08cbbc38fe71b47ffdbd08b41af030;
                                bool updated = dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                            rowIndex = rowIndex + 1;
                        }
                    }
                    catch
                    {

                    }
                }

                // NGƯỜI MUA XỬ LÝ
                else if (actionType == "mb")
                {
                    try
                    {
                        sqlQuery = b.cf_645b855c5c7e57065d2e4069ce9d27b7a + logPrefix + b.cf_1fd08cbbc38fe71b47ffdbd08b41af030;
                        resultTable = dataAccess.QueryTable(sqlQuery);

                        documentKey = customerInfo;
                        orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());

                        sqlQuery = b.cf_2672ff6d7bd672c8e3bee3245e8eadcd4 + documentKey + b.cf_1fd08cbbc38fe71b47ffdbd08b41af030;
                        resultTable = dataAccess.QueryTable(sqlQuery);

                        statusText = resultTable.Rows[0][0].ToString();
                        splitParts = statusText.Split(new string[] { b.cf_4c9d9134b33e2d9f2186b36dec30f8a47 }, StringSplitOptions.None);

                        statusText = "";
                        for (int i = 0; i < splitParts.Length; i += 5)
                        {
                            try
                            {
                                if (!(splitParts[i + 4].ToString() == logPrefix))
                                {
                                    statusText = statusText + splitParts[i].ToString() + b.cf_4c9d9134b33e2d9f2186b36dec30f8a47 + splitParts[i + 1].ToString() + b.cf_4c9d9134b33e2d9f2186b36dec30f8a47 + splitParts[i + 2].ToString() + b.cf_4c9d9134b33e2d9f2186b36dec30f8a47 + splitParts[i + 3].ToString() + b.cf_4c9d9134b33e2d9f2186b36dec30f8a47 + splitParts[i + 4].ToString() + b.cf_4c9d9134b33e2d9f2186b36dec30f8a47;
                                }
                            }
                            catch { }
                        }

                        sqlQuery = b.cf_5491f7571c0145e387d26bd498223d3fe + orderNumber + b.cf_9761ed6d7f8048f48f88d02533fd3bcf4 + statusText + b.cf_7408c7ce81b05117dca962e48c75e912b + documentKey + b.cf_1fd08cbbc38fe71b47ffdbd08b41af030;
                        bool updated = dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                    }
                    catch { }
                }

                //LƯU ĐƠN HÀNG BÁN

                logEntry = logPrefix + static_str_user + string.Format(b.cf_c38af0488ddc89f40c39d1638059113f1, System.DateTime.Now);
                dataAccess.ExecuteUpdateRepairOnly(b.cf_893db6f183a754480fd46a2a663e23e00 + logEntry + b.cf_7d38651cd60d279ed0ffd6a27b417e5f1 + static_str_user + b.cf_7d38651cd60d279ed0ffd6a27b417e5f1 + orderKey + b.cf_7d38651cd60d279ed0ffd6a27b417e5f1 + receiptBody + b.cf_7d38651cd60d279ed0ffd6a27b417e5f1 + string.Format(b.cf_40238336ed00037ff80c395075eb53e3e, System.DateTime.Now) + b.cf_7d38651cd60d279ed0ffd6a27b417e5f1 + customerInfo + b.cf_a6235b3a3a4d7404eb801d556a4709205 + RemoveVietnameseDiacritics(documentNo).ToLower() + b.cf_7d38651cd60d279ed0ffd6a27b417e5f1 + RemoveVietnameseDiacritics(itemsSummary).ToLower() + b.cf_a6f0607a39b3a9e07e36554825c71fc23);



                //CẬP NHẬT TRẠNG THÁI MẶT HÀNG ĐÃ XUẤT ĐƠN HÀNG RỒI
                sqlQuery = b.cf_6d7852ff753cb2db2c65d5c5dd04ea3a8 + logPrefix + b.cf_1fd08cbbc38fe71b47ffdbd08b41af030;
                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);

                //CHUYỂN THÔNG TIN LÊN MAN HÌNH
                LoadSalesData();
                LoadSelectionResults();
                dataAccess.CloseConnection();
                if (str_quanlybanhang == b.cf_bbbf2f07e46f9a15cfd27af7d33ba426b)
                {
                    BuildReport3();
                }
                else if (str_quanlybanhang == b.cf_c5cc96f9a731104ac47ecd28594a47908 || str_quanlybanhang == b.cf_7f52395e7a54073ca1d2e72a12bba18b3)
                {

                    RunReportQuery();
                }
            }
            dataAccess.CloseConnection();
        }

        private void OnDetailGridCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    customerGrid.CurrentCell = customerGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    customerGrid.Rows[e.RowIndex].Selected = true;
                    bool focused = customerGrid.Focus();
                }
            }
            catch { }
        }

        void OnContextMenuOpening2(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (!(customerGrid.CurrentRow.Selected))
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        void OnContextMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                customerGrid.ClearSelection();
                customerGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

    }
}
