/*
 * Stand-in for kernel32.dll's SetThreadExecutionState (built as libkernel32.so; the program's
 * PCBackupNavi.exe.config maps kernel32.dll to it). There is no power management to tell here:
 * it keeps the state and returns the previous one.
 */
static unsigned int g_state = 0x80000000u;     /* ES_CONTINUOUS */

unsigned int SetThreadExecutionState(unsigned int flags)
{
    unsigned int prev = g_state;

    g_state = flags;
    return prev;
}
