/* Stand-in for user32.dll's GetWindowThreadProcessId, which is not on Linux. LorriRio's
   config maps user32.dll to this library (dllmap). The stand-in Excel runs inside the
   program and has no window, so no process owns it: the process id is 0. */
unsigned int GetWindowThreadProcessId(void *hWnd, unsigned int *lpdwProcessId)
{
    if (lpdwProcessId)
        *lpdwProcessId = 0;
    return 0;
}
