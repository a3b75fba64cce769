/* Plain stand-in for miniblink's node.dll (the web renderer SkyBrowser draws from; Windows only). It renders nothing:
 * a view keeps its url, title and size, fires the load callbacks when a url is loaded (the title is a local file's
 * <title>, else the url), and paint fills the view white. There is no JS engine: the global object holds only the
 * functions bound with wkeJsBindFunction (called with their arguments) and window.open (which raises the view's
 * create-view callback); every other global and call answers undefined. It keeps each view's last input event for
 * wkeStandInInput (not a miniblink call). Built by ReportsMaster.csproj with gcc into libnode.so and mapped for Mono
 * in App.config. Strings cross as UTF-16 (wchar_t on Windows). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar16;
typedef int64_t jsValue;
typedef struct { wchar16 *text; } wkeString;
typedef void *cb;

enum { JSTYPE_NUMBER, JSTYPE_STRING, JSTYPE_BOOLEAN, JSTYPE_OBJECT, JSTYPE_FUNCTION, JSTYPE_UNDEFINED };
enum { IN_MSG, IN_X, IN_Y, IN_FLAGS, IN_DELTA, IN_KEYDOWN, IN_KEYPRESS, IN_KEYUP, IN_FOCUS, IN_COUNT };

typedef struct View View;
typedef struct { View *view; int argc; const jsValue *argv; } ExecState;
struct View {
    wkeString url, title;
    int width, height, dirty, input[IN_COUNT];
    ExecState es;
    cb urlChanged, titleChanged, documentReady, loadBegin, loadEnd, console, createView, navigation;
    void *urlChangedP, *titleChangedP, *documentReadyP, *loadBeginP, *loadEndP, *consoleP, *createViewP, *navigationP;
};

typedef void (*wkeURLChangedCallback)(View *, void *, wkeString *);
typedef void (*wkeDocumentReadyCallback)(View *, void *);
typedef int (*wkeLoadUrlBeginCallback)(View *, void *, wkeString *, void *);
typedef void (*wkeLoadUrlEndCallback)(View *, void *, wkeString *, void *, void *, int);
typedef View *(*wkeCreateViewCallback)(View *, void *, int, wkeString *, void *);
typedef jsValue (*wkeJsNativeFunction)(ExecState *, void *);

/* values: the upper 32 bits give the kind, the lower the slot; strings live in a ring of slots */
#define KIND(v) ((int)((uint64_t)(v) >> 32))
#define SLOT(v) ((int)((v) & 0xffffffff))
enum { K_UNDEFINED = 1, K_STRING, K_FUNCTION, K_OPEN };
#define RING 1024
static wchar16 *strings[RING];
static int nextString;
#define MAXBOUND 64
static struct { char name[128]; wkeJsNativeFunction fn; void *param; } bound[MAXBOUND];
static int nbound, initialized;

static size_t wlen(const wchar16 *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static void wset(wkeString *s, const wchar16 *text, size_t n)
{
    free(s->text);
    s->text = calloc(n + 1, sizeof(wchar16));
    if (text) memcpy(s->text, text, n * sizeof(wchar16));
}

/* UTF-8 -> UTF-16 (for a page's title) */
static void wsetUtf8(wkeString *s, const char *u, size_t n)
{
    wchar16 *out = calloc(n + 1, sizeof(wchar16));
    size_t o = 0;
    for (size_t i = 0; i < n; ) {
        unsigned c = (unsigned char)u[i];
        int extra = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;
        uint32_t cp = extra ? c & (0x3f >> extra) : c;
        for (i++; extra > 0 && i < n; extra--, i++) cp = (cp << 6) | ((unsigned char)u[i] & 0x3f);
        if (cp >= 0x10000) { cp -= 0x10000; out[o++] = 0xd800 | (cp >> 10); cp = 0xdc00 | (cp & 0x3ff); }
        out[o++] = (wchar16)cp;
    }
    wset(s, out, o);
    free(out);
}

/* a file:// url's path in UTF-8, %XX decoded; NULL for other urls */
static char *filePath(const wchar16 *url)
{
    static const char scheme[] = "file://";
    size_t n = wlen(url), k = strlen(scheme);
    if (n < k) return NULL;
    for (size_t i = 0; i < k; i++) if (url[i] != (wchar16)scheme[i]) return NULL;
    char *path = calloc(n * 3 + 1, 1), *p = path;
    for (size_t i = k; i < n; i++) {
        unsigned c = url[i];
        if (c == '%' && i + 2 < n) { char hex[3] = { (char)url[i + 1], (char)url[i + 2], 0 }; *p++ = (char)strtol(hex, NULL, 16); i += 2; }
        else if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xc0 | (c >> 6); *p++ = 0x80 | (c & 0x3f); }
        else { *p++ = 0xe0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3f); *p++ = 0x80 | (c & 0x3f); }
    }
    return path;
}

