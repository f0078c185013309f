namespace Lorvolin.Scanner.Toolkit
{
    /// <summary>
    /// Rectangle in left/top/right/bottom order, passed by reference to the native scan call and
    /// embedded in barcode results, so the field order must stay as declared.
    /// </summary>
    public struct PREVIEW_RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Passed by ref to AplIFScanExec_MK2; the fixed arrays keep four ints inline so the native
    /// side sees one flat block, which is why the struct is unsafe.
    /// </summary>
    public unsafe struct RESCANLESS_INF
    {
        public int assistMode;                          // AST 実行可否 (0:不可 1:可能)
        /// <summary>
        /// Exactly four slots; writing past index 3 through a fixed buffer is not bounds-checked.
        /// </summary>
        public fixed int selectID[4];                   // API_SELECT_MODE_VALUE NPZ で指定可能な API_SELECT_MODE_USECUSTOM 以外を指定する
        public fixed int autoPreviewImgMode[4];         // AST 画像表示タイプ
        /// <summary>
        /// Marshalled as an ANSI string pointer under the CharSet of the calling import, not as an
        /// inline character array.
        /// </summary>
        public string orgImgDataFileName;               // データファイル名
        public int aplRotateAngle;                      // データを指定角度で回転して表示 (API_ROTANGLE_VALUE から指定　指定外は 0 回転)
        public int astDisp;                             // AST 画像の表示 (0:表示しない 1:表示する)
        public int bBlankPageSkip;                      // AST 白紙スキップ (0:無効 1:有効)
        public int bScanBlankPageSkip;                  // 白紙原稿設定の有効 (0:ページを作る 1:ページを作らない)
        public int bScanBinaryColor;                    // 白黒2値・カラーの読取り
        public int bDispMultiStremImgType;              // プレビュー ダイアログ (マルチストリームスキャン アシスト起動時のみ)
        public int bFrtorBk;                            // 文字明瞭度補正の ON/OFF (高機能オプション時のみ)
        public int bUpdateDocDelete;                    // 文書ボックスの更新 (true:更新しない。保存変更不要を戻り値として返す)
        public int bDisableRescan;                      // 単票スキャンの場合に取り込み取消しで、カットアップしたか
        public int idrFrRotAngle;                       // データを指定角度で回転して表示 (API_ROTANGLE_VALUE から指定　指定外は 0 回転)
        public int idrBkRotAngle;                       // データを指定角度で回転して表示 (API_ROTANGLE_VALUE から指定　指定外は 0 回転)
        public int scannerID;                           // スキャナー指定のための機能ID(0：コントローラー 1：スキャナー１ 2：スキャナー２)
        public int chgRes;                              // スキャナー能力で読取解像度を変更したか
    }

    /// <summary>
    /// Passed by ref alongside RESCANLESS_INF to AplIFScanExec_MK2; only ints, so its layout is the
    /// declared field order.
    /// </summary>
    public struct SCANMODE_INF
    {
        public int scanMode;                            // スキャンモード (0:通常 1:二回目以降の分割スキャン)
        public int bAstBlankPage;                       // AST 白紙スキップ (0:無効 1:有効)
        public int bAstBinaryColor;                     // 白黒/カラー判定 (0:白黒 1:カラー)
        public int bAstImageQuality;                    // AST 画像処理 (0:無効 1:有効)
        public int bAstUniqueImage;                     // AST ユニーク画像出力 (0:無効 1:通常低速 2:超速 3:高速)
        public int iAstUniqueImage;                     // AST ユニーク画像出力の取出し状態 (0:通常 1:欠落あり)
        public int bAstDogEar;                          // AST 二つ折り検出 (0:無効 1:有効)
        public int iAstDogEarLength;                    // AST 二つ折り検出のしきい値
        public int nBinType;                            // 白黒２値：画質ハンドリング (0:文字優先 1:標準  2:写真優先　3:薄い文字) 
        public int nGry08Type;                          // 白黒２値：画像区分 (0:自動 1:標準 2:写真 3:地図・図面 4:書類・書面 32:詳細指定)
        public int nClr24Type;                          // カラー：画質ハンドリング (0:文字優先 1:標準  2:写真優先) 
    }

    /// <summary>
    /// Filled by AplIFGetAllCounterInfo through a ref parameter; size is the first field.
    /// </summary>
    public struct SCAN_COUNTERINFO
    {
        public int size;
        public int systemCounter;
        public int flatbedCounter;
        public int cleanRollerCounter;
        public int cleanRollerCaution;
        public int replaceRollerCounter;
        public int replaceRollerCaution;
        public int cleanRollerSetting;
        public int replaceRollerSetting;
        public int scanningGlassSetting;
    }

    /// <summary>
    /// firmwareVersion is a string, so this struct is marshalled rather than copied as a flat block
    /// of ints.
    /// </summary>
    public struct SCAN_SCANNERINFO
    {
        public int size;
        public int flatbedEnabled;
        public string firmwareVersion;
        public int preImprinter;
        public int postImprinter;
    }

    /// <summary>
    /// Read by AplIFGetSleepInfo through ref, but passed by value to AplIFSetSleepTime, so reading
    /// and writing use different calling shapes.
    /// </summary>
    public struct SCAN_SLEEPMODEINFO
    {
        public int size;
        public int sleepTime;
        public int standbyEnabled;
        public int standbyTime;
        public int sleepTimeFlatbedOption;
        public int standbyEnabledFlatbedOption;
        public int standbyTimeFlatbedOption;
    }

    /// <summary>
    /// Delivered to the page-end callback and stored by value in PageEndEventArgs; its length
    /// fields size the buffers for the later name and text queries.
    /// </summary>
    public unsafe struct ScanPageinfo                 // ページ終了情報
    {
        public System.IntPtr      hWnd;               // スキャンウインドウのハンドル
        public System.IntPtr      hOrgImage;          // 画像へのハンドルのアドレス
        public int                imageMode;          // スキャンモード ScanCtrl.IMAGE_MODE
        public int                deletePage;         // 文書削除 (0:削除なし 1:削除あり)
        public int                bBack;              // 反対面 (0:表面 1:裏面)
        public int                triggerCode;        // 取り込みトリガ(ACTION_TRIGGER_CODE)
        public int                multiStream;        // 多重出力の有無
        /// <summary>
        /// A value of 0 makes ImageFileNameString return null without calling native code.
        /// </summary>
        public int                pathLength;         // 画像パス名文字列の最大長
        /// <summary>
        /// A value of 0 makes ImprinterString return null without calling native code.
        /// </summary>
        public int                impStrLength;       // インプリンタ文字列の最大長
        public int                impStrLengthDigital;// デジタルインプリンタ文字列の最大長
        public int                orgFileLength;      // ファイル名の最大長
        public int assistMode;                    // AST 実行可否 (0:不可 1:可能)
        public fixed int selectID[4];             // API_SELECT_MODE_VALUE
        public fixed int autoPreviewImgMode[4];   // AST 画像表示タイプ
        public int aplRotateAngle;                // データを指定角度で回転して表示
        public int astDisp;                       // ASTの画像表示可否(0:非表示　1:表示)
        public int bBlankPageSkip;                // ASTの白紙スキップ設定　(0:無効　1:有効)
        public int bScanBlankPageSkip;            // 白紙原稿の設定有効　(0:ページ生成する　1:ページ生成しない)
        public int bScanBinaryColor;              // 白黒/カラーの読み込み状態(0:白黒　1:カラー)
        public int bDispMultiStremImgType;        // プレビューにマルチストリームの表示タイプを通知 (拡張機能:各スキャンモードの表示)(非アシスト起動時のみ)
        public int bFrtorBk;                      // 文字明瞭度補正モード(0:OFF　1:ON)(非アシスト起動時のみ)
    }
}
