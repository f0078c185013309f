/*
 * Stand-in for the scanner driver's native library PacsAplIF.dll, built as libPacsAplIF.so.
 * No scanner is attached: it offers one scanner, and a scan feeds the image files of the folder
 * named by the environment variable PACSAPLIF_FEEDER, one page a file, in name order.
 * Signatures and struct layouts follow ICCT_Wrap.cs and AplDef.cs of the scanner toolkit.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define EXPORT __attribute__((visibility("default")))

/* err codes */
#define ERR_NONE          0
#define ERR_NOT_OPEN      1   /* no session: AplIFInitInstance was not called */
#define ERR_NO_SCANNER    2   /* no scanner selected, or an unknown one */
#define ERR_NO_PAPER      3   /* the feeder is empty or its folder is missing */
#define ERR_PARAM         4   /* a parameter out of range */
#define ERR_NO_CALLBACK   5   /* a scan without a page-end callback */

#define SCANNER_NAME "Scanner Stand-in"
#define FIRMWARE     "1.00"

typedef struct {
    void *hWnd;
    void *hOrgImage;
    int imageMode;
    int deletePage;
    int bBack;
    int triggerCode;
    int multiStream;
    int pathLength;
    int impStrLength;
    int impStrLengthDigital;
    int orgFileLength;
    int assistMode;
    int selectID[4];
    int autoPreviewImgMode[4];
    int aplRotateAngle;
    int astDisp;
    int bBlankPageSkip;
    int bScanBlankPageSkip;
    int bScanBinaryColor;
    int bDispMultiStremImgType;
    int bFrtorBk;
} ScanPageinfo;

typedef struct { int left, top, right, bottom; } PREVIEW_RECT;

typedef struct {
    int assistMode;
    int selectID[4];
    int autoPreviewImgMode[4];
    char *orgImgDataFileName;
    int aplRotateAngle, astDisp, bBlankPageSkip, bScanBlankPageSkip, bScanBinaryColor;
    int bDispMultiStremImgType, bFrtorBk, bUpdateDocDelete, bDisableRescan;
    int idrFrRotAngle, idrBkRotAngle, scannerID, chgRes;
} RESCANLESS_INF;

typedef struct {
    int scanMode, bAstBlankPage, bAstBinaryColor, bAstImageQuality, bAstUniqueImage;
    int iAstUniqueImage, bAstDogEar, iAstDogEarLength, nBinType, nGry08Type, nClr24Type;
} SCANMODE_INF;

typedef struct {
    int size, systemCounter, flatbedCounter, cleanRollerCounter, cleanRollerCaution;
    int replaceRollerCounter, replaceRollerCaution, cleanRollerSetting, replaceRollerSetting;
    int scanningGlassSetting;
} SCAN_COUNTERINFO;

typedef struct {
    int size;
    int flatbedEnabled;
    char *firmwareVersion;
    int preImprinter;
    int postImprinter;
} SCAN_SCANNERINFO;

typedef struct {
    int size, sleepTime, standbyEnabled, standbyTime;
    int sleepTimeFlatbedOption, standbyEnabledFlatbedOption, standbyTimeFlatbedOption;
} SCAN_SLEEPMODEINFO;

typedef struct {
    int barcodeResultType;
    PREVIEW_RECT barcodeResultRect;
    int barcodeResultDirection;
    char *barcodeResultString;
} ICCT_BARCODE_RESULT_DETAIL;

typedef int (*PageEndCallBack)(ScanPageinfo *pageInfo);

static int g_open = 0;
static int g_selected = 0;
static int g_cancel = 0;
static void *g_hWnd = NULL;
static PageEndCallBack g_callback = NULL;
static char g_fileName[4096] = "";
static SCAN_COUNTERINFO g_counter = { sizeof(SCAN_COUNTERINFO) };
static SCAN_SLEEPMODEINFO g_sleep = { sizeof(SCAN_SLEEPMODEINFO), 15, 1, 4, 15, 1, 4 };

static int fail(int *err, int code)
{
    if (err) *err = code;
    return -1;
}

static int ok(int *err)
{
    if (err) *err = ERR_NONE;
    return 0;
}

/* Checks that a session is open; returns 0 when it is. */
static int closed(int *err)
{
    if (g_open) return 0;
    fail(err, ERR_NOT_OPEN);
    return 1;
}

static void copy_out(char *dest, const char *src)
{
    if (dest) strcpy(dest, src);
}

EXPORT int AplIFInitInstance(const char *appName, void *hWnd, int bAlert, int *err)
{
    (void)appName; (void)bAlert;
    g_open = 1;
    g_selected = 1;
    g_hWnd = hWnd;
    return ok(err);
}

EXPORT int AplIFExitInstance(int *err)
{
    if (closed(err)) return -1;
    g_open = 0;
    g_selected = 0;
    g_callback = NULL;
    return ok(err);
}

