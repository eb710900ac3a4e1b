/* Stand-in for the two Windows user32 calls the program makes through DllImport to drag its
 * borderless windows: SendMessage and ReleaseCapture. Window dragging is the window system's
 * here, so both do nothing and report success. Built as libuser32.so beside the program. */
#include <stdint.h>

intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }

int ReleaseCapture(void) { return 1; }
