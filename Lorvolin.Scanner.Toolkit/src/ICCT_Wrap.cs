/*
 * Declares P/Invoke bindings. ICCT_Wrap maps scanner functions exported by PacsAplIF.dll, and
 * WinAPIWrap maps kernel32 routines that lock, unlock, free and copy global memory blocks. Each
 * scanner entry returns an int, and all of them except AplIFSaveDIB also report a code through an
 * err parameter. Entries marked CharSet.Ansi convert .NET strings to and from single-byte ANSI
 * text. The entries without it carry no strings, so the default charset does not matter there.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Lorvolin.Scanner.Toolkit
{
    /// <summary>
    /// Entries that take err by ref need the caller to set err before the call. Entries declared
    /// with out int err do not.
    /// </summary>
    internal static class ICCT_Wrap
    {
        /// <summary>
        /// bAlert is a plain int, so callers pass 0 or 1 rather than a .NET bool. hWnd goes through
        /// as a raw window handle.
        /// </summary>
        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFInitInstance(
            string pAppName,
            IntPtr hWnd,
            int bAlert,
            ref int err
        );

        [DllImport("PacsAplIF.dll")]
        static internal extern int AplIFScanSelectDlg(ref int err);

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFScanSetting(
            int dispDlg,
            string pIniPath,
            string pCustomPath,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFScanSetting_MK2(
            int dispDlg,
            string pIniPath,
            string pCustomPath,
            ref int err
        );

        /// <summary>
        /// A StringBuilder here is a buffer that the caller allocates and the library writes into.
        /// Its capacity sets the buffer size, so the caller must reserve enough room for the
        /// result. PageEndEventArgs does this with the lengths from ScanPageinfo.
        /// </summary>
        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetScannerList(
            StringBuilder pStr,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetFileName(
            StringBuilder pStr,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetOrgFileName(
            StringBuilder pStr,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFScanUserSetting(
            int dispDlg,
            string pIniPath,
            int setNo,
            ref int err
        );
        
        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFScanUserSetting_MK2(
            int dispDlg,
            string pIniPath,
            int setNo,
            ref int err
        );

        /// <summary>
        /// The delegate is passed to the library as a native function pointer. The caller must keep
        /// a reference to it for as long as the library may call back. Otherwise the garbage
        /// collector can collect the delegate, and a later callback would reach freed code.
        /// </summary>
        [DllImport("PacsAplIF.dll")]
        static internal extern int AplIFEntryEventFunc(
            ScanCtrl.PageEndCallBack pageEndFunc,
            System.IntPtr reserve,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFScanExec(
            string pScanPath,
            string pCustomPath,
            int bProg,
            ref int err
        );

        /// <summary>
        /// The three structs go by ref, so the library can read them and write results back into
        /// the caller's instances. RESCANLESS_INF holds a string field, so it is copied through the
        /// marshaller rather than pinned.
        /// </summary>
        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFScanExec_MK2(
            ref RESCANLESS_INF rescan,
            ref SCANMODE_INF scanMode,
            string pScanPath,
            string pCustomPath,
            int bProg,
            ref PREVIEW_RECT rect,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetWarning(ref int err);

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFCurrentScanSetting(
            string pIniPath,
            string pCustomPath,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFCheckIniFile(
            int mode,
            string pInitPath,
            string pLogPath,
            ref int err
        );

        [DllImport("PacsAplIF.dll")]
        static internal extern int AplIFExitInstance(ref int err);

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFScanSelect(
            int listID,
            string pScannerName,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFSetScanCancel(ref int err);

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFCheckADFPaper(ref int err);

        /// <summary>
        /// This is the only scanner entry without an err parameter, so its int return is the only
        /// outcome it reports.
        /// </summary>
        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFSaveDIB(IntPtr hDib, string filePath);

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetCounterInfo(
            ref int counter,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetImprinterStr(
            StringBuilder strBuilder,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetReferencePlateInfo(
            ref int bBlack,
            ref int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetAllCounterInfo(
            ref SCAN_COUNTERINFO counterInfo,
            out int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetScannerInfo(
            ref SCAN_SCANNERINFO scannerInfo,
            out int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetSleepInfo(
            ref SCAN_SLEEPMODEINFO sleepModeInfo,
            out int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFClearCounters(
            int counterKind,
            out int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFSetCautionCounters(
            int counterKind,
            int newCounter,
            int setMode,
            out int err
        );

        /// <summary>
        /// Unlike the Get calls, the sleep settings go by value. Data flows one way into the
        /// library, and nothing is written back to the caller's struct.
        /// </summary>
        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFSetSleepTime(
            SCAN_SLEEPMODEINFO newSleepModeInfo,
            out int err
        );

        /// <summary>
        /// Each of the four barcode slots is a separate by-ref struct with a string field and a
        /// nested PREVIEW_RECT. Each one is therefore marshalled out and back on its own.
        /// </summary>
        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetBarcodeInfo(
            ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo1,
            ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo2,
            ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo3,
            ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo4,
            out int err
        );

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetBarcodeCnt(ref int barcodeCnt, out int err);

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetSerialNoStr(StringBuilder strBuilder, ref int err);

        [DllImport("PacsAplIF.dll", CharSet = CharSet.Ansi)]
        static internal extern int AplIFGetDigitalImprinterStr(StringBuilder strBuilder, ref int err);
    }


    // Windows API 全般
    internal static class WinAPIWrap
    {
        /// <summary>
        /// GlobalLock returns a raw pointer into the block behind a global memory handle. The block
        /// should be released with GlobalUnlock before the handle is passed to GlobalFree.
        /// </summary>
        [DllImport("kernel32.dll")]
        unsafe internal static extern void *GlobalLock(System.IntPtr hMem);

        [DllImport("kernel32.dll")]
        internal static extern int GlobalUnlock(System.IntPtr hMem);

        [DllImport("kernel32.dll")]
        internal static extern System.IntPtr GlobalFree(System.IntPtr hMem);

        /// <summary>
        /// The EntryPoint binds CopyMemory to RtlMoveMemory, which copies length bytes and allows
        /// the source and destination to overlap. Because length is an int, one call copies at most
        /// int.MaxValue bytes.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        unsafe internal static extern void CopyMemory(void *dest, void* src, int length);
    }
}
