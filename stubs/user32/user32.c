/*
 * Stand-in for the window functions of Windows' user32.dll that the client calls. There is no
 * Windows desktop here: no window is known to be in the foreground (a dialog then has no owner),
 * and bringing one to the foreground or making it active does not happen, as the functions
 * report by returning 0. Mono finds this library as libuser32.so (and libUser32.so) beside the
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
