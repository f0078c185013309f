/*
 * Delivers one page-end record to event handlers and lets a handler ask for cancellation through
 * cancelScan. The image file name and imprinter text are fetched from the native library only when
 * read, each time the property is read. Each buffer is sized from the length in the record.
 */
using System.Text;

namespace Lorvolin.Scanner.Toolkit {
    public class PageEndEventArgs : System.EventArgs, IPageEndEventArgs
    {
        internal ScanPageinfo pageInfo;
        internal bool userCancelScan;
        
        internal PageEndEventArgs(ScanPageinfo PageInfo)
        {
            userCancelScan = false;
            pageInfo = PageInfo;
        }

        public ScanPageinfo scanPageInfo{ get{ return pageInfo; } }
        public bool cancelScan { set{userCancelScan = value;} get{return userCancelScan;} }
        public string ImageFileNameString
        {
            get
            {
                // A zero length means no name is available, so the getter returns null without
                // making a native call.
                if(pageInfo.pathLength == 0) {
                    return null;
                } else {
                    int err = 0;
                    // The builder's capacity is pathLength, so the native call writes at most that
                    // many characters. If pathLength is 260, for example, a 260-character buffer
                    // is reserved.
                    StringBuilder fileName = new StringBuilder(pageInfo.pathLength);
                    ICCT_Wrap.AplIFGetFileName(fileName, ref err);
                    return fileName.ToString();
                }
            }
        }
        public string ImprinterString
        {
            get
            {
                if(pageInfo.impStrLength == 0) {
                    return null;
                } else {
                    int err = 0;
                    StringBuilder strImpStr = new StringBuilder(pageInfo.impStrLength);
                    ICCT_Wrap.AplIFGetImprinterStr(strImpStr, ref err);
                    return strImpStr.ToString();
                }
            }
        }
    }
}
