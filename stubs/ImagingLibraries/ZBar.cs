// Stand-in for the ZBar barcode reader's .NET binding, as RectHelper calls it: ImageScanner with
// SetConfiguration and Scan, Symbol.Data, SymbolType and Config. It hands the decoding on to
// ZXing.Net and reads only the symbologies that are enabled.
using System;
using System.Collections.Generic;
using System.Drawing;
using ZXing;

namespace ZBar
{
    public enum SymbolType
    {
        /// <summary>With SetConfiguration: every symbology at once.</summary>
        NONE = 0,
        CODE39 = 39,
        CODE128 = 128
    }

    public enum Config
    {
        ENABLE = 0
    }

    /// <summary>One barcode found in an image.</summary>
    public class Symbol
    {
        public string Data { get; internal set; }
    }

    /// <summary>
    /// Reads barcodes from an image. Every symbology starts enabled.
    /// </summary>
    public class ImageScanner : IDisposable
    {
        private static readonly Dictionary<SymbolType, BarcodeFormat> Formats = new Dictionary<SymbolType, BarcodeFormat>
        {
            { SymbolType.CODE39, BarcodeFormat.CODE_39 },
            { SymbolType.CODE128, BarcodeFormat.CODE_128 }
        };

        private readonly HashSet<SymbolType> enabled = new HashSet<SymbolType>(Formats.Keys);

        /// <summary>
        /// Config.ENABLE with value 0 turns the symbology off, any other value on; SymbolType.NONE
        /// stands for all of them.
        /// </summary>
        public void SetConfiguration(SymbolType symbology, Config config, int value)
        {
            foreach (SymbolType type in Formats.Keys)
            {
                if (symbology == SymbolType.NONE || symbology == type)
                {
                    if (value != 0) enabled.Add(type);
                    else enabled.Remove(type);
                }
            }
        }

        /// <summary>
        /// Every enabled barcode found in the image as it lies, unturned; an empty list when there
        /// is none or nothing is enabled.
        /// </summary>
        public List<Symbol> Scan(Image image)
        {
            List<Symbol> symbols = new List<Symbol>();
            if (enabled.Count == 0) return symbols;
            BarcodeReader reader = new BarcodeReader();
            reader.Options.TryHarder = true;
            reader.Options.PossibleFormats = new List<BarcodeFormat>();
            foreach (SymbolType type in enabled)
            {
                reader.Options.PossibleFormats.Add(Formats[type]);
            }
            Bitmap bitmap = image as Bitmap ?? new Bitmap(image);
            Result[] results = reader.DecodeMultiple(bitmap);
            if (results != null)
            {
                foreach (Result result in results)
                {
                    symbols.Add(new Symbol { Data = result.Text });
                }
            }
            return symbols;
        }

        public void Dispose()
        {
        }
    }
}
