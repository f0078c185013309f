/*
 * Wraps a native scanner interface, ICCT_Wrap, as a component: most methods set err to 0, pass
 * their arguments to the matching ICCT_Wrap call and return its result unchanged. Scanning goes
 * through ScanExec or ScanExec_MK2, which first register PageEndProc with the native side and then
 * start the scan. During the scan, PageEndProc handles each page by calling a callback stored by
 * EntryEventFunc or by raising PageEnd, and returns -1 to cancel. An exception thrown while a page
 * is handled is kept in ScanExcpt and rethrown once the native scan call has returned. The
 * callback fields are static, so every instance shares them.
 */
using System;
using System.Text;
using System.IO;
namespace Lorvolin.Scanner.Toolkit
{
	public class ScanCtrl : System.ComponentModel.Component, IScanCtrl
	{
		#region ScanCtrlDeclaration

		#region delegate
		/// <summary>
		/// ScanCtrl's delegate-declaration.
		/// </summary>
		public delegate void PageEndEventHandler(object sender, PageEndEventArgs e);
		/// <summary>
		/// Shape of both the client callback stored by EntryEventFunc and the internal callback
		/// handed to AplIFEntryEventFunc; a negative return from the client callback makes
		/// PageEndProc cancel the scan.
		/// </summary>
		public delegate int  PageEndCallBack(ref ScanPageinfo pageInfo);

		#endregion

		#region event & delegate
		public event PageEndEventHandler PageEnd;

		#endregion

		#region function
		/// <summary>
		/// Generated PageEnd Event.
		/// </summary>
		protected virtual void OnPageEnd(PageEndEventArgs eventArg)
		{
			// With no subscribers nothing is called, and PageEndProc then reads cancelScan as the
			// PageEndEventArgs constructor left it.
			if(PageEnd != null){
				PageEnd(this, eventArg);
			}
		}
		#endregion
		#endregion

		public ScanCtrl()
		{
			InitializeComponent();
		}

		public ScanCtrl(System.ComponentModel.IContainer container)
		{
			// Adding to the container lets the container dispose this component along with its own
			// contents; a null container throws here, before InitializeComponent runs.
			container.Add(this);
			InitializeComponent();
		}

		#region IScanCtrl メンバ

		public int InitInstance(string strAppName, IntPtr hWnd, int bAlert, out int err)
		{
			// err must be definitely assigned before it can be passed by ref, so each wrapper
			// zeroes it first, and the native call may then overwrite it.
			err = 0;
			int ret = ICCT_Wrap.AplIFInitInstance(strAppName,hWnd,bAlert,ref err);
			return ret;
		}

		public int ScanSelectDlg(out int err) 
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFScanSelectDlg(ref err);
			return ret;
		}

		public int ScanSetting(int dispFlag,string strIniFile,string strCustomFile, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFScanSetting(dispFlag,strIniFile,strCustomFile,ref err);
			return ret;
		}
    

		public int GetScannerList(StringBuilder strScanner, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFGetScannerList(strScanner,ref err);
			return ret;
		}

		public int ScanUserSetting(int dispFlag, string strIniPath, int setNo, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFScanUserSetting(dispFlag,strIniPath,setNo,ref err);
			return ret;
		}

		/// <summary>
		/// Returns 0 to continue and -1 to cancel. The client callback is used only when the scan's
		/// useEvent is false and EntryEventFunc has stored one; otherwise PageEnd is raised, so
		/// useEvent false with no stored callback still raises the event. For example, with
		/// useEvent false and a callback returning -5, this returns -1.
		/// </summary>
		internal int PageEndProc( ref ScanPageinfo PageInf)
		{
			try
			{
				if(!useEvent && userCallBack != null)
				{
					// Call client's callback procedure.
					if(userCallBack(ref PageInf) < 0){
						return -1;
					}
				}
				else
				{
					PageEndEventArgs eventArg = new PageEndEventArgs(PageInf);
					OnPageEnd(eventArg);

					// Cancel Scan.
					if (eventArg.cancelScan)
						return -1;
				}
			}
			catch (Exception e)
			{
				// The exception is not allowed to leave this method, which runs on the native
				// side's call; ScanExec or ScanExec_MK2 rethrows it after the native scan returns,
				// and a later exception in the same scan replaces an earlier one.
				ScanExcpt = e;
				return -1; // Cancel.
			}
			return (0);
		}

