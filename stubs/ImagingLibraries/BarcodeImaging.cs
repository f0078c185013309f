// Stand-in for the BarcodeImaging page scanner that RectHelper.ImageBarcodeFallback calls as its
// fallback. It hands the reading on to ZXing.Net.
using System.Collections;
using System.Drawing;
using ZXing;

public class BarcodeImaging
{
    /// <summary>
    /// Adds the text of every barcode found anywhere on the page to codes, as strings. ZXing
    /// chooses the rows it samples itself, so numscans, the number of scan lines, is not used.
    /// </summary>
    public static void FullScanPage(ref ArrayList codes, Bitmap bmp, int numscans)
    {
        BarcodeReader reader = new BarcodeReader();
        reader.Options.TryHarder = true;
        Result[] results = reader.DecodeMultiple(bmp);
        if (results != null)
        {
            foreach (Result result in results)
            {
                codes.Add(result.Text);
            }
        }
    }
}
