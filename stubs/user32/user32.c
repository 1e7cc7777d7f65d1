/* Stand-in for Windows' user32.dll GetKeyState, which the form imports to see whether Ctrl is
 * held. Built as libuser32.so and mapped to user32.dll by a Mono dllmap. It reads the X keyboard
 * state with XQueryKeymap: the high bit of the result is set while the key is down. */
#include <X11/Xlib.h>
#include <X11/keysym.h>

static Display *display;

short GetKeyState(int nVirtKey)
{
    KeySym sym;
    char keys[32];
    KeyCode code;

    switch (nVirtKey) {
    case 0xA2: sym = XK_Control_L; break;
    case 0xA3: sym = XK_Control_R; break;
    default: return 0;
    }
    if (!display && !(display = XOpenDisplay(NULL)))
        return 0;
    code = XKeysymToKeycode(display, sym);
    XQueryKeymap(display, keys);
    return (code && (keys[code / 8] & (1 << (code % 8)))) ? (short)0x8000 : 0;
}
