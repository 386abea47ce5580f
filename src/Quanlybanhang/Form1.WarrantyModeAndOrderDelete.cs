/*
 * Deletes selected sales orders, switches warranty mode and adds customers from the main form.
 * Order deletion scans the sales detail grid for rows whose column 13 reads "Đã chọn". For each
 * one it loads the order from the _Orders table, then either returns its quantities to HangHoa
 * stock or drops it from a BillGiay listing, depending on the action type. It then archives the
 * order into _OrderProducts_Delete and deletes it. The handlers share the form's dataAccess
 * connection and many form fields used as scratch values, so each opens the connection before its
 * queries and closes it afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang {
    public partial class Form1 : Form {
        private void DeleteOrderClick(object sender, EventArgs e) {
            // Without the delete permission flag, only a dialog titled with the current mode is
            // shown.
            if (!bool_ManHinh_BanHang_XoaDonHang) {
                ShowMessageDialog(static_str_quanlybanhang, "", "", "", "", "", "", 450, 147, false);
                return;
            } else {
                bool anySelected = false;
                // This first pass only checks whether any row is marked. A row whose cell 13 is
                // null throws in ToString, and the empty catch skips that row.
                for (rowIndex = 0; rowIndex < SalesDetailGrid.RowCount; rowIndex++) {
                    try {
                        if (SalesDetailGrid.Rows[rowIndex].Cells[13].Value.ToString() == "Đã chọn") {
                            anySelected = true;
                            break;
                        }
                    } catch { }
                }
                if (!anySelected) {
                    ShowMessageDialog("Bạn chưa chọn đơn hàng cần xóa.", "", "", "", "", "", "", 270, 147, false);
                } else if (ShowMessageDialog("Bạn có chắc chắn muốn xóa các đơn hàng đã chọn?", "Đồng ý", "", "", "", "Hủy bỏ", str_error, 420, 200, true)) {
                    // Resetting this flag makes the first stock update of the batch the one whose
                    // result is checked for a connection failure.
                    deletePrompted = false;
                    dataAccess.OpenConnection();
                    for (rowIndex = 0; rowIndex < SalesDetailGrid.RowCount; rowIndex++) {
                        try {
                            // Any exception while handling a row skips the rest of that row's
                            // steps, including its delete, and moves on to the next row. Examples
                            // are a missing order or a date that cannot be parsed.
                            if (SalesDetailGrid.Rows[rowIndex].Cells[13].Value.ToString() == "Đã chọn") {
                                // Column 14 holds the order ID used as the _Orders key, and column
                                // 15 holds the action type that decides how stock is restored.
                                logPrefix = SalesDetailGrid.Rows[rowIndex].Cells[14].Value.ToString();
                                itemsSummary = "";
                                actionType = SalesDetailGrid.Rows[rowIndex].Cells[15].Value.ToString();
                                resultTable = dataAccess.QueryTable("select * from " + str_quanlybanhangTEN + "_Orders where ID='" + EscapeSqlLiteral(logPrefix) + "'");
                                // Column 1 of the order row is parsed as a date and reformatted
                                // with the pattern in loc_dinhdangngaythangnam.
                                dateText = string.Format("{0:"+loc_dinhdangngaythangnam+"}", Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
                                orderKey = resultTable.Rows[0][0].ToString();
                                // customerInfo, from column 2, is the packed item list that the
                                // stock restore and the archive both read.
                                customerInfo = resultTable.Rows[0][2].ToString();
                                customerName = FormatAmount(resultTable.Rows[0][3].ToString());
                                contactName = FormatAmount(resultTable.Rows[0][4].ToString());
                                noteText = resultTable.Rows[0][5].ToString();
                                // The sales log row for this order supplies documentNo. If there
                                // is none, Rows[0] throws and the row is skipped.
                                resultTable = dataAccess.QueryTable("select id from " + str_quanlybanhangTEN + "_LogBanHang where id_donhang='" + EscapeSqlLiteral(orderKey) + "'");
                                documentNo = resultTable.Rows[0][0].ToString();
                                // Fields are joined with "&@#&". Every "<small>" in the note also
                                // becomes a separator, so the note may add several fields.
                                receiptBody = logPrefix + "&@#&" + documentNo + "&@#&" + dateText.ToString() + "&@#&" + actionType + "&@#&" + customerName + "&@#&" + contactName + "&@#&" + noteText.Replace("<small>", "&@#&");
                                // These five action types restore stock by parsing the packed item
                                // list.
                                if (actionType == "Quản lý bán hàng" || actionType == "Quản lý thay máy" || actionType == "Nhân viên bảo hành" || actionType == "OrderProducts_Bill" || actionType == "OrderProducts_BillPTY") {
                                    try {
                                        itemTable = new DataTable();
                                        itemTable.Columns.Add("ID");
                                        itemTable.Columns.Add("Tên sản phẩm");
                                        itemTable.Columns.Add("NHAP");
                                        entryParts = customerInfo.Split(new string[]
                                        {
                                            "&@#&"
                                        }, StringSplitOptions.None);
                                        // The list is read in groups of seven fields: field 0 is
                                        // an existing amount, 1 the item code, 2 the unit and 3
                                        // the quantity. For example, "2&@#&SP01&@#&cai&@#&3&@#&…"
                                        // yields SP01 with a total of 5. An incomplete trailing
                                        // group throws at an index, and the catch then skips the
                                        // whole update loop for that order.
                                        for (int j = 0; j < entryParts.Length; j += 7) {
                                            itemName = entryParts[j + 1].ToString();
                                            itemsSummary += "&@#&" + itemName;
                                            itemUnit = entryParts[j + 2].ToString();
                                            currentValue = entryParts[j + 3].Replace("<small>", "");
                                            runningTotal = 0.0;
                                            existingAmountText = entryParts[j].ToString().Replace("<small>", "");
                                            // The quantity must parse. The existing amount is
                                            // added only when it parses, so an empty field counts
                                            // as zero.
                                            runningTotal = Convert.ToDouble(currentValue);
                                            try {
                                                runningTotal += Convert.ToDouble(existingAmountText);
                                            } catch { }
                                            // Row layout is column 0 the item code, column 1 the
                                            // summed quantity as text, column 2 the unit.
                                            itemTable.Rows.Add(new object[]
                                            {
                                                itemName,
                                                runningTotal.ToString(),
                                                itemUnit
                                            });
                                        }
                                        int itemIndex = 0;
                                        while (itemIndex < itemTable.Rows.Count) {
                                            // The summed quantity is added back to SoLuong of the
                                            // HangHoa row whose Ma equals the item code.
                                            enteredValue = Convert.ToDouble(itemTable.Rows[itemIndex][1].ToString().Replace("<small>", ""));
                                            if (actionType == "OrderProducts_Bill") {
                                                sqlQuery = "update HangHoa set SoLuong=SoLuong+" + enteredValue + " where Ma='" + EscapeSqlLiteral(itemTable.Rows[itemIndex][0].ToString()) + "'";
                                            } else {
                                                sqlQuery = "update HangHoa set SoLuong=SoLuong+" + enteredValue + " where Ma='" + EscapeSqlLiteral(itemTable.Rows[itemIndex][0].ToString()) + "'";
                                            }
                                            // Only the first update of the batch is checked. If it
                                            // fails, the connection is closed, an error is shown
                                            // and the handler returns, and orders already handled
                                            // stay handled. Later updates ignore their results.
                                            if (!deletePrompted) {
                                                if (dataAccess.ExecuteUpdateRepairOnly(sqlQuery) == false) {
                                                    dataAccess.CloseConnection();
                                                    ShowMessageDialog("Không kết nối Database mysql", "", "", "", "", "", "", 400, 147, false);
                                                    return;
                                                }
                                                deletePrompted = true;
                                            } else {
                                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                            }
                                            if (actionType == "OrderProducts_BillPTY") {
                                                sqlQuery = "update HangHoa set SoLuong=SoLuong+" + enteredValue + " where Ma='" + EscapeSqlLiteral(itemTable.Rows[itemIndex][0].ToString()) + "'";
                                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                            }
                                            itemIndex++;
                                        }
                                    } catch { }
                                } else {
                                    // BillGiay orders restore no stock. Instead they are removed
                                    // from the listing of the BillGiay record whose ReceiptType
                                    // equals the order's packed info.
                                    if (actionType == "OrderProducts_BillGiay") {
                                        try {
                                            sqlQuery = "select * from " + str_quanlybanhangTEN + "_OrderProducts_BillGiay where listProducts2='" + EscapeSqlLiteral(logPrefix) + "'";
                                            resultTable = dataAccess.QueryTable(sqlQuery);
                                            documentKey = customerInfo;
                                            // orderNumber comes from column 0 of the BillGiay row
                                            // whose listProducts2 equals this order ID. It later
                                            // becomes that record's listProducts value.
                                            orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                                            sqlQuery = "select listProducts2 from " + str_quanlybanhangTEN + "_OrderProducts_BillGiay where ReceiptType='" + EscapeSqlLiteral(documentKey) + "'";
                                            resultTable = dataAccess.QueryTable(sqlQuery);
                                            statusText = resultTable.Rows[0][0].ToString();
                                            splitParts = statusText.Split(new string[]
                                            {
                                                "&@#&"
                                            }, StringSplitOptions.None);
                                            statusText = "";
                                            // The listing is read in groups of five, and only
                                            // groups whose fifth field is not this order ID are
                                            // kept. A trailing separator leaves a short last
                                            // group, whose index error the inner catch skips. For
                                            // example, with order "A",
                                            // "1&@#&2&@#&3&@#&4&@#&A&@#&5&@#&6&@#&7&@#&8&@#&B&@#&"
                                            // becomes "5&@#&6&@#&7&@#&8&@#&B&@#&".
                                            for (int j = 0; j < splitParts.Length; j += 5) {
                                                try {
                                                    if (splitParts[j + 4].ToString () != logPrefix) {
                                                        statusText = string.Concat(new string[]
                                                        {
                                                            statusText,
                                                            splitParts[j].ToString (),
                                                            "&@#&",
                                                            splitParts[j + 1].ToString (),
                                                            "&@#&",
                                                            splitParts[j + 2].ToString (),
                                                            "&@#&",
                                                            splitParts[j + 3].ToString (),
                                                            "&@#&",
                                                            splitParts[j + 4].ToString (),
                                                            "&@#&"
                                                        });
                                                    }
                                                } catch { }
                                            }
                                            // Writes the filtered listing back to the same
                                            // ReceiptType record.
                                            sqlQuery = string.Concat(new object[]
                                            {
                                                "update "+str_quanlybanhangTEN+"_OrderProducts_BillGiay set listProducts='",
                                                orderNumber,
                                                "', listProducts2='",
                                                EscapeSqlLiteral(statusText),
                                                "' where ReceiptType='",
                                                EscapeSqlLiteral(documentKey),
                                                "'"
                                            });
                                            dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                        } catch { }
                                    }
                                }
                                // The archive key joins the order ID, the user name and the
                                // current time with a 12-hour clock and AM/PM marker.
                                logEntry = string.Concat(new string[]
                                {
                                    logPrefix,
                                    static_str_user,
                                    string.Format("{0:dd_MM_yyyy hh_mm_ss tt}", DateTime.Now)
                                });
                                // The archive row stores the key, user, order key, receipt body,
                                // timestamp and packed item list. It also stores the log id and
                                // item summary, both lowercased with Vietnamese diacritics
                                // removed.
                                dataAccess.ExecuteUpdateRepairOnly(string.Concat(new string[]
                                {
                                    "insert into " + str_quanlybanhangTEN + "_OrderProducts_Delete values(null,'",
                                    EscapeSqlLiteral(logEntry),
                                    "','",
                                    EscapeSqlLiteral(static_str_user),
                                    "','",
                                    EscapeSqlLiteral(orderKey),
                                    "','",
                                    EscapeSqlLiteral(receiptBody),
                                    "','",
                                    string.Format("{0:"+loc_dinhdangngaythangnamVIET+" hh:mm:ss}", DateTime.Now),
                                    "','",
                                    EscapeSqlLiteral(customerInfo),
                                    "','",
                                    EscapeSqlLiteral(RemoveVietnameseDiacritics(documentNo).ToLower()),
                                    "','",
                                    EscapeSqlLiteral(RemoveVietnameseDiacritics(itemsSummary).ToLower()),
                                    "')"
                                }));
                                // The order row is deleted only after its archive insert in the
                                // same row pass.
                                sqlQuery = "delete from " + str_quanlybanhangTEN + "_Orders where ID='" + EscapeSqlLiteral(logPrefix) + "'";
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                        } catch { }
                    }
                    // Grids are reloaded while the connection is still open. The report that is
                    // rebuilt depends on the current mode.
                    LoadSalesData();
                    LoadSelectionResults();
                    dataAccess.CloseConnection();
                    if (str_quanlybanhang == "Quản lý bán hàng") {
                        BuildReport3();
                    } else if (str_quanlybanhang == "Quản lý thay máy" || str_quanlybanhang == "Nhân viên bảo hành") {
                        RunReportQuery();
                    }
                }
            }
            // Reached on every path, including the permission and nothing-selected cases.
            dataAccess.CloseConnection();
        }
        /// <summary>
        /// Warranty-staff mode always forces warranty mode off. When warranty mode is on, the
        /// warranty tab labels show and the income, employee and status labels each shift right by
        /// 127 pixels (427→554, 554→681, 681→808). Each active/inactive label pair shares one
        /// position.
        /// </summary>
        private void UpdateWarrantyLayout() {
            if (str_quanlybanhang == "Nhân viên bảo hành") {
                bool_CheDoBaohanh = false;
            }
            if (bool_CheDoBaohanh) {
                lblWarrantyTabInactive.Show();
                lblWarrantyTab.Show();
                lblIncomeTab.Location = new Point(554, 11);
                lblExpenseTab.Location = new Point(554, 11);
                lblEmployeeTabInactive.Location = new Point(681, 11);
                lblEmployeeTab.Location = new Point(681, 11);
                lblStatusOn.Location = new Point(808, 11);
                lblStatusOff.Location = new Point(808, 11);
            } else {
                lblWarrantyTabInactive.Hide();
                lblWarrantyTab.Hide();
                lblIncomeTab.Location = new Point(427, 11);
                lblExpenseTab.Location = new Point(427, 11);
                lblEmployeeTabInactive.Location = new Point(554, 11);
                lblEmployeeTab.Location = new Point(554, 11);
                lblStatusOn.Location = new Point(681, 11);
                lblStatusOff.Location = new Point(681, 11);
            }
        }
        private void WarrantyCheckboxClick(object sender, EventArgs e) {
            // Only users whose group equals the string read from resource pool entry 6514 may
            // toggle the mode. Everyone else gets the mode-titled dialog.
            if (static_str_user_nhom != Resources.StringPool.ReadString(6514)) {
                ShowMessageDialog(static_str_quanlybanhang, "", "", "", "", "", "", 450, 147, false);
            } else {
                // Turning the mode off also hides column 9 of productGrid. In both branches
                // UpdateWarrantyLayout runs after the flag changes because it reads the flag, and
                // the statement built by Update_TenPhieuIn is then executed.
                if (bool_CheDoBaohanh == true) {
                    label04.Image = Resources.ImageResources.Unchecked_Checkbox_256;
                    bool_CheDoBaohanh = false;
                    productGrid.Columns[9].Visible = false;
                    UpdateWarrantyLayout();
                    dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());
                } else {
                    label04.Image = Resources.ImageResources.Checked_Checkbox_256;
                    bool_CheDoBaohanh = true;
                    ShowMessageDialog("Đã kích hoạt chế độ bảo hành", "", "", "", "", "", "", 500, 147, false);
                    UpdateWarrantyLayout();
                    dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());
                    // Turning the mode on ends by closing the form once the layout and the
                    // statement have run.
                    Close();
                }
            }
        }
        private void AddCustomerClick(object sender, EventArgs e) {
            // Needs the add-customer permission flag, otherwise only the mode-titled dialog
            // appears.
            if (!bool_ManHinh_NhapHang_KhachHang_Them) {
                ShowMessageDialog(static_str_quanlybanhang, "", "", "", "", "", "", 450, 147, false);
            } else {
                KhachHang_Form form = new KhachHang_Form(true);
                form.ShowDialog();
                // Combo data is reloaded only if bool_refresh is true after the modal customer
                // form closes. The flag is then cleared so the next call starts from false.
                if (bool_refresh) {
                    dataAccess.OpenConnection();
                    LoadComboData();
                    dataAccess.CloseConnection();
                }
                bool_refresh = false;
            }
        }
    }
}
