namespace Zalnenor.BeldeLix
{
    /// <summary>
    /// Shown while the licence check runs.
    /// </summary>
    internal class FrmSplash : Form
    {
        public FrmSplash()
        {
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "Đang kiểm tra giấy phép...",
            });
            // With no border and no taskbar entry, the user cannot move or close this window, so
            // code must close it.
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 90);
            ShowInTaskbar = false;
            TopMost = true;
        }
    }
}