EXPORT int AplIFScanSelectDlg(int *err)
{
    return closed(err) ? -1 : ok(err);
}

EXPORT int AplIFScanSetting(int dispDlg, const char *iniPath, const char *customPath, int *err)
{
    (void)dispDlg; (void)iniPath; (void)customPath;
    return closed(err) ? -1 : ok(err);
}

EXPORT int AplIFScanSetting_MK2(int dispDlg, const char *iniPath, const char *customPath, int *err)
{
    return AplIFScanSetting(dispDlg, iniPath, customPath, err);
}

EXPORT int AplIFScanUserSetting(int dispDlg, const char *iniPath, int setNo, int *err)
{
    (void)dispDlg; (void)iniPath; (void)setNo;
    return closed(err) ? -1 : ok(err);
}

EXPORT int AplIFScanUserSetting_MK2(int dispDlg, const char *iniPath, int setNo, int *err)
{
    return AplIFScanUserSetting(dispDlg, iniPath, setNo, err);
}

EXPORT int AplIFCurrentScanSetting(const char *iniPath, const char *customPath, int *err)
{
    (void)iniPath; (void)customPath;
    return closed(err) ? -1 : ok(err);
}

EXPORT int AplIFCheckIniFile(int mode, const char *iniPath, const char *logPath, int *err)
{
    (void)mode; (void)iniPath; (void)logPath;
    return closed(err) ? -1 : ok(err);
}

EXPORT int AplIFGetScannerList(char *str, int *err)
{
    if (closed(err)) return -1;
    copy_out(str, SCANNER_NAME);
    return ok(err);
}

EXPORT int AplIFScanSelect(int listID, const char *scannerName, int *err)
{
    if (closed(err)) return -1;
    if (listID != 0 && !(scannerName && strcmp(scannerName, SCANNER_NAME) == 0))
        return fail(err, ERR_NO_SCANNER);
    g_selected = 1;
    return ok(err);
}

EXPORT int AplIFEntryEventFunc(PageEndCallBack pageEndFunc, void *reserve, int *err)
{
    (void)reserve;
    if (closed(err)) return -1;
    g_callback = pageEndFunc;
    return ok(err);
}

