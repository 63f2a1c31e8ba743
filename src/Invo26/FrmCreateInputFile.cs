/*
 * A dialog where the user builds an ordered list of ReceivableModel items, edits each one's name,
 * unit, VAT rate and goods property, and then writes an Excel input template for a chosen version
 * through ExcelProcessor. Selecting a list entry loads that item into the edit fields and shows
 * the right-hand panel. Each field's Leave handler writes its value back into the selected model,
 * so an edit is stored only when focus leaves that field. The combo boxes hold display strings, so
 * two pairs of helpers translate between stored codes and combo indices. Template creation runs as
 * a task, and its continuation reports the result and re-enables the controls.
 */
namespace Invo26
{
    public partial class FrmCreateInputFile : Form
    {
        public FrmCreateInputFile()
        {
            InitializeComponent();
            // The property panel stays hidden until an item is selected;
            // lstReceivables_SelectedIndexChanged shows or hides it from then on.
            splitContainer.Panel2Collapsed = true;

            // The last template in ExcelProcessor.ExcelInputTemplateList becomes the default
            // selection, so the order of that list decides which version is preselected.
            cbbVersion.Items.AddRange([.. ExcelProcessor.ExcelInputTemplateList]);
            if (cbbVersion.Items.Count > 0)
                cbbVersion.SelectedIndex = cbbVersion.Items.Count - 1;
        }

