/*
 * Defines page-end event data as a read-only page record plus a writable cancel flag.
 */
namespace Lorvolin.Scanner.Toolkit
{
    // ページ終了イベント引数のインターフェース
    internal interface IPageEndEventArgs
    {
        bool cancelScan { get; set; }
        ScanPageinfo scanPageInfo { get; }
    }
}
