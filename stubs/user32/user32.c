/*
 * Stand-in for the window and input functions of Windows' user32.dll that the program calls.
 * There is no Windows desktop here: no window is known to be in the foreground (a dialog then has
 * no owner), bringing one to the foreground or making it active does not happen, as the functions
 * report by returning 0, and a synthesized mouse event goes nowhere. Mono finds this library as libuser32.so (and libUser32.so) beside the
 * program for a DllImport of "user32.dll".
 */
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

void mouse_event(unsigned int flags, unsigned int dx, unsigned int dy, unsigned int data, void *extraInfo)
{
}