		/// <summary>
		/// Executes scanner driver from the specified setting file.
		/// </summary>
		/// <param name="strScanIniPath"> Path of the ScanSetting file. </param>
		/// <param name="strCstmIniPath"> Path of the CustomSetting file. </param>
		/// <param name="dispProgress"> Setting of whether to display the progress dlg.</param>
		public int ScanExec(string strScanIniPath,string strCstmIniPath,int dispProgress, bool useEvent, out int err)
		{
			// Cleared first so an exception left over from an earlier scan is not rethrown by this
			// one.
			ScanExcpt = null;
			this.useEvent = useEvent;

			internalCallBack = null;
			// Keeping the delegate in a field holds a reference to it after this method's locals
			// go out of scope; because the field is static, the instance that started the most
			// recent scan is the one whose PageEndProc is registered.
			internalCallBack = new PageEndCallBack(this.PageEndProc);
			
			err = 0;
			int ret = ICCT_Wrap.AplIFEntryEventFunc(internalCallBack, IntPtr.Zero, ref err);
			// If registration fails, the scan is not started and the registration's code and err
			// are returned.
			if(ret < 0) {
				return ret;
			}

			err = 0;
			ret = ICCT_Wrap.AplIFScanExec(strScanIniPath,strCstmIniPath, dispProgress, ref err);

			if(ScanExcpt != null){
				 // When a page handler threw, the caller gets that exception instead of ret, and
				 // the err set by the scan is lost with it.
				 throw ScanExcpt;
			}
			return ret;
		}

		public int GetWarinig(out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFGetWarning(ref err);
			return ret;
		}
		public int CurrentScanSetting(string strScanIniPath,string strCstmIniPath,out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFCurrentScanSetting(strScanIniPath,strCstmIniPath,ref err);
			return ret;
		}
		public int CheckIniFile(int mode, string strIniPath,string strLogPath,out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFCheckIniFile(mode,strIniPath,strLogPath,ref err);
			return ret;
		}

		public int ExitInstance(out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFExitInstance(ref err);
			return ret;
		}
		public int ScanSelect(int listId , string strScannerName, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFScanSelect(listId, strScannerName, ref err);
			return ret;
		}
		public int ScanCancel(out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFSetScanCancel(ref err);
			return ret;
		}
		public int CheckADFPaper(out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFCheckADFPaper(ref err);
			return ret;
		}
		public int GetCounterInfo(out int counterValue, out int err)
		{
			err=0;
			// Zeroed for the same reason as err: an out parameter must be assigned before it is
			// passed by ref.
			counterValue=0;
			int ret = ICCT_Wrap.AplIFGetCounterInfo(ref counterValue, ref err);
			return ret;
		}

		private static PageEndCallBack internalCallBack = null;
		/// <summary>
		/// Set by EntryEventFunc. In a scan started with useEvent false, PageEndProc calls it instead
		/// of raising PageEnd. Nothing in this class clears it, so it serves all such later scans.
		/// </summary>
		private static PageEndCallBack userCallBack = null;
		/// <summary>
		/// useEvent of the scan in progress: true raises PageEnd for each page.
		/// </summary>
		private bool useEvent = true;
		/// <summary>
		/// Exception caught in PageEndProc during the current scan, or null; read after the native
		/// scan call returns.
		/// </summary>
		private Exception ScanExcpt = null;

		/// <summary>
		/// Makes no native call: it only stores the callback for later scans that use useEvent
		/// false, ignores reserve and always returns 0 with err 0.
		/// </summary>
		public int EntryEventFunc(PageEndCallBack CallBackProc, IntPtr reserve, out int err)
		{
			err = 0;
			// Wrapping CallBackProc.Invoke in a new delegate means a null CallBackProc throws a
			// NullReferenceException here.
			userCallBack = new PageEndCallBack(CallBackProc.Invoke);
			return 0;
		}


		public int GetFileName(StringBuilder stringBuild, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFGetFileName(stringBuild, ref err);
			return ret;
		}
		public int GetOrgFileName(StringBuilder stringBuild, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFGetOrgFileName(stringBuild, ref err);
			return ret;
		}
		public int GetImprinterString(StringBuilder stringBuild, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFGetImprinterStr(stringBuild, ref err);
			return ret;
		}

