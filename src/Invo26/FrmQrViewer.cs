namespace Invo26
{
    /// <summary>
    /// Shows a QR picture large, with the link it stands for below it.
    /// </summary>
    public class FrmQrViewer : Form
    {
        private readonly PictureBox picQR;
        private readonly LinkLabel lnkLink;

        public FrmQrViewer()
        {
            picQR = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
            lnkLink = new LinkLabel { Dock = DockStyle.Bottom, Height = 30 };
            // Opens the label's text at click time, so setting Link later changes the target.
            lnkLink.LinkClicked += (s, e) => Utils.OpenLink(lnkLink.Text);
            // The Fill box is added before the bottom-docked link, so the link is laid out first
            // and the picture takes only the space above it.
            Controls.Add(picQR);
            Controls.Add(lnkLink);
            Text = "QR";
            ClientSize = new Size(420, 450);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
        }

        public Image? QR
        {
            get => picQR.Image;
            set => picQR.Image = value;
        }

        public string Link
        {
            get => lnkLink.Text;
            set => lnkLink.Text = value;
        }
    }
}