static char *readFile(const char *path, long *len)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    if (!f) { *len = 0; return NULL; }
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = calloc(*len + 1, 1);
    *len = (long)fread(buf, 1, *len, f);
    fclose(f);
    return buf;
}

void wkeInitialize(void) { initialized = 1; }
void wkeFinalize(void) { initialized = 0; }

View *wkeCreateWebView(void)
{
    if (!initialized) return NULL;
    View *v = calloc(1, sizeof(View));
    v->es.view = v;
    wset(&v->url, NULL, 0);
    wset(&v->title, NULL, 0);
    return v;
}

void wkeDestroyWebView(View *v)
{
    if (!v) return;
    free(v->url.text);
    free(v->title.text);
    free(v);
}

void wkeResize(View *v, int w, int h) { v->width = w; v->height = h; v->dirty = 1; }
int wkeIsDirty(View *v) { return v->dirty; }
int wkeGetCursorInfoType(View *v) { return 0; }
void wkeSetFocus(View *v) { v->input[IN_FOCUS] = 1; }
void wkeKillFocus(View *v) { v->input[IN_FOCUS] = 0; }
const int *wkeStandInInput(View *v) { return v->input; }

void wkePaint(View *v, void *bits, int pitch)
{
    if (pitch == 0) pitch = v->width * 4;
    for (int y = 0; y < v->height; y++) memset((char *)bits + (size_t)y * pitch, 0xff, (size_t)v->width * 4);
    v->dirty = 0;
}

int wkeFireMouseEvent(View *v, unsigned msg, int x, int y, unsigned flags)
{
    v->input[IN_MSG] = msg; v->input[IN_X] = x; v->input[IN_Y] = y; v->input[IN_FLAGS] = flags;
    return 1;
}

int wkeFireMouseWheelEvent(View *v, int x, int y, int delta, unsigned flags)
{
    v->input[IN_X] = x; v->input[IN_Y] = y; v->input[IN_DELTA] = delta; v->input[IN_FLAGS] = flags;
    return 1;
}

int wkeFireKeyDownEvent(View *v, unsigned key, unsigned flags, int sys) { v->input[IN_KEYDOWN] = key; return 1; }
int wkeFireKeyPressEvent(View *v, unsigned ch, unsigned flags, int sys) { v->input[IN_KEYPRESS] = ch; return 1; }
int wkeFireKeyUpEvent(View *v, unsigned key, unsigned flags, int sys) { v->input[IN_KEYUP] = key; return 1; }

#define ON(name, field) void name(View *v, cb callback, void *param) { v->field = callback; v->field##P = param; }
ON(wkeOnURLChanged, urlChanged)
ON(wkeOnTitleChanged, titleChanged)
ON(wkeOnDocumentReady, documentReady)
ON(wkeOnLoadUrlBegin, loadBegin)
ON(wkeOnLoadUrlEnd, loadEnd)
ON(wkeOnConsole, console)
ON(wkeOnCreateView, createView)
ON(wkeOnNavigation, navigation)

void wkeNetHookRequest(void *job) { }
const wchar16 *wkeGetStringW(wkeString *s) { return s->text; }

/* loads at once: begin, url changed, title changed, end (with the file's bytes), document ready */
void wkeLoadURLW(View *v, const wchar16 *url)
{
    size_t n = wlen(url);
    if (n == 0) return;
    wset(&v->url, url, n);
    if (v->loadBegin && ((wkeLoadUrlBeginCallback)v->loadBegin)(v, v->loadBeginP, &v->url, v)) return;
    char *path = filePath(url);
    long len;
    char *page = readFile(path, &len);
    char *open = page ? strstr(page, "<title>") : NULL, *close = open ? strstr(open, "</title>") : NULL;
    if (close) wsetUtf8(&v->title, open + 7, close - open - 7);
    else wset(&v->title, url, n);
    v->dirty = 1;
    if (v->urlChanged) ((wkeURLChangedCallback)v->urlChanged)(v, v->urlChangedP, &v->url);
    if (v->titleChanged) ((wkeURLChangedCallback)v->titleChanged)(v, v->titleChangedP, &v->title);
    if (v->loadEnd) ((wkeLoadUrlEndCallback)v->loadEnd)(v, v->loadEndP, &v->url, v, page, (int)len);
    if (v->documentReady) ((wkeDocumentReadyCallback)v->documentReady)(v, v->documentReadyP);
    free(page);
    free(path);
}

