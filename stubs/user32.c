/* Stand-in for the Windows user32 calls the program declares. Mono looks for "user32.dll" as
 * libuser32.dll.so in the program's folder first; the build puts this library there. There is no
 * native window to scroll or paint by hand: GetUpdateRect answers 0, so Mono paints the control. */
int ShowScrollBar(void *hwnd, int bar, int show) { return 1; }
int SetScrollPos(void *hwnd, int bar, int pos, int redraw) { return 0; }
int GetUpdateRect(void *hwnd, void *rect, int erase) { return 0; }
void *BeginPaint(void *hwnd, void *paint) { return 0; }
int EndPaint(void *hwnd, void *paint) { return 1; }
