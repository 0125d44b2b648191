/* Stand-in for Windows' user32.dll, built as libuser32.dll.so beside the assemblies when not on
   Windows (Mono has no user32). It holds only the functions the library calls and returns plain
   values: no child window is found, there is no device context, and no beep sounds. */
#include <stdint.h>

typedef int (*EnumChildProc)(void *hwnd, intptr_t lparam);

int EnumChildWindows(void *parent, EnumChildProc proc, intptr_t lparam) { return 0; }
void *GetWindowDC(void *hwnd) { return 0; }
int ReleaseDC(void *hwnd, void *hdc) { return 0; }
void *FindWindowExW(void *parent, void *childAfter, const void *cls, const void *window) { return 0; }
intptr_t SendMessageW(void *hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }
int MessageBeep(unsigned int type) { return 1; }
