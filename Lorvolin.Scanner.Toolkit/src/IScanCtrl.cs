/*
 * Defines the barcode result struct and the internal IScanCtrl contract for a scanner controller.
 * Most methods mirror an ICCT_Wrap entry in name and arguments, but every err here is out, so
 * callers need not set it first. ScanExec and ScanExec_MK2 add a useEvent flag that the native
 * calls do not have. ScanCancel corresponds to AplIFSetScanCancel. Page-end notifications are
 * offered two ways: through the raw EntryEventFunc callback and through the PageEnd .NET event
 * typed by ScanCtrl.PageEndEventHandler.
 */
using System;
using System.Text;

namespace Lorvolin.Scanner.Toolkit
{
    /// <summary>
    /// Holds one decoded barcode, and AplIFGetBarcodeInfo fills one of these per slot. With no
    /// StructLayout attribute, a C# struct is laid out sequentially. The field order here is
    /// therefore the order the native side reads and writes, and reordering the fields would
    /// misalign every field after the change.
    /// </summary>
    public struct ICCT_BARCODE_RESULT_DETAIL
    {
        public int barcodeResultType;
        /// <summary>
        /// The barcode position is four ints (left, top, right, bottom) stored inline in this
        /// struct, not behind a pointer.
        /// </summary>
        public PREVIEW_RECT barcodeResultRect;
        public int barcodeResultDirection;
        /// <summary>
        /// In a marshalled struct, a string field becomes a pointer to native text, not an inline
        /// character array.
        /// </summary>
        public string barcodeResultString;
    }


    // スキャナコントローラー外部アクセスインターフェース定義
    internal interface IScanCtrl
    {
        // スキャナ接続系API
        int InitInstance(
            string strAppName,
            IntPtr hWnd,
            int bAlert,
            out int err
        );

        // スキャナコントローラー バージョン情報画面
        int ScanSelectDlg(out int err);

        // スキャナコントローラー スキャン設定状態表示
        int ScanSetting(
            int dispFlag,
            string strIniFile,
            string strCustomFile,
            out int err
        );

        // スキャナコントローラー スキャン設定状態表示(MK2専用)
        int ScanSetting_MK2(
            int dispFlag,
            string strIniFile,
            string strCustomFile,
            out int err
        );

        // スキャナ一覧
        int GetScannerList(StringBuilder strScanner, out int err);

        // Information by filename of scanned image
        int GetFileName(StringBuilder stringBuild, out int err);

        // ユーザ設定読み込み
        int ScanUserSetting(
            int dispFlag,
            string strIniPath,
            int setNo,
            out int err
        );

        // ユーザ設定読み込み(MK2用)
        int ScanUserSetting_MK2(
            int dispFlag,
            string strIniPath,
            int setNo,
            out int err
        );

        // スキャン終了通知CALLBACK関数のセット
        int EntryEventFunc(
            ScanCtrl.PageEndCallBack CallBackProc,
            IntPtr reserve,
            out int err
        );

        // カウンタ値取得
        int GetCounterInfo(out int counterValue, out int err);

        // スキャン制御
        int ScanExec(
            string strScanIniPath,
            string strCstmIniPath,
            int dispProgress,
            bool useEvent,
            out int err
        );

        // スキャン制御(MK2用)
        int ScanExec_MK2(
            ref RESCANLESS_INF rescan,
            ref SCANMODE_INF scanMode,
            string strScanIniPath,
            string strCstmIniPath,
            int dispProgress,
            bool useEvent,
            ref PREVIEW_RECT rect,
            out int err
        );

        // 複数枚検出/二つ折り検出の警告状態取得
        int GetWarinig(out int err);

        // スキャン中状態取得
        int CurrentScanSetting(
            string strScanIniPath,
            string strCstmIniPath,
            out int err
        );

        // スキャナが給紙原稿（上向き、下向き）を認識かを判定
        int CheckADFPaper(out int err);

        // AST設定 読込み
        int CheckIniFile(
            int mode,
            string strIniPath,
            string strLogPath,
            out int err
        );

        // インスタンス終了処理
        int ExitInstance(out int err);

        // スキャナリスト切替(指定)
        int ScanSelect(
            int listId,
            string strScannerName,
            out int err
        );

        // 画像処理の中止
        int ScanCancel(out int err);

        // ページ終了情報、スキャン終了情報取得
        event ScanCtrl.PageEndEventHandler PageEnd;

        // Information by reference plate info
        int GetReferencePlateInfo(out int bBlack, out int err);

        // Information All Counter Value  
        int GetAllCounterInfo (ref SCAN_COUNTERINFO counterInfo, out int err);
        
        // Information Scanner Options
        int GetScannerInfo (ref SCAN_SCANNERINFO scannerInfo, out int err);
        
        //Information Sleep Mode(InfoSetting)
        int GetSleepInfo (ref SCAN_SLEEPMODEINFO sleepModeInfo, out int err);
        
        // Clear  Counters
        int ClearCounters ( int counterKind, out int err );
        
        // Set  Caution Counters
        int SetCautionCounters ( int counterKind, int newCounter, int setMode, out int err );
        
        // Set  Sleep Time
        int SetSleepTime ( SCAN_SLEEPMODEINFO newSleepModeInfo, out int err );
        
        // Get Barcode Info
        int GetBarcodeInfo (
            ref ICCT_BARCODE_RESULT_DETAIL   barcodeInfo1,
            ref ICCT_BARCODE_RESULT_DETAIL   barcodeInfo2,
            ref ICCT_BARCODE_RESULT_DETAIL   barcodeInfo3,
            ref ICCT_BARCODE_RESULT_DETAIL   barcodeInfo4,
            out  int                     err
        );
        // Get Barcode Count
        int GetBarcodeCnt (ref int barcodeCnt, out int err);

        // Get Serial No String
        int GetSerialNoStr(StringBuilder stringBuild, out int err);

        // Get Digital Imprinter String
        int GetDigitalImprinterStr(StringBuilder stringBuild, out int err);
    }
}