void wkeJsBindFunction(const char *name, wkeJsNativeFunction fn, void *param, unsigned argCount)
{
    int i = 0;
    while (i < nbound && strcmp(bound[i].name, name) != 0) i++;
    if (i == MAXBOUND) return;
    if (i == nbound) nbound++;
    snprintf(bound[i].name, sizeof bound[i].name, "%s", name);
    bound[i].fn = fn;
    bound[i].param = param;
}

ExecState *wkeGlobalExec(View *v) { return &v->es; }
jsValue jsUndefined(void) { return (jsValue)K_UNDEFINED << 32; }

jsValue jsStringW(ExecState *es, const wchar16 *s)
{
    int slot = nextString;
    nextString = (nextString + 1) % RING;
    free(strings[slot]);
    size_t n = wlen(s);
    strings[slot] = calloc(n + 1, sizeof(wchar16));
    if (s) memcpy(strings[slot], s, n * sizeof(wchar16));
    return ((jsValue)K_STRING << 32) | slot;
}

jsValue jsGetGlobal(ExecState *es, const char *name)
{
    for (int i = 0; i < nbound; i++)
        if (strcmp(bound[i].name, name) == 0) return ((jsValue)K_FUNCTION << 32) | i;
    if (strcmp(name, "open") == 0) return (jsValue)K_OPEN << 32;
    return jsUndefined();
}

int jsTypeOf(jsValue v)
{
    switch (KIND(v)) {
    case K_STRING: return JSTYPE_STRING;
    case K_FUNCTION: case K_OPEN: return JSTYPE_FUNCTION;
    default: return JSTYPE_UNDEFINED;
    }
}

int jsIsFunction(jsValue v) { return jsTypeOf(v) == JSTYPE_FUNCTION; }
int jsIsString(jsValue v) { return jsTypeOf(v) == JSTYPE_STRING; }
int jsArgCount(ExecState *es) { return es->argc; }
jsValue jsArg(ExecState *es, int i) { return i >= 0 && i < es->argc ? es->argv[i] : jsUndefined(); }

const wchar16 *jsToTempStringW(ExecState *es, jsValue v)
{
    static const wchar16 undefinedText[] = { 'u', 'n', 'd', 'e', 'f', 'i', 'n', 'e', 'd', 0 };
    static const wchar16 functionText[] = { 'f', 'u', 'n', 'c', 't', 'i', 'o', 'n', 0 };
    if (KIND(v) == K_STRING) return strings[SLOT(v)];
    return jsIsFunction(v) ? functionText : undefinedText;
}

int jsToInt(ExecState *es, jsValue v)
{
    const wchar16 *s = KIND(v) == K_STRING ? strings[SLOT(v)] : NULL;
    char digits[32] = { 0 };
    for (int i = 0; s && s[i] && i < 31; i++) digits[i] = (char)s[i];
    return atoi(digits);
}

/* a bound function runs with these arguments; window.open raises the view's create-view callback */
jsValue jsCallGlobal(ExecState *es, jsValue fn, const jsValue *args, int argc)
{
    if (KIND(fn) == K_FUNCTION && SLOT(fn) < nbound) {
        ExecState saved = *es;
        es->argc = argc;
        es->argv = args;
        jsValue result = bound[SLOT(fn)].fn(es, bound[SLOT(fn)].param);
        es->argc = saved.argc;
        es->argv = saved.argv;
        return result;
    }
    View *v = es->view;
    if (KIND(fn) == K_OPEN && v->createView) {
        wkeString url = { NULL };
        const wchar16 *text = argc > 0 ? jsToTempStringW(es, args[0]) : NULL;
        wset(&url, text, wlen(text));
        ((wkeCreateViewCallback)v->createView)(v, v->createViewP, 5 /* WKE_NAVIGATION_TYPE_OTHER */, &url, NULL);
        free(url.text);
    }
    return jsUndefined();
}