        private string Status
        {
            get => lblStatus.Text;
            // Callers include the task continuation in btnCreate_Click, which may run off the UI
            // thread, so the setter marshals through Invoke and returns instead of touching the
            // label directly.
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => lblStatus.Text = value));
                    return;
                }
                lblStatus.Text = value;
            }
        }

        /// <summary>
        /// Converts a goods-property code to its cbbProp index. Code 3 is not offered, so code 4
        /// sits at index 3, and any unknown code falls back to index 0, for example IndexOfTCHH(7)
        /// gives 0.
        /// </summary>
        private int IndexOfTCHH(int value)
        {
            return value switch
            {
                0 => 0,
                1 => 1,
                2 => 2,
                4 => 3,
                _ => 0
            };
        }

        /// <summary>
        /// Inverse of IndexOfTCHH, so TchhOfIndex(IndexOfTCHH(4)) gives 4 again. Index -1 (nothing
        /// selected) falls to the default and gives code 0.
        /// </summary>
        private int TchhOfIndex(int index)
        {
            return index switch
            {
                0 => 0,
                1 => 1,
                2 => 2,
                3 => 4,
                _ => 0
            };
        }

        /// <summary>
        /// Follows the order of cbbVAT's items in the designer. An unlisted rate such as 7 lands on
        /// index 2, which VatOfIndex turns back into -1.
        /// </summary>
        private int IndexOfVAT(decimal value)
        {
            return value switch
            {
                -3 => 0,
                -2 => 1,
                -1 => 2,
                0 => 3,
                5 => 4,
                8 => 5,
                10 => 6,
                _ => 2
            };
        }

        /// <summary>
        /// Inverse of IndexOfVAT. The default maps any index outside 0 to 6 to -1.
        /// </summary>
        private decimal VatOfIndex(int index)
        {
            return index switch
            {
                0 => -3,
                1 => -2,
                2 => -1,
                3 => 0,
                4 => 5,
                5 => 8,
                6 => 10,
                _ => -1
            };
        }

        /// <summary>
        /// Guards the Leave handlers so that a field losing focus while the list is empty or
        /// unselected writes into no model.
        /// </summary>
        private bool IsNotSelectedItem()
        {
            if (lstReceivables.Items.Count < 1)
                return true;
            if (lstReceivables.SelectedIndex < 0)
                return true;
            return false;
        }

        private void lstReceivables_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = lstReceivables.SelectedIndex;
            int lastIndex = lstReceivables.Items.Count - 1;

            // Reached when the selection is cleared. The fields are emptied and the panel is
            // collapsed so no stale values stay on screen.
            if (index < 0 || lstReceivables.Items.Count < 1)
            {
                txtName.Clear();
                txtUnit.Clear();
                cbbProp.SelectedIndex = -1;
                cbbVAT.SelectedIndex = -1;

                btnMoveDown.Enabled = btnMoveUp.Enabled = btnRemoveReceivable.Enabled = false;
                lblHeaderProperty.Text = "Thuộc tính";
                splitContainer.Panel2Collapsed = true;
                return;
            }

            // From here the selection is known to be valid, and rcModel! is dereferenced below on
            // that basis.
            ReceivableModel? rcModel = lstReceivables.SelectedItem as ReceivableModel;

            txtName.Text = rcModel?.Ten;
            txtUnit.Text = rcModel?.DonViTinh;
            cbbProp.SelectedIndex = IndexOfTCHH(rcModel?.TCHH ?? 0);
            cbbVAT.SelectedIndex = IndexOfVAT(rcModel?.VAT ?? 3);

            splitContainer.Panel2Collapsed = false;
            lblHeaderProperty.Text = lblHeaderProperty.Tag?.ToString()! + rcModel!.Ten;
            btnRemoveReceivable.Enabled = txtName.Enabled = txtUnit.Enabled = cbbProp.Enabled = cbbVAT.Enabled = true;
            // Arrow buttons follow the position: with three items and index 0 selected, Down is
            // enabled and Up is not.
            btnMoveDown.Enabled = index < lastIndex;
            btnMoveUp.Enabled = index > 0;
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (lstReceivables.Items.Count < 1) return;

            int index = lstReceivables.SelectedIndex;
            if (index < 1) return;

            // Moves the entry by removing it and reinserting it one slot earlier, for example from
            // index 2 to index 1. Reselecting it raises SelectedIndexChanged, which refreshes the
            // arrow buttons for the new position.
            var item = lstReceivables.Items[index];
            lstReceivables.Items.RemoveAt(index);
            lstReceivables.Items.Insert(--index, item);
            lstReceivables.SelectedIndex = index;
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (lstReceivables.Items.Count < 1) return;

            int index = lstReceivables.SelectedIndex;
            // The last index that can still move down is Count - 2, so with three items, index 2
            // returns here.
            if (index < 0 || index > lstReceivables.Items.Count - 2) return;

            var item = lstReceivables.Items[index];
            lstReceivables.Items.RemoveAt(index);
            lstReceivables.Items.Insert(++index, item);
            lstReceivables.SelectedIndex = index;
        }

        private void btnAddReceivable_Click(object sender, EventArgs e)
        {
            int num = lstReceivables.Items.Count;
            // The default name is numbered from the current count, so the fourth item added
            // becomes "Khoản thu 4", or the next number that no item holds yet.
            int no = num + 1;
            while (lstReceivables.Items.OfType<ReceivableModel>().Any(item => item.Ten.Equals($"Khoản thu {no}", StringComparison.OrdinalIgnoreCase))) no++;
            lstReceivables.Items.Add(new ReceivableModel($"Khoản thu {no}", 0, $"Đơn vị", 0, -1, 0));
            // The new item is appended at the old count, so selecting num selects it and loads it
            // into the editor.
            lstReceivables.SelectedIndex = num;

            Status = "Đã tạo khoản thu mới";
        }

        private void btnRemoveReceivable_Click(object sender, EventArgs e)
        {
            if (IsNotSelectedItem()) return;

            int index = lstReceivables.SelectedIndex;
            // The message is built before removal, because SelectedItem no longer refers to the
            // item afterwards.
            Status = "Đã xóa " + lstReceivables.SelectedItem?.ToString();
            lstReceivables.Items.RemoveAt(index);

            // Keeps the same position, which now holds the following item. If the removed item was
            // last, the index equals Count and selection goes to 0: with three items, removing
            // index 2 leaves two items and selects index 0.
            if (lstReceivables.Items.Count > 0)
                lstReceivables.SelectedIndex = index < lstReceivables.Items.Count ? index : 0;
        }

        private void UpdateTooltip(object? sender, EventArgs e)
        {
            // The designer stores each editor's Tag as "title|description". A control without a
            // Tag resets the help text instead.
            string[]? args = (sender as Control)?.Tag?.ToString()?.Split("|");
            if (args == null)
            {
                ClearTooltip(sender, e);
                return;
            }

            lblPropertyName.Text = args[0];
            lblPropertyDescription.Text = args[1];
        }

        private void ClearTooltip(object? sender, EventArgs e)
        {
            lblPropertyName.Text = string.Empty;
            lblPropertyDescription.Text = $@"Chọn một khoản thu để sửa nội dung thuộc tính";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtName_Leave(object sender, EventArgs e)
        {
            if (IsNotSelectedItem()) return;
            ClearTooltip(sender, e);

            // Lưu giá trị trước khi chỉnh sửa
            if (lstReceivables.SelectedItem is not ReceivableModel rcModel) return;

            bool error = false;

            // Trims the box in place, so the trimmed text is both checked and stored.
            if ((txtName.Text = txtName.Text.Trim()) == "")
            {
                Notif.MsgErr = "Tên khoản thu không được để trống";
                error = true;
            }
            // Case-insensitive duplicate check that skips the selected item by reference, so
            // re-entering the item's own name in different casing is accepted.
            if (lstReceivables.Items.OfType<ReceivableModel>().Any(item => item.Ten.Equals(txtName.Text, StringComparison.OrdinalIgnoreCase) && !ReferenceEquals(item, lstReceivables.SelectedItem)))
            {
                Notif.MsgErr = "Tên khoản thu đã tồn tại";
                error = true;
            }
            if (error)
            {
                // Trả về giá trị trước khi chỉnh sửa
                txtName.Text = rcModel!.Ten;
                txtName.Focus();
                return;
            }

            // model is the same object as rcModel; only its Ten changes here.
            if (lstReceivables.SelectedItem is ReceivableModel model) model.Ten = txtName.Text;
            // Trick để dữ liệu hiển thị cập nhật kịp thời
            int index = lstReceivables.SelectedIndex;
            // Inserting before removing lets the selection land on the new copy at index, while
            // the old copy, shifted to index + 1, is removed.
            lstReceivables.Items.Insert(index, rcModel);
            lstReceivables.SelectedIndex = index;
            lstReceivables.Items.RemoveAt(index + 1);

            Status = "Đã cập nhật tên cho " + rcModel?.ToString();
        }

        private void txtUnit_Leave(object sender, EventArgs e)
        {
            if (IsNotSelectedItem()) return;
            ClearTooltip(sender, e);

            // An empty unit is rejected and focus is returned, so the model keeps its previous
            // unit.
            if ((txtUnit.Text = txtUnit.Text.Trim()) == "")
            {
                Notif.MsgErr = "Đơn vị tính không được để trống";
                txtUnit.Focus();
                return;
            }

            if (lstReceivables.SelectedItem is ReceivableModel model) model.DonViTinh = txtUnit.Text;

            Status = "Đã cập nhật đơn vị tính cho " + lstReceivables.SelectedItem;
        }

        private void cbbVAT_Leave(object sender, EventArgs e)
        {
            if (IsNotSelectedItem()) return;
            ClearTooltip(sender, e);

            // Text typed into the combo that matches no item leaves SelectedItem null; the
            // selection is reset to the entry for code -1 before it is stored.
            if (cbbVAT.SelectedItem == null)
            {
                cbbVAT.SelectedIndex = IndexOfVAT(-1);
            }

            // The stored rate comes from the selected index, not from the displayed text.
            if (lstReceivables.SelectedItem is ReceivableModel model) model.VAT = VatOfIndex(cbbVAT.SelectedIndex);

            Status = "Đã cập nhật thuế suất cho " + lstReceivables.SelectedItem;
        }

        private void cbbProp_Leave(object sender, EventArgs e)
        {
            if (IsNotSelectedItem()) return;
            ClearTooltip(sender, e);

            if (cbbProp.SelectedItem == null)
            {
                // The same reset as for VAT: an unmatched entry becomes index 0, which is code 0.
                cbbProp.SelectedIndex = IndexOfTCHH(0);
            }

            if (lstReceivables.SelectedItem is ReceivableModel model) model.TCHH = TchhOfIndex(cbbProp.SelectedIndex);

            Status = "Đã cập nhật tính chất hàng hóa cho " + lstReceivables.SelectedItem;
        }

        private void btnSaveEmpty_Click(object sender, EventArgs e)
        {
            if (cbbVersion.SelectedItem == null)
            {
                Notif.MsgErr = "Vui lòng chọn phiên bản file mẫu";
                cbbVersion.Focus();
                return;
            }

            // Clears the file name left over from an earlier save before the dialog opens.
            saveFileDialog.FileName = "";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Value is null when the selected entry is not an ExcelInputTemplateInfo. The call
                // returns a result flag and a message.
                var r = ExcelProcessor.saveInputTemplate(saveFileDialog.FileName, (cbbVersion.SelectedItem as ExcelProcessor.ExcelInputTemplateInfo)?.Value);
                if (!r.result)
                {
                    string msg = r.message!;
                    Notif.MsgErr = msg;
                    Status = msg;
                    return;
                }

                string msg1 = "Đã lưu file mẫu tại " + saveFileDialog.FileName;
                Notif.MsgInf = msg1;
                Status = msg1;
                Utils.OpenFileLocation(saveFileDialog.FileName);
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (cbbVersion.SelectedItem == null)
            {
                Notif.MsgErr = "Vui lòng chọn phiên bản file mẫu";
                cbbVersion.Focus();
                return;
            }

            var list = lstReceivables.Items.OfType<ReceivableModel>().ToList();
            // With no items, the request is routed to the blank-template save, which repeats the
            // version check and opens its own dialog.
            if (list?.Count < 1)
            {
                btnSaveEmpty_Click(sender, e);
                return;
            }

            Status = "Đang tạo file mẫu";
            // Inputs stay disabled while the dialog and the task run; each path below re-enables
            // them.
            splitContainer.Enabled = btnClose.Enabled = btnSaveEmpty.Enabled = btnCreate.Enabled = false;

            saveFileDialog.FileName = "";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                ExcelProcessor.createInputTemplate(saveFileDialog.FileName, list!, cbbVersion.SelectedItem as ExcelProcessor.ExcelInputTemplateInfo).ContinueWith(t =>
                {
                    // A faulted or canceled task shows a generic message, and the exception, if
                    // there is one, is logged.
                    if (t.IsCompletedSuccessfully)
                    {
                        if (t.Result.result)
                        {
                            Status = "Đã lưu file mẫu tại " + saveFileDialog.FileName;
                            Utils.OpenFileLocation(saveFileDialog.FileName);
                        }
                        else
                        {
                            string msg = t.Result.message!;
                            Notif.MsgErr = msg;
                            Status = msg;
                        }
                    }
                    else
                    {
                        string msg = "File mẫu không được lưu";
                        Notif.MsgErr = msg;
                        Status = msg;

                        if (t.Exception != null)
                            Notif.LogError("Tạo file mẫu không thành công. ", t.Exception);
                    }

                    // Runs after every outcome of the task, marshalled to the UI thread because
                    // the continuation may run elsewhere.
                    Invoke(new MethodInvoker(() =>
                    {
                        splitContainer.Enabled = btnClose.Enabled = btnSaveEmpty.Enabled = btnCreate.Enabled = true;
                    }));
                });
            else
                splitContainer.Enabled = btnClose.Enabled = btnSaveEmpty.Enabled = btnCreate.Enabled = true;
        }
    }
}
