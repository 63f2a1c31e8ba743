namespace Invo26
{
    partial class VL
    {
        /// <summary>
        /// Licence states: activated, pending, banned, not licensed, unknown reply.
        /// </summary>
        enum ls { a, p, b, n, u }

        private static string GetMainboardSerial() => Utils.GetMainboardSerial();

        /// <summary>
        /// Shows a pending bill. canUse becomes true only when the server then says the device is
        /// activated.
        /// </summary>
        class Main : Form
        {
            public static bool canUse = false;

            public Main(BilIn bill)
            {
                var lblBill = new Label
                {
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Text = $"Mã hóa đơn: {bill.idBill}\nSố tiền: {Utils.FormatCurrency(bill.price)}",
                };
                var btnCheck = new Button { Dock = DockStyle.Bottom, Height = 32, Text = "Kiểm tra thanh toán" };
                btnCheck.Click += async (s, e) =>
                {
                    canUse = await ChLs() == ls.a;
                    if (canUse) Close();
                };
                Controls.Add(lblBill);
                Controls.Add(btnCheck);
                Text = "Thanh toán";
                ClientSize = new Size(360, 160);
                StartPosition = FormStartPosition.CenterScreen;
            }
        }
    }
}