static int is_image(const char *name)
{
    static const char *exts[] = { ".png", ".jpg", ".jpeg", ".bmp", ".tif", ".tiff", ".gif" };
    const char *dot = strrchr(name, '.');
    if (!dot) return 0;
    for (size_t i = 0; i < sizeof(exts) / sizeof(exts[0]); i++)
        if (strcasecmp(dot, exts[i]) == 0) return 1;
    return 0;
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

static int keep_image(const struct dirent *d)
{
    return is_image(d->d_name);
}

/* Lists the feeder folder's image files in name order: their count, or -1 when the folder is not
 * set or not there. */
static int list_feeder(const char **folder, struct dirent ***list)
{
    *folder = getenv("PACSAPLIF_FEEDER");
    *list = NULL;
    return *folder ? scandir(*folder, list, keep_image, by_name) : -1;
}

/* Feeds every image file of the feeder folder through the page-end callback. */
static int feed(int *err)
{
    if (closed(err)) return -1;
    if (!g_selected) return fail(err, ERR_NO_SCANNER);
    if (!g_callback) return fail(err, ERR_NO_CALLBACK);
    const char *folder;
    struct dirent **list;
    int n = list_feeder(&folder, &list);
    if (n <= 0) {
        free(list);
        return fail(err, ERR_NO_PAPER);
    }
    g_cancel = 0;
    for (int i = 0; i < n; i++) {
        if (!g_cancel) {
            snprintf(g_fileName, sizeof(g_fileName), "%s/%s", folder, list[i]->d_name);
            ScanPageinfo page;
            memset(&page, 0, sizeof(page));
            page.hWnd = g_hWnd;
            page.pathLength = (int)strlen(g_fileName) + 1;
            page.orgFileLength = page.pathLength;
            g_counter.systemCounter++;
            g_counter.cleanRollerCounter++;
            g_counter.replaceRollerCounter++;
            if (g_callback(&page) < 0) g_cancel = 1;
        }
        free(list[i]);
    }
    free(list);
    return ok(err);
}

EXPORT int AplIFScanExec(const char *scanPath, const char *customPath, int bProg, int *err)
{
    (void)scanPath; (void)customPath; (void)bProg;
    return feed(err);
}

EXPORT int AplIFScanExec_MK2(RESCANLESS_INF *rescan, SCANMODE_INF *scanMode, const char *scanPath,
                             const char *customPath, int bProg, PREVIEW_RECT *rect, int *err)
{
    (void)rescan; (void)scanMode; (void)scanPath; (void)customPath; (void)bProg; (void)rect;
    return feed(err);
}

EXPORT int AplIFSetScanCancel(int *err)
{
    if (closed(err)) return -1;
    g_cancel = 1;
    return ok(err);
}

EXPORT int AplIFGetFileName(char *str, int *err)
{
    if (closed(err)) return -1;
    copy_out(str, g_fileName);
    return ok(err);
}

EXPORT int AplIFGetOrgFileName(char *str, int *err)
{
    return AplIFGetFileName(str, err);
}

EXPORT int AplIFGetWarning(int *err)
{
    return closed(err) ? -1 : ok(err);
}

/* Answers 1 when the feeder holds paper, 0 when it is empty. */
EXPORT int AplIFCheckADFPaper(int *err)
{
    if (closed(err)) return -1;
    const char *folder;
    struct dirent **list;
    int n = list_feeder(&folder, &list);
    for (int i = 0; i < n; i++) free(list[i]);
    free(list);
    ok(err);
    return n > 0 ? 1 : 0;
}

EXPORT int AplIFGetCounterInfo(int *counter, int *err)
{
    if (closed(err)) return -1;
    *counter = g_counter.systemCounter;
    return ok(err);
}

EXPORT int AplIFGetAllCounterInfo(SCAN_COUNTERINFO *info, int *err)
{
    if (closed(err)) return -1;
    *info = g_counter;
    return ok(err);
}

/* counterKind 0 clears the page counters, 1 the clean-roller one, 2 the replace-roller one. */
EXPORT int AplIFClearCounters(int counterKind, int *err)
{
    if (closed(err)) return -1;
    switch (counterKind) {
    case 0: g_counter.systemCounter = g_counter.cleanRollerCounter = g_counter.replaceRollerCounter = 0; break;
    case 1: g_counter.cleanRollerCounter = 0; break;
    case 2: g_counter.replaceRollerCounter = 0; break;
    default: return fail(err, ERR_PARAM);
    }
    return ok(err);
}

/* counterKind 1 sets the clean-roller caution, 2 the replace-roller caution. */
EXPORT int AplIFSetCautionCounters(int counterKind, int newCounter, int setMode, int *err)
{
    (void)setMode;
    if (closed(err)) return -1;
    switch (counterKind) {
    case 1: g_counter.cleanRollerCaution = newCounter; break;
    case 2: g_counter.replaceRollerCaution = newCounter; break;
    default: return fail(err, ERR_PARAM);
    }
    return ok(err);
}

EXPORT int AplIFGetSleepInfo(SCAN_SLEEPMODEINFO *info, int *err)
{
    if (closed(err)) return -1;
    *info = g_sleep;
    return ok(err);
}

EXPORT int AplIFSetSleepTime(SCAN_SLEEPMODEINFO info, int *err)
{
    if (closed(err)) return -1;
    g_sleep = info;
    g_sleep.size = sizeof(SCAN_SLEEPMODEINFO);
    return ok(err);
}

/* The marshaller frees the string it finds in the struct, so the version is a fresh copy. */
EXPORT int AplIFGetScannerInfo(SCAN_SCANNERINFO *info, int *err)
{
    if (closed(err)) return -1;
    info->size = sizeof(SCAN_SCANNERINFO);
    info->flatbedEnabled = 0;
    info->firmwareVersion = strdup(FIRMWARE);
    info->preImprinter = 0;
    info->postImprinter = 0;
    return ok(err);
}

EXPORT int AplIFGetReferencePlateInfo(int *bBlack, int *err)
{
    if (closed(err)) return -1;
    *bBlack = 0;
    return ok(err);
}

/* No imprinter and no barcode reader are fitted: the strings are empty and no barcode is found. */
EXPORT int AplIFGetImprinterStr(char *str, int *err)
{
    if (closed(err)) return -1;
    copy_out(str, "");
    return ok(err);
}

EXPORT int AplIFGetDigitalImprinterStr(char *str, int *err)
{
    return AplIFGetImprinterStr(str, err);
}

EXPORT int AplIFGetSerialNoStr(char *str, int *err)
{
    if (closed(err)) return -1;
    copy_out(str, "0000000000");
    return ok(err);
}

EXPORT int AplIFGetBarcodeCnt(int *barcodeCnt, int *err)
{
    if (closed(err)) return -1;
    *barcodeCnt = 0;
    return ok(err);
}

EXPORT int AplIFGetBarcodeInfo(ICCT_BARCODE_RESULT_DETAIL *b1, ICCT_BARCODE_RESULT_DETAIL *b2,
                               ICCT_BARCODE_RESULT_DETAIL *b3, ICCT_BARCODE_RESULT_DETAIL *b4, int *err)
{
    (void)b1; (void)b2; (void)b3; (void)b4;
    return closed(err) ? -1 : ok(err);
}
