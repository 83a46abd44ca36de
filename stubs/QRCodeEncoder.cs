// 替身：代替外部库 ThoughtWorks.QRCode 的 QRCodeEncoder（没有可用的包源提供该库）。
// 只含 VideoPlayerForm.CreateQRCodeImage 用到的成员，编码本身交给 NuGet 包 QRCoder 完成。
using System;
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        /// <summary>
        /// This stub never reads QRCodeEncodeMode, and its enum has only BYTE; the real encoder
        /// also offers NUMERIC and ALPHA_NUMERIC and encodes by the chosen mode.
        /// </summary>
        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        /// <summary>
        /// 每个模块所占的像素数
        /// </summary>
        public int QRCodeScale { get; set; }

        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        /// <summary>
        /// 按给定编码把文本转成字节，以指定的版本和纠错级别编码，黑白绘制（无静区）。
        /// 数据超出该版本的容量时抛出异常。
        /// </summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            // QRCoder 以 ISO-8859-1 按字节写入数据，这里把每个字节作为一个字符交给它
            string bytes = Encoding.GetEncoding("ISO-8859-1").GetString(encoding.GetBytes(content));
            QRCodeGenerator.ECCLevel eccLevel = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), this.QRCodeErrorCorrect.ToString());

            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(bytes, eccLevel, false, false, QRCodeGenerator.EciMode.Default, this.QRCodeVersion))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(this.QRCodeScale, Color.Black, Color.White, false);
            }
        }
    }
}
