using System.Diagnostics;
using System.Text.RegularExpressions;

namespace ShopTests
{
    public partial class Browser
    {
        /// <summary>
        /// Reads a captcha as a person would: fetches its image in this browser's session and reads the
        /// characters off it with tesseract (Debian's tesseract-ocr). Returns "" when nothing is readable.
        /// </summary>
        public async Task<string> ReadCaptcha(string imageUrl, string chars = "0123456789")
        {
            var bytes = await http.GetByteArrayAsync(imageUrl);
            var file = Path.GetTempFileName();
            await File.WriteAllBytesAsync(file, bytes);
            var psi = new ProcessStartInfo("tesseract", $"{file} stdout --psm 7 -c tessedit_char_whitelist={chars}")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using var p = Process.Start(psi);
            var text = await p.StandardOutput.ReadToEndAsync();
            await p.WaitForExitAsync();
            File.Delete(file);
            return Regex.Replace(text, "\\s", "");
        }
    }
}
