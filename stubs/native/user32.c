/* Plain stand-in for the Windows window manager's user32.dll calls that CoreUI makes (SkyForm, TaskMenu, JinDuCon,
 * SkyTree, SkyGif) and 009's ExcelOp (embedding the Excel window). There is no Windows window manager under
 * Mono/X11: each call does nothing and answers a neutral value (no capture to release, no message result, no window
 * style, no system menu, no window DC, no former parent, no window's thread or process).
 * Built by ReportsMaster.csproj with gcc into libuser32.so and mapped for Mono in App.config. */
#include <stdint.h>

int ReleaseCapture(void) { return 1; }
intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }
int GetWindowLong(void *hwnd, int index) { return 0; }
intptr_t SetWindowLong(void *hwnd, int index, int value) { return 0; }
int GetSystemMenu(int hwnd, int revert) { return 0; }
int DeleteMenu(int menu, int position, int flags) { return 0; }
void *GetWindowDC(void *hwnd) { return 0; }
int ReleaseDC(void *hwnd, void *hdc) { return 0; }
void *SetParent(void *child, void *parent) { return 0; }
int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, int flags) { return 0; }
unsigned int GetWindowThreadProcessId(void *hwnd, int *pid) { if (pid) *pid = 0; return 0; }
