// Stand-in for the DotNetBarcode library, which no registry here serves: the QR code type only,
// handed on to QRCoder.
using System.IO;
using QRCoder;

public class DotNetBarcode
{
    public enum Types
    {
        QRCode
    }

    public Types Type { get; set; }

    /// <summary>Writes a QR code of content, width by height pixels, to file as a bitmap.</summary>
    public void Save(string content, string file, int width, int height)
    {
        using (var generator = new QRCodeGenerator())
        using (var data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M))
        {
            var png = new PngByteQRCode(data).GetGraphic(1);
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(png)))
            using (var scaled = new System.Drawing.Bitmap(width, height))
            {
                // Each module stays a block of whole black or white pixels (no smoothing).
                using (var graphics = System.Drawing.Graphics.FromImage(scaled))
                {
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    graphics.DrawImage(image, 0, 0, width, height);
                }
                scaled.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }
    }
}
