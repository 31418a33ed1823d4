/*
 * Stand-in for the window and input functions of Windows' user32.dll that the program calls.
 * There is no Windows desktop here: no window is known to be in the foreground (a dialog then has
 * no owner), bringing one to the foreground or making it active does not happen, as the functions
 * report by returning 0. mouse_event presses and releases the buttons at the pointer through the X
 * server's XTest extension (libX11, libXtst) on $DISPLAY; it moves no pointer. Mono finds this
 * library as libuser32.so (and libUser32.so) beside the program for a DllImport of "user32.dll".
 */
typedef struct _XDisplay Display;
Display *XOpenDisplay(const char *name);
int XFlush(Display *display);
int XTestFakeButtonEvent(Display *display, unsigned int button, int is_press, unsigned long delay);

void *GetForegroundWindow(void)
{
    return 0;
}

int SetForegroundWindow(void *handle)
{
    return 0;
}

int SetActiveWindow(void *handle)
{
    return 0;
}

/*
 * The flags LEFTDOWN (0x2), LEFTUP, RIGHTDOWN, RIGHTUP, MIDDLEDOWN, MIDDLEUP (0x40), each with its X
 * button. Windows queues the events and sends each to its window when the program reads it; the X
 * server sends it at once. A press therefore comes 100 ms later, when the program has taken a
 * release before it and let go of the pointer, so that it reaches the window under the pointer.
 */
void mouse_event(unsigned int flags, unsigned int dx, unsigned int dy, unsigned int data, void *extraInfo)
{
    static Display *display;
    static const unsigned int buttons[] = { 1, 1, 3, 3, 2, 2 };
    int i;

    if (!display)
        display = XOpenDisplay(0);
    if (!display)
        return;
    for (i = 0; i < 6; i++)
        if (flags & (2u << i))
            XTestFakeButtonEvent(display, buttons[i], i % 2 == 0, i % 2 == 0 ? 100 : 0);
    XFlush(display);
}