		public int GetReferencePlateInfo(out int bBlack, out int err)
		{
			err=0;
			bBlack = 0;
			int ret = ICCT_Wrap.AplIFGetReferencePlateInfo(ref bBlack, ref err);
			return ret;
		}

		public int GetAllCounterInfo(ref SCAN_COUNTERINFO counterInfo, out int err)
		{
			err=0;
			// This native call takes err as out rather than ref, so the zero assigned just above
			// is not passed in.
			int ret = ICCT_Wrap.AplIFGetAllCounterInfo(ref counterInfo, out err);
			return ret;
		}
		public int GetScannerInfo(ref SCAN_SCANNERINFO scannerInfo, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFGetScannerInfo(ref scannerInfo, out err);
			return ret;
		}
		public int GetSleepInfo(ref SCAN_SLEEPMODEINFO sleepModeInfo, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFGetSleepInfo(ref sleepModeInfo, out err);
			return ret;
		}

		public int ClearCounters(int counterKind, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFClearCounters(counterKind, out err);
			return ret;
		}
		public int SetCautionCounters(int counterKind, int newCounter, int setMode, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFSetCautionCounters(counterKind, newCounter, setMode, out err);
			return ret;
		}
		public int SetSleepTime(SCAN_SLEEPMODEINFO newSleepModeInfo, out int err)
		{
			err=0;
			int ret = ICCT_Wrap.AplIFSetSleepTime(newSleepModeInfo, out err);
			return ret;
		}
		/// <summary>
		/// Follows the same order as ScanExec: reset the stored exception, record useEvent,
		/// register PageEndProc, run the scan, then rethrow any page-handler exception; rescan,
		/// scanMode and rect go to the native call by ref.
		/// </summary>
		public int ScanExec_MK2(ref RESCANLESS_INF rescan, ref SCANMODE_INF scanMode, string strScanIniPath, string strCstmIniPath, int dispProgress, bool useEvent, ref PREVIEW_RECT rect, out int err)
		{
			ScanExcpt = null;
			this.useEvent = useEvent;

			internalCallBack = null;
			internalCallBack = new PageEndCallBack(this.PageEndProc);
			
			err = 0;
			// A negative result here returns before AplIFScanExec_MK2 is called, so none of the
			// by-ref structures are passed to the scan.
			int ret = ICCT_Wrap.AplIFEntryEventFunc(internalCallBack, IntPtr.Zero, ref err);
			if(ret < 0) {
				return ret;
			}

			err = 0;
			ret = ICCT_Wrap.AplIFScanExec_MK2(ref rescan, ref scanMode,strScanIniPath, strCstmIniPath, dispProgress, ref rect, ref err);

			if(ScanExcpt != null){
				 throw ScanExcpt;
			}
			return ret;
		}
		public int ScanSetting_MK2(int dispFlag, string strIniFile, string strCustomFile, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFScanSetting_MK2(dispFlag,strIniFile,strCustomFile,ref err);
			return ret;
		}
		public int ScanUserSetting_MK2(int dispFlag, string strIniPath, int setNo, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFScanUserSetting_MK2(dispFlag,strIniPath,setNo,ref err);
			return ret;
		}
		public int GetBarcodeInfo(ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo1, ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo2, ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo3, ref ICCT_BARCODE_RESULT_DETAIL barcodeInfo4, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFGetBarcodeInfo(ref barcodeInfo1, ref barcodeInfo2, ref barcodeInfo3, ref barcodeInfo4, out err);
			return ret;
		}
		public int GetBarcodeCnt(ref int barcodeCnt, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFGetBarcodeCnt(ref barcodeCnt, out err);
			return ret;
		}
		public int GetSerialNoStr(StringBuilder stringBuild, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFGetSerialNoStr(stringBuild, ref err);
			return ret;
		}
		public int GetDigitalImprinterStr(StringBuilder stringBuild, out int err)
		{
			err = 0;
			int ret = ICCT_Wrap.AplIFGetDigitalImprinterStr(stringBuild, ref err);
			return ret;
		}

		#endregion

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; no native call is made, so
			// ExitInstance is not run by disposal.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
