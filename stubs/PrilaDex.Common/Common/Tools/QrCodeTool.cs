// Stand-in for PrilaDex.Common.Tools (maker's library, not served): QR bitmap through QRCoder.
using System.Drawing;
using QRCoder;

namespace PrilaDex.Common.Tools
{
    public static class QrCodeTool
    {
        public static Bitmap CreateQrCodeBitmap(string text, int sizePx)
        {
            using var generator = new QRCodeGenerator();
            using var data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.M);
            using var code = new QRCode(data);
            using var bitmap = code.GetGraphic(20, Color.Black, Color.White, false);
            return new Bitmap(bitmap, new Size(sizePx, sizePx));
        }
    }
}
