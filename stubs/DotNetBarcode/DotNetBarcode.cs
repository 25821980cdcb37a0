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
            using (var scaled = new System.Drawing.Bitmap(image, width, height))
                scaled.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
        }
    }
}
