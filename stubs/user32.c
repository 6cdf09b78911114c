/* Stand-in for user32.dll on Linux, loaded by Mono for "user32.dll": mouse_event hands the move to the X server (XTest). */
#include <X11/Xlib.h>
#include <X11/extensions/XTest.h>

void mouse_event(int dwFlags, int dx, int dy, int dwData, int dwExtraInfo)
{
    Display *display = XOpenDisplay(NULL);
    if (!display)
        return;
    if (dwFlags & 1) /* MOVE; ABSOLUTE, VIRTUALDESK dx, dy run 0 to 65535 across the X screen */
    {
        int screen = DefaultScreen(display);
        XTestFakeMotionEvent(display, screen,
            (int)((long)dx * DisplayWidth(display, screen) / 65535.0 + 0.5),
            (int)((long)dy * DisplayHeight(display, screen) / 65535.0 + 0.5), CurrentTime);
    }
    XCloseDisplay(display);
}
